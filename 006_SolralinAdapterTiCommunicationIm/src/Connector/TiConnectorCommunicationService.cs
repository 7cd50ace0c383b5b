/*
 * Exposes the connector's SOAP operations (signature, certificate, event, card, auth-signature and
 * encryption services) as async methods. Each method passes a lambda to ExecuteAsync, which
 * supplies a channel of the matching contract type and disposes of it afterwards. Most methods
 * unwrap the message envelope and return the inner response without inspecting it. GetCards, both
 * certificate reads and ExternalAuthenticate check Status.Result and throw on anything other than
 * OK.
 */
using System.ServiceModel;
using System.Text.Json;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using Solralin.CardService;
using Solralin.CertificateService;
using CertificateServiceV6_0_1 = Solralin.CertificateService_v6_0_1;
using SolralinAdapter.TiCommunication.Messages.Soap;
using Solralin.EventService;
using Solralin.SignatureService;
using ExternalAuthenticateResponse = Solralin.AuthSignatureService.ExternalAuthenticateResponse;
using CommunicationException = SolralinAdapter.Core.Exceptions.CommunicationException;

namespace SolralinAdapter.TiCommunication.Implementation.Connector;

internal class TiConnectorCommunicationService : ITiConnectorCommunicationService
{
    /// <summary>
    /// The factory is the only shared state. No channel is kept between calls.
    /// </summary>
    private readonly ITiConnectorChannelFactory _channelFactory;

    public TiConnectorCommunicationService(ITiConnectorChannelFactory channelFactory)
        => _channelFactory = channelFactory;

    public async Task<SignDocumentResponse> SignDocument(SignDocumentRequest request)
        => await ExecuteAsync<SignatureServicePortTypeChannel, SignDocumentResponse>(
            async channel => await channel.SignDocumentAsync(request));

    /// <summary>
    /// Returns the inner GetJobNumberResponse from the message wrapper. Its status is not checked
    /// here.
    /// </summary>
    public async Task<GetJobNumberResponse> GetJobNumber(GetJobNumberRequest getJobNumberRequest)
        => await ExecuteAsync<SignatureServicePortTypeChannel, GetJobNumberResponse>(
            async channel => (await channel.GetJobNumberAsync(getJobNumberRequest)).GetJobNumberResponse);

    public async Task<VerifyCertificateResponse> VerifyCertificate(
        VerifyCertificateRequest verifyCertificateRequest)
        => await ExecuteAsync<CertificateServicePortTypeChannel, VerifyCertificateResponse>(
            async channel => (await channel.VerifyCertificateAsync(verifyCertificateRequest)).
            VerifyCertificateResponse);

    public async Task<VerifyDocumentResponse> VerifyDocument(VerifyDocumentRequest request)
        => await ExecuteAsync<SignatureServicePortTypeChannel, VerifyDocumentResponse>(
            async channel => (await channel.VerifyDocumentAsync(request)).VerifyDocumentResponse);

    /// <summary>
    /// A result of OK still fails when the card list is null or empty. That case throws
    /// ValidationException, with a message naming the requested card type. Any non-OK result throws
    /// CommunicationException carrying the whole response serialized as JSON.
    /// </summary>
    public async Task<GetCardsResponse> GetCards(GetCardsRequest getCardsRequest)
        => await ExecuteAsync<EventServicePortTypeChannel, GetCardsResponse>(
            async channel =>
            {
                var cardsResponse = (await channel.GetCardsAsync(getCardsRequest));
                if (cardsResponse.GetCardsResponse.Status.Result == global::Solralin.EventService.Result.OK)
                {
                    if (cardsResponse.GetCardsResponse.Cards != null && cardsResponse.GetCardsResponse.Cards.Any())
                        return cardsResponse.GetCardsResponse;

                    throw new ValidationException($"No {getCardsRequest.GetCards.CardType} card in connector");
                }

                throw new CommunicationException("Error get smcb cards, error: " +
                                                 JsonSerializer.Serialize(cardsResponse.GetCardsResponse));
            });

    /// <summary>
    /// Reads a card certificate through the standard certificate service contract. A non-OK status
    /// throws CommunicationException with the card handle and the serialized response.
    /// </summary>
    public async Task<ReadCardCertificateResponse> GetSmcBCardCertificate(ReadCardCertificateRequest request)
        => await ExecuteAsync<CertificateServicePortTypeChannel, ReadCardCertificateResponse>(
            async channel =>
            {
                var certificateResponse =
                    (await channel.ReadCardCertificateAsync(request));
                if (certificateResponse.ReadCardCertificateResponse.Status.Result == global::Solralin.CertificateService.Result.OK)
                    return certificateResponse.ReadCardCertificateResponse;

                throw new CommunicationException(
                    $"Error retrieving certificate for card {request.ReadCardCertificate.CardHandle}, error: " +
                    JsonSerializer.Serialize(certificateResponse.ReadCardCertificateResponse));
            });

