/*
 * Base of the command types; each shown subclass returns a fixed ServiceName from its getter.
 */
using System;

namespace PrivaZa.Server.CustomerService
{
    public abstract class CustomerCommand
    {
        public abstract String ServiceName { get; set; }
    }
}
