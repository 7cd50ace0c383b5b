/*
 * Describes one print instruction as it arrives in JSON: a command kind with an optional position,
 * font, alignment, text, numeric values and barcode details. Members typed as enums use string
 * converters, so the JSON holds enum member names rather than numbers.
 */
using System.Text.Json.Serialization;

namespace Milaro.Plugin.PosPrinter.Dto
{
    public class PrintCommand
    {
        public double? X { get; set; }

        public double? Y { get; set; }

        [JsonConverter(typeof(JsonStringEnumConverter))]
        public CommandType Command { get; set; }

        public FontData? Font { get; set; }

        [JsonConverter(typeof(JsonStringEnumConverter))]
        public AlignmentType? Alignment { get; set; }

        public string? StringData { get; set; }

        /// <summary>
        /// IntegerData and DoubleData are not nullable, so a value that is missing from the JSON
        /// reads as 0.
        /// </summary>
        public int IntegerData { get; set; }

        public double DoubleData { get; set; }

        /// <summary>
        /// Indicates if, when printing the text, it has to be aligned from right to left starting from a X coordinate (beginning from the right side of the paper)
        /// </summary>
        public bool RightToLeft { get; set; }

        public double LimitLength { get; set; }

        public BarcodeData? Barcode { get; set; }
    }

    public class FontData
    {
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public FontType FontType { get; set; }

        public bool Emphasized { get; set; }

        public bool Underline { get; set; }

        public bool DoubleWidth { get; set; }

        public bool DoubleHeight { get; set; }

        /// <summary>
        /// FontData has no parameterless constructor, so System.Text.Json binds JSON properties to
        /// these parameters by name; each style flag defaults to false, so a font given only its
        /// type prints plain.
        /// </summary>
        public FontData(
            FontType fontType,
            bool emphasized = false,
            bool underline = false,
            bool doubleWidth = false,
            bool doubleHeight = false)
        {
            FontType = fontType;
            Emphasized = emphasized;
            Underline = underline;
            DoubleWidth = doubleWidth;
            DoubleHeight = doubleHeight;
        }
    }

    public class BarcodeData
    {
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public BarcodeType BarcodeType { get; set; }

        public int Size { get; set; }

        /// <summary>
        /// When a public parameterless constructor exists, System.Text.Json uses it; Size stays 0
        /// unless the JSON sets it.
        /// </summary>
        public BarcodeData() { }

        public BarcodeData(
            BarcodeType barcodeType,
            int size = 0)
        {
            BarcodeType = barcodeType;
            Size = size;
        }
    }
}
