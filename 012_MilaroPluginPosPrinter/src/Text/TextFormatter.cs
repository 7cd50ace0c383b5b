/*
 * Wraps text into lines that fit a printable width and computes each line's horizontal position in
 * millimetres. JustifyText gets a width in dots from the paper size, margins and requested width,
 * splits the input into lines at carriage returns, and breaks each into word, space and
 * punctuation tokens. It then adds tokens greedily, measuring each candidate with the injected
 * measurer, and cuts single tokens wider than the line character by character. Each emitted line
 * is trimmed and placed by the alignment rule. Results are yielded lazily, so nothing is measured
 * until the sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Milaro.Plugin.PosPrinter.Common;
using Milaro.Plugin.PosPrinter.Dto;

namespace Milaro.Plugin.PosPrinter.Text;

/// <summary>
/// Provides functionality to format text for printing, ensuring that each line fits within the specified width and alignment.
/// </summary>
public class TextFormatter : ITextFormatter
{
    private readonly ITextMeasurer _textMeasurer;
    private readonly PrinterProperties _printerProperties;

    /// <summary>
    /// Initializes a new instance of the <see cref="TextFormatter"/> class.
    /// </summary>
    /// <param name="textMeasurer">The text measurement service.</param>
    /// <param name="printerProperties">The printer properties.</param>
    public TextFormatter(ITextMeasurer textMeasurer, PrinterProperties printerProperties)
    {
        _textMeasurer = textMeasurer ?? throw new ArgumentNullException(nameof(textMeasurer));
        _printerProperties = printerProperties ?? throw new ArgumentNullException(nameof(printerProperties));
    }

    /// <inheritdoc />
    public IEnumerable<TextLine> JustifyText(string text, Mm horzPos, Mm width, AlignmentType? alignment, FontData font)
    {
        Dots lineWidth = CalculateLineWidth(width, horzPos);
        // Line feeds are dropped and only carriage returns split lines; each piece is trimmed, so
        // leading spaces used for indentation do not survive.
        var lines = SplitString(text.Replace("\n", ""), '\r');

        foreach (string line in lines)
        {
            List<string> words = TokenizeText(line);
            string printedLine = string.Empty;
            string rest = string.Empty;

            // An empty input line tokenizes to no words; the first pass then takes the flush
            // branch with an empty line, so one blank TextLine is yielded and blank lines are
            // kept.
            do
            {
                // The candidate is the current line plus the next token; it is only measured here,
                // and the token is appended at the bottom of the loop once the line is known to
                // fit.
                string tempLine = words.Count > 0 ? printedLine + words[0] : printedLine;
                SizeDots size = _textMeasurer.GetTextSize(tempLine, font);

                // A line is flushed when the next token would overflow it, or when no tokens
                // remain and whatever is pending must be emitted.
                if (size.Width > lineWidth || words.Count == 0)
                {
                    // An empty line means the next token alone is too wide, so it is taken whole
                    // and cut by the loop below.
                    if (string.IsNullOrEmpty(printedLine))
                    {
                        printedLine = tempLine;
                        if (words.Count > 0)
                        {
                            words.RemoveAt(0);
                        }
                    }

                    do
                    {
                        size = _textMeasurer.GetTextSize(printedLine, font);
                        // Characters move from the end into rest until the line fits. Example: at
                        // 12 dots per character and a 100-dot width, "ABCDEFGHIJ" (120 dots) loses
                        // J (108) and then I (96), yielding "ABCDEFGH" and carrying "IJ".
                        while (size.Width > lineWidth)
                        {
                            rest = printedLine[^1] + rest;
                            printedLine = printedLine[..^1];
                            size = _textMeasurer.GetTextSize(printedLine, font);
                        }

                        Mm pos = CalculateHorizontalPosition(size.Width, lineWidth, horzPos, alignment);
                        yield return new TextLine(printedLine.Trim(), pos);

                        // The cut-off tail becomes the next line; if it still overflows, the inner
                        // loop cuts and yields again, and otherwise it stays pending so later
                        // tokens can join it.
                        printedLine = rest;
                        rest = string.Empty;
                        size = _textMeasurer.GetTextSize(printedLine, font);
                    }
                    while (!string.IsNullOrEmpty(printedLine) && size.Width > lineWidth);
                }

                // After a flush caused by overflow, the token that did not fit starts the new
                // line; a leading space token is later removed by Trim.
                if (words.Count > 0)
                {
                    printedLine += words[0];
                    words.RemoveAt(0);
                }
            }
            while (!string.IsNullOrEmpty(printedLine));
        }
    }

    private Dots CalculateLineWidth(Mm width, Mm horzPos)
    {
        Dots marginRightDots = _printerProperties.MarginRight.ToDots(_printerProperties.DpiHorizontal);
        Dots marginLeftDots = _printerProperties.MarginLeft.ToDots(_printerProperties.DpiHorizontal);
        int maxLineWidth = _printerProperties.PaperWidth.ToDots(_printerProperties.DpiHorizontal) - marginRightDots - marginLeftDots;

        // A width of 0 means "to the right edge": the full printable width minus the horizontal
        // offset.
        if (width == 0)
        {
            return maxLineWidth - horzPos.ToDots(_printerProperties.DpiHorizontal);
        }

        Dots lineWidth = width.ToDots(_printerProperties.DpiHorizontal);
        // A requested width that runs past the printable area is clamped. Example: a 512-dot area,
        // a 64-dot offset and a 500-dot width give 564, so 448 is returned.
        if ((horzPos.ToDots(_printerProperties.DpiHorizontal) + lineWidth) > maxLineWidth)
        {
            return maxLineWidth - horzPos.ToDots(_printerProperties.DpiHorizontal);
        }

        return lineWidth;
    }

    private static List<string> SplitString(string input, char delimiter)
    {
        return input.Split(delimiter).Select(value => value.Trim()).ToList();
    }

    private Mm CalculateHorizontalPosition(int textWidth, Dots lineWidth, Mm horzPos, AlignmentType? alignment)
    {
        // Center adds half the unused width and Right adds all of it; every case adds the left
        // margin, because the offset is measured from the paper edge. Example: a 448-dot line with
        // 200 dots of text adds 124 dots when centered.
        return alignment switch
        {
            AlignmentType.Center => horzPos + new Dots((lineWidth - textWidth) / 2).ToMm(_printerProperties.DpiHorizontal) + _printerProperties.MarginLeft,
            AlignmentType.Right => horzPos + new Dots(lineWidth - textWidth).ToMm(_printerProperties.DpiHorizontal) + _printerProperties.MarginLeft,
            _ => horzPos + _printerProperties.MarginLeft
        };
    }

    private static List<string> TokenizeText(string text)
    {
        var result = new List<string>();
        if (text.Length == 0)
        {
            return result;
        }

        // Text with no whitespace stays one token even if it contains punctuation, so it can only
        // be wrapped character by character.
        if (!text.Any(char.IsWhiteSpace))
        {
            result.Add(text);
            return result;
        }

        string cumulator = string.Empty;
        foreach (char chr in text)
        {
            if (char.IsWhiteSpace(chr))
            {
                string trimmed = cumulator.Trim();
                if (trimmed.Length > 0)
                {
                    result.Add(trimmed);
                }

                // Each whitespace character resets the pending text to one space, so runs of
                // whitespace collapse into a single " " token; a leading gap emits nothing because
                // no token precedes it.
                cumulator = " ";
            }
            else if (char.IsPunctuation(chr))
            {
                if (cumulator.Length > 0)
                {
                    string trimmed = cumulator.Trim();
                    if (trimmed.Length > 0)
                    {
                        result.Add(trimmed);
                    }
                    else if (result.Count > 0)
                    {
                        // A gap between a word and punctuation is kept as a " " token so spacing
                        // survives. Example: "Total: 25" becomes "Total", ":", " ", "25".
                        bool isOnlySpaces = cumulator.All(char.IsWhiteSpace);
                        if (isOnlySpaces)
                        {
                            result.Add(" ");
                        }
                    }

                    cumulator = string.Empty;
                }

                cumulator += chr;
                result.Add(cumulator);
                cumulator = string.Empty;
            }
            else
            {
                // A pending gap before a new word becomes its own " " token, which lets the
                // wrapper break lines between words.
                if (cumulator.Length > 0 && cumulator.Trim().Length == 0 && result.Count > 0)
                {
                    result.Add(" ");
                }

                cumulator += chr;
            }
        }

        // The last word is flushed here; a trailing gap trims to nothing and is dropped.
        if (cumulator.Length > 0)
        {
            string trimmed = cumulator.Trim();
            if (trimmed.Length > 0)
            {
                result.Add(trimmed);
            }
        }

        return result;
    }
}
