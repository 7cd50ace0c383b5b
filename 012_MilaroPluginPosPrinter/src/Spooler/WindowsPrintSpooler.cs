/*
 * Sends a byte buffer to a Windows printer as a single raw spooler job with one page, through the
 * winspool interop calls. Print runs a fixed sequence: open the printer, start the document, start
 * the page, write the bytes, end the page, end the document, and return the job id. Test mode
 * swaps in a test printer name and an output file path. Any failure is logged, a SetJob call is
 * issued on a job that has already started, and the exception is rethrown, while the printer
 * handle is closed in every case.
 */
using System;
using Microsoft.Extensions.Logging;
using Milaro.Plugin.PosPrinter.Dto;
using Milaro.Plugin.PosPrinter.Exceptions;

namespace Milaro.Plugin.PosPrinter.Spooler;

/// <summary>
/// Implementation of IPrintSpooler using Windows Print Spooler.
/// </summary>
public class WindowsPrintSpooler : IPrintSpooler
{
    private readonly ILogger<WindowsPrintSpooler> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="WindowsPrintSpooler"/> class.
    /// </summary>
    /// <param name="logger">Logger instance.</param>
    public WindowsPrintSpooler(ILogger<WindowsPrintSpooler> logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <inheritdoc />
    public uint Print(PrinterSettings settings, byte[] data)
    {
        // The same flag also picks the output file in the document info below, so test jobs use
        // both the test printer and the test path.
        string printerName = settings.TestMode ? settings.TestPrinterName : settings.PrinterName;
        IntPtr hPrinter = IntPtr.Zero;
        uint jobId = 0;

        try
        {
            if (!WinSpoolInterop.OpenPrinter(printerName, out hPrinter, IntPtr.Zero))
            {
                throw new PrintSpoolerException($"Failed to open printer '{printerName}'.", WinSpoolInterop.GetLastError());
            }

            // The "RAW" datatype hands the bytes to the printer unrendered, so data must already
            // be in the printer's command language; the name carries a millisecond timestamp, and
            // a null output file sends the job to the printer's own port.
            var docInfo = new WinSpoolInterop.DOC_INFO_1
            {
                pDocName = $"PosPrinter document {DateTime.Now:yyyyMMddHHmmssfff}",
                pOutputFile = settings.TestMode ? settings.TestOutputPath : null,
                pDatatype = "RAW"
            };

            // A job id of 0 means the document could not be started; any other value is kept so
            // the catch block can address the job.
            jobId = WinSpoolInterop.StartDocPrinter(hPrinter, 1, docInfo);
            if (jobId == 0)
            {
                throw new PrintSpoolerException("Failed to start print job.", WinSpoolInterop.GetLastError());
            }

            if (!WinSpoolInterop.StartPagePrinter(hPrinter))
            {
                WinSpoolInterop.EndDocPrinter(hPrinter);
                throw new PrintSpoolerException("Failed to start printer page.", WinSpoolInterop.GetLastError());
            }

            // WritePrinter takes a pointer, so the managed buffer is copied into unmanaged memory,
            // which the inner finally frees even when a write or page call throws.
            IntPtr unmanagedData = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(data.Length);
            try
            {
                System.Runtime.InteropServices.Marshal.Copy(data, 0, unmanagedData, data.Length);
                // The written-byte count is discarded; only the call's boolean result decides
                // success.
                if (!WinSpoolInterop.WritePrinter(hPrinter, unmanagedData, data.Length, out _))
                {
                    throw new PrintSpoolerException("Failed to write to printer.", WinSpoolInterop.GetLastError());
                }

                if (!WinSpoolInterop.EndPagePrinter(hPrinter))
                {
                    throw new PrintSpoolerException("Failed to end printer page.", WinSpoolInterop.GetLastError());
                }
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(unmanagedData);
            }

            if (!WinSpoolInterop.EndDocPrinter(hPrinter))
            {
                throw new PrintSpoolerException("Failed to end print job.", WinSpoolInterop.GetLastError());
            }

            return jobId;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Print spooler operation failed for printer '{PrinterName}'", printerName);
            // A job exists only once StartDocPrinter has returned a nonzero id, so failures while
            // opening the printer skip this SetJob call.
            if (jobId > 0 && hPrinter != IntPtr.Zero)
            {
                WinSpoolInterop.SetJob(hPrinter, jobId, 0, IntPtr.Zero, 3);
            }
            throw;
        }
        finally
        {
            // The handle is released on both the success and failure paths.
            if (hPrinter != IntPtr.Zero)
            {
                WinSpoolInterop.ClosePrinter(hPrinter);
            }
        }
    }
}
