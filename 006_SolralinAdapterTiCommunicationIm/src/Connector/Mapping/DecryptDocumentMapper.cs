/*
 * Translates the adapter's decrypt request into the connector encryption service's SOAP decrypt
 * request, and the SOAP reply back into the adapter's response. Outbound, it copies the caller
 * context, wraps the document as base64 data, and names the card that holds the private key.
 * Inbound, it keeps only the decrypted value and the error trace codes.
 */
using System.Linq;
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;
using ContextType = Solralin.EncryptionService.ContextType;
using DecryptDocument = Solralin.EncryptionService.DecryptDocument;
using ConnectorDecryptDocumentRequest = Solralin.EncryptionService.DecryptDocumentRequest;
using ConnectorDecryptDocumentResponse = Solralin.EncryptionService.DecryptDocumentResponse;
using DocumentType1 = Solralin.EncryptionService.DocumentType1;
using KeyOnCardType = Solralin.EncryptionService.KeyOnCardType;
using KeyOnCardTypeCrypt = Solralin.EncryptionService.KeyOnCardTypeCrypt;
using Base64Data = Solralin.EncryptionService.Base64Data;
using Error = Solralin.EncryptionService.Error;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping;

internal class DecryptDocumentMapper
    : IMapper<DecryptDocumentRequest, ConnectorDecryptDocumentRequest>, IMapper<ConnectorDecryptDocumentResponse, DecryptDocumentResponse>
{
    /// <summary>
    /// Null context identifiers become empty strings. The MIME type is fixed to UTF-8 plain text
    /// whatever the data holds. CryptSpecified is set alongside Crypt so that the explicit NONE
    /// value is serialized instead of being omitted.
    /// </summary>
    public ConnectorDecryptDocumentRequest Map(DecryptDocumentRequest source, Context context)
        => new()
        {
            DecryptDocument = new DecryptDocument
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
                PrivateKeyOnCard = new KeyOnCardType
                {
                    CardHandle = source.CardHandle,
                    Crypt = KeyOnCardTypeCrypt.NONE,
                    CryptSpecified = true
                }
            }
        };

    public DecryptDocumentResponse Map(ConnectorDecryptDocumentResponse source, Context context)
    {
        // When the status carries no error, the trace is null rather than an empty array.
        // Otherwise it holds one code per trace entry, in trace order.
        string[]? errorTrace = source.Status.Error?.Trace.Select(t => t.Code).ToArray();
        // The document value comes through only when the item is Base64Data. Any other item type
        // yields a null value.
        return new DecryptDocumentResponse((source.Document.Item as Base64Data)?.Value, errorTrace);
    }
}
