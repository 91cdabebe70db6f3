/*
 * What every logger offers: the setup page walk, the start mode, the sample period, the logging
 * status, and uploading or stopping.
 */
using System;
using USB500.Setup.Pages;

namespace USB500.Devices
{
    public interface IDevice
    {
        SetupPage FirstSetupPage { get; }
        SetupPage NextSetupPage(SetupPage current);
        bool HasNextSetupPage(SetupPage current);
        SetupPage PrevSetupPage(SetupPage current);
        bool HasPrevSetupPage(SetupPage current);

        StartMode StartMode { get; }
        DateTime StartTime { get; }
        void SetStartModeImmediate();
        void SetStartModeOnButtonPress();
        void SetStartModeTimeDelay(DateTime startTime);

        SamplePeriod SamplePeriod { get; set; }
        SamplePeriod[] SamplePeriods { get; }

        LoggingStatus LoggingStatus { get; }

        void UploadConfig();
        void StopLogging();
    }
}
