namespace SolralinAdapter.TiCommunication;

/// <summary>
/// The connector's verdict on a certificate.
/// </summary>
public enum VerifyCertificateStatus
{
    VALID,
    INCONCLUSIVE,
    INVALID
}
