/*
 * Lists printer names from the Windows spooler through EnumPrinters, which is called twice: first
 * with no buffer to learn how many bytes are needed, then with an unmanaged buffer of that size.
 * The buffer holds consecutive PRINTER_INFO_1 records that are copied out one at a time, and the
 * finally block frees it whether or not the second call succeeds.
 */
using Milaro.Plugin.PosPrinter.Spooler;
using Microsoft.Extensions.Logging;
using System.Runtime.InteropServices;
using static Milaro.Plugin.PosPrinter.Spooler.WinSpoolInterop;

namespace Milaro.Plugin.PosPrinter.Discovery
{
    public class SystemPrinterDiscovery(ILogger<SystemPrinterDiscovery> logger) : IPrinterDiscovery
    {
        /// <summary>
        /// Both flags are combined in each call so that local printers and the user's connected
        /// network printers are enumerated together.
        /// </summary>
        private const uint PRINTER_ENUM_LOCAL = 0x00000002;
        private const uint PRINTER_ENUM_CONNECTIONS = 0x00000004;

        private readonly ILogger<SystemPrinterDiscovery> _logger = logger ?? throw new ArgumentNullException(nameof(logger));

        public IEnumerable<string> GetSystemPrinterNames()
        {
            var printerNames = new List<string>();
            var needed = 0u;
            var returned = 0u;
            // Level 1 makes EnumPrinters fill PRINTER_INFO_1 records, which must match the struct
            // read in the loop below.
            uint level = 1;

            // First call to determine required buffer size
            EnumPrinters(PRINTER_ENUM_LOCAL | PRINTER_ENUM_CONNECTIONS,
                         null,
                         level,
                         IntPtr.Zero,
                         0u,
                         out needed,
                         out returned);

            // If zero bytes are needed there is nothing to read, so an empty list is returned
            // before anything is allocated.
            if (needed == 0)
            {
                return printerNames;
            }

            var buffer = Marshal.AllocHGlobal((int)needed);

            try
            {
                if (EnumPrinters(PRINTER_ENUM_LOCAL | PRINTER_ENUM_CONNECTIONS,
                                 null,
                                 level,
                                 buffer,
                                 needed,
                                 out needed,
                                 out returned))
                {
                    var current = buffer;
                    // The records sit back to back, so the pointer advances by the struct size
                    // each time; entries with a null name are skipped.
                    for (var i = 0; i < returned; i++)
                    {
                        var info = Marshal.PtrToStructure<PRINTER_INFO_1>(current);
                        if (info.pName != null)
                        {
                            printerNames.Add(info.pName);
                        }

                        current = IntPtr.Add(current, Marshal.SizeOf<PRINTER_INFO_1>());
                    }
                }
                else
                {
                    // If the second call fails, the error is logged and an empty list is returned
                    // instead of an exception being thrown.
                    _logger.LogError("EnumPrinters failed with error: {ErrorCode}", WinSpoolInterop.GetLastError());
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            return printerNames;
        }
    }
}
