/*
 * Hands out validators for identity-provider material. The certificate validator is resolved from
 * the container, while a signature validator is built new for each given key.
 */
using System.Security.Cryptography.X509Certificates;
using SolralinAdapter.Core.Validation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;

namespace SolralinAdapter.Authentication.Validation;

internal class ValidatorFactory : IValidatorFactory
{
    private readonly IServiceProvider _serviceProvider;
    
    public ValidatorFactory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public IValidator<X509Certificate2, Task> CreateIdPCertificateValidator()
    {
        // Throws if IIdentityProviderX509CertificateValidator is not registered. Since it is
        // registered as transient, each call yields a new instance.
        return _serviceProvider.GetRequiredService<IIdentityProviderX509CertificateValidator>();
    }

    public IValidator<string, SecurityToken> CreateIdPSignatureValidator(SecurityKey securityKey)
    {
        // Not taken from the container, because each validator is bound to the specific key passed
        // in.
        return new JwtSignatureValidator(securityKey);
    }
}
