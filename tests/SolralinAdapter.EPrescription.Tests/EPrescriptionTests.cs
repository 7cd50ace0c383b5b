/*
 * Runs e-prescription workflows through IWorkflowFactory.ExecuteAsync, typed by result and
 * request, against an ErpStandIn class fixture. Prescribe on the fixture creates a task and
 * returns its id and access code, optionally for a given insured or owned by another institution.
 * Most answers are FHIR XML strings read with Parse. The helpers chain the lifecycle Prescribe,
 * Accepted, Closed and ChargeItemAdded, so each test starts from the state it needs and takes the
 * secret from the task's identifiers. Besides tasks, the tests cover charge items, decryption with
 * the practice card, signing, messages and error answers, including a handler that corrupts
 * responses.
 */
using System.Net;
using System.Security.Cryptography.Pkcs;
using System.Text;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using Microsoft.Extensions.DependencyInjection;
using Org.BouncyCastle.Crypto;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.EPrescription.Services;
using SolralinAdapter.EPrescription.Workflows;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;
using FhirTask = Hl7.Fhir.Model.Task;
using Task = System.Threading.Tasks.Task;

public class EPrescriptionTests(ErpStandIn erp) : IClassFixture<ErpStandIn>
{
    /// <summary>
    /// A minimal completed MedicationDispense, used both as the close payload and as the dispense
    /// payload.
    /// </summary>
    private const string Dispensed = """<MedicationDispense xmlns="http://hl7.org/fhir"><status value="completed"/><medicationCodeableConcept><text value="Ibuprofen 400"/></medicationCodeableConcept></MedicationDispense>""";
    /// <summary>
    /// The message test addresses its Communication to this Telematik id, so the message lands in
    /// this pharmacy's own inbox.
    /// </summary>
    private const string Pharmacy = "3-SMC-B-Testkarte-883110000116873";
    private readonly IWorkflowFactory _workflows = erp.Workflows;

    [Fact]
    public async Task AcceptsAndRecoversATaskAcceptedBefore()
    {
        var (id, accessCode) = await erp.Prescribe();
        // Accepting twice with the same access code gives the same secret, so the second accept
        // recovers the earlier acceptance rather than failing.
        var first = Parse<Bundle>(await _workflows.ExecuteAsync<string, AcceptRequest>(new(id, accessCode)));
        var again = Parse<Bundle>(await _workflows.ExecuteAsync<string, AcceptRequest>(new(id, accessCode)));

        Assert.Equal(FhirTask.TaskStatus.InProgress, Task(first).Status);
        // The accepted bundle must hold exactly one Binary entry.
        Assert.Single(first.Entry, e => e.Resource is Binary);
        Assert.Equal(Secret(first), Secret(again));
    }

    [Fact]
    public async Task RejectHandsTheTaskBack()
    {
        var (id, accessCode) = await erp.Prescribe();
        var secret = Secret(Parse<Bundle>(await _workflows.ExecuteAsync<string, AcceptRequest>(new(id, accessCode))));
        // After a reject the task can be accepted again, and that acceptance gets a new secret.
        await _workflows.ExecuteAsync<string, RejectRequest>(new(id, secret));

        var secondSecret = Secret(Parse<Bundle>(await _workflows.ExecuteAsync<string, AcceptRequest>(new(id, accessCode))));
        Assert.NotEqual(secret, secondSecret);
    }

    [Fact]
    public async Task AbortCancelsTheTask()
    {
        var (id, secret) = await Accepted();
        await _workflows.ExecuteAsync<string, AbortRequest>(new(id, secret));

        // Once the task is aborted, even a reject with the valid secret fails with a message
        // containing "cancelled".
        var error = await Assert.ThrowsAsync<HttpBaseException>(() => _workflows.ExecuteAsync<string, RejectRequest>(new(id, secret)));
        Assert.Contains("cancelled", error.Message);
    }

    [Fact]
    public async Task CloseAnswersTheReceipt()
    {
        var (id, secret) = await Accepted();
        // Close answers a receipt of type Document whose identifier is the task id.
        var receipt = Parse<Bundle>(await _workflows.ExecuteAsync<string, CloseRequest>(new("", id, secret, Dispensed)));
        Assert.Equal((Bundle.BundleType.Document, id), (receipt.Type, receipt.Identifier.Value));
    }

    [Fact]
    public async Task DispenseIsKeptForClose()
    {
        var (id, secret) = await Accepted();
        var dispense = Parse<MedicationDispense>(await _workflows.ExecuteAsync<string, DispenseRequest>(new(id, secret, Dispensed)));
        // Close is given an empty dispense and succeeds, relying on the dispense sent before. The
        // cast below throws if the medication comes back as a reference rather than a
        // CodeableConcept.
        await _workflows.ExecuteAsync<string, CloseRequest>(new("", id, secret, ""));
        Assert.Equal("Ibuprofen 400", ((CodeableConcept)dispense.Medication).Text);
    }

