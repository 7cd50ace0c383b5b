namespace Milaro.Plugin.TI.Exceptions
{
    /// <summary>
    /// Exception thrown when no eGK card is detected.
    /// </summary>
    public class NoEgkCardFoundException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoEgkCardFoundException"/> class.
        /// </summary>
        public NoEgkCardFoundException()
            : base("No eGK card found.")
        {
        }
    }
}
