/*
 * Turns bytes into lowercase hexadecimal text, two characters per byte, so {0xAB} becomes "ab".
 */
using System;

namespace SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;

internal class HexUtils
{
    public static string ConvertToLowerCaseHex(byte[] rawBytes)
    {
        return Convert.ToHexString(rawBytes).ToLowerInvariant();
    }
}
