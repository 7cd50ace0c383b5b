// Stand-in for an Epson RT fiscal printer's command set: the DirectIO commands that the customer
// services (Scontrino Sicuro) and the firmware updater send, and the Z report. The service object
// (UPOS) and the web service (fpmate.cgi) both hand their commands to it. A reply starts with "01"
// when the command was carried out.
using System.Text.RegularExpressions;

namespace FiscalPrinters;

public static class EpsonPrinter
{
    public const string Done = "01";

    /// <summary>Carries out one DirectIO command; returns whether it succeeded and the printer's reply.</summary>
    public static (bool Success, string Reply) DirectIO(int command, string data) => PrinterMemory.Update<(bool, string)>(state =>
    {
        switch (command)
        {
            case 3217: // serial number
                return (true, Done + state.Serial);
            case 1074: // printer status, starting with the firmware version
                return (true, Done + state.Firmware);
            case 1138: // RT status: the RT type first, the firmware build at 31
                return (true, Done + state.RtType + new string('0', 30) + state.Build);
            case 1141: // Scontrino Sicuro: is the number's contract valid?
                return state.Mobiles.Contains(Mobile(data)) ? (true, Done + "OK") : (true, Done + "KONumero senza contratto");
            case 1142: // Scontrino Sicuro: send the receipt to the number
                return state.SendReceipt(Mobile(data)) ? (true, Done + "OK") : (true, Done + "KONumero senza contratto");
            case 9010: // firmware update URL: slot 0 the MOT file, slot 1 the SIG file
                state.UpdateUrls[int.Parse(data.Substring(0, 1))] = data.Substring(1).Trim();
                return (true, Done);
            case 9011: // install the firmware the update URLs name, e.g. .../RT_06.02_0105.mot
                Match mot = Regex.Match(state.UpdateUrls[0] ?? "", @"(\d\d\.\d\d)_(\d{4})\.mot$");
                if (!mot.Success || string.IsNullOrEmpty(state.UpdateUrls[1]))
                    return (false, "00URL di aggiornamento mancanti");
                (state.Firmware, state.Build, state.UpdateUrls) = (mot.Groups[1].Value, mot.Groups[2].Value, new string[2]);
                return (true, Done);
            default:
                return (false, "00Comando sconosciuto");
        }
    });

    public static int PrintZReport() => PrinterMemory.Update(state => ++state.ZNumber);

    // The number follows the two-character colour code, padded with spaces.
    private static string Mobile(string data) => data.Substring(2).Trim();
}
