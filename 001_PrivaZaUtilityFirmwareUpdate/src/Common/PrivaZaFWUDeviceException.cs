/*
 * Both constructors pass the message and an error code to PrivaZaFWUFatalException; the
 * message-only form always uses ErrorCode.DeviceError.
 */
namespace PrivaZa.Utility.FirmwareUpdate.Common
{
    public class PrivaZaFWUDeviceException : PrivaZaFWUFatalException
    {
        public PrivaZaFWUDeviceException(string message)
            : base(message, ErrorCode.DeviceError)
        {

        }

        public PrivaZaFWUDeviceException(string message, ErrorCode errorCode)

            : base(message, errorCode)
        {
        }
    }
}
