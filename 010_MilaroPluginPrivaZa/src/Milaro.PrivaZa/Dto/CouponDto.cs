using Newtonsoft.Json;

namespace Milaro.PrivaZa.Dto;

/// <summary>A coupon, printed as a non-fiscal document: its text, its value and its barcode.</summary>
public class CouponDto
{
    [JsonRequired] public string Description { get; set; }
    public decimal Value { get; set; }
    public string Barcode { get; set; }
}
