/*
 * Configure checks ServerUrl and builds an ERegClient. Each print first goes through Request,
 * which maps the printer name to its model and each line's VAT rate to a department. It then adds
 * its document's extra fields and posts through Send. Send turns HTTP and JSON outcomes into an
 * Either, so a missing printer, an unknown VAT rate, a refused job or a silent server all come
 * back as a Left PrivazaError rather than an exception. The HttpClient and the JSON options are
 * static and shared by all clients.
 */
using System.Net.Http.Json;
using System.Text.Json;
using LanguageExt;
using Milaro.PrivaZa.ConfigurationModels;
using Milaro.PrivaZa.Contracts;
using Milaro.PrivaZa.Dto;
using Milaro.PrivaZa.Models;
using static LanguageExt.Prelude;

namespace Milaro.PrivaZa.Services;

public static class PrivaZaClient
{
    /// <summary>A client for the server at ServerUrl; Left when that is no address.</summary>
    public static Either<PrivazaError, IERegClient> Configure(PrivaZaConfiguration config,
        PrinterModelConfigs printerModelConfigs, VatDepartments vatDepartments)
    {
        // An empty, null or relative ServerUrl fails TryCreate and gives Left.
        return Uri.TryCreate(config.ServerUrl, UriKind.Absolute, out Uri server)
            ? Right<PrivazaError, IERegClient>(new ERegClient(server, printerModelConfigs, vatDepartments))
            : Left<PrivazaError, IERegClient>(new PrivazaError($"PrivaZaConfiguration.ServerUrl '{config.ServerUrl}' is not an address"));
    }
}

/// <summary>
/// Talks JSON over HTTP to the PrivaZa server: GET status, POST print/{fiscal|storno|pickup|nonfiscal|coupon}
/// with the printer's model and the lines with their departments. The server answers what the
/// printer did, or an error (Message, and the printer's ErrorCode when the printer refused).
/// </summary>
internal class ERegClient : IERegClient
{
    /// <summary>
    /// Shared by every client; a print slower than 60 seconds ends as TaskCanceledException, which
    /// Send turns into a Left.
    /// </summary>
    private static readonly HttpClient Http = new() { Timeout = TimeSpan.FromSeconds(60) };
    /// <summary>
    /// Web defaults: camelCase property names written, and names matched case-insensitively when
    /// read.
    /// </summary>
    private static readonly JsonSerializerOptions Json = JsonSerializerOptions.Web;

    private readonly Uri _server;
    private readonly PrinterModelConfigs _printers;
    private readonly VatDepartments _vatDepartments;

    public ERegClient(Uri server, PrinterModelConfigs printers, VatDepartments vatDepartments)
    {
        _server = server;
        _printers = printers;
        _vatDepartments = vatDepartments;
    }

    public Either<PrivazaError, IPrivazaStatus> GetStatus() =>
        Send<PrivazaStatus>(new HttpRequestMessage(HttpMethod.Get, new Uri(_server, "status"))).Map(s => (IPrivazaStatus)s);

    public Either<PrivazaError, IPrintResult> PrintFiscalReceipt(string printerName, ReceiptLineDto[] lines, PaymentDto[] payments) =>
        Print("fiscal", Request(printerName, lines).Map(r => r with { Payments = payments }));

    public Either<PrivazaError, IPrintResult> PrintStornoReceipt(string printerName, ReceiptLineDto[] lines, ReceiptReferenceDto originalReceipt) =>
        Print("storno", Request(printerName, lines).Map(r => r with { OriginalReceipt = originalReceipt }));

    public Either<PrivazaError, IPrintResult> PrintPickUpReceipt(string printerName, ReceiptLineDto[] lines) =>
        Print("pickup", Request(printerName, lines));

    /// <summary>
    /// Lines is null here, so Request only checks the printer and sends an empty Lines list, with
    /// the text in Text.
    /// </summary>
    public Either<PrivazaError, IPrintResult> PrintNonFiscalReceipt(string printerName, string[] lines) =>
        Print("nonfiscal", Request(printerName, null).Map(r => r with { Text = lines }));

