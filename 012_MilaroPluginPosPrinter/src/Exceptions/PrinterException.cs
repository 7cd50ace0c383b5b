namespace Milaro.Plugin.PosPrinter.Exceptions;

public class PrinterException : Exception
{
    public PrinterException(string message) : base(message)
    {
    }
}
