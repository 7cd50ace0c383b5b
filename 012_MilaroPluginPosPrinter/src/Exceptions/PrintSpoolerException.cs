/*
 * Spooler failure. The two-argument form appends lastError and trims the result, so an empty error
 * leaves no trailing space.
 */
namespace Milaro.Plugin.PosPrinter.Exceptions;

public class PrintSpoolerException : Exception
{
    public PrintSpoolerException(string message) : base(message)
    {
    }

    public PrintSpoolerException(string message, string lastError) : base($"{message} {lastError}".Trim())
    {
    }
}
