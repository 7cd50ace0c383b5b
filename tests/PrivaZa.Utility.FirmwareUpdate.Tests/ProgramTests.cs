using System.Diagnostics;
using FiscalPrinters;

namespace PrivaZa.Utility.FirmwareUpdate.Tests;

/// <summary>The updater runs as its own process (it ends with Environment.Exit), on a printer stand-in.</summary>
public class ProgramTests
{
    private readonly string _memory = Path.Combine(Directory.CreateTempSubdirectory().FullName, "fiscalprinters.json");

    public ProgramTests()
    {
        File.Copy(Path.Combine(AppContext.BaseDirectory, "fiscalprinters.json"), _memory);
        Environment.SetEnvironmentVariable(PrinterMemory.FileVariable, _memory); // for the web service, and the program
    }

    private static string Now => DateTime.Now.ToString("yyyyMMddHHmmss");

    /// <summary>The exit code as the program gives it (negative codes come back modulo 256).</summary>
    private int Run(params string[] args)
    {
        var start = new ProcessStartInfo("dotnet", ["PrivaZa.Utility.FirmwareUpdate.dll", .. args]) { WorkingDirectory = AppContext.BaseDirectory };
        using var process = Process.Start(start)!;
        process.WaitForExit();
        return (sbyte)process.ExitCode;
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void UpdatesThePrinterToTheConfiguredFirmware(bool network)
    {
        using var service = new EpsonWebService(0);
        // The web service's address with its port, in the form the updater takes for an IP address.
        string device = network ? $"[::ffff:127.0.0.1]:{service.Port}" : "EpsonFiscalPrinter";

        Assert.Equal(0, Run("99IEB123456", device, Now));
        string memory = File.ReadAllText(_memory);
        Assert.Contains("\"Firmware\": \"06.02\"", memory);
        Assert.Contains("\"Build\": \"0105\"", memory);
        Assert.Contains("\"ZNumber\": 1", memory);

        Assert.Equal(1, Run("EPSON", device, Now)); // already up to date
    }

    [Fact]
    public void BadArgumentsAreRefused()
    {
        Assert.Equal(-2, Run());
        Assert.Equal(-2, Run("EPSON", "EpsonFiscalPrinter"));
        Assert.Equal(-2, Run("EPSON", "EpsonFiscalPrinter", DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss")));
        Assert.Equal(-2, Run("CUSTOM", "EpsonFiscalPrinter", Now));
        Assert.DoesNotContain("\"ZNumber\": 1", File.ReadAllText(_memory));
    }
}
