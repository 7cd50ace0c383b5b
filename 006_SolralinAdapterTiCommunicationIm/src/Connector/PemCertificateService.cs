/*
 * Loads a client certificate with its private key and a set of server certificates from a PEM
 * bundle, which comes either from a file or from base64 text. Certificate blocks and
 * trusted-certificate blocks go into one collection. The encrypted private key is then imported as
 * RSA or, failing that, as ECDsa. The client certificate is picked from the collection by subject
 * name or by a sign-and-verify check against that key. The client certificate is removed from the
 * collection, joined with the key and exposed as ClientCertificate, and the rest becomes
 * ServerCertificates. The subject and file name can be changed through the setters, and the new
 * values apply only to later reads and writes.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using Microsoft.Extensions.Logging;

namespace SolralinAdapter.TiCommunication.Implementation.Connector;

public class PemCertificateService : IPemCertificateService
{
    private readonly ILogger<PemCertificateService> _logger;
    /// <summary>
    /// Default substring searched for, case-insensitively, in certificate subjects;
    /// SetClientSubject replaces it.
    /// </summary>
    private string _clientSubject = "CS_WA";
    /// <summary>
    /// Relative target path for WriteCertificateFile, so it resolves against the process working
    /// directory.
    /// </summary>
    private string _fileName = "Data/Configuration/Certificate.pem";

    /// <summary>
    /// Initializes a new instance of the <see cref="PemCertificateService"/> class.
    /// </summary>
    /// <param name="logger">The logger.</param>
    public PemCertificateService(ILogger<PemCertificateService> logger)
    {
        _logger = logger;
    }
        
    /// <summary>
    /// Gets the client certificate.
    /// </summary>
    /// <value>
    /// The client certificate.
    /// </value>
    public X509Certificate2? ClientCertificate { get; private set; }

    /// <summary>
    /// Gets the server certificates.
    /// </summary>
    /// <value>
    /// The server certificates.
    /// </value>
    public X509Certificate2Collection? ServerCertificates { get; private set; }
        
    /// <summary>
    /// Sets the client subject.
    /// </summary>
    /// <param name="clientSubject">The client subject.</param>
    public void SetClientSubject(string clientSubject)
    {
        // Affects only later reads; an already loaded ClientCertificate is not re-selected.
        _clientSubject = clientSubject;
    }
    
    /// <summary>
    /// Sets the name of the file.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    public void SetFileName(string fileName)
    {
        _fileName = fileName;
    }

    /// <summary>
    /// Writes the certificate file.
    /// </summary>
    /// <param name="base64Content">Content of the base64.</param>
    /// <returns>The filename the certificate has been written to</returns>
    public string WriteCertificateFile(string base64Content)
    {
        // The argument is base64 of the PEM text itself; on .NET, Encoding.Default decodes the
        // bytes as UTF-8.
        var base64Bytes = System.Convert.FromBase64String(base64Content);
        var pemContent = System.Text.Encoding.Default.GetString(base64Bytes);
        // GetDirectoryName yields "" for a bare file name and null for a root path; in both cases
        // no directory is created.
        var directory = Path.GetDirectoryName(_fileName) ?? "";
        if (!string.IsNullOrEmpty(directory))
            Directory.CreateDirectory(directory);
        // Overwrites any existing file at that path.
        File.WriteAllText(_fileName, pemContent);
        return _fileName;
    }

    /// <summary>
    /// Reads the certificate file.
    /// </summary>
    /// <param name="certificateFile">The certificate file.</param>
    /// <param name="password">The password.</param>
    /// <exception cref="System.ArgumentException"></exception>
    public void ReadCertificateFile(string certificateFile, string password)
    {
        var extension = Path.GetExtension(certificateFile);
        // ServerCertificates is emptied before the extension check, so a rejected file still
        // clears it while ClientCertificate keeps its old value.
        ServerCertificates = new X509Certificate2Collection();
        // Only the extension is checked: "a.PEM" is accepted and "a.crt" throws.
        if (!".pem".Equals(extension, StringComparison.OrdinalIgnoreCase))
            throw new ArgumentException("Cannot read certificate. Unknown file extension " + extension + ", path " +
                                        certificateFile);
                
        ReadPemFile(certificateFile, password);
    }

    /// <summary>
    /// Reads the base64 pem certificate.
    /// </summary>
    /// <param name="base64Content">Content of the base64.</param>
    /// <param name="password">The password.</param>
    public void ReadBase64PemCertificate(string base64Content, string password)
    {
        var base64Bytes = System.Convert.FromBase64String(base64Content);
        var pemContent = System.Text.Encoding.Default.GetString(base64Bytes);
        ReadPemCertificate(pemContent, password);
    }

    private void ReadPemFile(string path, string password)
    {
        var data = File.ReadAllText(path);
        ReadPemCertificate(data, password);
    }

    private void ReadPemCertificate(string data, string password)
    {
        var certificates = new X509Certificate2Collection();
        // ImportFromPem takes only CERTIFICATE blocks and skips other labels, which is why
        // trusted-certificate blocks are added separately next.
        certificates.ImportFromPem(data);

        AddTrustedCertificate(data, password, certificates);

        // After success exactly one of the keys is non-null, and RSA takes precedence.
        var (rsaKey, ecdsaKey) = LoadPrivateKey(data, password);

        var clientCertificate = FindClientCertificate(rsaKey, ecdsaKey, certificates);
        // Removing the client certificate leaves only the other certificates for
        // ServerCertificates.
        certificates.Remove(clientCertificate);
        // The key-bearing copy is exported as a passwordless PFX and re-imported as exportable, so
        // ClientCertificate is a new instance loaded from that PFX.
        clientCertificate = new X509Certificate2(CombineCertificateAndPrivateKey(rsaKey, ecdsaKey, clientCertificate).Export(X509ContentType.Pfx), (string?)null, X509KeyStorageFlags.Exportable);

        // Both properties change only after every step has succeeded; in the base64 path a failure
        // leaves the previous values in place.
        ClientCertificate = clientCertificate;
        ServerCertificates = certificates;
    }

    private static X509Certificate2 CombineCertificateAndPrivateKey(RSA? rsaKey, ECDsa? ecdsaKey, X509Certificate2 clientCertificate)
    {
        X509Certificate2? result = null;
        // CopyWithPrivateKey throws when the key does not match the certificate's public key, so a
        // subject-matched certificate with the wrong key fails here.
        if (rsaKey != null)
        {
            result = clientCertificate.CopyWithPrivateKey(rsaKey);
        }
        else if (ecdsaKey != null)
        {
            result = clientCertificate.CopyWithPrivateKey(ecdsaKey);
        }

        if (result == null)
            throw new Exception("Unable to find certificate matching the private key");

        return result;
    }

    private X509Certificate2 FindClientCertificate(RSA? rsaKey, ECDsa? ecdsaKey, X509Certificate2Collection certificates)
    {
        X509Certificate2? clientCertificate = null;
        if (rsaKey != null)
        {
            // SingleOrDefault throws if two subjects contain the text, so key matching is the
            // fallback only when none do.
            clientCertificate = FindBySubjectName(certificates, _clientSubject) ?? MatchByPrivateKey(certificates, rsaKey);
        }
        else if (ecdsaKey != null)
        {
            clientCertificate = FindBySubjectName(certificates, _clientSubject) ?? MatchByPrivateKey(certificates, ecdsaKey);
        }
                
        if (clientCertificate == null) 
            throw new Exception(
                $"Unable to find any appropriate certificate for client authentication against the connector." +
                $"This happens if there is no certificate containing the subject name '{_clientSubject}' " +
                $"and there can be no certificate found that matches the private key. " +
                $"Please check the certificate file for containing the correct certificates."
            );

        return clientCertificate;
    }

    private (RSA? RsaKey, ECDsa? ecdsaKey) LoadPrivateKey(string data, string password)
    {
        RSA? rsaKey;
        ECDsa? ecdsaKey = null;
        // Short-circuit evaluation means ECDsa is tried only if the RSA import failed; if both
        // fail, the method throws.
        if (!TryLoadPrivateKey(data, password, out rsaKey) &&
            !TryLoadPrivateKey(data, password, out ecdsaKey))
            throw new Exception("Unable to read any private key (RSA, ECDsa)");

        return (rsaKey, ecdsaKey);
    }

    private static void AddTrustedCertificate(string data, string password, X509Certificate2Collection certificates)
    {
        // Both markers must be present; otherwise nothing is added.
        if (!data.Contains("-----BEGIN TRUSTED CERTIFICATE-----") || !data.Contains("-----END TRUSTED CERTIFICATE-----"))
            return;

        var beginIndex = data.IndexOf("-----BEGIN TRUSTED CERTIFICATE-----", StringComparison.InvariantCulture); 
        var endIndex = data.IndexOf("-----END TRUSTED CERTIFICATE-----", StringComparison.InvariantCulture);
        // Each pass decodes one block and then searches for the next pair after the previous END
        // marker. For example, two trusted blocks give two added certificates before IndexOf
        // returns -1.
        while (beginIndex > -1)
        {
            // The text between the markers is base64 DER (Convert.FromBase64String ignores its
            // line breaks) and is loaded with the same password as the key.
            var certificate = new X509Certificate2(Convert.FromBase64String(data.Substring(beginIndex+"-----BEGIN TRUSTED CERTIFICATE-----".Length, endIndex - (beginIndex+"-----BEGIN TRUSTED CERTIFICATE-----".Length))), password, X509KeyStorageFlags.Exportable);
            certificates.Add(certificate);
            beginIndex = data.IndexOf("-----BEGIN TRUSTED CERTIFICATE-----", endIndex+"-----END TRUSTED CERTIFICATE-----".Length, StringComparison.InvariantCulture);
            endIndex = data.IndexOf("-----END TRUSTED CERTIFICATE-----", endIndex+ "-----END TRUSTED CERTIFICATE-----".Length, StringComparison.InvariantCulture);
                    
        }
    }

    private X509Certificate2? FindBySubjectName(X509Certificate2Collection certs, string subjectName)
    {
        // Case-insensitive substring test, so any subject containing the configured text, in any
        // letter case, matches.
        return certs.SingleOrDefault(c => c.Subject.Contains(subjectName, StringComparison.OrdinalIgnoreCase));
    }

    private X509Certificate2? MatchByPrivateKey<T>(X509Certificate2Collection certificates, T key)
        where T : AsymmetricAlgorithm
    {
        // A fixed payload; its content is irrelevant, since only the sign-then-verify round trip
        // matters.
        var payload = System.Text.Encoding.UTF8.GetBytes("KoCo 4 the win");
        var signature = key switch
        {
            RSA rsa => rsa.SignData(payload, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1),
            ECDsa ecdsa => ecdsa.SignData(payload, HashAlgorithmName.SHA256, DSASignatureFormat.Rfc3279DerSequence),
            _ => throw new NotSupportedException("Unsupported key type: " + typeof(T).Name)
        };
                
        // The first certificate whose public key verifies the signature holds the matching key. A
        // certificate of the other key type yields a null public key and counts as no match.
        return certificates.FirstOrDefault(c =>
        {
            return key switch
            {
                RSA _ => TryVerifyData(() =>
                    c.PublicKey.GetRSAPublicKey()?.VerifyData(payload, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1), c) ?? false,
                ECDsa _ => TryVerifyData(() =>
                    c.PublicKey.GetECDsaPublicKey()?.VerifyData(payload, signature, HashAlgorithmName.SHA256, DSASignatureFormat.Rfc3279DerSequence), c) ?? false,
                _ => false
            };
        });
    }
        
    /// <summary>
    /// Exceptions are logged and treated as a failed match, so one unreadable certificate does not
    /// stop the search.
    /// </summary>
    private bool? TryVerifyData(Func<bool?> action, X509Certificate2 cer)
    {
        try {
            return action();
        } catch (Exception e) {
            var warningMsg = $"Error verifying data with certificate: {cer.Subject}, Not before {cer.NotBefore}," +
                             $" Not after {cer.NotAfter}.";
            _logger.LogError(e, warningMsg);
        }
        return false;
    }

    private bool TryLoadPrivateKey<T>(string data, string password, out T key) where T : AsymmetricAlgorithm
    {
        key = default;
        try
        {
            // Creates an empty key of the requested type. ImportFromEncryptedPem then needs an
            // encrypted PKCS#8 block and the right password, and it throws otherwise.
            key = typeof(T) == typeof(RSA) ? (T)(AsymmetricAlgorithm)RSA.Create() : (T)(AsymmetricAlgorithm)ECDsa.Create();
            key?.ImportFromEncryptedPem(data, password);
            return key != null;
        }
        catch
        {
            // On any failure the out value is reset, so callers see null rather than a
            // half-imported key.
            key = default;
            return false;
        }
    }
}
