/*
 * Bundles the connector URI, certificate, password, tenant ID and client-system ID into one
 * positional record with value equality.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public record TiConfiguration(Uri ConnectorUri, string Certificate, string Password, string TenantId, string ClientSystemId);
