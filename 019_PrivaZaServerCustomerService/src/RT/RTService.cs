/*
 * Base for RT handlers: Process picks one abstract Execute overload by comparing the command's
 * exact runtime type, so a subclass of a command type matches nothing. Status, void, refund, gift
 * and advance-payment commands return their typed responses; lottery commands and unmatched types
 * yield null. CheckDocumentReference lets subclasses validate origin-document references, throwing
 * ArgumentException on bad ones.
 */
using System;
using PrivaZa.nLoggable;

namespace PrivaZa.Server.CustomerService.RT
{
    public abstract class RTService : Loggable, ICustomerService
    {
        #region Commands

        abstract public RTStatusCommandResponse Execute(RTStatusCommand rtStatusCommand);
        abstract public RTVoidCommandResponse Execute(RTVoidCommand rtVoidCommand);
        abstract public RTRefundCommandResponse Execute(RTRefundCommand rtRefundCommand);
        abstract public void Execute(RTLotteryCommand rtLotteryCommand);
        abstract public RTCommandResponse Execute(RTGiftCommand rtGiftCommand);
        abstract public RTCommandResponse Execute(RTAdvancePaymentCommand rtAdvancePaymentCommand);

        #endregion

        protected RTService()
            : base(true, false)
        {
        }

        public CustomServiceResponse Process(CustomerCommand command)
        {
            // A null command throws NullReferenceException at this first GetType call.
            if (command.GetType() == typeof(RTStatusCommand))
                return Execute((RTStatusCommand)command);
            if (command.GetType() == typeof(RTVoidCommand))
                return Execute((RTVoidCommand)command);
            if (command.GetType() == typeof(RTRefundCommand))
                return Execute((RTRefundCommand)command);
            // No return here: after the lottery Execute, the remaining checks fail and control
            // reaches the final return null.
            if (command.GetType() == typeof(RTLotteryCommand))
                Execute((RTLotteryCommand)command);
            if (command.GetType() == typeof(RTGiftCommand))
                return Execute((RTGiftCommand)command);
            if (command.GetType() == typeof(RTAdvancePaymentCommand))
                return Execute((RTAdvancePaymentCommand)command);
            return null;
        }

        protected void CheckDocumentReference(string refDocDateTime, int refDocNumber, int refZNumber, string refRegister)
        {
            // A null string passes, since a lifted comparison with null is false; a 7-character
            // string throws.
            if (refDocDateTime?.Length < 8)
                throw new ArgumentException("Estremi del Documento di origine non validi.");
            // A zero or negative document or Z number is accepted only with register POS, ND or
            // VR; e.g. number 0 with VR passes, and number 0 with any other register throws.
            if (refDocNumber <= 0 || refZNumber <= 0)
            {
                if (refRegister != "POS" && refRegister != "ND" && refRegister != "VR")
                    throw new ArgumentException("Estremi del Documento di origine non validi.");
            }

        }
    }
}
