namespace Milaro.Plugin.PosPrinter.Common;

/// <summary>
/// A length in millimetres.
/// </summary>
public readonly struct Mm(double value)
{
    public double Value { get; } = value;

    /// <summary>
    /// Rounds to the nearest dot: 80 mm at 180 dpi is 566.93, so 567 dots.
    /// </summary>
    public Dots ToDots(int dpi) => new((int)Math.Round(Value * dpi / 25.4));

    public static implicit operator Mm(double value) => new(value);
    public static implicit operator double(Mm mm) => mm.Value;
}

/// <summary>
/// A length in printer dots.
/// </summary>
public readonly struct Dots(int value)
{
    public int Value { get; } = value;

    /// <summary>
    /// 567 dots at 180 dpi give 80.01 mm, so a round trip need not return the same length.
    /// </summary>
    public Mm ToMm(int dpi) => Value * 25.4 / dpi;

    public static implicit operator Dots(int value) => new(value);
    public static implicit operator int(Dots dots) => dots.Value;
}

public struct SizeDots(int width, int height)
{
    public int Width { get; set; } = width;
    public int Height { get; set; } = height;
}
