// Stand-in for the PrivaZa server, the program that drives the fiscal printers for the Milaro PrivaZa
// plug-in (010). It answers the plug-in's client with JSON over HTTP on 127.0.0.1 and carries out
// each print on the fiscal printer the request names (its POS service object, e.g. SimReg's
// SimRegServiceObject) through the POS for .NET stand-in, answering with what the printer did:
//   GET  status  -> PrivazaIsReady (a fiscal printer is found) and the printers found
//   POST print/fiscal|storno|pickup|nonfiscal  -> printer id, Z report and receipt counters, date, total
//   POST print/coupon  -> the same for each coupon, each printed as a non-fiscal document
// A document without lines, or a printer not found, is refused (400); a printer that refuses a call
// (PosControlException) gives 422 with its error code. A coupon's barcode is printed as a text line.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Json;
using Microsoft.PointOfService;

namespace PrivaZaServerStandIn;

/// <summary>
/// Starts listening as soon as it is built and hands each request to its own pool task, so request
/// bodies are read in parallel, but the lock lets one print run at a time across all printers. Each
/// print creates a fresh service object, then opens, claims and enables it. In the finally it
/// releases the object if claimed and closes it, so no device state outlives a request. Any
/// exception other than PosControlException, such as a counter from GetData that int.Parse cannot
/// read, reaches Handle and gives 500 with its message. Listen ends once Dispose closes the
/// listener.
/// </summary>
public sealed class PrintServer : IDisposable
{
    private static readonly JsonSerializerOptions Json = JsonSerializerOptions.Web;
    private const FiscalPrinterStations Receipt = (FiscalPrinterStations)2;

    private readonly HttpListener _listener = new();
    private readonly PosExplorer _explorer = new();
    private readonly object _printerLock = new();
    private readonly TextWriter _log;

    public PrintServer(int port, TextWriter log = null)
    {
        _log = log ?? TextWriter.Null;
        _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        _listener.Start();
        Task.Run(Listen);
    }

    public void Dispose() => _listener.Close();

