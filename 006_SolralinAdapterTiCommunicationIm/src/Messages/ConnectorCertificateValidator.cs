/*
 * Accepts a server certificate only if a chain can be built for it and one of the chain's elements
 * is among the configured server certificates. Those certificates are also offered as extra chain
 * material.
 */
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using SolralinAdapter.Core.Exceptions;

namespace SolralinAdapter.TiCommunication.Implementation.Messages;

internal class ConnectorCertificateValidator : System.IdentityModel.Selectors.X509CertificateValidator
{
    private readonly X509Certificate2Collection _serverCertificates;

    public ConnectorCertificateValidator(X509Certificate2Collection serverCertificates)
    {
        _serverCertificates = serverCertificates;
    }

    public override void Validate(X509Certificate2 certificate)
    {
        if (certificate == null)
        {
            throw new System.ArgumentNullException(nameof(certificate));
        }

        var x509Chain = new X509Chain();
        x509Chain.ChainPolicy.ExtraStore.AddRange(_serverCertificates);
        x509Chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
        // Chains ending in a root outside the system store still build, and revocation is not
        // consulted, so the match against the configured set decides.
        x509Chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;

        // With an empty configured set no element can match, so every certificate is rejected.
        if (!x509Chain.Build(certificate)
            || !x509Chain.ChainElements.Any(element => _serverCertificates.Contains(element.Certificate)))
        {
            throw new HttpBaseException(HttpStatusCode.InternalServerError, "Invalid server certificate: "
                 + string.Join(System.Environment.NewLine, x509Chain.ChainStatus.Select(s => s.StatusInformation)));
        }
    }
}
