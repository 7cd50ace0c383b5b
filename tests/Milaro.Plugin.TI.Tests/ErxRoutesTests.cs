/*
 * Tests the TI plug-in's e-prescription, billing, message, decrypt and sign routes through a
 * TiFixture that the whole class shares. Prescribe creates a task by posting to the test server's
 * prescriber endpoint. Accepted takes it through the acceptErx route and cuts the secret out of
 * the returned FHIR XML. Later routes need that secret or a charge item's access code, which are
 * found by string splitting in Value. Most routes answer by publishing, and Published reads the
 * last payload recorded under the response type's name, which holds only because tests do not run
 * in parallel.
 */
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Communication;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;

// Each test class starts its own stand-in and plug-in, and the plug-in keeps its configuration in
// the working folder: one class at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The e-prescription, billing, message, decrypt and sign routes against the stand-in's
/// e-prescription service and connector.
/// </summary>
public class ErxRoutesTests(TiFixture ti) : IClassFixture<TiFixture>
{
    private static readonly Guid Workstation = Guid.Parse(TiFixture.Workstation);
    /// <summary>
    /// A minimal completed dispense, used as the close input by two tests.
    /// </summary>
    private const string Dispensed = """<MedicationDispense xmlns="http://hl7.org/fhir"><status value="completed"/><medicationCodeableConcept><text value="Ibuprofen 400"/></medicationCodeableConcept></MedicationDispense>""";

    [Fact]
    public void AcceptPublishesThePrescriptionInProgress()
    {
        var (token, id) = Prescribe();
        ti.Dispatch("acceptErx", new AcceptErxRequest(Workstation, token));
        var accepted = Published<AcceptErxResponse>();
        // A good accept carries the task id from the token and no error.
        Assert.Equal((id, null), (accepted.PrescriptionId, accepted.Error));
        Assert.Contains("<status value=\"in-progress\" />", accepted.PrescriptionData);
    }

    [Fact]
    public void AcceptOrderPublishesForTheDeviceAsAnAccept()
    {
        var (token, id) = Prescribe();
        ti.Dispatch("acceptErxOrder", new AcceptErxOrderRequest("device-1", token));
        // The order response is recorded under AcceptErxResponse's name, so it is looked up by
        // that key and cast to the order type.
        var accepted = (AcceptErxOrderResponse)ti.Sent(nameof(AcceptErxResponse)).Last();
        Assert.Equal(("device-1", id), (accepted.DeviceId, accepted.PrescriptionId));
        Assert.Contains("<status value=\"in-progress\" />", accepted.PrescriptionData);
    }

    [Fact]
    public void RejectHandsTheTaskBackAndAbortCancelsIt()
    {
        var (token, id, secret) = Accepted();
        ti.Dispatch("rejectErx", new RejectErxRequest(Workstation, id, secret));
        // Both Published calls read the same last entry.
        Assert.Equal((true, null), (Published<RejectErxResponse>().Success, Published<RejectErxResponse>().Error));

        // After the reject the same token can be accepted again. The new bundle gives a fresh
        // secret for the abort.
        ti.Dispatch("acceptErx", new AcceptErxRequest(Workstation, token));
        ti.Dispatch("abortErx", new AbortErxRequest(Workstation, id, Secret(Published<AcceptErxResponse>().PrescriptionData)));
        Assert.True(Published<AbortErxResponse>().Success);
    }

    [Fact]
    public void CloseAnswersTheReceiptThatCanBeReadAgain()
    {
        var (_, id, secret) = Accepted();
        ti.Dispatch("closeErx", new CloseErxRequest(Workstation, id, secret, Dispensed));
        Assert.Contains("<type value=\"document\" />", Published<CloseErxResponse>().ReceiptData);
        // The receipt can be fetched again later with only the task id and secret.
        Assert.Contains("<status value=\"completed\" />", ((ReceiptResponseDto)ti.Dispatch("receipt", new ReceiptDto(id, secret))).FhirXml);
    }

    [Fact]
    public void ChargeItemIsAddedEditedAndRead()
    {
        var (_, id, secret) = Accepted();
        ti.Dispatch("closeErx", new CloseErxRequest(Workstation, id, secret, Dispensed));
        // The access code used by the later edit and get comes from the added item's XML, not from
        // the prescription secret.
        var added = ((ChargeItemAddResponseDto)ti.Dispatch("chargeItemAdd", new ChargeItemAddDto(id, secret, ChargeItem("billable")))).FhirXml;
        var accessCode = Value(added, "AccessCode");
        ti.Dispatch("chargeItemEdit", new ChargeItemEditDto(id, accessCode, ChargeItem("aborted")));
        Assert.Contains("<status value=\"aborted\" />", ((ChargeItemGetResponseDto)ti.Dispatch("chargeItemGet", new ChargeItemGetDto(id, accessCode))).FhirXml);
    }

