/*
 * Command carrying a barcode and a fiscal printer; BarcodeService.Process casts every incoming
 * command to this type.
 */
using System;
using PrivaZa.Entities;
using Microsoft.PointOfService;

namespace PrivaZa.Server.CustomerService
{
    public class BarcodeCommand : CustomerCommand
    {
        public override String ServiceName
        {
            get { return "barcode"; }
            // The name is fixed; assigning it throws.
            set { throw new NotImplementedException(); }
        }

        public Barcode Barcode { get; set; }
        public FiscalPrinter FiscalPrinter { get; set; }
    }
}
