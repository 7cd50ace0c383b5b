/*
 * Tests the TI plug-in's patient-record route and its KIM mail polling through a TiFixture that
 * the whole class shares. Routes are called with Dispatch, and what the plug-in publishes on its
 * own is read back with Sent and polled with WaitFor. Cards are added as folders under the
 * fixture's data folder and deleted in finally blocks, because later tests of the class would
 * otherwise still see them. The mail test changes the shared backend configuration file and the
 * current user's root certificate store, and restores both before it ends.
 */
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Milaro.Plugin.TI.Api.Dto.Ti.CBox;
using Milaro.Plugin.TI.Services.Ti.Kim.Domain;

/// <summary>
/// The patient-record routes against the stand-in's patient-record service, and KIM mail from its
/// POP3 server.
/// </summary>
public class EpaAndKimTests : IClassFixture<TiFixture>
{
    /// <summary>
    /// This is the insurant number read from the egk-sample card, which the first test inserts.
    /// </summary>
    private const string Kvnr = "X110411675";
    private static readonly Guid Workstation = Guid.Parse(TiFixture.Workstation);
    private readonly TiFixture _ti;

    /// <summary>
    /// The constructor blocks until the eml route stops answering "not configured" for a dummy
    /// insurant, so every test starts with the connector registered. WaitFor fails the test after
    /// its default 30 seconds.
    /// </summary>
    public EpaAndKimTests(TiFixture ti)
    {
        _ti = ti;
        // The plug-in registers its connector with the patient-record service after the configuration.
        TiFixture.WaitFor(() => !((GetEmlErrorResponse)Eml("X000000000")).Message.Contains("not configured"));
    }

    private GetEmlResponse Eml(string kvnr) => (GetEmlResponse)_ti.Dispatch("eml", new GetEmlRequest(Workstation, kvnr));

    /// <summary>
    /// The cast throws if the route answered with an error. Latin1 maps each byte to one char, so
    /// the PDF's bytes survive and its text can be searched.
    /// </summary>
    private static string Pdf(GetEmlResponse eml) => Encoding.Latin1.GetString(Convert.FromBase64String(((GetEmlSuccessResponse)eml).PdfData));

    [Fact]
    public void InsertedEgkGetsAnEntitlementAndThenItsMedicationList()
    {
        // Before the card is read there is no entitlement, so the service's 403 is passed through
        // with this exact message.
        Assert.Equal($"The patient-record service answered 403: no valid entitlement for insurant {Kvnr}", ((GetEmlErrorResponse)Eml(Kvnr)).Message);
        // Putting the card folder in place makes the plug-in set an entitlement without any route
        // call. The entitlement is seen as a published SetEntitlementResponse.
        _ti.Card("EGK-9", Path.Combine(_ti.DataDir, "egk-sample"));
        try
        {
            TiFixture.WaitFor(() => _ti.Sent(nameof(SetEntitlementResponse)).Any(r => ((SetEntitlementResponse)r).InsuranceId == Kvnr));
            var entitlement = (SetEntitlementResponse)_ti.Sent(nameof(SetEntitlementResponse)).First(r => ((SetEntitlementResponse)r).InsuranceId == Kvnr);
            Assert.Equal((Workstation, Kvnr), (entitlement.WorkstationId, entitlement.InsuranceId));
            // The entitlement must stay valid for more than two days from now.
            Assert.True(DateTimeOffset.Parse(entitlement.ValidTo) > DateTimeOffset.UtcNow.AddDays(2));
            var pdf = Pdf(Eml(Kvnr));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("(Ramipril 5 mg Tabletten, 1-0-0)", pdf);
        }
        finally
        {
            Directory.Delete(Path.Combine(_ti.DataDir, "cards", "EGK-9"), true);
        }
    }

