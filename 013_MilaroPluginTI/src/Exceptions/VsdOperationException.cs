/*
 * Exception for a failed Vsd operation, built with no message, a message, or a message plus cause.
 */
namespace Milaro.Plugin.TI.Exceptions;

public class VsdOperationException : Exception
{
    /// <summary>
    /// Passes no message, so the base Exception default message applies.
    /// </summary>
    public VsdOperationException()
    {
        
    }
    public VsdOperationException(string message) : base(message)
    {
        
    }
    
    public VsdOperationException(string message, Exception inner) : base(message, inner)
    {
        
    }
}
