using System.Runtime.InteropServices;

namespace Milaro.Plugin.PosPrinter.Spooler;

/// <summary>
/// The winspool.drv functions of the Windows print spooler.
/// </summary>
public static class WinSpoolInterop
{
    /// <summary>
    /// A class so that it is passed by reference, as StartDocPrinter expects a pointer. The field
    /// order must match the native DOC_INFO_1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DOC_INFO_1
    {
        public string pDocName;
        public string pOutputFile;
        public string pDatatype;
    }

    /// <summary>
    /// Read from the buffer EnumPrinters fills at level 1; the field order must match the native
    /// layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PRINTER_INFO_1
    {
        public uint Flags;
        public string pDescription;
        public string pName;
        public string pComment;
    }

    /// <summary>
    /// When the buffer is too small it returns false and puts the required size in pcbNeeded, so
    /// callers usually call it once to size the buffer and once to fill it.
    /// </summary>
    [DllImport("winspool.drv", EntryPoint = "EnumPrintersW", SetLastError = true, CharSet = CharSet.Unicode)]
    public static extern bool EnumPrinters(uint flags, string name, uint level, IntPtr pPrinterEnum, uint cbBuf, out uint pcbNeeded, out uint pcReturned);

    [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", SetLastError = true, CharSet = CharSet.Unicode)]
    public static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

    [DllImport("winspool.drv", SetLastError = true)]
    public static extern bool ClosePrinter(IntPtr hPrinter);

    /// <summary>
    /// Returns the job id, or 0 on failure.
    /// </summary>
    [DllImport("winspool.drv", EntryPoint = "StartDocPrinterW", SetLastError = true, CharSet = CharSet.Unicode)]
    public static extern uint StartDocPrinter(IntPtr hPrinter, uint level, [In] DOC_INFO_1 pDocInfo);

    [DllImport("winspool.drv", SetLastError = true)]
    public static extern bool EndDocPrinter(IntPtr hPrinter);

    [DllImport("winspool.drv", SetLastError = true)]
    public static extern bool StartPagePrinter(IntPtr hPrinter);

    [DllImport("winspool.drv", SetLastError = true)]
    public static extern bool EndPagePrinter(IntPtr hPrinter);

    /// <summary>
    /// dwWritten may be less than dwCount; callers compare the two.
    /// </summary>
    [DllImport("winspool.drv", SetLastError = true)]
    public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, int dwCount, out int dwWritten);

    [DllImport("winspool.drv", EntryPoint = "SetJobW", SetLastError = true)]
    public static extern bool SetJob(IntPtr hPrinter, uint jobId, uint level, IntPtr pJob, uint command);

    /// <summary>
    /// The text of the error the last spooler call left.
    /// </summary>
    public static string GetLastError() => Marshal.GetLastPInvokeErrorMessage();
}
