/*
 * Request body holding the target printer's settings and the ordered commands to print.
 */
namespace Milaro.Plugin.PosPrinter.Dto
{
    public class PrintDto
    {
        public PrinterSettings Settings { get; set; }

        public List<PrintCommand> Commands { get; set; }
    }
}
