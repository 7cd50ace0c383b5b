/*
 * Drives the PrivaZa plug-in's fiscal printer routes against a local print server that listens on
 * the port of the shipped configuration's ServerUrl. Every dispatch builds a new plug-in through
 * Routes, picks the route keyed fiscalReceiptPrinters.onSuccess.<name>, and reads Result from the
 * cast response. Receipt numbers are compared across calls on one server: fiscal, storno and
 * pick-up prints take the next number, while non-fiscal text and coupons keep the last one. The
 * plug-in reads its three configuration files when its routes are built, and the last test relies
 * on that to check each required section.
 */
using System.Text.Json;
using Microsoft.Extensions.Logging.Abstractions;
using Milaro.Plugin.PrivaZa;
using Milaro.Plugin.PrivaZa.Api.Dto;
using Milaro.Plugin.PrivaZa.Exceptions;
using Milaro.PluginBase;
using Milaro.PluginBase.Routing;
using Milaro.PrivaZa.Contracts;
using Milaro.PrivaZa.Dto;
using PrivaZaServerStandIn;

public class PrivaZaPluginTests : IDisposable
{
    /// <summary>
    /// The configuration files sit next to the test binaries. The plug-in reads them there, and the
    /// last test edits them in place.
    /// </summary>
    private static readonly string ConfigDir = Path.Combine(AppContext.BaseDirectory, "config");
    /// <summary>
    /// Only the port of this URL is used, so the test server listens where the plug-in will
    /// connect.
    /// </summary>
    private static readonly string ServerUrl = JsonDocument.Parse(File.ReadAllText(Path.Combine(ConfigDir, "privaza-configuration.json")))
        .RootElement.GetProperty("PrivaZaConfiguration").GetProperty("ServerUrl").GetString();
    /// <summary>
    /// This stays null until StartServer runs, so a test that never starts a server has nothing
    /// listening, and Dispose does nothing.
    /// </summary>
    private PrintServer _server;