    [Fact]
    public void FetchTokensListsTheReadyTasksOfTheInsuredInTheTerminal()
    {
        // Card copies the sample card under a new handle and returns its folder, which the finally
        // block deletes.
        var egk = ti.Card("EGK-11", Path.Combine(ti.DataDir, "egk-sample"));
        try
        {
            // The prescription is for the card's insurant, so fetching tokens for the card lists
            // this task.
            var (_, id) = Prescribe("X110411675");
            ti.Dispatch("fetchTokens", new FetchErxTokensRequest(Workstation, "EGK-11"));
            Assert.Contains($"<id value=\"{id}\" />", Published<FetchErxTokensResponse>().TokensData);
        }
        finally
        {
            Directory.Delete(egk, true);
        }
    }

    [Fact]
    public void MessagesAreSentWithTheTelematikIdListedAndDeleted()
    {
        // The recipient placeholder is sent as given and comes back filled with the practice
        // card's telematik id.
        var sent = (TiMessageResponse)ti.Dispatch("sendTiMessage", new SendTiMessageRequest(Workstation,
            """<Communication xmlns="http://hl7.org/fhir"><status value="unknown"/><recipient><identifier><value value="%PLACEHOLDER_TELEMATIKID%"/></identifier></recipient><payload><contentString value="Abholbereit"/></payload></Communication>""", "r1"));
        Assert.Contains("<value value=\"3-SMC-B-Testkarte-883110000116873\" /></identifier></recipient>", sent.FhirXml);
        // The message id is the value of the first id element in the returned XML.
        var id = sent.FhirXml!.Split("<id value=\"")[1].Split('"')[0];
        var today = DateTime.UtcNow.ToString("yyyy-MM-dd");

        // Reading unread messages marks them read, so the same call right after no longer lists
        // this one.
        Assert.Contains(Messages("getUnreadTiMessages", new object()), m => m.Contains(id));
        Assert.DoesNotContain(Messages("getUnreadTiMessages", new object()), m => m.Contains(id));
        // The range runs from today to today in UTC, the same day the message was sent.
        Assert.Contains(Messages("getTiMessagesForDate", new GetTiMessagesForDateRequest(Workstation, today, today, "r2")), m => m.Contains(id));
        Assert.True(((DeleteTiMessageResponse)ti.Dispatch("deleteTiMessage", new DeleteTiMessageRequest(Workstation, Guid.Parse(id), "r3"))).Result);
        Assert.DoesNotContain(Messages("getTiMessages", new GetTiMessagesRequest(Workstation, null, "r4")), m => m.Contains(id));
    }

    [Fact]
    public void DecryptsWithThePracticeCard()
    {
        // The content is encrypted to the practice card's encryption certificate, so the route
        // must decrypt it with that card.
        var cms = new EnvelopedCms(new ContentInfo("Abholbereit"u8.ToArray()));
        cms.Encrypt(new CmsRecipient(X509CertificateLoader.LoadPkcs12FromFile(Path.Combine(ti.DataDir, "cards", "SMC-B-1", "C.ENC.RSA.pfx"), null)));
        Assert.Equal("Abholbereit", ((DecryptMessageResponseDto)ti.Dispatch("decryptMessage", new DecryptMessageDto(Convert.ToBase64String(cms.Encode())))).Data);
    }

    [Fact]
    public void SignsQesWithTheHbaAndNonQesWithTheSmcbOfTheWorkstationsWorkplace()
    {
        ti.Dispatch("sign", new SignRequest(Workstation, [new(SignType.Qes, "q1", "Beleg"u8.ToArray()), new(SignType.NonQes, "n1", "Beleg"u8.ToArray())]));
        // Each RequestId is mapped to the subject of its signed document's first signer
        // certificate.
        var signers = Published<SignResponse>().Payloads.Cast<SignResponseSuccessPayload>().ToDictionary(p => p.RequestId, p =>
        {
            var cms = new SignedCms();
            cms.Decode(p.EncodedDocument);
            return cms.SignerInfos[0].Certificate!.Subject;
        });
        // The QES signature must come from the health professional card and the non-QES one from
        // the practice card.
        Assert.Contains("Erika Mustermann", signers["q1"]);
        Assert.Contains("Apotheke am Markt", signers["n1"]);
    }

