/*
 * Void command for the RT service, shaped like RTRefundCommand with a receipt, a printer, an
 * RTStatus and two multipliers; RTService.Process returns an RTVoidCommandResponse for it.
 */
using System;
using Microsoft.PointOfService;
using PrivaZa.Entities;

namespace PrivaZa.Server.CustomerService.RT
{
    public class RTVoidCommand : CustomerCommand
    {
        public override String ServiceName
        {
            get { return "RT"; }
            set { throw new NotImplementedException(); }
        }

        public FiscalReceipt Receipt { get; set; }
        public FiscalPrinter FiscalPrinter { get; set; }
        public RTStatus Status { get; set; }
        public int QuantityMultiplier { get; set; }
        public int AmountMultiplier { get; set; }
    }
}
