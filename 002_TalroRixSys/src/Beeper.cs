/*
 * Plays a tone through the Win32 Beep function each time the block runs, using Frequency in hertz
 * and Duration in milliseconds. It produces no output events.
 */
using System;
using System.ComponentModel;
using TalroRix;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Reflection;
namespace TalroRix.Sys
{
    [ToolboxBitmap(typeof(TalroRix.Sys.Beeper))]
    [Obfuscation(Exclude=true, ApplyToMembers=true)]
    public class Beeper : Component
    {
        int             m_frequency;
        int             m_duration;

        /// <summary>
        /// Beep returns only after the tone ends, so a run blocks for the whole duration.
        /// </summary>
        [DllImport("Kernel32.dll")]
        public static extern bool Beep(int frequency,int duration);
        public Beeper() : base()
        {
            CheckLicense();

            AddPin("Frequency",         PinType.Input);
            AddPin("Duration",          PinType.Input);

            // Defaults go into the fields directly, within the ranges the setters enforce.
            m_frequency=1000;
            m_duration=250;
            m_strHelpUrl = "Controls\\System\\Beeper_component.htm";
        }
        public int Frequency
        {
            get
            {
                return m_frequency;
            }
            set
            {
                // Clamped to 37..32767: 40000 becomes 32767 and 10 becomes 37.
                m_frequency=Math.Max(Math.Min(value,32767),37);
                PropertySet("Frequency");
            }
        }
        public int Duration
        {
            get
            {
                return m_duration;
            }
            set
            {
                // Clamped to 50..5000 ms: 20 becomes 50 and 9000 becomes 5000.
                m_duration=Math.Max(Math.Min(value,5000),50);
                PropertySet("Duration");
            }
        }
        #region RunBlock

        [Obfuscation(Exclude=false)]
        protected override void    RunBlock()
        {
            Beep(m_frequency,m_duration);
        }
        #endregion

        #region GenerateDataEvents

        protected override void GenerateDataEvents()
        {
        }
        #endregion 
    }
}
