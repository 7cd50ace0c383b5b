/*
 * Base for scontrinosicuro handlers: Process dispatches on the command's exact type to one of two
 * void Execute overloads and returns null after either.
 */
using System;
using PrivaZa.nLoggable;

namespace PrivaZa.Server.CustomerService
{
    public abstract class ScontrinoSicuroService : Loggable, ICustomerService
    {
        #region Commands

        abstract public void Execute(ScontrinoSicuroCommand command);
        abstract public void Execute(CheckSsCredentialsCommand command);

        #endregion

        protected ScontrinoSicuroService()
            : base(true, false)
        {
        }

        public CustomServiceResponse Process(CustomerCommand command)
        {
            if (command.GetType() == typeof(ScontrinoSicuroCommand))
            {
                Execute((ScontrinoSicuroCommand)command);
                return null;
            }

            if (command.GetType() == typeof(CheckSsCredentialsCommand))
            {
                Execute((CheckSsCredentialsCommand)command);
                return null;
            }

            // Unlike RTService, an unmatched type, including a subclass of either command, throws
            // here instead of returning null.
            throw new ArgumentException("command type not expected in ScontrinoSicuroService");
        }
    }
}
