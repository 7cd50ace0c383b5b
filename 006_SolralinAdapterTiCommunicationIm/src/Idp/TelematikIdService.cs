/*
 * Resolves the Telematik ID, preferring a fixed configuration value and otherwise reading it from
 * the access token's idNummer claim. The configuration is checked first, so when a value is
 * configured no token is requested.
 */
using SolralinAdapter.Authentication.Services.Interfaces;
using SolralinAdapter.TiCommunication.Interfaces;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.IdentityModel.JsonWebTokens;
using System.Security.Claims;
using System.Threading.Tasks;

namespace SolralinAdapter.TiCommunication.Implementation.Idp;

/// <inheritdoc cref="ITelematikIdService"/>
internal class TelematikIdService : ITelematikIdService
{
    private readonly IConfiguration _configuration;
    private readonly IAuthenticationService _authenticationService;
    private readonly ILogger<TelematikIdService> _logger;

    /// <inheritdoc />
    public TelematikIdService(ILogger<TelematikIdService> logger, IConfiguration configuration, IAuthenticationService authenticationService)
    {
        _logger = logger;
        _configuration = configuration;
        _authenticationService = authenticationService;
    }

    /// <inheritdoc />
    public async Task<TelematikId> GetTelematikIdAsync()
    {
        var telematikId = _configuration["Application:TelematikId"];


        // Null, empty or whitespace-only values count as unset and fall through to the token path.
        if (!string.IsNullOrWhiteSpace(telematikId))
        {
            _logger.LogDebug("Use Telematik ID {telematikId} from configuration file.", telematikId);
            return new TelematikId(telematikId);
        }

        var accessToken = await _authenticationService.GetAccessToken(false);

        var jwt = new JsonWebToken(accessToken.TokenData);

        // Only the idNummer claim is read; a token lacking it ends in the ArgumentException below.
        if (jwt.TryGetClaim("idNummer", out Claim claim))
        {
            return new TelematikId(claim.Value);
        }

        throw new System.ArgumentException("Unable to read telematik id from Access-Token.");



    }
}
