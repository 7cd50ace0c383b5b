/*
 * Exception that carries only a caller-supplied message and no extra data.
 */
using System;

namespace Milaro.Functionalities.Exceptions
{
    public class WorkstationNotFoundException : Exception
    {
        public WorkstationNotFoundException(string message) : base(message)
        {
        }
    }
}
