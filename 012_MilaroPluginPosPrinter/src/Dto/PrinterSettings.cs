/*
 * Names the target printer; when TestMode is true, PrinterRegistry hands out that printer even if
 * discovery did not list it. TestPrinterName takes its initializer default and is not set by the
 * constructor.
 */
namespace Milaro.Plugin.PosPrinter.Dto
{
    public class PrinterSettings
    {
        public PrinterSettings(string printerName, bool testMode = false, string testOutputPath = null)
        {
            PrinterName = printerName;
            TestMode = testMode;
            TestOutputPath = testOutputPath;
        }

        public string PrinterName { get; set; }

        public bool TestMode { get; set; }

        public string TestOutputPath { get; set; }
        public string TestPrinterName { get; set; } = "Microsoft XPS Document Writer";
    }
}
