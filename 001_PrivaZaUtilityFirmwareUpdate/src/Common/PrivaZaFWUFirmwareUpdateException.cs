/*
 * Both constructors forward the message and an error code to PrivaZaFWUFatalException; the
 * message-only form always uses ErrorCode.FirmwareUpdateError.
 */
namespace PrivaZa.Utility.FirmwareUpdate.Common
{
    public class PrivaZaFWUFirmwareUpdateException : PrivaZaFWUFatalException
    {
        public PrivaZaFWUFirmwareUpdateException(string message)
            : base(message, ErrorCode.FirmwareUpdateError)
        {

        }

        

        /// <summary>
        /// Passes whatever ErrorCode the caller gives, unchanged.
        /// </summary>
        public PrivaZaFWUFirmwareUpdateException(string message, ErrorCode errorCode)
            : base(message, errorCode)
        {
        }
    }
}
