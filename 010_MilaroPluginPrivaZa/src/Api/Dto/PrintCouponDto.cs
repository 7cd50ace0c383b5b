/*
 * Describes a coupon print request (a printer name, a barcode flag and the coupons) that
 * Newtonsoft.Json reads, and compares requests by their field values.
 */
using LanguageExt.UnsafeValueAccess;
using Newtonsoft.Json;

namespace Milaro.Plugin.PrivaZa.Api.Dto;

public class PrintCouponDto
{
    #region Printers and coupons

    /// <summary>
    /// JsonRequired makes deserialization throw when this property is missing from the JSON.
    /// </summary>
    [JsonRequired] public string PrinterName { get; set; }

    /// <summary>
    /// http://fs.atolcorp.ru/share/ScFr/document_format.htm#couponStart Параметры операции в ККТ для печати штрих-кода
    /// </summary>
    [JsonRequired] public bool barcodePrinting { get; set; }

    [JsonRequired] public Milaro.PrivaZa.Dto.CouponDto[] CouponList { get; set; }

    #endregion

    #region Equals

    protected bool Equals(PrintCouponDto other)
    {
        // The coupon arrays match only when both sides hold the same array instance or both are
        // null.
        return string.Equals(PrinterName, other.PrinterName)
               && Equals(barcodePrinting, other.barcodePrinting)
               && Equals(CouponList, other.CouponList)
            ;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((PrintCouponDto)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // The hash leaves out barcodePrinting, so equal objects still hash alike; with both
            // fields null it gives 0 * 397 ^ 0 = 0.
            var hashCode = (PrinterName != null ? PrinterName.GetHashCode() : 0)
                           * 397 ^ (CouponList != null ? CouponList.GetHashCode() : 0)
                ;
            return hashCode;
        }
    }

    #endregion
}
