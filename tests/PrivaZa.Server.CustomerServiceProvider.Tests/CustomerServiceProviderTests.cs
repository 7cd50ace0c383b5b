/*
 * Opens a fiscal printer by name through PosExplorer, loads the provider's custom services for
 * that name and executes credential-check and send commands against it. The static constructor
 * copies fiscalprinters.json to a temporary file once for the class and points the
 * PrinterMemory.FileVariable environment variable at the copy. The printers then write there, and
 * the tests count the lines that mention a mobile number. Refusals come back as typed exceptions:
 * no contract, failed send, or no plug-in for the printer or command.
 */
using FiscalPrinters;
using Microsoft.PointOfService;
using PrivaZa.Entities;
using PrivaZa.ErrorModel;
using PrivaZa.Server.CustomerService;

namespace PrivaZa.Server.CustomerServiceProvider.Tests;

public class CustomerServiceProviderTests
{
    /// <summary>
    /// Static, so every theory case and every test shares one file. That is why the send test
    /// compares against a count taken first rather than a fixed number.
    /// </summary>
    private static readonly string Memory = Path.Combine(Directory.CreateTempSubdirectory().FullName, "fiscalprinters.json");

    static CustomerServiceProviderTests()
    {
        File.Copy(Path.Combine(AppContext.BaseDirectory, "fiscalprinters.json"), Memory);
        // The variable must be set before any printer is opened. A static constructor runs before
        // the first test touches the class.
        Environment.SetEnvironmentVariable(PrinterMemory.FileVariable, Memory);
    }

    /// <summary>As the PrivaZa server does: opens the printer and loads the plug-ins for it.</summary>
    private static (CustomerServiceProvider, FiscalPrinter) Open(string name)
    {
        var explorer = new PosExplorer();
        var printer = (FiscalPrinter)explorer.CreateInstance(explorer.GetDevice(DeviceType.FiscalPrinter, name));
        printer.Open();
        // Claim waits up to 1000 ms for exclusive access, and DeviceEnabled must be true before
        // the printer takes commands.
        printer.Claim(1000);
        printer.DeviceEnabled = true;
        var provider = new CustomerServiceProvider();
        provider.LoadCustomServices(name);
        return (provider, printer);
    }

    private static SsCredentials Mobile(string number) => new() { CellularNumber = number };

    [Theory]
    [InlineData("CustomFiscalPrinter")]
    [InlineData("DitronFiscalPrinter")]
    [InlineData("EpsonFiscalPrinter")]
    public void ChecksTheContractAndSendsTheReceipt(string name)
    {
        var (provider, printer) = Open(name);
        // The contract is checked first, as it would be before a send. The number used has a
        // contract.
        provider.Execute(new CheckSsCredentialsCommand { SsCredentials = Mobile("3331234567"), FiscalPrinter = printer });

        // Lines are counted before sending, so the result does not depend on earlier cases that
        // wrote to the shared file.
        int sent = File.ReadAllLines(Memory).Count(l => l.Contains(" 3331234567"));
        provider.Execute(new ScontrinoSicuroCommand { SsCredentials = Mobile("3331234567"), FiscalPrinter = printer });
        Assert.Equal(sent + 1, File.ReadAllLines(Memory).Count(l => l.Contains(" 3331234567")));
    }

    [Theory]
    [InlineData("CustomFiscalPrinter")]
    [InlineData("DitronFiscalPrinter")]
    [InlineData("EpsonFiscalPrinter")]
    public void MobileWithoutContractIsRefused(string name)
    {
        var (provider, printer) = Open(name);
        Assert.Throws<FiscalPrinterInvalidSsContractException>(() =>
            provider.Execute(new CheckSsCredentialsCommand { SsCredentials = Mobile("3330000000"), FiscalPrinter = printer }));
    }

    [Fact]
    public void EpsonReportsAFailedSend()
    {
        var (provider, printer) = Open("EpsonFiscalPrinter");
        // With this printer, sending to a number that has no contract fails as a communication
        // error. No credential check is run first.
        Assert.Throws<FiscalPrinterSsComunicationErrorException>(() =>
            provider.Execute(new ScontrinoSicuroCommand { SsCredentials = Mobile("3330000000"), FiscalPrinter = printer }));
    }

    [Fact]
    public void PrinterWithoutPluginAndUnknownServiceAreRefused()
    {
        // A printer with no plug-in is refused on the first command.
        var (provider, printer) = Open("SimRegServiceObject");
        Assert.Throws<FiscalPrinterInvalidPluginException>(() =>
            provider.Execute(new CheckSsCredentialsCommand { SsCredentials = Mobile("3331234567"), FiscalPrinter = printer }));

        (provider, printer) = Open("EpsonFiscalPrinter");
        // A printer that has a plug-in still refuses a command type that the plug-in does not
        // handle, with the same exception.
        Assert.Throws<FiscalPrinterInvalidPluginException>(() => provider.Execute(new BarcodeCommand { FiscalPrinter = printer }));
    }
}
