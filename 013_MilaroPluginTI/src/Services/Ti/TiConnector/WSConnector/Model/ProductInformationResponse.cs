/*
 * Immutable record that pairs a product vendor name with a product version.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.WSConnector.Model
{
    public record ProductInformationResponse(string ProductVendorName, string ProductVersion);
}