    /// <summary>
    /// Uses the v6.0.1 certificate service contract, which has its own channel and result types. A
    /// non-OK status throws EccCertificateException rather than CommunicationException, so this
    /// failure has a type of its own.
    /// </summary>
    public async Task<CertificateServiceV6_0_1.ReadCardCertificateResponse> GetSmcBCardEccCertificate(
        CertificateServiceV6_0_1.ReadCardCertificateRequest request)
        => await ExecuteAsync<CertificateServiceV6_0_1.CertificateServicePortTypeChannel, CertificateServiceV6_0_1.ReadCardCertificateResponse>(
            async channel =>
            {
                var certificateResponse =
                    (await channel.ReadCardCertificateAsync(request));
                if (certificateResponse.ReadCardCertificateResponse.Status.Result == CertificateServiceV6_0_1.Result.OK)
                    return certificateResponse.ReadCardCertificateResponse;

                throw new EccCertificateException(
                    $"Error retrieving ECC certificate for card {request.ReadCardCertificate.CardHandle}, error: " +
                    JsonSerializer.Serialize(certificateResponse.ReadCardCertificateResponse));
            });

    public async Task<GetPinStatusResponse> GetPinStatus(GetPinStatusRequest request)
        => await ExecuteAsync<CardServicePortTypeChannel, GetPinStatusResponse>(
            async channel => (await channel.GetPinStatusAsync(request)).GetPinStatusResponse);
    
    /// <summary>
    /// On a non-OK result only the Status part is serialized into the exception message, not the
    /// full response.
    /// </summary>
    public async Task<ExternalAuthenticateResponse> ExternalAuthenticate(global::Solralin.AuthSignatureService.ExternalAuthenticateRequest request)
        => await ExecuteAsync<global::Solralin.AuthSignatureService.AuthSignatureServicePortTypeChannel, ExternalAuthenticateResponse>(
            async channel =>
            {
                var externalAuthenticateResponse =
                    (await channel.ExternalAuthenticateAsync(request));
                if (externalAuthenticateResponse.ExternalAuthenticateResponse.Status.Result
                    == global::Solralin.AuthSignatureService.Result.OK)
                    return externalAuthenticateResponse.ExternalAuthenticateResponse;

                throw new CommunicationException(
                    $"Error external authenticate: {request.ExternalAuthenticate.CardHandle}, error: " +
                    JsonSerializer.Serialize(externalAuthenticateResponse.ExternalAuthenticateResponse.Status));
            });
    
    /// <summary>
    /// Encrypt and decrypt both use the encryption service channel. They return the inner response
    /// without a status check, so errors surface through the response's Status, which the mappers
    /// turn into trace codes.
    /// </summary>
    public async Task<global::Solralin.EncryptionService.EncryptDocumentResponse> EncryptDocument(
        global::Solralin.EncryptionService.EncryptDocumentRequest request)
        => await ExecuteAsync<global::Solralin.EncryptionService.EncryptionServicePortTypeChannel, global::Solralin.EncryptionService.EncryptDocumentResponse>(
            async channel => (await channel.EncryptDocumentAsync(request)).EncryptDocumentResponse);

    public async Task<global::Solralin.EncryptionService.DecryptDocumentResponse> DecryptDocument(global::Solralin.EncryptionService.DecryptDocumentRequest request)
        => await ExecuteAsync<global::Solralin.EncryptionService.EncryptionServicePortTypeChannel, global::Solralin.EncryptionService.DecryptDocumentResponse>(
            async channel => (await channel.DecryptDocumentAsync(request)).DecryptDocumentResponse);

    /// <summary>
    /// Every call gets a fresh channel from the factory, and the result passes through
    /// EnsureSoapResponse before it is returned. The channel is closed after the call, or aborted
    /// when it has faulted.
    /// </summary>
    private async Task<TResponse> ExecuteAsync<TChannel, TResponse>(Func<TChannel, Task<TResponse>> func)
        where TChannel : IClientChannel
    {
        // The channel is created outside the try block, so a failure in the factory leaves nothing
        // to close.
        var channel = await _channelFactory.CreateCommunication<TChannel>();
        try
        {
            // EnsureSoapResponse wraps the task before it is awaited, so its handling applies to
            // the lambda's whole result, including the exceptions the lambdas throw.
            return await func(channel).EnsureSoapResponse();
        }
        finally
        {
            // Calling Close on a faulted WCF channel throws, and that exception would replace the
            // original one leaving the finally block. A faulted channel is therefore aborted
            // instead.
            if (channel.State == CommunicationState.Faulted)
                channel.Abort();
            else
                channel.Close();
        }
    }
}
