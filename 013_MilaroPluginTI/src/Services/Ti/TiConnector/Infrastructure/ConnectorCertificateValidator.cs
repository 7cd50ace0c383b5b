/*
 * Validates a TLS server certificate by building its chain with the configured server certificates
 * as extra material, and throws when the chain fails to build or ends at an anchor that is neither
 * system-trusted nor configured.
 */
using System.IdentityModel.Selectors;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using SolralinAdapter.Core.Exceptions;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public class ConnectorCertificateValidator : X509CertificateValidator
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
            throw new ArgumentNullException(nameof(certificate));
        }

        // Rebuild certificate chain, validate using user added certificates, that are unknown to the system
        var chain = new X509Chain();
        // The configured certificates let the chain reach intermediates or roots that the machine
        // stores lack.
        chain.ChainPolicy.ExtraStore.AddRange(_serverCertificates);
        chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
        // This flag lets Build report success for a chain with an unknown root, so
        // IsAnchoredInTrustedStore below decides whether such a chain is still accepted.
        chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;

        if (chain.Build(certificate) && IsAnchoredInTrustedStore(chain))
            return;

        // Each chain status message goes on its own line; with no statuses the message ends after
        // the colon.
        throw new HttpBaseException(HttpStatusCode.InternalServerError,
            $"Invalid server certificate: {string.Join(Environment.NewLine, chain.ChainStatus.Select(s => s.StatusInformation))}"
        );
    }

    // A chain without a system-trusted root is only accepted if it contains one of the user added certificates
    private bool IsAnchoredInTrustedStore(X509Chain chain)
    {
        // Either flag marks a chain whose top certificate the system does not trust.
        const X509ChainStatusFlags untrustedAnchor = X509ChainStatusFlags.UntrustedRoot | X509ChainStatusFlags.PartialChain;
        if (chain.ChainStatus.All(s => (s.Status & untrustedAnchor) == 0))
            return true;

        // For example, a chain ending at a self-signed root that is in the configured collection
        // carries UntrustedRoot but passes here; the same chain with an unlisted root fails.
        return chain.ChainElements.Cast<X509ChainElement>()
            .Any(element => _serverCertificates.Contains(element.Certificate));
    }
}
