/*
 * Sends print jobs through the POS printer plug-in's single route to a print spooler emulation and
 * checks the ESC/POS bytes written for each job. The constructor sets the spool folder and printer
 * list as environment variables before any plug-in exists. Each test builds a fresh plug-in
 * through Route, sends a PrintDto, and reads back the spool file named after the returned job id
 * as a hex string. Byte expectations are therefore written as hex substrings of that file.
 */
using System.Runtime.InteropServices;
using Microsoft.Extensions.Logging.Abstractions;
using Milaro.Plugin.PosPrinter;
using Milaro.Plugin.PosPrinter.Dto;
using Milaro.Plugin.PosPrinter.Exceptions;
using Milaro.PluginBase;
using Milaro.PluginBase.Routing;

#pragma warning disable CA1416
public class PosPrinterPluginTests : IDisposable
{
    // A 16x8 PNG, left half black.
    private const string Png = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAICAIAAAB/FOjAAAAAFUlEQVR4nGNgwAH+4wC41I9qoEgDAH+Pv0EjWq6DAAAAAElFTkSuQmCC";
    /// <summary>
    /// xUnit creates one instance per test, so each test spools into its own temporary folder,
    /// which Dispose deletes with its contents.
    /// </summary>
    private readonly string _spool = Directory.CreateTempSubdirectory().FullName;

    // The spooler stand-in reads its settings from the process environment.
    [DllImport("libc")]
    private static extern int setenv(string name, string value, int overwrite);

    /// <summary>
    /// setenv writes the libc process environment, which Environment.SetEnvironmentVariable does
    /// not change on Unix. Passing overwrite 1 replaces any value left by an earlier test, for
    /// example the missing folder set in the spooler failure test.
    /// </summary>
    public PosPrinterPluginTests()
    {
        setenv("WINSPOOL_DIR", _spool, 1);
        // The list is separated by semicolons and includes a generic office printer, so discovery
        // and lookup can be shown to drop models that are not supported.
        setenv("WINSPOOL_PRINTERS", "EPSON TM-T88VII Receipt;HP LaserJet;EPSON TM-J7500 Slip", 1);
    }

    public void Dispose() => Directory.Delete(_spool, true);

    /// <summary>
    /// Each call makes and initializes a new plug-in with a no-op logger. Single throws unless
    /// exactly one route is exposed.
    /// </summary>
    private static PluginRoute Route()
    {
        var plugin = new PosPrinterPlugin();
        plugin.Initialize(new PluginInitializationContext { LoggerFactory = NullLoggerFactory.Instance });
        return plugin.GetRoutes().Single();
    }

    private string Print(PrinterSettings settings, params PrintCommand[] commands)
    {
        var response = (PrintResponseDto)Route().Invoke(new PrintDto { Settings = settings, Commands = commands.ToList() });
        // The spooler writes each job to <spool>/<JobId>.prn, so job 7 is read from 7.prn. Hex
        // makes a failed byte assertion readable.
        return Convert.ToHexString(File.ReadAllBytes(Path.Combine(_spool, response.JobId + ".prn")));
    }

    private static PrintCommand[] Job(BarcodeType barcode) =>
    [
        new() { Command = CommandType.Text, StringData = "Hi", Alignment = AlignmentType.Center, Font = new FontData(FontType.FONT_A, emphasized: true, doubleWidth: true) },
        new() { Command = CommandType.Feed, IntegerData = 2 },
        new() { Command = CommandType.Barcode, StringData = "4006381333931", Barcode = new BarcodeData(barcode, 2) },
        new() { Command = CommandType.Image, StringData = Png },
        new() { Command = CommandType.Cut }
    ];

