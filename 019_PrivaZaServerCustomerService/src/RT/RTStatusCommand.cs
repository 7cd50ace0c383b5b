/*
 * Status query for the RT service: a fiscal printer plus text fields for firmware, service object
 * name and version, and hardware path; RTService.Process returns an RTStatusCommandResponse.
 */
using System;
using Microsoft.PointOfService;

namespace PrivaZa.Server.CustomerService.RT
{
    public class RTStatusCommand : CustomerCommand
    {
        public override String ServiceName
        {
            get { return "RT"; }
            set { throw new NotImplementedException(); }
        }

        public FiscalPrinter FiscalPrinter { get; set; }
        public String Firmware { get; set; }
        public String ServiceObjectName { get; set; }
        public String ServiceObjectVersion { get; set; }
        public String HardwarePath { get; set; }
    }
}
