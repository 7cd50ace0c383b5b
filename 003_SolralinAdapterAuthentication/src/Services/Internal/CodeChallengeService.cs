/*
 * Fetches the login challenge from the identity provider's start URI and verifies it before use.
 * The raw response is deserialized into a ChallengeToken. Its challenge JWT is then checked
 * against the IdP's public signing key, which comes from the keys service after that service's
 * certificate validation. The result pairs the challenge data with the validated token's ValidTo,
 * which the caller uses as the deadline for the following steps.
 */
using SolralinAdapter.Authentication.Internal;
using SolralinAdapter.Authentication.Services.Internal.Interfaces;
using SolralinAdapter.Authentication.Validation;
using SolralinAdapter.TiCommunication.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;
using System.Text.Json;

namespace SolralinAdapter.Authentication.Services.Internal;

internal class CodeChallengeService : ICodeChallengeService
{
    private readonly IDiscoveryDocumentSecurityKeysService _discoveryDocumentSecurityKeysService;
    private readonly IIdentityProviderCommunicationService _identityProviderCommunicationService;
    private readonly ILogger<CodeChallengeService> _logger;
    private readonly IValidatorFactory _validatorFactory;
    public CodeChallengeService(
        IDiscoveryDocumentSecurityKeysService discoveryDocumentSecurityKeysService,
        IIdentityProviderCommunicationService identityProviderCommunicationService,
        IValidatorFactory validatorFactory,
        ILogger<CodeChallengeService> logger)
    {
        _discoveryDocumentSecurityKeysService = discoveryDocumentSecurityKeysService;
        _identityProviderCommunicationService = identityProviderCommunicationService;
        _validatorFactory = validatorFactory;
        _logger = logger;
    }

    public async Task<CodeChallengeState> GetAuthenticationChallenge(string codeVerifierStartUri)
    {
        var data = await _identityProviderCommunicationService.GetCodeChallenge(codeVerifierStartUri);
        _logger.LogDebug("Received code challenge data from idp.");
        
        // A JSON literal null yields null and becomes an ArgumentException naming the start URI.
        // Malformed JSON instead throws JsonException from the serializer.
        var challengeToken = JsonSerializer.Deserialize<ChallengeToken>(data)
                             ?? throw new ArgumentException("Invalid data from idp for url: " + codeVerifierStartUri, nameof(codeVerifierStartUri));
        _logger.LogDebug("Deserialized challenge token.");
        
        var signingKey = await _discoveryDocumentSecurityKeysService.GetPublicSigningKey();
        // The signature validator checks the signature and the lifetime and throws on failure, so
        // an expired or wrongly signed challenge never reaches the signing step.
        var securityToken = ValidateChallenge(challengeToken.challenge, signingKey);

        // ValidTo is taken from the validated token's exp claim, not from the raw deserialized
        // data.
        return new CodeChallengeState(challengeToken, securityToken.ValidTo);
    }

    private SecurityToken ValidateChallenge(string challenge, SecurityKey signingKey)
    {
        var validator = _validatorFactory.CreateIdPSignatureValidator(signingKey);
        _logger.LogDebug("Created validator of type: " + validator.GetType().FullName);
        return validator.Validate(challenge);
    }
}
