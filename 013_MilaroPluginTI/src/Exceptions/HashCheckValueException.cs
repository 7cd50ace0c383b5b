namespace Milaro.Plugin.TI.Exceptions;

/// <summary>
/// Custom exception which is thrown whenever the hash check of the encrypted blob of the profile is failed.
/// </summary>
public class HashCheckValueException : Exception
{
    /// <summary>
    /// Initializes a new instance of the <see cref="HashCheckValueException"/> class.
    /// </summary>
    /// <param name="message">Additional message of the exception.</param>
    public HashCheckValueException(string message)
        : base(message)
    {
    }
}
