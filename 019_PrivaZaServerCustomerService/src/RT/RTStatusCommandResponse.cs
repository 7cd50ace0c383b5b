/*
 * Wraps the RTStatus produced by a status command; ToString embeds it as Status[...] using
 * RTStatus's own ToString.
 */
using System;
using PrivaZa.Entities;

namespace PrivaZa.Server.CustomerService.RT
{
    public class RTStatusCommandResponse : CustomServiceResponse
    {
        public RTStatus Status { get; set; }

        public override string ToString()
        {
            return String.Format("Status[{0}]", Status);
        }
    }
}
