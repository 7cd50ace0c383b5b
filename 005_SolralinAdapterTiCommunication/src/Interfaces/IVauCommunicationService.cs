namespace SolralinAdapter.TiCommunication.Interfaces;

public interface IVauCommunicationService
{
    /// <summary>
    /// The encryption certificate of the e-prescription service's trusted environment (DER).
    /// </summary>
    Task<byte[]> GetPublicEncryptionCertificate();
}
