namespace SolralinAdapter.TiCommunication.Implementation.Messages.Rest;

/// <summary>
/// Creates the HTTP handler for the connector's service directory, with its client certificate.
/// </summary>
internal interface ITiConnectorAuthenticationMessageHandlerFactory
{
    Task<HttpClientHandler> CreateCommunication();
}
