/*
 * Reusable byte array whose length equals Size; callers resize it and can fill it with a single
 * value.
 */
namespace Milaro.Plugin.PosPrinter.Graphics;

public class GraphicsBuffer
{
    public int Size { get; private set; }

    public byte[] Bytes { get; private set; }

    public GraphicsBuffer() { }

    public GraphicsBuffer(int size)
    {
        SetSize(size);
    }

    public GraphicsBuffer(int size, byte fillValue)
    {
        SetSize(size);
        Fill(fillValue);
    }

    /// <summary>
    /// An equal size keeps the current array and its contents, so a new instance given 0 keeps
    /// Bytes null; Fill copes with this by checking Size first.
    /// </summary>
    public void SetSize(int size)
    {
        // Only recreate the byte array if the size differs
        if (Size == size)
        {
            return;
        }

        Size = size;
        Bytes = new byte[Size];
    }

    public void Fill(byte value)
    {
        if (Size > 0)
        {
            Array.Fill(Bytes, value);
        }
    }
}
