/*
 * Command with credentials and a fiscal printer; it shares the "scontrinosicuro" name with
 * ScontrinoSicuroCommand, and ScontrinoSicuroService.Process tells the two apart by exact type.
 */
using System;
using PrivaZa.Entities;
using Microsoft.PointOfService;

namespace PrivaZa.Server.CustomerService
{
    public class CheckSsCredentialsCommand : CustomerCommand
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
