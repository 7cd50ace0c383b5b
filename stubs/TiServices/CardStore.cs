// Stand-in data of the TI services: a CA, the cards in the connector's card terminals, the identity
// provider's keys and the e-prescription service's VAU key (vau.pfx), kept in the folder the setting
// TiServices:DataDir names and generated there when it holds none. A card is a folder
// cards/<card handle>/ with card.txt ("type=SMC-B" or "type=HBA",
// "pin=VERIFIED|TRANSPORT_PIN|EMPTY_PIN|BLOCKED|VERIFIABLE") and its keys as <ref>.<RSA|ECC>.pfx
// (C.AUT, C.ENC, C.SIG, C.QES; no password). Roles and Telematik-ID sit in the certificates'
// admission extension (1.3.36.8.3.3). Cards are read anew on every request.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.IsisMtt.X509;
using Org.BouncyCastle.Asn1.X500;

namespace TiServices;

public record Card(string Handle, string Type, string PinStatus, Dictionary<string, X509Certificate2> Keys, Dictionary<string, string> Settings);

public class CardStore(string dir)
{
    private const string AdmissionOid = "1.3.36.8.3.3";

    public string Dir => dir;

    public X509Certificate2 Ca => Load("ca.pfx");

    public IEnumerable<Card> Cards => Directory.GetDirectories(Path.Combine(dir, "cards")).Order().Select(folder =>
    {
        var settings = File.ReadAllLines(Path.Combine(folder, "card.txt")).Select(l => l.Split('=', 2)).Where(p => p.Length == 2)
            .ToDictionary(p => p[0].Trim(), p => p[1].Trim());
        return new Card(Path.GetFileName(folder), settings["type"], settings["pin"],
            Directory.GetFiles(folder, "*.pfx").ToDictionary(f => Path.GetFileNameWithoutExtension(f), f => Load(f)), settings);
    });

    public X509Certificate2 Load(string file) =>
        X509CertificateLoader.LoadPkcs12FromFile(Path.Combine(dir, file), null, X509KeyStorageFlags.Exportable);

    /// <summary>
    /// Valid at the time when it chains to the CA and lies within its validity.
    /// </summary>
    public bool IsValid(X509Certificate2 certificate, DateTime time)
    {
        using var chain = new X509Chain();
        chain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
        chain.ChainPolicy.CustomTrustStore.Add(Ca);
        chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
        chain.ChainPolicy.VerificationTime = time;
        return chain.Build(certificate);
    }

    public static ProfessionInfo[] Admission(X509Certificate2 certificate) =>
        certificate.Extensions[AdmissionOid] is { } extension
            ? AdmissionSyntax.GetInstance(Asn1Object.FromByteArray(extension.RawData)).GetContentsOfAdmissions()
                .SelectMany(a => a.GetProfessionInfos()).ToArray()
            : [];

    /// <summary>
    /// Creates CA, cards and identity-provider keys unless the folder has them: an SMC-B with
    /// elliptic-curve and RSA keys (PIN verified) and an HBA with RSA keys only.
    /// </summary>
    public void EnsureCreated(string idpRole)
    {
        if (File.Exists(Path.Combine(dir, "ca.pfx")))
        {
            return;
        }

        using var caKey = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        var request = new CertificateRequest("CN=TiServices CA", caKey, HashAlgorithmName.SHA256);
        request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        var ca = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(10));
        Directory.CreateDirectory(Path.Combine(dir, "idp"));
        File.WriteAllBytes(Path.Combine(dir, "ca.pfx"), ca.Export(X509ContentType.Pfx));

        const string pharmacy = "1.2.276.0.76.4.54", pharmacist = "1.2.276.0.76.4.32";
        WriteCard("SMC-B-1", "SMC-B", "VERIFIED", "CN=Apotheke am Markt, O=3-SMC-B-Testkarte-883110000116873", pharmacy, "3-SMC-B-Testkarte-883110000116873", ["C.AUT.ECC", "C.AUT.RSA", "C.ENC.RSA", "C.SIG.ECC"]);
        WriteCard("HBA-1", "HBA", "VERIFIED", "CN=Erika Mustermann", pharmacist, "3-HBA-Testkarte-883110000116874", ["C.AUT.RSA", "C.ENC.RSA", "C.QES.RSA"]);
        Issue(ca, "idp/sig.pfx", "CN=IDP Sig 1", ECDsa.Create(ECCurve.NamedCurves.nistP256), idpRole, null);
        Issue(ca, "idp/enc.pfx", "CN=IDP Enc 1", ECDsa.Create(ECCurve.NamedCurves.brainpoolP256r1), idpRole, null);
        Issue(ca, "vau.pfx", "CN=ERP VAU 1", ECDsa.Create(ECCurve.NamedCurves.brainpoolP256r1), "1.2.276.0.76.4.258", null);

        void WriteCard(string handle, string type, string pin, string subject, string role, string telematikId, string[] keys)
        {
            Directory.CreateDirectory(Path.Combine(dir, "cards", handle));
            File.WriteAllText(Path.Combine(dir, "cards", handle, "card.txt"), $"type={type}\npin={pin}\n");
            foreach (var key in keys)
            {
                Issue(ca, $"cards/{handle}/{key}.pfx", subject, key.EndsWith("ECC") ? ECDsa.Create(ECCurve.NamedCurves.brainpoolP256r1) : RSA.Create(2048), role, telematikId);
            }
        }
    }

    private void Issue(X509Certificate2 ca, string file, string subject, AsymmetricAlgorithm key, string role, string? telematikId)
    {
        var request = key is RSA rsa
            ? new CertificateRequest(subject, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
            : new CertificateRequest(subject, (ECDsa)key, HashAlgorithmName.SHA256);
        var admission = new AdmissionSyntax(null, new DerSequence(new Admissions(null, null,
            [new ProfessionInfo(null, [new DirectoryString(subject)], [new DerObjectIdentifier(role)], telematikId, null)])));
        request.CertificateExtensions.Add(new X509Extension(AdmissionOid, admission.GetEncoded(), false));
        var serial = RandomNumberGenerator.GetBytes(8);
        serial[0] &= 0x7f;
        using var caKey = ca.GetECDsaPrivateKey()!;
        using var certificate = request.Create(ca.SubjectName, X509SignatureGenerator.CreateForECDsa(caKey), DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5), serial);
        var withKey = key is RSA r ? certificate.CopyWithPrivateKey(r) : certificate.CopyWithPrivateKey((ECDsa)key);
        File.WriteAllBytes(Path.Combine(dir, file), withKey.Export(X509ContentType.Pfx));
    }
}