    // SimReg's counters of this process go to a fresh folder, not to the user's own settings.
    static PrivaZaPluginTests() => Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);

    public void Dispose() => _server?.Dispose();

    /// <summary>The stand-in server where the shipped configuration points.</summary>
    private void StartServer() => _server = new PrintServer(new Uri(ServerUrl).Port);

    private static List<PluginRoute> Routes()
    {
        var plugin = new PrivaZaPlugin();
        plugin.Initialize(new PluginInitializationContext { LoggerFactory = NullLoggerFactory.Instance });
        return plugin.GetRoutes().ToList();
    }

    /// <summary>
    /// A fresh plug-in is built for each dispatch. Single throws if no route, or more than one, has
    /// the key.
    /// </summary>
    private static object Dispatch(string route, object request) =>
        Routes().Single(r => r.Key == "fiscalReceiptPrinters.onSuccess." + route).Invoke(request);

    private static ReceiptLineDto Line(string description, decimal unitPrice, decimal vat = 10, int quantity = 1) =>
        new() { Description = description, UnitPrice = unitPrice, Vat = vat, Quantity = quantity };

    private static IPrintResult Fiscal(string printer, params ReceiptLineDto[] lines) =>
        ((PrintFiscalReceiptResponseDto)Dispatch("printFiscalReceipt", new PrintFiscalReceiptDto { PrinterName = printer, Lines = lines })).Result;

    [Fact]
    public void FiscalReceiptIsPrintedAndCounted()
    {
        StartServer();
        IPrintResult first = Fiscal("SimReg", Line("Aspirina", 5.50m, quantity: 2), Line("Cerotti", 3.20m, 22));
        // The lower-case name reaches the same printer and counter, so printer names are matched
        // without regard to case.
        IPrintResult second = Fiscal("simreg", Line("Tachipirina", 4m));
        Assert.StartsWith("SimReg", first.PrinterId);
        // The total is 2 × 5.50 + 3.20 = 14.20.
        Assert.Equal(14.20m, first.Total);
        Assert.Equal(first.ReceiptNumber + 1, second.ReceiptNumber);
        // The route names the configured printers.
        Assert.Contains("SimReg", ((PluginDeviceNamesRouteDescription)Routes()[0].Describe()).DeviceNames.Select(d => d.Name));
    }

    [Fact]
    public void StornoReceiptRefundsLinesOfAReceipt()
    {
        StartServer();
        IPrintResult sale = Fiscal("SimReg", Line("Aspirina", 5.50m), Line("Cerotti", 3.20m, 22));
        // The storno names the sale by its Z report number, receipt number and date, and lists
        // only the line to refund.
        var storno = (PrintStornoReceiptResponseDto)Dispatch("printStornoReceipt", new PrintStornoReceiptDto
        {
            PrinterName = "SimReg", Lines = [Line("Cerotti", 3.20m, 22)],
            OriginalReceipt = new ReceiptReferenceDto { ZReportNumber = sale.ZReportNumber, ReceiptNumber = sale.ReceiptNumber, Date = sale.Date }
        });
        // The total is only the refunded line, 3.20, not the 8.70 of the sale, and the storno
        // still takes the next receipt number.
        Assert.Equal(3.20m, storno.Result.Total);
        Assert.Equal(sale.ReceiptNumber + 1, storno.Result.ReceiptNumber);
    }

    [Fact]
    public void PickUpReceiptIsAFiscalReceipt()
    {
        StartServer();
        IPrintResult sale = Fiscal("SimReg", Line("Aspirina", 5.50m));
        var pickUp = (PrintPickUpReceiptResponseDto)Dispatch("printPickUpReceipt",
            new PrintPickUpReceiptDto { PrinterName = "SimReg", Lines = [Line("Galenico", 12m, quantity: 2)] });
        // The total is 2 × 12 = 24, and the pick-up takes the next number like a fiscal receipt.
        Assert.Equal(24m, pickUp.Result.Total);
        Assert.Equal(sale.ReceiptNumber + 1, pickUp.Result.ReceiptNumber);
    }

    [Fact]
    public void NonFiscalReceiptAndCouponsAreNotCounted()
    {
        StartServer();
        IPrintResult sale = Fiscal("SimReg", Line("Aspirina", 5.50m));
        var text = (PrintNonFiscalReceiptResponseDto)Dispatch("printNonFiscalReceipt",
            new PrintNonFiscalReceiptDto { PrinterName = "SimReg", Lines = ["Promemoria", "Ritiro domani"] });
        var coupons = (PrintCouponResponseDto)Dispatch("printCoupon", new PrintCouponDto
        {
            PrinterName = "SimReg", barcodePrinting = true,
            CouponList = [new CouponDto { Description = "Sconto", Value = 5, Barcode = "1234567890128" }, new CouponDto { Description = "Omaggio" }]
        });
        // The text print has no total and keeps the sale's number. Each of the two coupons gets
        // its own result carrying that same number.
        Assert.Null(text.Result.Total);
        Assert.Equal(sale.ReceiptNumber, text.Result.ReceiptNumber);
        Assert.Equal(2, coupons.Result.Count);
        Assert.All(coupons.Result, r => Assert.Equal(sale.ReceiptNumber, r.ReceiptNumber));
    }

    [Fact]
    public void ServerDownFailsThePrint()
    {
        // No server was started here, so the failure carries only a message and no printer Error.
        var e = Assert.Throws<PrintFiscalReceiptException>(() => Fiscal("SimReg", Line("Aspirina", 5.50m)));
        Assert.Contains("does not answer", e.Message);
        Assert.Null(e.Error);
    }

    [Fact]
    public void RefusedReceiptFailsWithTheReason()
    {
        StartServer();
        // The Epson stand-in prints no receipts: the printer refuses and its error code comes back.
        var refused = Assert.Throws<PrintFiscalReceiptException>(() => Fiscal("Epson", Line("Aspirina", 5.50m)));
        Assert.Equal("Illegal", refused.Error.ErrorCode);
        // A receipt with no lines is refused with a message, without a printer error code being
        // checked.
        Assert.Contains("no lines", Assert.Throws<PrintFiscalReceiptException>(() => Fiscal("SimReg")).Message);
        // Printer and VAT rate must be configured.
        Assert.Contains("PrinterModelConfigs", Assert.Throws<PrintFiscalReceiptException>(() => Fiscal("Olivetti", Line("Aspirina", 5.50m))).Message);
        // VAT rates of 10 and 22 have departments configured and 7 does not, so only this line is
        // refused.
        Assert.Contains("VatDepartments", Assert.Throws<PrintFiscalReceiptException>(() => Fiscal("SimReg", Line("Aspirina", 5.50m, 7))).Message);
    }

    [Theory]
    [InlineData("privaza-configuration.json")]
    [InlineData("printer-model-config.json")]
    [InlineData("vat-departments.json")]
    public void EachConfigurationFileHoldsARequiredSection(string file)
    {
        // The shipped text is kept so the finally block can write it back.
        string path = Path.Combine(ConfigDir, file), shipped = File.ReadAllText(path);
        try
        {
            // An empty JSON object lacks the required section, so building routes throws
            // ArgumentNullException. The file is restored even if the assertion fails, so later
            // tests see the shipped configuration.
            File.WriteAllText(path, "{}");
            Assert.Throws<ArgumentNullException>(Routes);
        }
        finally
        {
            File.WriteAllText(path, shipped);
        }
    }
}
