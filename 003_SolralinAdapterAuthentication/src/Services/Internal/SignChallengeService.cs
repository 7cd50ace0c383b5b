/*
 * Signs an identity provider challenge with the SMC-B card through connector services.
 * SignChallenge looks up the card handle and reads the card's authentication certificate. It
 * builds a JWT header from that certificate and a payload from the challenge, then hashes
 * header.payload and has the card sign that hash by external authentication. The result is a
 * compact JWT made of the header, the payload and the Base64Url signature. For elliptic-curve
 * certificates, the card's DER-encoded signature is first rewritten into the fixed-length r‖s form
 * used in JWS.
 */
using SolralinAdapter.Authentication.Crypto;
using SolralinAdapter.Authentication.Extensions;
using SolralinAdapter.Authentication.Internal;
using SolralinAdapter.Authentication.Services.Internal.Interfaces;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using Microsoft.Extensions.Logging;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.IdentityModel.Tokens;
using System;
using SolralinAdapter.TiCommunication.Responses;
using SolralinAdapter.Core.Exceptions;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;

namespace SolralinAdapter.Authentication.Services.Internal;

internal class SignChallengeService : ISignChallengeService
{
    private readonly IAuthSignatureService _authSignatureService;
    private readonly ICertificateService _certificateService;
    private readonly Crypto.Crypto _crypto;
    private readonly IEventService _eventService;
    private readonly ILogger<SignChallengeService> _logger;

    public SignChallengeService(IEventService eventService,
        ICertificateService certificateService,
        IAuthSignatureService authSignatureService,
        ILogger<SignChallengeService> logger)
    {
        _eventService = eventService;
        _certificateService = certificateService;
        _authSignatureService = authSignatureService;
        _crypto = new Crypto.Crypto();
        _logger = logger;
    }

    public async Task<string> SignChallenge(ChallengeToken challengeToken, DateTime validTo)
    {
        var cardHandle = await GetCardHandleAsync();
        _logger.LogDebug("Card handle for the SMC-B from the connector");

        var certificate = await GetSmcbCertificateAsync(cardHandle);
        var signedChallenge =
            await ConnectorSignChallengeAsync(challengeToken, cardHandle, certificate);

        _logger.LogDebug("Signed challenge");

        return signedChallenge;
    }

    public async Task<string> GetCardHandleAsync()
    {
        var cards = await _eventService.GetSmcBCardInfo();

        return cards.CardHandle!;
    }

    private async Task<X509Certificate2> GetSmcbCertificateAsync(string cardHandle)
    {
        // Requests the C_AUT_CMS_2048 certificate reference from the card identified by the
        // handle.
        var readCertificateRequest =
            new ReadCardCertificateRequest(cardHandle, CertificateReference.C_AUT_CMS_2048);

        var cert = await _certificateService.GetCertificate(readCertificateRequest);

        // Only the first returned certificate is used; an empty result makes First throw
        // InvalidOperationException.
        return new X509Certificate2(cert.Certificates.First().Data);
    }

    private async Task<string> ConnectorSignChallengeAsync(ChallengeToken challenge, string cardHandle,
        X509Certificate2 certificate)
    {
        var header = certificate.ToBase64EncodedHeader();
        var payload = challenge.ToBase64EncodedPayload();
        // The signing input is the two Base64Url parts joined by a dot, as in a JWS; the card
        // signs the value from CreateHash, not the raw string.
        var dataToBeSigned = $"{header}.{payload}";
        var hashedDataToBeSigned = _crypto.CreateHash(dataToBeSigned);

        _logger.LogDebug("Hash created from the JWT and signed on the connector");

        // The flag is passed into the connector request and also decides below whether the
        // returned signature needs DER conversion.
        var isECC = isECCAlgorithm(certificate);
        var request = new ExternalAuthenticateRequest(cardHandle, hashedDataToBeSigned, isECC);

        var signedHash = await _authSignatureService.ExternalAuthenticate(request);

        // Convert the signature from ASN1/DER-encoded EC
        if (isECC)
        {
            signedHash = ConvertDerECDSAtoConcatenated(signedHash);
        }

        // Base64UrlEncoder encodes without padding, giving the third dot-separated part of the
        // JWT.
        return $"{header}.{payload}.{Base64UrlEncoder.Encode(signedHash)}";
    }

    /// <summary>
    /// Decides by the public key algorithm's friendly name, case-insensitively; a null name, or one
    /// containing none of ECC, ECDSA or Elliptic, counts as not ECC.
    /// </summary>
    private bool isECCAlgorithm(X509Certificate2 certificate)
    {
        var algorithmName = certificate.PublicKey.Oid.FriendlyName;

        // Check if the algorithm name contains "ECC", "ECDSA", or "Elliptic"
        return algorithmName?.Contains("ECC", StringComparison.OrdinalIgnoreCase) == true ||
               algorithmName?.Contains("ECDSA", StringComparison.OrdinalIgnoreCase) == true ||
               algorithmName?.Contains("Elliptic", StringComparison.OrdinalIgnoreCase) == true;

    }

    /// <summary>
    /// Decodes the DER sequence into r and s, then writes each as a 32-byte big-endian value,
    /// giving a 64-byte r‖s array.
    /// </summary>
    public static byte[] ConvertDerECDSAtoConcatenated(byte[] derSignature)
    {
        try
        {
            // The curve is fixed, so only signatures whose r and s fit in 32 bytes fill the slots
            // correctly.
            var x962Parameters = ECNamedCurveTable.GetByName("brainpoolp256r1");
            var n = x962Parameters.N;
            var ordinateLength =  32;

            
            // The decoder checks r and s against the curve order n and throws on malformed DER;
            // the catch below wraps that failure.
            BigInteger[] signatureRS = StandardDsaEncoding.Instance.Decode(n, derSignature);

            // ToByteArray returns signed big-endian bytes, so a value with its top bit set gains a
            // leading zero byte and is 33 bytes long.
            byte[] rBytes = signatureRS[0].ToByteArray();
            byte[] sBytes = signatureRS[1].ToByteArray();

            // Ensure r and s are both `ordinateLength`-byte long
            byte[] concatenatedSignature = new byte[ordinateLength * 2];

            // E.g. a 33-byte r (a zero byte, then 32 bytes) is copied from index 1, while a
            // 31-byte r is copied to offset 32 - 31 = 1, leaving one leading zero.
            if (rBytes.Length == ordinateLength + 1)
            {
                Array.Copy(rBytes, 1, concatenatedSignature, 0, ordinateLength); // Skip padding byte
            }
            else
            {
                Array.Copy(rBytes, 0, concatenatedSignature, ordinateLength - rBytes.Length, rBytes.Length);
            }

            if (sBytes.Length == ordinateLength + 1)
            {
                Array.Copy(sBytes, 1, concatenatedSignature, ordinateLength, ordinateLength); // Skip padding byte
            }
            else
            {
                // s is right-aligned in the second half, so a 31-byte s lands at offset 64 - 31 =
                // 33.
                Array.Copy(sBytes, 0, concatenatedSignature, ordinateLength * 2 - sBytes.Length, sBytes.Length);
            }

            return concatenatedSignature;
        }
        catch (Exception ex)
        {
            // Any failure, including a decoding error, surfaces as CryptographicException, with
            // the original exception kept as the inner exception.
            throw new CryptographicException("Error converting DER to concatenated signature: " + ex.Message, ex);
        }
    }


}
