using System;

namespace PrivaZa.Entities
{
    /// <summary>
    /// The customer's Scontrino Sicuro credentials: the mobile number the contract is registered to.
    /// </summary>
    public class SsCredentials
    {
        public String CellularNumber { get; set; }
    }

    // Entities the commands carry, whose members nothing here reads.
    public class SaleLine { }
    public class FiscalReceipt { }
    public class RTStatus { }
    public class Barcode { }
    public class ReceiptProcessingHook { }
}
