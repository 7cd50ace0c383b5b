/*
 * Lottery command carrying a printer, a lottery code and a receipt hook; its Execute returns
 * nothing, so RTService.Process returns null for it.
 */
using System;
using PrivaZa.Entities;
using Microsoft.PointOfService;

namespace PrivaZa.Server.CustomerService.RT
{
    public class RTLotteryCommand : CustomerCommand
    {
        public override String ServiceName
        {
            get { return "RT"; }
            set { throw new NotImplementedException(); }
        }

        public FiscalPrinter FiscalPrinter { get; set; }
        public String LotteryCode { get; set; }
        /// <summary>
        /// Public field rather than an auto-property.
        /// </summary>
        public ReceiptProcessingHook PrintingProcessPosition;
    }
}
