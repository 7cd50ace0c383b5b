/*
 * Checks the connector's reported product version against the configured list of supported
 * versions and throws ValidationException when it matches none.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;

namespace SolralinAdapter.TiCommunication.Implementation.Messages.Soap;

internal class ProductVersionValidator : IProductVersionValidator
{
    private readonly ITiConnectorServiceInformation _tiConnectorServiceInformation;
    private readonly ITiConnectorConfigurationProvider _configurationProvider;

    public ProductVersionValidator(ITiConnectorServiceInformation tiConnectorServiceInformation, ITiConnectorConfigurationProvider configurationProvider)
    {
        _tiConnectorServiceInformation = tiConnectorServiceInformation;
        _configurationProvider = configurationProvider;
    }


    public async Task Validate()
    {
        var config = await _configurationProvider.GetConfiguration();

        var productInfo = await _tiConnectorServiceInformation.GetProductInformation();

        var productVersion = productInfo.ProductVersion;

        // An empty list accepts any version. Otherwise matching is a case-insensitive prefix test:
        // the entry 2.0 accepts 2.0.5 and 2.0.10 but rejects 3.0.
        if (config.SupportedProductVersions.Any() &&
            !config.SupportedProductVersions.Any(version => productVersion.StartsWith(version, StringComparison.OrdinalIgnoreCase)))
        {
            // The message lists both the reported version and every configured entry.
            throw new ValidationException($"The connector product version '{productVersion}' is not supported. Supported versions are [{string.Join(", ", config.SupportedProductVersions)}]");
        }
    }
}
