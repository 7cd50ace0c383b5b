using SolralinAdapter.Authentication.Utils;
using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;

/// <summary>
/// Source of request IDs, per-request AES keys and ephemeral brainpoolP256r1 key pairs; all of them
/// draw from one SecureRandom per instance.
/// </summary>
internal class RandomKeyGenerator
{
    private readonly SecureRandom _random = new();


    /// <summary>
    ///     Generiert einen neuen Schlüssel für DHKE mit brainpoolp256r1
    /// </summary>
    /// <returns>Neues Ephemeres paar</returns>
    public AsymmetricCipherKeyPair GenerateNewECDHKey()
    {
        return GCUtils.Collect(() =>
            {
                // The domain parameters are rebuilt from the named curve on every call, so each
                // key pair is generated over brainpoolP256r1 with the cofactor and seed the curve
                // table provides.
                var ecParameters =
                    ECNamedCurveTable.GetByOid(TeleTrusTObjectIdentifiers.BrainpoolP256R1);
                var domainParams = new ECDomainParameters(ecParameters.Curve, ecParameters.G, ecParameters.N,
                    ecParameters.H, ecParameters.GetSeed());
                var generator = new ECKeyPairGenerator();
                generator.Init(new ECKeyGenerationParameters(domainParams, _random));
                return generator.GenerateKeyPair();
            }
        );
    }

    /// <summary>
    /// Returns exactly cntBytes random bytes. Zero gives an empty array and a negative count throws
    /// when the array is created.
    /// </summary>
    public byte[] GetRandom(int cntBytes)
    {
        var tmp = new byte[cntBytes];
        _random.NextBytes(tmp);
        return tmp;
    }


    /// <summary>
    ///     Generiert eine  neue Zufällige RequestId
    /// </summary>
    /// <returns>Zufällige 16Byte RequestId</returns>
    public RequestId GenerateNewRequestId()
    {
        // 16 random bytes become 32 lowercase hex characters.
        return new RequestId(HexUtils.ConvertToLowerCaseHex(GetRandom(16)));
    }


    /// <summary>
    ///     generiert einen neue Zufälligen AES Schlüssel der länge 128
    /// </summary>
    /// <returns>Neuer zufälliger Schlüssel</returns>
    public AesKey GenerateNewAesKey()
    {
        // 16 bytes give an AES-128 key.
        return new AesKey(GetRandom(16));
    }
}
