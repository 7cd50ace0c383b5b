/*
 * Certificate validator that takes all of its checking from X509CertificateValidatorBase,
 * supplying the certificate service and the fixed RoleOid constant as base constructor arguments.
 */
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Validation;
using System.Security.Cryptography.X509Certificates;

namespace SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment.Validation;

/// <inheritdoc cref="X509CertificateValidatorBase" />
internal class VauX509CertificateValidator : X509CertificateValidatorBase, IVauX509CertificateValidator
{
    private const string RoleOid = "1.2.276.0.76.4.258";


    /// <inheritdoc />
    public VauX509CertificateValidator(ICertificateService certificateService)
        : base(certificateService, RoleOid)
    {
    }
}
