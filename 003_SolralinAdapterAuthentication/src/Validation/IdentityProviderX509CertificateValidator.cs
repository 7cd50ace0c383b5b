/*
 * Certificate validator for the identity provider that adds no logic of its own. It only passes
 * the certificate service and a fixed role OID to the shared X509 base validator.
 */
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Validation;

namespace SolralinAdapter.Authentication.Validation;

internal class IdentityProviderX509CertificateValidator : X509CertificateValidatorBase, IIdentityProviderX509CertificateValidator
{
    private const string RoleOid = "1.2.276.0.76.4.260";
    
    public IdentityProviderX509CertificateValidator(ICertificateService certificateService) : base(certificateService, RoleOid)
    {
    }
}
