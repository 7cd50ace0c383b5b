namespace Milaro.Plugin.PosPrinter.Dto
{
    public enum CommandType
    {
        /// <summary>StringData at X, with Font, Alignment, LimitLength (mm) and RightToLeft.</summary>
        Text,
        /// <summary>IntegerData empty lines (at least one).</summary>
        Feed,
        /// <summary>StringData is a PNG/JPEG/BMP image in base64, placed by Alignment.</summary>
        Image,
        /// <summary>StringData encoded as Barcode, DoubleData high in mm (10 when 0), placed by Alignment.</summary>
        Barcode,
        /// <summary>Cuts the receipt, or ejects the slip.</summary>
        Cut
    }

    public enum AlignmentType
    {
        Left,
        Center,
        Right
    }

    public enum FontType
    {
        FONT_A,
        FONT_B,
        FONT_A_EXT
    }

    public enum BarcodeType
    {
        EAN13,
        EAN8,
        CODE39,
        CODE128,
        QRCODE
    }
}
