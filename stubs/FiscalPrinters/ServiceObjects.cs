// Stand-ins for the Custom, Ditron and Epson fiscal printers as POS for .NET service objects: each
// answers the DirectIO commands that its customer-service plug-in sends, from the printer state file
// (PrinterMemory); the Epson one also what the firmware updater's UPOS path sends.
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;

namespace FiscalPrinters;

[ServiceObject(DeviceType.FiscalPrinter, "CustomFiscalPrinter", "Custom fiscal printer (stand-in)", 1, 14)]
public class CustomFiscalPrinter : FiscalPrinterBasic
{
    public override event DirectIOEventHandler DirectIOEvent;

    /// <summary>
    /// 7202 + number asks whether the number has a contract: the printer answers later, with a
    /// DirectIO event whose object is "1" (valid) or "0". 7102 + "7" + number sends the receipt.
    /// </summary>
    public override DirectIOData DirectIO(int command, int data, object obj)
    {
        string text = (string)obj;
        switch (command)
        {
            case 7202:
                bool valid = PrinterMemory.Update(state => state.Mobiles.Contains(text.Substring(4)));
                Task.Run(() => DirectIOEvent?.Invoke(this, new DirectIOEventArgs(command, 0, valid ? "1" : "0")));
                return new DirectIOData(0, text);
            case 7102:
                return new DirectIOData(PrinterMemory.Update(state => state.SendReceipt(text.Substring(5))) ? 0 : 1, text);
            default:
                throw new PosControlException($"DirectIO {command} non supportato", ErrorCode.Illegal);
        }
    }
}

[ServiceObject(DeviceType.FiscalPrinter, "DitronFiscalPrinter", "Ditron fiscal printer (stand-in)", 1, 14)]
public class DitronFiscalPrinter : FiscalPrinterBasic
{
    /// <summary>1000 checks the number's contract, 1001 sends the receipt; the answer is {bool, message}.</summary>
    public override DirectIOData DirectIO(int command, int data, object obj)
    {
        string mobile = (string)obj;
        bool ok = command switch
        {
            1000 => PrinterMemory.Update(state => state.Mobiles.Contains(mobile)),
            1001 => PrinterMemory.Update(state => state.SendReceipt(mobile)),
            _ => throw new PosControlException($"DirectIO {command} non supportato", ErrorCode.Illegal),
        };
        return new DirectIOData(0, new object[] { ok, ok ? "OK" : "Numero senza contratto" });
    }
}

[ServiceObject(DeviceType.FiscalPrinter, "EpsonFiscalPrinter", "Epson RT fiscal printer (stand-in)", 1, 14)]
public class EpsonFiscalPrinter : FiscalPrinterBasic
{
    /// <summary>The command number comes in data and the parameters in a one-string array.</summary>
    public override DirectIOData DirectIO(int command, int data, object obj)
    {
        (bool _, string reply) = EpsonPrinter.DirectIO(data, ((string[])obj)[0]);
        return new DirectIOData(data, new[] { reply });
    }

    public override FiscalDataItem GetData(FiscalData dataItem, int optArgs) => dataItem == FiscalData.PrinterId
        ? new FiscalDataItem(PrinterMemory.Update(state => state.Matricola), 0)
        : throw new PosControlException($"GetData {dataItem} non supportato", ErrorCode.Illegal);

    public override void PrintZReport() => EpsonPrinter.PrintZReport();
}
