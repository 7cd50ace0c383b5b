/*
 * Exception for a token whose format is rejected, with a fixed default message when none is given.
 */
namespace Milaro.Plugin.TI.Exceptions;

public class InvalidTokenFormatException : Exception
{
    public InvalidTokenFormatException() : base("Invalid erx token format")
    {
        
    }
    
    public InvalidTokenFormatException(string message) : base(message)
    {
        
    }

    /// <summary>
    /// Keeps the causing exception as InnerException for callers that catch and log it.
    /// </summary>
    public InvalidTokenFormatException(string message, Exception inner) : base(message, inner)
    {
        
    }
}
