/*
 * Advance-payment command for the RT service: a fiscal printer, one sale line and two integer
 * multipliers; RTService.Process routes it to the matching Execute, which returns an
 * RTCommandResponse.
 */
using System;
using Microsoft.PointOfService;
using PrivaZa.Entities;

namespace PrivaZa.Server.CustomerService.RT
{
    public class RTAdvancePaymentCommand : CustomerCommand
    {
        public override String ServiceName
        {
            get { return "RT"; }
            set { throw new NotImplementedException(); }
        }

        public FiscalPrinter FiscalPrinter { get; set; }
        public SaleLine saleLine { get; set; }
        public int QuantityMultiplier { get; set; }
        public int AmountMultiplier { get; set; }
    }
}
