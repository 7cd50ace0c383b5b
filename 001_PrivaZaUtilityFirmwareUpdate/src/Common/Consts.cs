/*
 * Holds a single shared string constant named for the discovery argument.
 */
using PrivaZa.Utility.FirmwareUpdate.Common;

namespace PrivaZa.Utility.FirmwareUpdate.Common
{
    public static class Consts
    {
        public const string DiscoveryArgumentValue = "!";
    }
}
