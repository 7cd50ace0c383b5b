/*
 * Holds the settings for reaching a telematik service: the endpoint, a TLS flag, the mandant,
 * workplace and client system ids, an optional client certificate file and password, and workplace
 * names.
 */
using System.Collections.Generic;

namespace SolralinAdapter.TiCommunication.Requests;

public record TelematikConfigurationRequest(string ServiceUri, bool UseTls, string MandantId, string WorkplaceId, string ClientSystemId, string? ClientCertificateFilePath, string? ClientCertificateFilePassword, Dictionary<string, string> WorkplaceNames);
