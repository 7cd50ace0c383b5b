using System.Security.Cryptography.X509Certificates;
using SolralinAdapter.TiCommunication.Responses;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;

/// <summary>
/// The connector's SOAP operations the adapter uses; each returns the unwrapped answer.
/// </summary>
internal interface ITiConnectorCommunicationService
{
    Task<Solralin.SignatureService.SignDocumentResponse> SignDocument(Solralin.SignatureService.SignDocumentRequest request);
    Task<Solralin.SignatureService.GetJobNumberResponse> GetJobNumber(Solralin.SignatureService.GetJobNumberRequest getJobNumberRequest);
    Task<Solralin.CertificateService.VerifyCertificateResponse> VerifyCertificate(Solralin.CertificateService.VerifyCertificateRequest verifyCertificateRequest);
    Task<Solralin.SignatureService.VerifyDocumentResponse> VerifyDocument(Solralin.SignatureService.VerifyDocumentRequest request);
    Task<Solralin.EventService.GetCardsResponse> GetCards(Solralin.EventService.GetCardsRequest getCardsRequest);
    Task<Solralin.CertificateService.ReadCardCertificateResponse> GetSmcBCardCertificate(Solralin.CertificateService.ReadCardCertificateRequest request);
    Task<Solralin.CertificateService_v6_0_1.ReadCardCertificateResponse> GetSmcBCardEccCertificate(Solralin.CertificateService_v6_0_1.ReadCardCertificateRequest request);
    Task<Solralin.CardService.GetPinStatusResponse> GetPinStatus(Solralin.CardService.GetPinStatusRequest request);
    Task<Solralin.AuthSignatureService.ExternalAuthenticateResponse> ExternalAuthenticate(Solralin.AuthSignatureService.ExternalAuthenticateRequest request);
    Task<Solralin.EncryptionService.EncryptDocumentResponse> EncryptDocument(Solralin.EncryptionService.EncryptDocumentRequest request);
    Task<Solralin.EncryptionService.DecryptDocumentResponse> DecryptDocument(Solralin.EncryptionService.DecryptDocumentRequest request);
}

/// <summary>
/// Loads the client certificate (and, from PEM, the server certificates) for TLS to the connector.
/// </summary>
public interface ICertificateFinderService
{
    X509Certificate2 ClientCertificate { get; }
    X509Certificate2Collection ServerCertificates { get; }
    void ReadCertificateFile(string path, string password, string clientSubject = "CS_WA");
}

public interface IPemCertificateService
{
    X509Certificate2? ClientCertificate { get; }
    X509Certificate2Collection? ServerCertificates { get; }
    void SetClientSubject(string clientSubject);
    string WriteCertificateFile(string base64Content);
    void ReadCertificateFile(string certificateFile, string password);
    void ReadBase64PemCertificate(string base64Content, string password);
}

/// <summary>
/// What the connector's service directory (connector.sds) tells.
/// </summary>
internal interface ITiConnectorServiceInformation
{
    Task<ProductInformationResponse> GetProductInformation();

    /// <summary>
    /// The address of the configured version of the named service.
    /// </summary>
    Task<string> GetEndpointAddress(string serviceName);
}

/// <summary>
/// Throws when the connector's product version is not among the supported ones.
/// </summary>
internal interface IProductVersionValidator
{
    Task Validate();
}
