/*
 * Result of gift and advance-payment commands; ToString renders it as Handled[True] or
 * Handled[False].
 */
using System;

namespace PrivaZa.Server.CustomerService.RT
{
    public class RTCommandResponse : CustomServiceResponse
    {
        public bool Handled { get; set; }

        public override string ToString()
        {
            return String.Format("Handled[{0}]", Handled);
        }
    }
}
