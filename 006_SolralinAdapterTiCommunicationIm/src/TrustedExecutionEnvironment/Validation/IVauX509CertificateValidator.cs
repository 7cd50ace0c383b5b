using System.Security.Cryptography.X509Certificates;
using SolralinAdapter.Core.Validation;

namespace SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment.Validation;

/// <summary>
/// Checks that a certificate is the e-prescription service's trusted-environment certificate.
/// </summary>
internal interface IVauX509CertificateValidator : IValidator<X509Certificate2, Task>
{
}
