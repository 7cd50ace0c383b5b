using System.Security.Cryptography.X509Certificates;
using Microsoft.IdentityModel.Tokens;
using SolralinAdapter.Core.Validation;

namespace SolralinAdapter.Authentication.Validation;

internal interface IValidatorFactory
{
    IValidator<X509Certificate2, Task> CreateIdPCertificateValidator();

    IValidator<string, SecurityToken> CreateIdPSignatureValidator(SecurityKey securityKey);
}

/// <summary>
/// Checks that a certificate is one of the identity provider's.
/// </summary>
internal interface IIdentityProviderX509CertificateValidator : IValidator<X509Certificate2, Task>
{
}
