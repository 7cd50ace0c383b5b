/*
 * Record holding a product vendor name and a product version string.
 */
namespace SolralinAdapter.TiCommunication.Responses
{
    public record ProductInformationResponse(string ProductVendorName, string ProductVersion);
}
