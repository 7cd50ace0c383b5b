/*
 * Produces an external authentication signature by sending a validated request to the connector
 * and unwrapping the raw signature bytes from its reply. ExternalAuthenticate validates the
 * request and loads the connector configuration. The mapper combines both into the connector's
 * request type, which is sent through the communication service.
 */
using System.Threading.Tasks;
using SolralinAdapter.TiCommunication.Implementation.Connector.Extensions;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using ExternalAuthenticateResponse = Solralin.AuthSignatureService.ExternalAuthenticateResponse;
using SolralinExternalAuthenticateRequest = Solralin.AuthSignatureService.ExternalAuthenticateRequest;
using Base64Signature = Solralin.AuthSignatureService.Base64Signature;

namespace SolralinAdapter.TiCommunication.Implementation.Connector
{
	internal class AuthSignatureService : IAuthSignatureService
    {
	    private readonly IMapper _mapper;
	    private readonly ITiConnectorCommunicationService _tiConnectorCommunicationService;
	    private readonly ITiConnectorConfigurationProvider _configurationProvider;

		public AuthSignatureService(
		    IMapper mapper,
		    ITiConnectorCommunicationService tiConnectorCommunicationService,
		    ITiConnectorConfigurationProvider configurationProvider)
	    {
		    _mapper = mapper;
		    _tiConnectorCommunicationService = tiConnectorCommunicationService;
		    _configurationProvider = configurationProvider;
	    }

	    /// <summary>
	    /// Returns the value of the Base64Signature in the response's signature object. If that
	    /// object holds any other item type, the as-cast yields null and null is returned.
	    /// </summary>
	    public async Task<byte[]> ExternalAuthenticate(ExternalAuthenticateRequest request)
	    {
		    // Validation runs before the configuration is loaded, so an invalid request never
		    // reaches the connector.
		    request.Validate();
		    var configuration = await _configurationProvider.GetConfiguration();
		    var solralinExternalAuthenticateRequest = _mapper.Map<ExternalAuthenticateRequest, SolralinExternalAuthenticateRequest>(request, configuration);
		    ExternalAuthenticateResponse response = await _tiConnectorCommunicationService.ExternalAuthenticate(solralinExternalAuthenticateRequest);
		    var responseBase64Signature = response.SignatureObject.Item as Base64Signature;
		    return responseBase64Signature?.Value;
	    }
		
    }
}
