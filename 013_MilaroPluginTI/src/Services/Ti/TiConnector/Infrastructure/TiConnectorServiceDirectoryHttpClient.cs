/*
 * Fetches the connector's service directory over HTTP from the configured ServiceUri and
 * deserializes the XML body into ConnectorServices. GetConnectorServices reads the configuration
 * on each call. It relies on ParseResponseAsync to reject failed statuses and empty
 * deserialization results.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Solralin;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public class TiConnectorServiceDirectoryHttpClient(HttpClient httpClient, ITiConnectorConfigurationProvider configurationProvider)
{
    private readonly HttpClient _httpClient = httpClient;
    private readonly ITiConnectorConfigurationProvider _configurationProvider = configurationProvider;

    /// <summary>
    /// Запрашивает у коннектора ti список доступных ему сервисов и их параметры подключения
    /// </summary>
    public async Task<ConnectorServices?> GetConnectorServices()
    {
        var configuration = await _configurationProvider.GetConfigurationAsync();

        // The request uses the injected HttpClient, so any base settings or handlers come from
        // whoever created that client.
        return await ParseResponseAsync<ConnectorServices>(await _httpClient.GetAsync(configuration.ServiceUri));
    }

    /// <summary>
    /// Обрабатывает http ответ
    /// </summary>
    /// <returns>Ответ в TResponseType</returns>
    private static async Task<TResponseType> ParseResponseAsync<TResponseType>(
        HttpResponseMessage httpResponseMessage)
    {
        // Throws HttpRequestException for any non-success status before the body is read.
        httpResponseMessage.EnsureSuccessStatusCode();
        await using var contentStream = await httpResponseMessage.Content.ReadAsStreamAsync();

        // A null deserialization result becomes an exception, so callers never receive null
        // despite the nullable return type.
        return contentStream.DeserializeXml<TResponseType>() ??
               throw new Exception("Unable to deserialize Response to TResponseType");
    }
}