    [Fact]
    public async Task GetReceiptReadsTheClosedTaskAgain()
    {
        var (id, secret) = await Closed();
        // Reading the receipt again after close shows the task Completed, with exactly one nested
        // Bundle carrying the task id.
        var bundle = Parse<Bundle>(await _workflows.ExecuteAsync<string, ReceiptRequest>(new(id, secret)));
        Assert.Equal(FhirTask.TaskStatus.Completed, Task(bundle).Status);
        Assert.Equal(id, bundle.Entry.Select(e => e.Resource).OfType<Bundle>().Single().Identifier.Value);
    }

    [Fact]
    public async Task FetchTokensListsTheReadyTasksOfTheInsured()
    {
        var (id, accessCode) = await erp.Prescribe("X110000099");
        // Only the task prescribed for this insured may come back, formatted as "id accessCode".
        // The cast throws if the bundle holds any resource other than a Task.
        var bundle = Parse<Bundle>(await _workflows.ExecuteAsync<string, FetchTokensRequest>(new("X110000099", "H4sIAAAA+/=", "hcv")));
        Assert.Equal([$"{id} {accessCode}"], bundle.Entry.Select(e => (FhirTask)e.Resource).Select(t => $"{t.Id} {Identifier(t.Identifier, "AccessCode")}"));
    }

    [Fact]
    public async Task ChargeItemAddAnswersItsAccessCode()
    {
        var (id, secret) = await Closed();
        var item = Parse<ChargeItem>(await _workflows.ExecuteAsync<string, ChargeItemAddRequest>(new(id, secret, ChargeItemXml("billable"))));
        // The charge item takes the task id, and its access code is 64 characters long.
        Assert.Equal((id, 64), (item.Id, Identifier(item.Identifier, "AccessCode").Length));
    }

    [Fact]
    public async Task ChargeItemGetReadsItAndEditReplacesIt()
    {
        var (id, accessCode) = await ChargeItemAdded();
        // Each call reads the charge item again, so the second check sees the result of the edit.
        async Task<ChargeItem.ChargeItemStatus?> Status() => Parse<ChargeItem>(await _workflows.ExecuteAsync<string, ChargeItemGetRequest>(new(id, accessCode))).Status;
        Assert.Equal(ChargeItem.ChargeItemStatus.Billable, await Status());
        // Edit replaces the whole item; here the status goes from billable to aborted.
        await _workflows.ExecuteAsync<string, ChargeItemEditRequest>(new(id, accessCode, ChargeItemXml("aborted")));
        Assert.Equal(ChargeItem.ChargeItemStatus.Aborted, await Status());
    }

    [Fact]
    public async Task DecryptsWithThePracticeCard()
    {
        // The text is encrypted for SMC-B-1 through the encryption service, then decrypted by the
        // workflow from Base64.
        var encrypted = await erp.Services.GetRequiredService<IEncryptionService>().Encrypt(new EncryptDocumentRequest("SMC-B-1", "Nachricht"u8.ToArray()));
        var decrypted = await _workflows.ExecuteAsync<DecryptResponse, DecryptRequest>(new(Convert.ToBase64String(encrypted.EncryptedData)));
        Assert.Equal("Nachricht", decrypted.Data);
    }

    [Fact]
    public async Task SignQesSignsWithTheHba() =>
        Assert.Contains("Erika Mustermann", Signer(await _workflows.ExecuteAsync<IEnumerable<SignDocumentResponse>, SignQesRequest>(new("ws1", Payloads()))));

    [Fact]
    public async Task SignNonQesSignsWithTheSmcb() =>
        Assert.Contains("Apotheke am Markt", Signer(await _workflows.ExecuteAsync<IEnumerable<SignDocumentResponse>, SignNonQesRequest>(new("ws1", Payloads(), false))));

    [Fact]
    public async Task MessagesAreSentReadOnceAsUnreadFoundByDateAndDeleted()
    {
        var messages = erp.Services.GetRequiredService<IMessagesService>();
        var sent = Parse<Communication>(await messages.SendMessageAsync(new SendMessageRequest(
            $"""<Communication xmlns="http://hl7.org/fhir"><status value="unknown"/><recipient><identifier><value value="{Pharmacy}"/></identifier></recipient><payload><contentString value="Abholbereit"/></payload></Communication>""")));
        var today = DateTime.UtcNow.ToString("yyyy-MM-dd");

        // The first unread query returns the message, and the second returns nothing, so reading
        // marks it as read.
        Assert.Equal([sent.Id], (await messages.GetUnreadMessagesAsync()).Select(m => Parse<Communication>(m).Id));
        Assert.Empty(await messages.GetUnreadMessagesAsync());
        // Today is taken in UTC to match the date the message was stored under, while a range long
        // past finds nothing.
        Assert.Contains(sent.Id, (await messages.GetMessagesForDateAsync(today, today)).Select(m => Parse<Communication>(m).Id));
        Assert.Empty(await messages.GetMessagesForDateAsync("2020-01-01", "2020-01-02"));
        // Deletion takes the id as a Guid, and Guid.Parse throws if the server's id is not one.
        // GetMessagesAsync(null) then lists all messages without it.
        Assert.True(await messages.DeleteMessageAsync(Guid.Parse(sent.Id)));
        Assert.DoesNotContain(sent.Id, (await messages.GetMessagesAsync(null)).Select(m => Parse<Communication>(m).Id));
    }

