namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
/// <summary>
/// Provides basic configuration information about Stella workplace.
/// </summary>
public record TiConnectorConfigurationWorkstation(string WorkstationIdStella, string WorkstationNameStella,
    string WorkstationNameConnector, string IpAddress);
