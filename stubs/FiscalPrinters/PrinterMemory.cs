// Stand-in for the memory of the fiscal printers (Custom, Ditron, Epson): what they hold across
// power cycles, kept in a JSON file, the one FISCALPRINTERS_STATE names or fiscalprinters.json beside
// this assembly. Serial, RT type, firmware version and build, Z number and the update URLs are the
// Epson RT printer's; Mobiles are the numbers with a Scontrino Sicuro contract, Sent the receipts
// sent to them.
using System.Text.Json;

namespace FiscalPrinters;

public class PrinterMemory
{
    public const string FileVariable = "FISCALPRINTERS_STATE";
    private static readonly object FileLock = new();

    public string Serial { get; set; }
    public string RtType { get; set; }
    public string Firmware { get; set; }
    public string Build { get; set; }
    public int ZNumber { get; set; }
    public string[] UpdateUrls { get; set; } = new string[2];
    public List<string> Mobiles { get; set; } = [];
    public List<string> Sent { get; set; } = [];

    /// <summary>The RT serial number, as the printer prints it: built from its serial and RT type.</summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public string Matricola => Serial.Substring(8, 2) + RtType + Serial.Substring(6, 2) + Serial.Substring(0, 6);

    private static readonly JsonSerializerOptions Indented = new() { WriteIndented = true };

    private static string FilePath => Environment.GetEnvironmentVariable(FileVariable) is { Length: > 0 } path
        ? path
        : Path.Combine(Path.GetDirectoryName(typeof(PrinterMemory).Assembly.Location)!, "fiscalprinters.json");

    /// <summary>Reads the state, lets change change it and writes it back, as one step.</summary>
    public static T Update<T>(Func<PrinterMemory, T> change)
    {
        lock (FileLock)
        {
            var state = JsonSerializer.Deserialize<PrinterMemory>(File.ReadAllText(FilePath));
            T result = change(state);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(state, Indented));
            return result;
        }
    }

    /// <summary>Sends a receipt to a registered mobile number; false when the number has no contract.</summary>
    public bool SendReceipt(string mobile)
    {
        if (!Mobiles.Contains(mobile))
            return false;
        Sent.Add($"{DateTime.Now:yyyy-MM-ddTHH:mm:ss} {mobile}");
        return true;
    }
}
