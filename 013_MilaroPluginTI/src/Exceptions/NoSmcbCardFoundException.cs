namespace Milaro.Plugin.TI.Exceptions
{
    /// <summary>
    /// Exception thrown when no SMCB card is detected.
    /// </summary>
    public class NoSmcbCardFoundException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoSmcbCardFoundException"/> class.
        /// </summary>
        public NoSmcbCardFoundException()
            : base("No SMCB card found.")
        {
        }
    }
}
