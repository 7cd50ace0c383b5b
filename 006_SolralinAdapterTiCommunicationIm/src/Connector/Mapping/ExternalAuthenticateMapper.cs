/*
 * Builds the connector's external-authenticate SOAP request from the adapter's request: card
 * handle, raw data as octet-stream base64, and the caller context. It picks the signature-type URN
 * from the card's key kind.
 */
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Requests;
using BinaryDocumentType = Solralin.AuthSignatureService.BinaryDocumentType;
using ContextType = Solralin.AuthSignatureService.ContextType;
using ExternalAuthenticate = Solralin.AuthSignatureService.ExternalAuthenticate;
using ExternalAuthenticateOptionalInputs = Solralin.AuthSignatureService.ExternalAuthenticateOptionalInputs;
using ConnectorExternalAuthenticateRequest = Solralin.AuthSignatureService.ExternalAuthenticateRequest;
using Base64Data = Solralin.AuthSignatureService.Base64Data;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping;

internal class ExternalAuthenticateMapper : IMapper<ExternalAuthenticateRequest, ConnectorExternalAuthenticateRequest>
{
    public ConnectorExternalAuthenticateRequest Map(ExternalAuthenticateRequest source, Context context)
    {
        var optionalInputs = new ExternalAuthenticateOptionalInputs
        {
            SignatureType = GetSignatureType(source.isECC)
        };

        var binaryString = new BinaryDocumentType
        {
            Base64Data = new Base64Data
            {
                MimeType = "application/octet-stream",
                Value = source.Data,
            },
        };

        // Unlike the encryption mappers, the context identifiers are passed through unchanged, so
        // null values stay null.
        var contextType = new ContextType
        {
            ClientSystemId = context.ClientSystemId,
            WorkplaceId = context.WorkplaceId,
            MandantId = context.MandantId,
        };

        return new ConnectorExternalAuthenticateRequest
        {
            ExternalAuthenticate = new ExternalAuthenticate
            {
                CardHandle = source.CardHandle,
                OptionalInputs = optionalInputs,
                BinaryString = binaryString,
                Context = contextType,
            },
        };
    }

    /// <summary>
    /// Chooses the signature type from the key kind. isECC false gives the RFC 3447 (RSA) URN, and
    /// true gives the BSI TR-03111 ECDSA URN.
    /// </summary>
    private static string GetSignatureType(bool isECC)
    {
        if (!isECC)
        {
            return "urn:ietf:rfc:3447";
        }

        return "urn:bsi:tr:03111:ecdsa";
    }
}
