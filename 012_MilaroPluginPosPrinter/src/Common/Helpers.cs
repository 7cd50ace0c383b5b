namespace Milaro.Plugin.PosPrinter.Common;

public static class ArithmeticUtils
{
    public static int CeilDiv(this int value, int divisor) => (value + divisor - 1) / divisor;
}

public static class BitConversionHelper
{
    /// <summary>
    /// Packs count pixels (non-zero = black) from data[offset] into one byte, first pixel in the
    /// highest bit; unused low bits stay 0.
    /// </summary>
    public static byte PackByte(byte[] data, int offset, int count)
    {
        var result = 0;
        for (var bit = 0; bit < count; bit++)
        {
            if (data[offset + bit] != 0)
            {
                result |= 0x80 >> bit;
            }
        }
        return (byte)result;
    }
}
