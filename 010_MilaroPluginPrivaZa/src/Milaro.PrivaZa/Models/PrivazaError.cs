namespace Milaro.PrivaZa.Models;

/// <summary>
/// Why a call of the PrivaZa client failed: its configuration, the server not answering or
/// refusing the job, or the printer refusing it (then PrinterError holds the printer's answer).
/// </summary>
public class PrivazaError
{
    public PrivazaError(string message, PrinterError printerError = null)
    {
        Message = message;
        PrinterError = printerError;
    }

    public string Message { get; }
    public PrinterError PrinterError { get; }
}

/// <summary>The error the fiscal printer gave: its POS error code and extended code.</summary>
public class PrinterError
{
    public string ErrorCode { get; set; }
    public int ErrorCodeExtended { get; set; }
}
