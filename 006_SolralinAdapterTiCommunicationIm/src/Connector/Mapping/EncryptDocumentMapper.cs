/*
 * Builds the connector's SOAP encrypt request from the adapter's encrypt request, and reduces the
 * SOAP reply to the encrypted value plus error trace codes. It mirrors the decrypt mapping. The
 * difference is that the card handle here selects the recipient certificate used for encryption,
 * not a private key.
 */
using System.Linq;
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;
using EncryptDocument = Solralin.EncryptionService.EncryptDocument;
using ConnectorEncryptDocumentRequest = Solralin.EncryptionService.EncryptDocumentRequest;
using ConnectorEncryptDocumentResponse = Solralin.EncryptionService.EncryptDocumentResponse;
using DocumentType1 = Solralin.EncryptionService.DocumentType1;
using Base64Data = Solralin.EncryptionService.Base64Data;
using ContextType = Solralin.EncryptionService.ContextType;
using Error = Solralin.EncryptionService.Error;
using EncryptDocumentRecipientKeys = Solralin.EncryptionService.EncryptDocumentRecipientKeys;
using KeyOnCardType = Solralin.EncryptionService.KeyOnCardType;
using KeyOnCardTypeCrypt = Solralin.EncryptionService.KeyOnCardTypeCrypt;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping;

internal class EncryptDocumentMapper
    : IMapper<EncryptDocumentRequest, ConnectorEncryptDocumentRequest>, IMapper<ConnectorEncryptDocumentResponse, EncryptDocumentResponse>
{
    /// <summary>
    /// Context identifiers that are null are sent as empty strings. The payload is labelled UTF-8
    /// plain text. The recipient is given only as a certificate on the card named by CardHandle,
    /// with Crypt set explicitly to NONE and CryptSpecified set to true so the value is actually
    /// written.
    /// </summary>
    public ConnectorEncryptDocumentRequest Map(EncryptDocumentRequest source, Context context)
        => new()
        {
            EncryptDocument = new EncryptDocument
            {
                Context = new ContextType
                {
                    WorkplaceId = context.WorkplaceId ?? string.Empty,
                    ClientSystemId = context.ClientSystemId ?? string.Empty,
                    MandantId = context.MandantId ?? string.Empty,
                },
                Document = new DocumentType1
                {
                    Item = new Base64Data
                    {
                        Value = source.DocumentData,
                        MimeType = "text/plain; charset=utf-8"
                    }
                },
                RecipientKeys = new EncryptDocumentRecipientKeys
                {
                    CertificateOnCard = new KeyOnCardType
                    {
                        CardHandle = source.CardHandle,
                        Crypt = KeyOnCardTypeCrypt.NONE,
                        CryptSpecified = true
                    }
                }
            }
        };

    public EncryptDocumentResponse Map(ConnectorEncryptDocumentResponse source, Context context)
    {
        // The trace stays null when no error is reported. For example, an error with two trace
        // entries yields a two-element array of their codes.
        string[]? errorTrace = source.Status.Error?.Trace.Select(t => t.Code).ToArray();
        // A document item that is not Base64Data produces a null encrypted value instead of an
        // exception.
        return new EncryptDocumentResponse((source.Document.Item as Base64Data)?.Value, errorTrace);
    }
}
