/*
 * Refund result with two flags; ToString prints both, e.g. ContinueFiscalPrinting[True]
 * NoBeginReceipt[False].
 */
using System;

namespace PrivaZa.Server.CustomerService.RT
{
    public class RTRefundCommandResponse : CustomServiceResponse
    {
        public bool ContinueFiscalPrinting { get; set; }
        public bool NoBeginReceipt { get; set; }

        public override string ToString()
        {
            return String.Format("ContinueFiscalPrinting[{0}] NoBeginReceipt[{1}]", ContinueFiscalPrinting, NoBeginReceipt);
        }
    }
}