    [Fact]
    public void ReceiptJobGivesTheEscPosOfEachCommand()
    {
        var bytes = Print(new PrinterSettings("EPSON TM-T88VII Receipt"), Job(BarcodeType.EAN13));
        Assert.StartsWith("1B401B74101D50B4B4", bytes);                     // initialize, code page, dot units
        Assert.Contains("1B21281B24E70048690D0A0D0A0D0A", bytes);           // font, centred position, text, feeds
        // The barcode data is expected as its plain ASCII digits right after the command bytes.
        Assert.Contains("1D7702" + "1D6847" + "1D6B430D" + Convert.ToHexString("4006381333931"u8), bytes);
        // There are eight repeats, one per row of the 16x8 image, at two bytes per row.
        Assert.Contains("1D76300002000800" + string.Concat(Enumerable.Repeat("FF00", 8)), bytes);  // raster image
        Assert.EndsWith("1B4A781D564214", bytes);                           // feed and cut
    }

    [Fact]
    public void SlipPrinterUsesItsOwnFontsGraphicsAndEject()
    {
        // The same commands on the slip model must give different bytes, so the model name decides
        // which command set is written.
        var bytes = Print(new PrinterSettings("EPSON TM-J7500 Slip"), Job(BarcodeType.CODE128));
        Assert.StartsWith("1B401B6330041B6331041B633400", bytes);           // slip face
        Assert.Contains("1B4D001B47011B2D001D2110", bytes);                 // font, bold, no underline, double width
        Assert.Contains("1D384C" + "1A000000" + "30713001013110000800" + string.Concat(Enumerable.Repeat("FF", 8)), bytes);
        Assert.DoesNotContain("1D6B", bytes);                               // barcode drawn, not sent as GS k
        Assert.EndsWith("1D284C02003032" + "1B6100" + "0C", bytes);         // print graphics, eject
    }

    [Fact]
    public void DiscoveryKeepsOnlySupportedModels()
    {
        var description = (PluginDeviceNamesRouteDescription)Route().Describe();
        // The two supported models come back in the order the environment lists them, and the
        // generic printer is left out.
        Assert.Equal(["EPSON TM-T88VII Receipt", "EPSON TM-J7500 Slip"], description.DeviceNames.Select(d => d.Name));
    }

    [Fact]
    public void UnknownOrUnsupportedPrinterIsNotFound()
    {
        // A name that is not listed and a listed but unsupported model both throw
        // PrinterNotFoundException. Test mode alone, with no TestPrinterName, does not change
        // that.
        Assert.Throws<PrinterNotFoundException>(() => Print(new PrinterSettings("EPSON TM-T20III Receipt")));
        Assert.Throws<PrinterNotFoundException>(() => Print(new PrinterSettings("HP LaserJet", testMode: true)));
    }

    [Fact]
    public void SpoolerFailureGivesPrintSpoolerException()
    {
        // With a spool folder that does not exist, starting the job fails. The next test's
        // constructor sets the variable back.
        setenv("WINSPOOL_DIR", Path.Combine(_spool, "missing"), 1);
        var e = Assert.Throws<PrintSpoolerException>(() => Print(new PrinterSettings("EPSON TM-T88VII Receipt")));
        Assert.StartsWith("Failed to start print job.", e.Message);
    }

    [Fact]
    public void TestModePrintsAnyModelToTheTestPrinterAndOutputFile()
    {
        var output = Path.Combine(_spool, "test.prn");
        // In test mode even an unlisted model name is accepted. The job goes to TestPrinterName,
        // and its bytes are also written to the output path.
        var settings = new PrinterSettings("EPSON TM-M30II Receipt", testMode: true, output) { TestPrinterName = "HP LaserJet" };
        var response = (PrintResponseDto)Route().Invoke(new PrintDto { Settings = settings, Commands = [new() { Command = CommandType.Cut }] });
        Assert.True(response.JobId > 0);
        Assert.EndsWith("1D564214", Convert.ToHexString(File.ReadAllBytes(output)));
        // Out of test mode the output path is ignored and the job goes to the printer.
        Assert.EndsWith("1D564214", Print(new PrinterSettings("EPSON TM-T88VII Receipt", testMode: false, output), new PrintCommand { Command = CommandType.Cut }));
    }
}
