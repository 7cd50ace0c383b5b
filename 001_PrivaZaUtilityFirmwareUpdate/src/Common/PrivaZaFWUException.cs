/*
 * Defines a fatal exception that carries an ErrorCode, plus argument and configuration subclasses
 * fixed to ArgumentError and ConfigurationError. The message-only constructor defaults to
 * GenericError.
 */
using System;

namespace PrivaZa.Utility.FirmwareUpdate.Common
{
    public class PrivaZaFWUFatalException : Exception
    {
        /// <summary>
        /// Settable after construction, so a handler can change the code reported.
        /// </summary>
        public ErrorCode ErrorCode { get; set; }
        public PrivaZaFWUFatalException(string message) : this(message, ErrorCode.GenericError)
        {
        }
        public PrivaZaFWUFatalException(string message, ErrorCode errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }
    }

    public class PrivaZaFWUArgumentException : PrivaZaFWUFatalException
    {
        public PrivaZaFWUArgumentException(string message) : base(message, ErrorCode.ArgumentError)
        {
        }
    }

    public class PrivaZaFWUConfigurationException : PrivaZaFWUFatalException
    {
        public PrivaZaFWUConfigurationException(string message) : base(message, ErrorCode.ConfigurationError)
        {
        }
    }
}