    [Fact]
    public void ServiceFailuresComeBackAsTheResponsesError()
    {
        // A task owned by another pharmacy cannot be accepted. The error comes back in the
        // response, along with the task id.
        var (token, id) = Prescribe(owner: "3-other-pharmacy");
        ti.Dispatch("acceptErx", new AcceptErxRequest(Workstation, token));
        Assert.Equal((id, "GEM-409"), (Published<AcceptErxResponse>().PrescriptionId, Published<AcceptErxResponse>().Error.ErrorCode));

        (_, id, var secret) = Accepted();
        ti.Dispatch("abortErx", new AbortErxRequest(Workstation, id, secret));
        // The second abort of the same task fails, and the last published response carries
        // GEM-409.
        ti.Dispatch("abortErx", new AbortErxRequest(Workstation, id, secret));
        Assert.Equal((false, "GEM-409"), (Published<AbortErxResponse>().Success, Published<AbortErxResponse>().Error!.ErrorCode));

        // Deleting an unknown message id gives false with GEM-404 rather than throwing.
        var deleted = (DeleteTiMessageResponse)ti.Dispatch("deleteTiMessage", new DeleteTiMessageRequest(Workstation, Guid.NewGuid(), "r5"));
        Assert.Equal((false, "GEM-404"), (deleted.Result, deleted.Error!.ErrorCode));
    }

    [Fact]
    public void MalformedTokenIsAnsweredWithoutPrescriptionId()
    {
        // This token is answered with ERX-999 and a parse message naming the token, and with no
        // prescription id.
        ti.Dispatch("acceptErx", new AcceptErxRequest(Workstation, "Task/160.000.000.000.001.00"));
        var accepted = Published<AcceptErxResponse>();
        Assert.Equal((null, "ERX-999", "Error while trying to parse the token: Task/160.000.000.000.001.00"),
            (accepted.PrescriptionId, accepted.Error.ErrorCode, accepted.Error.Message));
    }

    [Fact]
    public void InsuranceBeginNotOfEightCharactersGivesNoHashCheckValue()
    {
        var egk = ti.Card("EGK-12", Path.Combine(ti.DataDir, "egk-sample"));
        try
        {
            // Shortening the insurance begin in the card's vd.xml from eight characters to six
            // makes computing the check value fail with ERX-999.
            File.WriteAllText(Path.Combine(egk, "vd.xml"), File.ReadAllText(Path.Combine(egk, "vd.xml")).Replace("20200101", "202001"));
            ti.Dispatch("fetchTokens", new FetchErxTokensRequest(Workstation, "EGK-12"));
            var fetched = Published<FetchErxTokensResponse>();
            Assert.Equal((null, "ERX-999", "Insurance begin must be 8 bytes long (ISO-8859-15)."), (fetched.TokensData, fetched.Error.ErrorCode, fetched.Error.Message));
        }
        finally
        {
            Directory.Delete(egk, true);
        }
    }

    /// <summary>
    /// This reads the last payload recorded under T's type name. The cast throws if it has another
    /// type.
    /// </summary>
    private T Published<T>() => (T)ti.Sent(typeof(T).Name).Last();

    private List<string> Messages(string route, object request) => ((IEnumerable<TiMessageResponse>)ti.Dispatch(route, request)).Select(m => m.FhirXml!).ToList();

    /// <summary>
    /// A new prescription from the stand-in's prescriber: the token the patient shows and the task id.
    /// </summary>
    private (string Token, string Id) Prescribe(string kvnr = "X110000001", string owner = "")
    {
        // The body of the post is the token, for example "Task/160.000.000.000.001.00". Its task
        // id is the part after the first slash, here 160.000.000.000.001.00.
        var token = new HttpClient().PostAsync($"http://127.0.0.1:{ti.Port}/erp/prescriptions?kvnr={kvnr}&owner={owner}", null).Result.Content.ReadAsStringAsync().Result;
        return (token, token.Split('/')[1]);
    }

    private (string Token, string Id, string Secret) Accepted()
    {
        var (token, id) = Prescribe();
        ti.Dispatch("acceptErx", new AcceptErxRequest(Workstation, token));
        return (token, id, Secret(Published<AcceptErxResponse>().PrescriptionData));
    }

    private static string Secret(string bundle) => Value(bundle, "Secret");

    /// <summary>
    /// This finds the identifier whose system ends in /&lt;identifier&gt; and returns the value
    /// that follows it. For ".../Secret\" /&gt;&lt;value value=\"abc\"" it returns abc. It throws
    /// IndexOutOfRangeException when the identifier is absent.
    /// </summary>
    private static string Value(string fhirXml, string identifier) => fhirXml.Split($"/{identifier}\" /><value value=\"")[1].Split('"')[0];

    private static string ChargeItem(string status) =>
        $"""<ChargeItem xmlns="http://hl7.org/fhir"><status value="{status}"/><code><text value="Ibuprofen 400"/></code><subject><display value="X110000001"/></subject></ChargeItem>""";
}