    private async Task Listen()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception e) when (e is HttpListenerException or ObjectDisposedException or InvalidOperationException)
            {
                return;
            }
            _ = Task.Run(() => Handle(context));
        }
    }

    private void Handle(HttpListenerContext context)
    {
        string path = context.Request.Url!.AbsolutePath.Trim('/');
        (int status, object body) answer;
        try
        {
            answer = Answer(context.Request.HttpMethod, path, context.Request.InputStream);
        }
        catch (Exception e)
        {
            answer = (500, new { e.Message });
        }
        string json = JsonSerializer.Serialize(answer.body, Json);
        _log.WriteLine($"{context.Request.HttpMethod} {path} -> {answer.status} {json}");
        context.Response.StatusCode = answer.status;
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(json));
        context.Response.Close();
    }

    private (int, object) Answer(string method, string path, Stream body)
    {
        if (method == "GET" && path == "status")
        {
            var printers = _explorer.GetDevices(DeviceType.FiscalPrinter).Select(d => d.ServiceObjectName).ToList();
            return (200, new { PrivazaIsReady = printers.Count > 0, Printers = printers });
        }
        string kind = path.StartsWith("print/") && method == "POST" ? path["print/".Length..] : "";
        if (kind is not ("fiscal" or "storno" or "pickup" or "nonfiscal" or "coupon"))
            return (404, new { Message = $"No {method} {path}" });

        var job = JsonSerializer.Deserialize<PrintRequest>(body, Json);
        int count = kind switch { "nonfiscal" => job.Text?.Length ?? 0, "coupon" => job.Coupons?.Count ?? 0, _ => job.Lines?.Count ?? 0 };
        if (count == 0)
            return (400, new { Message = $"Nothing to print: the {kind} document has no lines" });
        DeviceInfo device = _explorer.GetDevice(DeviceType.FiscalPrinter, job.Printer);
        if (device == null)
            return (400, new { Message = $"No fiscal printer {job.Printer}" });

        lock (_printerLock)
        {
            var printer = (FiscalPrinter)_explorer.CreateInstance(device);
            try
            {
                printer.Open();
                printer.Claim(1000);
                printer.DeviceEnabled = true;
                return (200, Print(printer, kind, job));
            }
            catch (PosControlException e)
            {
                return (422, new { Message = $"{job.Printer}: {e.Message}", ErrorCode = e.ErrorCode.ToString(), e.ErrorCodeExtended });
            }
            finally
            {
                if (printer.Claimed) printer.Release();
                printer.Close();
            }
        }
    }

    private static object Print(FiscalPrinter printer, string kind, PrintRequest job)
    {
        decimal total = job.Lines?.Sum(l => l.Quantity * l.UnitPrice) ?? 0;
        switch (kind)
        {
            case "fiscal":
                printer.BeginFiscalReceipt(true);
                PrintItems(printer, job.Lines);
                foreach (Payment payment in job.Payments is { Count: > 0 } ? job.Payments : [new Payment("CONTANTI", total)])
                    printer.PrintRecTotal(total, payment.Amount, payment.Description);
                printer.EndFiscalReceipt(false);
                return Result(printer, total);
            case "storno":
                Reference original = job.OriginalReceipt;
                printer.BeginFiscalReceipt(true);
                printer.PrintRecMessage($"RESO MERCE N. {original.ZReportNumber:0000}-{original.ReceiptNumber:0000} " +
                                        $"DEL {original.Date:dd-MM-yyyy} {original.PrinterId}".TrimEnd());
                foreach (Line line in job.Lines)
                    printer.PrintRecRefund(line.Description, line.Quantity * line.UnitPrice, line.Department);
                printer.PrintRecTotal(total, total, "CONTANTI");
                printer.EndFiscalReceipt(false);
                return Result(printer, total);
            case "pickup":
                printer.BeginFiscalReceipt(true);
                PrintItems(printer, job.Lines);
                printer.PrintRecNotPaid("NON RISCOSSO", total);
                printer.EndFiscalReceipt(false);
                return Result(printer, total);
            case "nonfiscal":
                NonFiscal(printer, job.Text);
                return Result(printer, null);
            default:
                return job.Coupons.Select(coupon =>
                {
                    NonFiscal(printer, new[] { coupon.Description, "VALORE " + coupon.Value.ToString("0.00", CultureInfo.InvariantCulture) }
                        .Concat(job.BarcodePrinting && !string.IsNullOrEmpty(coupon.Barcode) ? [coupon.Barcode] : []));
                    return Result(printer, null);
                }).ToList();
        }
    }

    private static void PrintItems(FiscalPrinter printer, List<Line> lines)
    {
        int unit = (int)Math.Pow(10, printer.QuantityDecimalPlaces);
        foreach (Line line in lines)
            printer.PrintRecItem(line.Description, line.Quantity * line.UnitPrice, line.Quantity * unit, line.Department, line.UnitPrice, "");
    }

    private static void NonFiscal(FiscalPrinter printer, IEnumerable<string> lines)
    {
        printer.BeginNonFiscal();
        foreach (string line in lines)
            printer.PrintNormal(Receipt, line);
        printer.EndNonFiscal();
    }

    private static object Result(FiscalPrinter printer, decimal? total) => new
    {
        PrinterId = printer.GetData(FiscalData.PrinterId, 0).Data,
        ZReportNumber = int.Parse(printer.GetData(FiscalData.ZReport, 0).Data),
        ReceiptNumber = int.Parse(printer.GetData(FiscalData.FiscalReceipt, 0).Data),
        Date = printer.GetDate(),
        Total = total
    };

    private record Line(string Description, int Quantity, decimal UnitPrice, int Department);
    private record Payment(string Description, decimal Amount);
    private record Reference(string PrinterId, int ZReportNumber, int ReceiptNumber, DateTime Date);
    private record Coupon(string Description, decimal Value, string Barcode);
    private record PrintRequest(string Printer, List<Line> Lines, List<Payment> Payments, Reference OriginalReceipt,
        string[] Text, List<Coupon> Coupons, bool BarcodePrinting);
}