    [Fact]
    public async Task TaskInProgressByAnotherInstitutionIsRefused()
    {
        var (id, accessCode) = await erp.Prescribe(owner: "3-other-pharmacy");
        var error = await Assert.ThrowsAsync<HttpBaseException>(() => _workflows.ExecuteAsync<string, AcceptRequest>(new(id, accessCode)));
        // A task held by another institution gives 409. IsNotType checks the exact type, so a
        // plain HttpBaseException is expected here, not the more specific exception.
        Assert.Equal(HttpStatusCode.Conflict, error.HttpStatusCode);
        Assert.IsNotType<InProgressByInstitutionException>(error);
    }

    [Fact]
    public async Task WrongAccessCodeIsRefused()
    {
        var (id, _) = await erp.Prescribe();
        var error = await Assert.ThrowsAsync<HttpBaseException>(() => _workflows.ExecuteAsync<string, AcceptRequest>(new(id, "0000")));
        // A wrong access code gives 403 with exactly this message, trailing semicolon included.
        Assert.Equal((HttpStatusCode.Forbidden, "AccessCode mismatch;"), (error.HttpStatusCode, error.Message));
    }

    [Fact]
    public async Task VauAnswerThatFailsToDecryptIsRefused()
    {
        var (id, accessCode) = await erp.Prescribe();
        // A separate provider adds the byte-flipping handler to "SolralinHttpClient". The altered
        // answer fails decryption, and the BouncyCastle exception reaches the caller unwrapped.
        var workflows = erp.Provider(s => s.AddHttpClient("SolralinHttpClient").AddHttpMessageHandler(() => new FlipLastByte())).GetRequiredService<IWorkflowFactory>();
        await Assert.ThrowsAsync<InvalidCipherTextException>(() => workflows.ExecuteAsync<string, AcceptRequest>(new(id, accessCode)));
    }

    private async Task<(string Id, string Secret)> Accepted()
    {
        var (id, accessCode) = await erp.Prescribe();
        return (id, Secret(Parse<Bundle>(await _workflows.ExecuteAsync<string, AcceptRequest>(new(id, accessCode)))));
    }

    private async Task<(string Id, string Secret)> Closed()
    {
        var (id, secret) = await Accepted();
        // Close is sent with the full dispense, so the task is completed before any receipt or
        // charge-item call.
        await _workflows.ExecuteAsync<string, CloseRequest>(new("", id, secret, Dispensed));
        return (id, secret);
    }

    private async Task<(string Id, string AccessCode)> ChargeItemAdded()
    {
        var (id, secret) = await Closed();
        // The item is billable when added, and its access code, not the task secret, is what later
        // get and edit calls use.
        var item = Parse<ChargeItem>(await _workflows.ExecuteAsync<string, ChargeItemAddRequest>(new(id, secret, ChargeItemXml("billable"))));
        return (id, Identifier(item.Identifier, "AccessCode"));
    }

    private static string ChargeItemXml(string status) =>
        $"""<ChargeItem xmlns="http://hl7.org/fhir"><status value="{status}"/><code><text value="Ibuprofen 400"/></code><subject><display value="X110000001"/></subject></ChargeItem>""";

    private static SignDocumentRequestPayload[] Payloads() => [new("D1", "R1", "Quittung", "Beleg"u8.ToArray())];

    private static string Signer(IEnumerable<SignDocumentResponse> responses)
    {
        // The workflow must answer exactly one response with exactly one payload, and that payload
        // must be a success. The subject of the first signer's embedded certificate names who
        // signed.
        var payload = Assert.IsType<SignDocumentSuccessPayload>(responses.Single().SignDocumentResponsePayloads.Single());
        var cms = new SignedCms();
        cms.Decode(payload.EncodedDocument);
        return cms.SignerInfos[0].Certificate!.Subject;
    }

    private static T Parse<T>(string xml) where T : Resource => new FhirXmlDeserializer().Deserialize<T>(xml);

    private static FhirTask Task(Bundle bundle) => bundle.Entry.Select(e => e.Resource).OfType<FhirTask>().Single();

    private static string Secret(Bundle bundle) => Identifier(Task(bundle).Identifier, "Secret");

    /// <summary>
    /// Picks the identifier whose System ends with "/" plus the name. Single throws if there is
    /// none or more than one.
    /// </summary>
    private static string Identifier(List<Identifier> identifiers, string name) => identifiers.Single(i => i.System.EndsWith("/" + name)).Value;

    private class FlipLastByte : DelegatingHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);
            var body = await response.Content.ReadAsByteArrayAsync(cancellationToken);
            // XOR with 1 flips the lowest bit of the last byte; an empty body would throw here.
            body[^1] ^= 1;
            // The new content carries none of the original content headers.
            response.Content = new ByteArrayContent(body);
            return response;
        }
    }
}
