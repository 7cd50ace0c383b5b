/*
 * An exception that carries the index of the element being parsed. The int index is stored in a
 * double property.
 */
using System;

namespace WGCommon.Exceptions
{
    public class JalriNoParseException : Exception
    {
        public JalriNoParseException(string message, int parseElementIndex) : base(message)
        {
            ParseElementIndex = parseElementIndex;
        }

        public double ParseElementIndex { get; }
    }
}