    /// <summary>
    /// Goes through Send directly rather than Print, because the answer is read as a list of
    /// results.
    /// </summary>
    public Either<PrivazaError, List<IPrintResult>> PrintCoupons(string printerName, bool barcodePrinting, CouponDto[] coupons) =>
        Request(printerName, null).Map(r => r with { Coupons = coupons, BarcodePrinting = barcodePrinting })
            .Bind(r => Send<List<PrintResult>>(Post("print/coupon", r)))
            .Map(results => results.Cast<IPrintResult>().ToList());

    private Either<PrivazaError, IPrintResult> Print(string job, Either<PrivazaError, PrintRequest> request) =>
        request.Bind(r => Send<PrintResult>(Post("print/" + job, r))).Map(r => (IPrintResult)r);

    /// <summary>The printer's model and each line's department; Left for a printer or VAT rate the configuration lacks.</summary>
    private Either<PrivazaError, PrintRequest> Request(string printerName, ReceiptLineDto[] lines)
    {
        // The name matches case-insensitively; with duplicate names the first entry wins.
        PrinterModelConfig printer = _printers.Printers.FirstOrDefault(p =>
            string.Equals(p.PrinterName, printerName, StringComparison.OrdinalIgnoreCase));
        if (printer == null)
            return new PrivazaError($"Printer '{printerName}' is not in PrinterModelConfigs");
        var printLines = new List<PrintLine>();
        foreach (ReceiptLineDto line in lines ?? [])
        {
            // Decimal equality ignores scale, so 22 matches 22.00, but 22.5 does not match 22. The
            // first line without a department stops the whole request.
            VatDepartment department = _vatDepartments.Departments.FirstOrDefault(d => d.Vat == line.Vat);
            if (department == null)
                return new PrivazaError($"No department for VAT {line.Vat}% ({line.Description}) in VatDepartments");
            printLines.Add(new PrintLine(line.Description, line.Quantity, line.UnitPrice, department.Department));
        }
        return new PrintRequest(printer.Model, printLines);
    }

    private HttpRequestMessage Post(string path, PrintRequest request) =>
        new(HttpMethod.Post, new Uri(_server, path)) { Content = JsonContent.Create(request, options: Json) };

    private Either<PrivazaError, T> Send<T>(HttpRequestMessage request)
    {
        try
        {
            using HttpResponseMessage response = Http.Send(request);
            // The body is read before the status check so both the success and the error branch
            // can parse it.
            string body = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
            if (response.IsSuccessStatusCode)
                return Right<PrivazaError, T>(JsonSerializer.Deserialize<T>(body, Json));
            // A null ErrorCode means the server itself refused, so no PrinterError is attached.
            var error = JsonSerializer.Deserialize<ServerError>(body, Json);
            return new PrivazaError(error.Message, error.ErrorCode == null
                ? null
                : new PrinterError { ErrorCode = error.ErrorCode, ErrorCodeExtended = error.ErrorCodeExtended });
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or JsonException)
        {
            // Connection failures, timeouts and unparsable bodies (even on a success status) all
            // end as this one message.
            return new PrivazaError($"PrivaZa server {_server} does not answer: {e.Message}");
        }
    }

    private record PrintLine(string Description, int Quantity, decimal UnitPrice, int Department);

    /// <summary>
    /// Printer carries the model, not the requested name. The init properties are set per document
    /// with "with"; those a document does not use stay null or false.
    /// </summary>
    private record PrintRequest(string Printer, List<PrintLine> Lines)
    {
        public PaymentDto[] Payments { get; init; }
        public ReceiptReferenceDto OriginalReceipt { get; init; }
        public string[] Text { get; init; }
        public CouponDto[] Coupons { get; init; }
        public bool BarcodePrinting { get; init; }
    }

    /// <summary>
    /// A missing ErrorCodeExtended reads as 0.
    /// </summary>
    private record ServerError(string Message, string ErrorCode, int ErrorCodeExtended);
}
