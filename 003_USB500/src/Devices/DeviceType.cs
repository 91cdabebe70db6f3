/*
 * The logger models, as coded in byte 0 of the configuration image. Codes ending in an underscore
 * are older codes of the same model. The byte values are this project's choice; the sample
 * loggers in stubs/ use the same codes.
 */
namespace USB500.Devices
{
    public enum DeviceType : byte
    {
        Usb501_ = 1,
        Usb501 = 2,
        Usb501LCD_ = 3,
        Usb501LCD = 4,
        Usb501LT = 5,
        Usb501RCG = 6,
        Usb501TC = 7,
        Usb501TCLCD = 8,
        Usb501Pro = 9,
        Usb502 = 10,
        Usb502Plus = 11,
        Usb502LCD = 12,
        Usb502LCDPlus = 13,
        Usb503_ = 14,
        Usb503 = 15,
        Usb504_ = 16,
        Usb504 = 17,
        Usb505 = 18,
        Usb601 = 19,
        Usb602 = 20,
        Usb603 = 21
    }
}
