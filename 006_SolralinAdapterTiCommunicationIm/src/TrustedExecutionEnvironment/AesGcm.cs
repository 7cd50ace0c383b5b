/*
 * Encrypts and decrypts UTF-8 strings with AES-GCM from BouncyCastle, using a fresh random 12-byte
 * nonce and a 128-bit tag. Encrypt returns ciphertext and nonce separately, while Decipher expects
 * them joined as nonce followed by ciphertext with tag.
 */
using System.IO;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;

internal class AesGcm
{
    public const int AesKeySize = 32;
    public const int GcmIvLength = 12;
    public const int GcmTagLength = 16;

    public static EncryptedData Encrypt(string payload, byte[] key)
    {
        var message = Encoding.UTF8.GetBytes(payload);
        var iv = new RandomKeyGenerator().GetRandom(GcmIvLength);
        var cipher = new GcmBlockCipher(new AesEngine());
        var param = new AeadParameters(new KeyParameter(key), GcmTagLength * 8, iv);
        cipher.Init(true, param);
        // The tag is appended after the ciphertext, so a 3-byte payload yields 19 bytes.
        byte[] encryptedBytes = new byte[message.Length + GcmTagLength];
        var len = cipher.ProcessBytes(message, 0, message.Length, encryptedBytes, 0);
        cipher.DoFinal(encryptedBytes, len);
        return new EncryptedData(encryptedBytes, iv);
    }
    
    public static string Decipher(byte[] data, byte[] key)
    {
        using var stream = new MemoryStream(data);
        using var binaryReader = new BinaryReader(stream);
        var aad = binaryReader.ReadBytes(0);
        var initializationVector = binaryReader.ReadBytes(GcmIvLength);
        var cipher = new GcmBlockCipher(new AesEngine());
        var gcmParameters = new AeadParameters(new KeyParameter(key), GcmTagLength * 8, initializationVector, aad);
        cipher.Init(false, gcmParameters);
        // Everything after the nonce, including the trailing tag, is read: for 50 input bytes that
        // is 38, and GetOutputSize then leaves room for 22 plaintext bytes.
        var encryptedMessage = binaryReader.ReadBytes(data.Length - initializationVector.Length);
        var decryptedBytes = new byte[cipher.GetOutputSize(encryptedMessage.Length)];
        var tmpLength = cipher.ProcessBytes(encryptedMessage, 0, encryptedMessage.Length, decryptedBytes, 0);
        // DoFinal checks the tag and throws if the key, nonce or data do not match.
        cipher.DoFinal(decryptedBytes, tmpLength);
        return Encoding.UTF8.GetString(decryptedBytes);
    }
}
