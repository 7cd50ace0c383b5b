/*
 * Command with credentials and a fiscal printer under the name "scontrinosicuro"; it has the same
 * fields as CheckSsCredentialsCommand and differs only by type, which ScontrinoSicuroService uses
 * to choose the Execute overload.
 */
using System;
using PrivaZa.Entities;
using Microsoft.PointOfService;

namespace PrivaZa.Server.CustomerService
{
    public class ScontrinoSicuroCommand : CustomerCommand
    {
        public override String ServiceName
        {
            get { return "scontrinosicuro"; }
            set { throw new NotImplementedException(); }
        }

        public SsCredentials SsCredentials { get; set; }
        public FiscalPrinter FiscalPrinter { get; set; }
    }
}
