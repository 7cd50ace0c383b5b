/*
 * Sends mobile-number commands to a fiscal printer through DirectIO and, for a credential check,
 * waits for the printer's reply event. The open-message Execute builds its payload and returns
 * without waiting. The check Execute subscribes the DirectIO event handler, sends a status
 * request, then waits on the shared _lock until the handler stores a status in SsStatus and
 * pulses, or until 45 seconds pass. It throws for an invalid contract, a communication error or a
 * timeout, and unsubscribes the handler on every exit.
 */
using System;
using System.Linq;
using System.Threading;


using PrivaZa.nLoggable;
using PrivaZa.Server.CustomerService;
using PrivaZa.ErrorModel;


namespace PrivaZa.Plugin.SsCustom
{
    /// <summary>
    /// Scontrino sicuro custom service for fiscal printer
    /// </summary>
    [CustomerServiceName("scontrinosicuro")]
	[CustomerServiceObject("custom")]
    public class SsCustom : ScontrinoSicuroService
    {

        public override void Execute(ScontrinoSicuroCommand scontrinoSicuroCommand)
        {
            logInfo(string.Format("SsCustom.Execute(ScontrinoSicuroCommand): start "));

			int lApriSS = 7102;
			string strMobile;
			// A nine-digit number gets a leading zero, e.g. "123456789" becomes "0123456789";
			// other lengths pass unchanged, and CellularNumber must not be null.
			if (scontrinoSicuroCommand.SsCredentials.CellularNumber.Length==9)
			{
				strMobile = "0" + scontrinoSicuroCommand.SsCredentials.CellularNumber;
			}
			else
			{
				strMobile = scontrinoSicuroCommand.SsCredentials.CellularNumber;
			}
			// Appending the char keeps it as a single digit, e.g. "7102" + '7' + "0123456789"
			// gives "710270123456789".
			string LpszArray = lApriSS.ToString() + '7' + strMobile; // Apri messaggio

			scontrinoSicuroCommand.FiscalPrinter.DirectIO(lApriSS, 0, LpszArray);

        }
		/// <summary>
		/// Guards SsStatus and is the monitor the check method waits on and the handler pulses.
		/// </summary>
		private object _lock = new object();
		EnumCredentialSsStatus SsStatus;

		void FiscalPrinter_DirectIOEvent(object sender, Microsoft.PointOfService.DirectIOEventArgs e)
		{
			logInfo(string.Format("FiscalPrinter_DirectIOEvent(): start "));			
			lock (_lock)
			{
				logInfo(string.Format("FiscalPrinter_DirectIOEvent: e.Object[{0}]", e.Object));
								
				// Only the text "0" or "1" maps to a contract status; anything else counts as a
				// communication error.
				switch (e.Object.ToString())
				{
					case "0":
						SsStatus = EnumCredentialSsStatus.invalidContract;
						break; 
					case "1":
						SsStatus = EnumCredentialSsStatus.validContract;
						break;
					default:
							SsStatus = EnumCredentialSsStatus.SsCommunicationError;
						break;
				}			
				// Wakes the waiting check method, which then reads the SsStatus set above.
				Monitor.Pulse(_lock);
			}
		}

		bool _credentialsSsValid = false;
	    
        public override void Execute(CheckSsCredentialsCommand checkCredentialsSsCommand)
        {
			logInfo(string.Format("SsCustom.Execute(CheckCredentialsSsCommand): start "));
			
			lock (_lock)
			{
				try
				{
					// Subscribed before DirectIO so that the reply event is not missed.
					checkCredentialsSsCommand.FiscalPrinter.DirectIOEvent += new Microsoft.PointOfService.DirectIOEventHandler(FiscalPrinter_DirectIOEvent);
		            
					int lSsStatus = 7202;
					string strMobile;

					if (checkCredentialsSsCommand.SsCredentials.CellularNumber.Length == 9)
					{
						strMobile = "0" + checkCredentialsSsCommand.SsCredentials.CellularNumber;
					}
					else
					{
						strMobile = checkCredentialsSsCommand.SsCredentials.CellularNumber;
					}
					// Unlike the open message, there is no '7' between the code and the number,
					// e.g. "72020123456789".
					string LpszArray = lSsStatus.ToString() + strMobile; // Get status
					
					checkCredentialsSsCommand.FiscalPrinter.DirectIO(lSsStatus, 0, LpszArray);
		
					// Wait releases _lock so the handler can enter; false means no pulse arrived
					// within 45000 ms.
					if (!Monitor.Wait(_lock, 45000))
					{		
						logError(string.Format("SsCustom.Execute(CheckCredentialsSsCommand): Event Timeout, no event raise from scontrino sicuro", checkCredentialsSsCommand.SsCredentials.CellularNumber));
						throw new FiscalPrinterSsComunicationErrorException();//Comunicazione
					}
		            
					// validContract reaches default and the method returns normally.
					switch (SsStatus)
					{
						case EnumCredentialSsStatus.invalidContract:
							logError(string.Format("SsCustom.Execute(CheckCredentialsSsCommand): [{0}] invalid scontrino sicuro contract", checkCredentialsSsCommand.SsCredentials.CellularNumber));
							throw new FiscalPrinterInvalidSsContractException(checkCredentialsSsCommand.SsCredentials.CellularNumber);
						case EnumCredentialSsStatus.SsCommunicationError:
							logError(string.Format("SsCustom.Execute(CheckCredentialsSsCommand): Comunication error scontrino sicuro", checkCredentialsSsCommand.SsCredentials.CellularNumber));
							throw new FiscalPrinterSsComunicationErrorException();//Comunicazione
						default:
							break;
					}
				}
				finally
				{
					logInfo(string.Format("SsCustom.Execute(CheckCredentialsSsCommand): reset FiscalPrinter_DirectIOEvent"));
					// A new delegate for the same method and instance compares equal, so this
					// removes the handler added above, even when an exception is thrown.
					checkCredentialsSsCommand.FiscalPrinter.DirectIOEvent -= new Microsoft.PointOfService.DirectIOEventHandler(FiscalPrinter_DirectIOEvent);				
			    }
			}

        }
    }
    public enum EnumCredentialSsStatus
    {
        invalidContract = 0,
        validContract = 1,        
        SsCommunicationError = 3
			
    }

    public enum FReceiptStatus
    {
        Created,    //0 - Created by npos
        Sent,       //1 - Sent for printing and fiscalisation
        OnHold,     //2 - SDCard Full
        Queued,     //3 - Queued for print
        Printing,   //4 - Printing started
        Printed,    //5 - Printed
        Suspended,  //6 - sospeso per problemi nella comunicazione o stampa
        Canceled    //7 - Canceled by operator
    };
}
