/*
 * An exception type that carries only a message.
 */
using System;

namespace WGCommon.Exceptions
{
    public class ListinoException : Exception
    {
        public ListinoException(string message)
            : base(message)
        {
        }
    }
}