    [Fact]
    public void SetEntitlementNeedsAFreshCardReadAndPublishesItsValidity()
    {
        const string kvnr = "K220000001";
        Directory.CreateDirectory(Path.Combine(_ti.DataDir, "epa", kvnr));
        File.WriteAllText(Path.Combine(_ti.DataDir, "epa", kvnr, "medications.txt"), "Simvastatin 20 mg, 0-0-1\n");
        // This check value comes from a card read an hour ago. The service refuses it with 403,
        // the route throws HttpRequestException, and nothing is published for this insurant.
        var stale = new SetEntitlementRequest(Workstation, kvnr, TiServices.Connector.CheckValue(kvnr, DateTime.UtcNow.AddHours(-1)), "AbCdEf0");
        Assert.Contains("answered 403", Assert.Throws<HttpRequestException>(() => _ti.Dispatch("setEntitlement", stale)).Message);
        Assert.DoesNotContain(_ti.Sent(nameof(SetEntitlementResponse)), r => ((SetEntitlementResponse)r).InsuranceId == kvnr);

        // The with expression copies the request and changes only Evidence to a check value from
        // now. Exactly one response for this insurant then appears.
        _ti.Dispatch("setEntitlement", stale with { Evidence = TiServices.Connector.CheckValue(kvnr, DateTime.UtcNow) });
        Assert.Single(_ti.Sent(nameof(SetEntitlementResponse)), r => ((SetEntitlementResponse)r).InsuranceId == kvnr);
        Assert.Contains("(Simvastatin 20 mg, 0-0-1)", Pdf(Eml(kvnr)));
    }

    [Fact]
    public void KimMailForErxIsPublishedOnceTheMailServerTakesTheLogin()
    {
        var box = Directory.CreateDirectory(Path.Combine(_ti.DataDir, "kim", "apotheke@kim.local")).FullName;
        // This mail carries the e-prescription service identifier; the second mail is a letter and
        // must be left alone.
        File.WriteAllText(Path.Combine(box, "1-erx.eml"), "From: praxis@kim.local\r\nSubject: Zuweisung\r\nX-KIM-Dienstkennung: eRezept;Zuweisung;V1.0\r\n\r\nTask/160.000.000.000.001.01/$accept?ac=abc\r\n");
        File.WriteAllText(Path.Combine(box, "2-letter.eml"), "From: praxis@kim.local\r\nSubject: Brief\r\nX-KIM-Dienstkennung: Arztbrief;Entlassbrief;V1.0\r\n\r\nText\r\n");
        var configFile = Path.Combine(_ti.DataDir, "backend-ti-config.json");
        var configuration = File.ReadAllText(configFile);
        // The mail server wants another password than the plug-in was given.
        File.WriteAllText(configFile, configuration.Replace("\"KimPassword\": \"kim\"", "\"KimPassword\": \"changed\""));
        // The plug-in trusts the mail server's certificate as this user's trusted root.
        using var certificate = X509CertificateLoader.LoadCertificateFromFile(Path.Combine(_ti.DataDir, "kim.pem"));
        using var roots = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
        roots.Open(OpenFlags.ReadWrite);
        roots.Add(certificate);
        try
        {
            // This waits up to 80 seconds for the plug-in's polling to try the wrong password and
            // be refused. Nothing may be published meanwhile.
            TiFixture.WaitFor(() => _ti.Kim.RefusedLogins > 0, 80);
            Assert.Empty(_ti.Sent("KimMessage"));

            // Putting back the right password lets the next poll log in and take the mail within
            // 45 seconds.
            File.WriteAllText(configFile, configuration);
            TiFixture.WaitFor(() => _ti.Sent("KimMessage").Count > 0, 45);
            var message = (KimMessage)Assert.Single(_ti.Sent("KimMessage"));
            Assert.Equal(("1-erx", "milaro-ti"), (message.Uid, message.DeviceId));
            Assert.Contains("$accept?ac=abc", message.RawMessage);
            // Only the e-prescription mail is published and removed from the box, so the letter's
            // file is all that remains.
            Assert.Equal(new[] { "2-letter.eml" }, Directory.GetFiles(box).Select(Path.GetFileName));
        }
        finally
        {
            // The certificate is removed and the configuration restored even if an assertion
            // failed, so the other tests of the class are not affected.
            roots.Remove(certificate);
            File.WriteAllText(configFile, configuration);
        }
    }
}
