// Does what an application of the POS for .NET host does with a fiscal printer, and no more: opens the
// printer named on the command line through PosExplorer (open, claim, enable), runs one command and
// closes it again.
using System.Globalization;
using Microsoft.PointOfService;
using PrivaZa.Entities;
using PrivaZa.Server.CustomerService;
using PrivaZa.Server.CustomerServiceProvider;

// Both the printer name and the command are required; with fewer arguments the program prints the
// usage and exits with 1.
if (args.Length < 2)
    return Usage();

var explorer = new PosExplorer();
// GetDevice returns null when no fiscal printer has that name. That case lists the service object
// names that were found and exits with 2.
DeviceInfo device = explorer.GetDevice(DeviceType.FiscalPrinter, args[0]);
if (device == null)
{
    Console.Error.WriteLine($"No fiscal printer named {args[0]}. Found: " +
        string.Join(", ", explorer.GetDevices(DeviceType.FiscalPrinter).Select(d => d.ServiceObjectName)));
    return 2;
}

// Output methods need the device opened, claimed (waiting up to 1000 ms) and enabled, in that
// order.
var printer = (FiscalPrinter)explorer.CreateInstance(device);
printer.Open();
printer.Claim(1000);
printer.DeviceEnabled = true;
try
{
    switch (args[1])
    {
        // Each argument is description=price with a dot as the decimal sign, e.g. Pane=1.50
        // Latte=2 gives two lines and a total of 3.50. An argument without = throws
        // IndexOutOfRangeException, which neither catch handles.
        case "receipt" when args.Length > 2:
            decimal total = 0;
            printer.BeginFiscalReceipt(true);
            foreach (string line in args.Skip(2))
            {
                string[] item = line.Split('=');
                decimal price = decimal.Parse(item[1], CultureInfo.InvariantCulture);
                printer.PrintRecItem(item[0], price, 1, 1, price, "");
                total += price;
            }
            // The payment equals the total, so the receipt closes with nothing left to pay.
            printer.PrintRecTotal(total, total, "CONTANTI");
            printer.EndFiscalReceipt(false);
            Console.WriteLine($"Receipt {Data(FiscalData.FiscalReceipt)} printed, total {total.ToString(CultureInfo.InvariantCulture)}");
            break;
        case "zreport":
            printer.PrintZReport();
            Console.WriteLine($"Z report {Data(FiscalData.ZReport)} printed");
            break;
        case "info":
            Console.WriteLine($"Printer id: {Data(FiscalData.PrinterId)}");
            Console.WriteLine($"Receipts since the last Z report: {Data(FiscalData.FiscalReceipt)}");
            Console.WriteLine($"Z reports: {Data(FiscalData.ZReport)}");
            break;
        // check and send share one branch: args[2] is the mobile number and args[1] chooses the
        // command.
        case "check" when args.Length > 2:
        case "send" when args.Length > 2:
            // As the PrivaZa server does: the plug-ins for this printer, then the command through them.
            var provider = new CustomerServiceProvider();
            provider.LoadCustomServices(device.ServiceObjectName);
            var credentials = new SsCredentials { CellularNumber = args[2] };
            provider.Execute(args[1] == "check"
                ? new CheckSsCredentialsCommand { SsCredentials = credentials, FiscalPrinter = printer }
                : new ScontrinoSicuroCommand { SsCredentials = credentials, FiscalPrinter = printer });
            Console.WriteLine(args[1] == "check" ? $"Valid Scontrino Sicuro contract for {args[2]}" : $"ScontrinoSicuroCommand done for {args[2]}");
            break;
        default:
            return Usage();
    }
    return 0;
}
catch (PosControlException e)
{
    // Exit codes: 0 done, 1 usage, 2 no such printer, 3 a PosControlException, 4 an exception from
    // PrivaZa.ErrorModel.
    Console.Error.WriteLine($"{e.ErrorCode}: {e.Message}");
    return 3;
}
catch (Exception e) when (e.GetType().Namespace == "PrivaZa.ErrorModel")
{
    // The filter matches by namespace, so the invalid-plug-in, invalid-contract and
    // communication-error exceptions all land here.
    Console.Error.WriteLine($"{e.GetType().Name}: {e.Message}");
    return 4;
}
finally
{
    // Undoes the setup in reverse order; this block also runs after each return inside the try.
    printer.DeviceEnabled = false;
    printer.Release();
    printer.Close();
}

// Reads one counter or the printer id as the string in GetData's result.
string Data(FiscalData item) => printer.GetData(item, 0).Data;

static int Usage()
{
    Console.Error.WriteLine("""
        usage: FiscalPrinter <printer> receipt <description=price>...   a fiscal receipt of these lines
               FiscalPrinter <printer> zreport                          a Z report (daily closing)
               FiscalPrinter <printer> info                             printer id and counters
               FiscalPrinter <printer> check <mobile>                   Scontrino Sicuro: check the contract
               FiscalPrinter <printer> send <mobile>                    Scontrino Sicuro: send the receipt
        """);
    return 1;
}
