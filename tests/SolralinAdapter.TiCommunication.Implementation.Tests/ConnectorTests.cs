/*
 * Exercises the connector services through a shared StandIn fixture, whose Get hands out a service
 * interface, optionally with a configuration override or a change to the service registrations.
 * The tests cover card listing, PIN status, certificate reading and verification, external
 * authentication, batched signing, and encryption and decryption against the card handles SMC-B-1
 * and HBA-1. They also check that version validation and connector errors surface as exceptions.
 * The last test wraps the channel factory in a recorder to check that each call's channel ends up
 * closed.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using CommunicationState = System.ServiceModel.CommunicationState;
using IClientChannel = System.ServiceModel.IClientChannel;
using Microsoft.Extensions.DependencyInjection;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Messages.Soap;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;

public class ConnectorTests(StandIn standIn) : IClassFixture<StandIn>
{
    [Fact]
    public async Task ListsSmcbAndHbaCards()
    {
        var events = standIn.Get<IEventService>();
        // Exactly one SMC-B card is expected, and the HBA lookup is keyed by the workplace "ws1".
        Assert.Equal(["SMC-B-1"], (await events.GetSmcBCardInfos()).Select(c => c.CardHandle));
        Assert.Equal("HBA-1", (await events.GetHbaCardInfo("ws1"))!.CardHandle);
    }

    [Fact]
    public async Task ReadsSmcbPinStatus() =>
        Assert.Equal(PinStatus.VERIFIED, (await standIn.Get<ICardService>().GetSmcbPinStatus()).PinStatus);

    [Fact]
    public async Task ReadsEccCertificateElseRsa()
    {
        var certificates = standIn.Get<ICertificateService>();
        var smcb = await certificates.GetCertificate(new ReadCardCertificateRequest("SMC-B-1", CertificateReference.C_AUT_CMS_2048));
        var hba = await certificates.GetCertificate(new ReadCardCertificateRequest("HBA-1", CertificateReference.CH_AUT));
        // Each answer must hold exactly one certificate: an ECDSA key for the SMC-B and an RSA key
        // for the HBA.
        Assert.NotNull(X509CertificateLoader.LoadCertificate(smcb.Certificates.Single().Data).GetECDsaPublicKey());
        Assert.NotNull(X509CertificateLoader.LoadCertificate(hba.Certificates.Single().Data).GetRSAPublicKey());
    }

    [Fact]
    public async Task VerifiesCertificatesWithTheirRoles()
    {
        var certificates = standIn.Get<ICertificateService>();
        var card = (await certificates.GetCertificate(new ReadCardCertificateRequest("SMC-B-1"))).Certificates[0].Data;
        var valid = await certificates.VerifyCertificate(new VerifyCertificateRequest(DateTime.UtcNow, card));
        using var key = ECDsa.Create();
        // A freshly made self-signed certificate chains to nothing the connector knows, so it must
        // come back INVALID.
        var foreign = new CertificateRequest("CN=x", key, HashAlgorithmName.SHA256).CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddDays(1));
        var invalid = await certificates.VerifyCertificate(new VerifyCertificateRequest(DateTime.UtcNow, foreign.RawData));
        // The valid card certificate must carry exactly one role entry, equal to the given string.
        Assert.Equal((VerifyCertificateStatus.VALID, "1.2.276.0.76.4.54"), (valid.VerifyCertificateStatus, valid.RoleList.Single()));
        Assert.Equal(VerifyCertificateStatus.INVALID, invalid.VerifyCertificateStatus);
    }

    [Fact]
    public async Task ExternalAuthenticateSignsWithTheCardKey()
    {
        var hash = SHA256.HashData("challenge"u8);
        var signature = await standIn.Get<IAuthSignatureService>().ExternalAuthenticate(new ExternalAuthenticateRequest("SMC-B-1", hash, true));
        var certificate = await standIn.Get<ICertificateService>().GetCertificate(new ReadCardCertificateRequest("SMC-B-1"));
        var key = X509CertificateLoader.LoadCertificate(certificate.Certificates[0].Data).GetECDsaPublicKey()!;
        // The signature must be a DER-encoded sequence, so it is checked against that format
        // rather than raw r‖s bytes.
        Assert.True(key.VerifyHash(hash, signature, DSASignatureFormat.Rfc3279DerSequence));
    }

    [Fact]
    public async Task SignsInBatchesOfFiftyAndVerifies()
    {
        var signatures = standIn.Get<ISignatureService>();
        // 51 documents, each with the single byte i as content, so one more than fits into a batch
        // of fifty.
        var payloads = Enumerable.Range(0, 51).Select(i => new SignDocumentRequestPayload($"D{i}", $"R{i}", "Rezept", [(byte)i])).ToArray();
        var batches = await signatures.SignDocument(new SignDocumentRequest("HBA-1", "ws1", false, payloads)).ToListAsync();

        // The stream yields one response per batch: 50 payloads, then the 51st alone, each batch
        // under its own job number.
        Assert.Equal([50, 1], batches.Select(b => b.SignDocumentResponsePayloads.Count));
        Assert.NotEqual(batches[0].Jobnumber, batches[1].Jobnumber);
        var last = Assert.IsType<SignDocumentSuccessPayload>(batches[1].SignDocumentResponsePayloads.Single());
        var cms = new SignedCms();
        cms.Decode(last.EncodedDocument);
        // The last payload has index 50, so its request id is "R50" and its signed content is the
        // byte 50.
        Assert.Equal("R50", last.RequestId);
        Assert.Equal([50], cms.ContentInfo.Content);
        // Passes if verification of the produced CMS does not throw.
        await signatures.VerifyDocument(new VerifyDocumentRequest(last.EncodedDocument));
    }

    [Fact]
    public async Task EncryptsAndDecryptsForTheCard()
    {
        var encryption = standIn.Get<IEncryptionService>();
        var encrypted = await encryption.Encrypt(new EncryptDocumentRequest("SMC-B-1", "Rezept"u8.ToArray()));
        var decrypted = await encryption.Decrypt(new DecryptDocumentRequest("SMC-B-1", encrypted.EncryptedData));
        Assert.True(encrypted.Succeded && decrypted.Succeded);
        Assert.Equal("Rezept"u8.ToArray(), decrypted.DecryptedData);
    }

    [Fact]
    public async Task RefusesUnsupportedConnectorVersion() =>
        await Assert.ThrowsAsync<ValidationException>(() =>
            standIn.Get<ICardService>(("Application:TiConnector:SupportedProductVersions:0", "4.")).GetSmcbPinStatus());

    [Fact]
    public async Task ConnectorErrorBecomesCommunicationException()
    {
        var error = await Assert.ThrowsAsync<CommunicationException>(() =>
            standIn.Get<IEncryptionService>().Decrypt(new DecryptDocumentRequest("NO-CARD", [1])));
        // "NO-CARD" names no card; the connector's fault must reach the caller as a
        // CommunicationException that still names the handle.
        Assert.Contains("NO-CARD", error.Message);
    }

    [Fact]
    public async Task ClosesEachChannelAfterItsCallAlsoOnError()
    {
        var channels = new List<IClientChannel>();
        var encryption = standIn.Get<IEncryptionService>(services =>
        {
            // The last registration is the one the container resolves, so its implementation type
            // is the factory to wrap.
            var factoryType = services.Last(d => d.ServiceType == typeof(ITiConnectorChannelFactory)).ImplementationType!;
            // ActivatorUtilities builds the real factory with its constructor dependencies taken
            // from the provider, and the recorder decorates it.
            services.AddTransient<ITiConnectorChannelFactory>(provider =>
                new RecordingChannelFactory((ITiConnectorChannelFactory)ActivatorUtilities.CreateInstance(provider, factoryType), channels));
        });
        await encryption.Encrypt(new EncryptDocumentRequest("SMC-B-1", [1]));
        await Assert.ThrowsAsync<CommunicationException>(() => encryption.Decrypt(new DecryptDocumentRequest("NO-CARD", [1])));
        // One successful and one failing call give exactly two channels, and both must be Closed,
        // including the one whose call failed.
        Assert.Equal(2, channels.Count);
        Assert.All(channels, channel => Assert.Equal(CommunicationState.Closed, channel.State));
    }

    private sealed class RecordingChannelFactory(ITiConnectorChannelFactory inner, List<IClientChannel> channels) : ITiConnectorChannelFactory
    {
        public async Task<TClientChannel> CreateCommunication<TClientChannel>() where TClientChannel : IClientChannel
        {
            // Forwards to the real factory and only records the channel, so the channel's lifetime
            // is left as the services handle it.
            var channel = await inner.CreateCommunication<TClientChannel>();
            channels.Add(channel);
            return channel;
        }
    }
}
