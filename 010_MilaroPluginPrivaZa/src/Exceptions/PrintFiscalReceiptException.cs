/*
 * Exception that carries the printer's PrinterError alongside its message, so handlers can inspect
 * the failure.
 */
using Milaro.PrivaZa.Models;

namespace Milaro.Plugin.PrivaZa.Exceptions;

public class PrintFiscalReceiptException : Exception
{
    public PrinterError Error { get; }

    public PrintFiscalReceiptException(string message, PrinterError error) : base(message)
    {
        Error = error;
    }
}
