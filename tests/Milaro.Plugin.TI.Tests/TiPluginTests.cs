/*
 * Drives the TI plug-in through ti.Dispatch, which takes a route name and a request DTO and
 * returns the plug-in's answer, then checks that answer, the messages recorded by ti.Sent and the
 * files the plug-in writes. Card state is changed in two ways: ti.Set rewrites settings of an
 * existing card, and ti.Card creates a card directory, which the test deletes in finally. The
 * fixture is shared by every test in the class, so each test that changes the SMC-B PIN, the VPN
 * flag or the card list puts it back before it ends.
 */
using System.IO.Compression;
using System.Text;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;
using Milaro.Plugin.TI.Api.Dto.Ti.Kim;
using Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;
using Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class TiPluginTests(TiFixture ti) : IClassFixture<TiFixture>
{
    /// <summary>
    /// Casts the plug-in's answer to refreshStatus, so a different answer type fails here with an
    /// InvalidCastException rather than at a later assertion.
    /// </summary>
    private TiStatusDto Status() => (TiStatusDto)ti.Dispatch("refreshStatus", new TiGetStatusDto { Context = TiFixture.Context });

    /// <summary>
    /// The route picks the request type: verifyPin and unblockCardPin get their own DTOs, and every
    /// other route gets a change-PIN DTO. The (object) cast gives the switch arms a common type.
    /// </summary>
    private object Pin(string route, string card, string pinType = "PIN.CH") => ti.Dispatch(route, route switch
    {
        "verifyPin" => new TiVerifyPinDto { Context = TiFixture.Context, CardHandle = card, PinType = pinType },
        "unblockCardPin" => new TiCardPinUnBlockDto { Context = TiFixture.Context, CardHandle = card, PinType = pinType },
        _ => (object)new TiChangeCardPinDto { Context = TiFixture.Context, CardHandle = card, PinType = pinType }
    });

    [Fact]
    public void StatusIsAnsweredAndForwardedToTheWorkstations()
    {
        var status = Status();
        // Comparing tuples reports status and description together when either one differs.
        Assert.Equal((TiStatusEnumDto.Healthy, "Ready"), (status.Status, status.Description));
        // getStatus answers without a return value; its result goes out to the workstations later,
        // so the test polls the sent topic.
        ti.Dispatch("getStatus", new object());
        TiFixture.WaitFor(() => ti.Sent("tiConnector.onSuccess.refreshStatus").Count > 0);
    }

    [Fact]
    public void StatusFollowsTheSmcbPinAndTheVpn()
    {
        // A verifiable SMC-B PIN turns the status to Degraded, and the status points to the
        // verifyPin action.
        ti.Set("SMC-B-1", "pin=VERIFIABLE");
        var status = Status();
        Assert.Equal((TiStatusEnumDto.Degraded, "SMC-B PIN needs to be verified"), (status.Status, status.Description));
        Assert.Contains(new KeyValuePair<string, string>("action", "/card/verifyPin"), status.Properties!);
        // Verifying with PIN.SMC brings the card back to verified. This also restores the state
        // that the device test expects (PinStatus Verified).
        Assert.True(((TiVerifyPinResponseDto)Pin("verifyPin", "SMC-B-1", "PIN.SMC")).Success);
        Assert.Equal(TiStatusEnumDto.Healthy, Status().Status);

        // The mere presence of this file in DataDir makes the status Unhealthy, so empty content
        // is enough. It is deleted in finally so that later tests see a connected VPN.
        File.WriteAllText(Path.Combine(ti.DataDir, "vpn-offline"), "");
        try
        {
            status = Status();
            Assert.Equal((TiStatusEnumDto.Unhealthy, "TI VPN not connected"), (status.Status, status.Description));
        }
        finally
        {
            File.Delete(Path.Combine(ti.DataDir, "vpn-offline"));
        }
    }

    [Fact]
    public void PinOperationsAnswerTheCardsResult()
    {
        // Each card is copied from HBA-1 with extra settings lines, and the returned directory is
        // deleted in finally.
        var blocked = ti.Card("HBA-7", "HBA-1", "pin=BLOCKED", "tries=0");
        var transport = ti.Card("HBA-8", "HBA-1", "pin=TRANSPORT_PIN");
        try
        {
            // A blocked PIN cannot be verified. The first unblock reports Ok with 3 tries left,
            // and the second reports IsNotBlocked with -1, which shows that the first unblock
            // really changed the card.
            Assert.False(((TiVerifyPinResponseDto)Pin("verifyPin", "HBA-7")).Success);
            var unblocked = (TiCardPinUnBlockResponseDto)Pin("unblockCardPin", "HBA-7");
            Assert.Equal((TiCardPinUnBlockResultEnumDto.Ok, 3), (unblocked.UnblockPinResult, unblocked.LeftTries));
            unblocked = (TiCardPinUnBlockResponseDto)Pin("unblockCardPin", "HBA-7");
            Assert.Equal((TiCardPinUnBlockResultEnumDto.IsNotBlocked, -1), (unblocked.UnblockPinResult, unblocked.LeftTries));
            // A card with a transport PIN accepts a PIN change, and after it verification
            // succeeds.
            Assert.Equal(TiChangeCardPinResultEnumDto.Ok, ((TiChangeCardPinResponseDto)Pin("changeCardPin", "HBA-8")).ChangePinPinResult);
            Assert.True(((TiVerifyPinResponseDto)Pin("verifyPin", "HBA-8")).Success);
        }
        finally
        {
            Directory.Delete(blocked, true);
            Directory.Delete(transport, true);
        }
    }

    [Fact]
    public void DevicesInformationListsTerminalsWithCardsAndTheConnector()
    {
        var devices = ((TiDevicesInformationResponseDto)ti.Dispatch("tiDevicesInformation", new TiDevicesInformationDto { Context = TiFixture.Context })).TiDeviceInformations;
        // Single throws if CT-1 is not listed exactly once or if SMC-B-1 is not in exactly one
        // slot. A slot with no card information would throw inside the lambda.
        var smcb = devices.Single(d => d.Id == "CT-1").CardSlots!.Single(s => s.CardInformation!.CardHandle == "SMC-B-1").CardInformation!;
        Assert.Equal((CardTypeEnumDto.SMCB, PinStatusEnumDto.Verified, "Apotheke am Markt"), (smcb.CardType, smcb.PinStatus!.Value, smcb.CardHolder));
        // The connector is a device of its own with exactly one slot, holding the SMC-K.
        Assert.Equal(CardTypeEnumDto.SMCK, devices.Single(d => d.TiDeviceType == TiDeviceTypeEnumDto.Connector).CardSlots!.Single().CardInformation!.CardType);
    }

    [Fact]
    public void ReadVsdPublishesTheInsuredPersonsDataAndKeepsItForAWhile()
    {
        // EGK-1 is created from the egk-sample directory, which holds the pd.xml that is changed
        // below.
        var egk = ti.Card("EGK-1", Path.Combine(ti.DataDir, "egk-sample"));
        try
        {
            ti.Dispatch("readVSD", new TiReadVsdDto { Context = TiFixture.Context });
            // The insurance number on the card is changed between the two reads. Both published
            // answers still carry the old number (see the assertion below), so the second read is
            // served from data kept from the first.
            File.WriteAllText(Path.Combine(egk, "pd.xml"), File.ReadAllText(Path.Combine(egk, "pd.xml")).Replace("X110411675", "Y987654321"));
            ti.Dispatch("readVSD", new TiReadVsdDto { Context = TiFixture.Context });
            // Converting to JObject lets the test read WorkstationId and Data by name without
            // knowing the published type.
            var sent = ti.Sent("ReadVsdResponse").Select(JObject.FromObject).ToList();
            Assert.Equal(2, sent.Count);
            Assert.Equal(TiFixture.Workstation, (string)sent[0]["WorkstationId"]!);
            // PersoenlicheVersichertendaten travels as gzip bytes, and Gunzip decodes them as
            // Latin-1.
            Assert.All(sent, s => Assert.Contains("X110411675", Gunzip((byte[])s["Data"]!["PersoenlicheVersichertendaten"]!)));
        }
        finally
        {
            Directory.Delete(egk, true);
        }
    }

    [Fact]
    public void CardInsertedAndRemovedReachTheWorkstationOfTheTerminal()
    {
        // The plug-in listens and subscribes once its configuration provider has the configuration
        // (it looks every 10 s).
        TiFixture.WaitFor(() => ti.StandIn.Subscriptions.Any(s => s.Topic == "CARD"), 60);
        var egk = ti.Card("EGK-2", Path.Combine(ti.DataDir, "egk-sample"));
        // Insertion is reported asynchronously. Filtering on EGK-2 ignores events for cards
        // created by other tests in the shared fixture.
        TiFixture.WaitFor(() => ti.Sent("tiConnector.onSuccess.cardInserted").OfType<CardEvent>().Any(e => e.cardHandle == "EGK-2"));
        // Deleting the card directory counts as pulling the card.
        Directory.Delete(egk, true);
        TiFixture.WaitFor(() => ti.Sent("tiConnector.onSuccess.cardRemoved").OfType<CardEvent>().Any(e => e.cardHandle == "EGK-2"));
        var inserted = ti.Sent("tiConnector.onSuccess.cardInserted").OfType<CardEvent>().Last();
        // CardEvent is compared by value, so all six fields must match, including the terminal
        // CT-1 and the first field, "1".
        Assert.Equal(new CardEvent("1", "EGK", "X110411675", "Max Mustermann", "EGK-2", "CT-1"), inserted);
    }

    [Fact]
    public void TestConnectionChecksTheConnectorsServiceDirectory()
    {
        var configuration = BackendConfiguration();
        bool Test(string url) => ((TiTestConnectionResponseDto)ti.Dispatch("testConnection", new TiTestConnectionDto
        {
            Url = url, Certificate = configuration.Certificate, Password = configuration.Password, TiTenantId = "m1", ClientSystemId = "cs1"
        })).Success;
        // The service directory on the fixture's TLS port answers, so the test reports success.
        Assert.True(Test($"https://127.0.0.1:{ti.TlsPort}/connector/connector.sds"));
        // Nothing listens on a freshly picked free port. The failed connection comes back as
        // Success false, not as an exception.
        Assert.False(Test($"https://127.0.0.1:{TiFixture.FreePort()}/connector/connector.sds"));
    }

    [Fact]
    public void WorkstationMappingIsTestedAndPublished()
    {
        TiTestWorkstationResponseDto Test(string workplace) => (TiTestWorkstationResponseDto)ti.Dispatch("testWorkstationMapping",
            new TiTestWorkstationDto { TenantId = "t1", WorkstationId = TiFixture.Workstation, TiWorkstationId = "w1", TiWorkstationNameConnector = workplace });
        // Workplace ws1 maps to exactly one terminal, CT-1, while an unknown workplace gives
        // Status false. Both answers are also published, hence the count of 2 on that topic.
        Assert.Equal("CT-1", Assert.Single(Test("ws1").CardTerminals!).IdConnector);
        Assert.False(Test("ws9").Status);
        Assert.Equal(2, ti.Sent("TiTestWorkstationResponseDto").Count);
    }

    [Fact]
    public void TelematikIdComesFromTheSmcb() =>
        Assert.Equal("3-SMC-B-Testkarte-883110000116873", ((TelematikIdResponseDto)ti.Dispatch("getTelematikId", new object())).Id);

    [Fact]
    public void ConfigurationReachesTheAdapterAndKim()
    {
        // The with expression copies the backend's configuration and only replaces KimHost.
        ti.Dispatch("setConfiguration", BackendConfiguration() with { KimHost = "kim.example" });
        var adapter = JObject.Parse(File.ReadAllText(TiFixture.AdapterConfiguration));
        // The adapter file gets the connector's service directory on the TLS port and maps the
        // workplace name "Kasse 1" to ws1.
        Assert.Equal($"https://127.0.0.1:{ti.TlsPort}/connector/connector.sds", (string)adapter["ServiceUri"]!);
        Assert.Equal("ws1", (string)adapter["WorkplaceNames"]!["Kasse 1"]!);
        // KimConfiguration.json is read relative to the current directory. A later
        // setKimConfiguration call overwrites the host written by setConfiguration.
        Assert.Contains("kim.example", File.ReadAllText("Data/Configuration/KimConfiguration.json"));
        ti.Dispatch("setKimConfiguration", new KimConfigurationDto("pop.example", 995, "a", 465, "a", "x"));
        Assert.Contains("pop.example", File.ReadAllText("Data/Configuration/KimConfiguration.json"));
    }

    [Fact]
    public void ConfigurationIsAskedForAgainAfterTheBackendFailed()
    {
        // The backend answers 500 while its configuration file is missing; the plug-in retries after 10 s.
        using var late = new TiFixture(dataDir =>
        {
            // The setup action runs on the new fixture's data directory. It moves the backend
            // configuration aside and puts it back after 5 s on a background task, which the test
            // does not await.
            var file = Path.Combine(dataDir, "backend-ti-config.json");
            File.Move(file, file + ".bak");
            Task.Delay(5000).ContinueWith(_ => File.Move(file + ".bak", file));
        });
        // The assertion needs the plug-in to have asked the backend again after the file returned.
        // The using disposes this second fixture.
        Assert.True(File.Exists(TiFixture.AdapterConfiguration));
    }

    /// <summary>
    /// Fetches the configuration from the fixture's plain HTTP port and blocks on .Result. A new
    /// HttpClient is made on each call.
    /// </summary>
    private TelematikConfigurationDto BackendConfiguration() =>
        JsonConvert.DeserializeObject<TelematikConfigurationDto>(new HttpClient().GetStringAsync($"http://127.0.0.1:{ti.Port}/api/ti/config").Result)!;

    /// <summary>
    /// Decompresses the whole gzip payload and decodes it as Latin-1 text.
    /// </summary>
    private static string Gunzip(byte[] data) =>
        new StreamReader(new GZipStream(new MemoryStream(data), CompressionMode.Decompress), Encoding.Latin1).ReadToEnd();
}
