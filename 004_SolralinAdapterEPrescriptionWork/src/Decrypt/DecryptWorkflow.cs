using System.Text;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.EPrescription.Workflows.Decrypt;

/// <summary>
/// Decrypts a document encrypted for the practice with the SMC-B's key, on the connector.
/// </summary>
internal class DecryptWorkflow(IEventService eventService, IEncryptionService encryptionService) : IWorkflow<DecryptResponse, DecryptRequest>
{
    public async Task<DecryptResponse> ExecuteAsync(DecryptRequest request)
    {
        // Without an SMC-B in the connector nothing can be decrypted, so this fails before any
        // connector call.
        var card = await eventService.GetSmcBCardInfo() ?? throw new CommunicationException("No SMC-B card found.");
        // Data that is not Base64 throws FormatException here.
        var response = await encryptionService.Decrypt(new DecryptDocumentRequest(card.CardHandle, Convert.FromBase64String(request.Data)));
        if (!response.Succeded)
        {
            throw new CommunicationException($"Decryption failed. Connector ErrorCode(s): {string.Join(',', response.ErrorCodes)}.");
        }

        // The decrypted bytes are read as UTF-8 text.
        return new DecryptResponse(Encoding.UTF8.GetString(response.DecryptedData));
    }
}
