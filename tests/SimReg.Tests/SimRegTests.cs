/*
 * Exercises the SimReg fiscal printer service object in two ways. In-process, it opens the object
 * through PosExplorer and checks printer states and counters read with GetData. In separate
 * processes, it runs the FiscalPrinter.dll example program with XDG_DATA_HOME pointing at a shared
 * folder, so the counters survive restarts. In both, a Z report adds one to the Z counter and sets
 * the receipts-since-Z counter back to zero.
 */
using System.Diagnostics;
using Microsoft.PointOfService;

namespace SimReg.Tests;

public class SimRegTests
{
    // The counters of this process go to a fresh folder, not to the user's own settings.
    static SimRegTests() => Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);

    private static FiscalPrinter OpenSimReg()
    {
        var explorer = new PosExplorer();
        var printer = (FiscalPrinter)explorer.CreateInstance(explorer.GetDevice(DeviceType.FiscalPrinter, "SimRegServiceObject"));
        printer.Open();
        // The object must be claimed and enabled before GetData and printing commands are
        // accepted.
        printer.Claim(1000);
        printer.DeviceEnabled = true;
        return printer;
    }

    /// <summary>
    /// GetData returns text. int.Parse throws a FormatException if a counter is not a plain
    /// integer.
    /// </summary>
    private static int Number(FiscalPrinter printer, FiscalData item) => int.Parse(printer.GetData(item, 0).Data);

    /// <summary>The example program in a fresh process, with its settings (the counters) in dataHome.</summary>
    private static string Run(string dataHome, params string[] args)
    {
        // The working directory is the test output folder so that dotnet finds FiscalPrinter.dll,
        // and standard output is captured for the assertions.
        var start = new ProcessStartInfo("dotnet", ["FiscalPrinter.dll", .. args]) { RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory };
        // Set only for the child process, so its counters go to the folder passed in rather than
        // to this process's folder.
        start.Environment["XDG_DATA_HOME"] = dataHome;
        using var process = Process.Start(start)!;
        // Output is read to the end before waiting. Otherwise a child that fills the pipe buffer
        // would block while the test waits for it to exit.
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.Equal(0, process.ExitCode);
        return output;
    }

    [Fact]
    public void ReceiptsAndZReportAreCountedAcrossRestarts()
    {
        // A fresh folder makes the first receipt number 1 and the first Z report number 1.
        string dataHome = Directory.CreateTempSubdirectory().FullName;

        // The total is the sum of the items: 5.50 + 3.20 = 8.70.
        Assert.Contains("Receipt 1 printed, total 8.70", Run(dataHome, "SimRegServiceObject", "receipt", "Aspirina=5.50", "Tachipirina=3.20"));
        Assert.Contains("Receipt 2 printed", Run(dataHome, "SimRegServiceObject", "receipt", "Moment=7.90"));
        Assert.Contains("Z report 1 printed", Run(dataHome, "SimRegServiceObject", "zreport"));
        // After the Z report, numbering restarts at 1. So info then shows one receipt since the
        // last Z report and one Z report.
        Assert.Contains("Receipt 1 printed", Run(dataHome, "SimRegServiceObject", "receipt", "Moment=7.90"));

        string info = Run(dataHome, "SimRegServiceObject", "info");
        Assert.Contains("Receipts since the last Z report: 1", info);
        Assert.Contains("Z reports: 1", info);
    }

    [Fact]
    public void PosExplorerOpensSimRegWhichCountsReceiptsUntilTheZReport()
    {
        FiscalPrinter printer = OpenSimReg();
        Assert.True(printer.Claimed && printer.DeviceEnabled);
        Assert.Equal(ControlState.Idle, printer.State);
        Assert.Equal("SimReg1000", printer.GetData(FiscalData.PrinterId, 0).Data);

        // Starting values are read first because this process's data folder is shared by every
        // test in the class, so the checks are relative.
        int receipts = Number(printer, FiscalData.FiscalReceipt), z = Number(printer, FiscalData.ZReport);
        // A receipt moves the printer from FiscalReceipt to FiscalReceiptEnding once the total is
        // paid in full (5.5 of 5.5), and back to Monitor after EndFiscalReceipt.
        printer.BeginFiscalReceipt(true);
        Assert.Equal(FiscalPrinterState.FiscalReceipt, printer.PrinterState);
        printer.PrintRecItem("Aspirina", 5.5m, 1, 1, 5.5m, "");
        printer.PrintRecTotal(5.5m, 5.5m, "CONTANTI");
        Assert.Equal(FiscalPrinterState.FiscalReceiptEnding, printer.PrinterState);
        printer.EndFiscalReceipt(false);
        Assert.Equal(FiscalPrinterState.Monitor, printer.PrinterState);
        Assert.Equal(receipts + 1, Number(printer, FiscalData.FiscalReceipt));

        printer.PrintZReport();
        // The counters after the Z report are read through a newly opened instance, so the check
        // does not rely on the first instance's in-memory state.
        FiscalPrinter next = OpenSimReg();
        Assert.Equal(z + 1, Number(next, FiscalData.ZReport));
        Assert.Equal(0, Number(next, FiscalData.FiscalReceipt));
    }
}
