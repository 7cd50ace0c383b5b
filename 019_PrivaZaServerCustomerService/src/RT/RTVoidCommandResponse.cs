/*
 * Void result with the same two flags and ToString format as RTRefundCommandResponse, but as a
 * separate type, so each Execute overload returns its own class.
 */
using System;

namespace PrivaZa.Server.CustomerService.RT
{
    public class RTVoidCommandResponse : CustomServiceResponse
    {
        public bool ContinueFiscalPrinting { get; set; }
        public bool NoBeginReceipt { get; set; }

        public override string ToString()
        {
            return String.Format("ContinueFiscalPrinting[{0}] NoBeginReceipt[{1}]", ContinueFiscalPrinting, NoBeginReceipt);
        }
    }
}
