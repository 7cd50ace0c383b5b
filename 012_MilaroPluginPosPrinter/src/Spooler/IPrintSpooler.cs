using Milaro.Plugin.PosPrinter.Dto;

namespace Milaro.Plugin.PosPrinter.Spooler;

public interface IPrintSpooler
{
    /// <summary>
    /// Sends data as one RAW job and returns the job id.
    /// </summary>
    uint Print(PrinterSettings settings, byte[] data);
}
