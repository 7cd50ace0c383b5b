/*
 * Encrypts and decrypts documents through the connector. Both operations follow the same fixed
 * sequence: validate the request, load the connector configuration, map the adapter request to its
 * SOAP counterpart, call the communication service, and map the SOAP reply back. The same
 * configuration instance is used for both mappings of a call. No state is kept between calls apart
 * from the injected collaborators.
 */
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Connector.Extensions;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;

namespace SolralinAdapter.TiCommunication.Implementation.Connector;

internal class EncryptionService : IEncryptionService
{
    private readonly IMapper _mapper;
    private readonly ITiConnectorCommunicationService _tiConnectorCommunicationService;
    private readonly ITiConnectorConfigurationProvider _configurationProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="EncryptionService"/> class.
    /// </summary>
    /// <param name="mapper">The mapper.</param>
    /// <param name="tiConnectorCommunicationService">The ti connector communication service.</param>
    /// <param name="configurationProvider">The configuration provider.</param>
    public EncryptionService(IMapper mapper, 
                             ITiConnectorCommunicationService tiConnectorCommunicationService, 
                             ITiConnectorConfigurationProvider configurationProvider)
    {
        _mapper = mapper;
        _tiConnectorCommunicationService = tiConnectorCommunicationService;
        _configurationProvider = configurationProvider;
    }

    /// <inheritdoc />
    public async Task<EncryptDocumentResponse> Encrypt(EncryptDocumentRequest request)
    {
        // Validation comes first, so an invalid request fails before the configuration is loaded
        // or the connector is called.
        request.Validate();
        var configuration = await _configurationProvider.GetConfiguration();
        // The configuration is passed to the mapper, so the SOAP request is built from both the
        // caller's data and the current connector settings.
        var soapRequest = _mapper.Map<EncryptDocumentRequest, Solralin.EncryptionService.EncryptDocumentRequest>(request, configuration);
        // Any exception raised by the communication service reaches the caller unchanged, because
        // nothing here catches it.
        var soapResponse = await _tiConnectorCommunicationService.EncryptDocument(soapRequest);
        return _mapper.Map<Solralin.EncryptionService.EncryptDocumentResponse, EncryptDocumentResponse>(soapResponse, configuration);
    }

    /// <inheritdoc />
    public async Task<DecryptDocumentResponse> Decrypt(DecryptDocumentRequest request)
    {
        request.Validate();
        var configuration = await _configurationProvider.GetConfiguration();
        // Decryption reuses the EncryptionService SOAP namespace; only the request and response
        // types differ from Encrypt.
        var soapRequest = _mapper.Map<DecryptDocumentRequest, Solralin.EncryptionService.DecryptDocumentRequest>(request, configuration);
        var soapResponse = await _tiConnectorCommunicationService.DecryptDocument(soapRequest);
        // The reply is mapped with the configuration loaded for this call, not with a cached copy.
        return _mapper.Map<Solralin.EncryptionService.DecryptDocumentResponse, DecryptDocumentResponse>(soapResponse, configuration);
    }
}
