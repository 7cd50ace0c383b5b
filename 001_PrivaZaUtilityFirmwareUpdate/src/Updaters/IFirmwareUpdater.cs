/*
 * Declares one operation: updating firmware given an identifier and device string.
 */
namespace PrivaZa.Utility.FirmwareUpdate.Updaters
{
    public interface IFirmwareUpdater
    {
        void PerformFirmwareUpdate(string identifier, string device);
    }
}
