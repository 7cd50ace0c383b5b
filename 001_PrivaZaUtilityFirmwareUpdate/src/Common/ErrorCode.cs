/*
 * Lists result codes: zero means no errors, one means already up to date, negatives mean failures.
 */
namespace PrivaZa.Utility.FirmwareUpdate.Common
{
    public enum ErrorCode
    {
        NoErrors = 0,
        AlreadyUpToDate = 1,
        GenericError = -1,
        ArgumentError = -2,
        ConfigurationError = -3,
        DeviceError = -4,
        FirmwareUpdateError = -5,
        VersionRequirementNotMet = -6,
        DeviceNotFound = -7,
    }
}
