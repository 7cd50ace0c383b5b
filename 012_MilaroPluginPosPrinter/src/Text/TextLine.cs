using Milaro.Plugin.PosPrinter.Common;

namespace Milaro.Plugin.PosPrinter.Text;

/// <summary>
/// Represents a line of text with its horizontal position.
/// </summary>
public readonly struct TextLine
{
    /// <summary>
    /// Gets the text content of the line.
    /// </summary>
    public string Text { get; }

    /// <summary>
    /// Gets the horizontal position of the line in millimeters.
    /// </summary>
    public Mm HorizontalPosition { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextLine"/> struct.
    /// </summary>
    /// <param name="text">The text content of the line.</param>
    /// <param name="horizontalPosition">The horizontal position of the line in millimeters.</param>
    public TextLine(string text, Mm horizontalPosition)
    {
        // Text is stored as given; TextFormatter passes it already trimmed.
        Text = text;
        HorizontalPosition = horizontalPosition;
    }
}
