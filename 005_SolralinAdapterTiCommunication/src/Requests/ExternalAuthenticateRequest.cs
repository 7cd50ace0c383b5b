/*
 * Bundles a card handle, a byte payload and the isECC flag for an external authenticate call;
 * ToString builds its text through PrintMembers, and Deconstruct yields the three values in
 * constructor order.
 */
using System.Text;

namespace SolralinAdapter.TiCommunication.Requests
{
    public record ExternalAuthenticateRequest
    {
        public ExternalAuthenticateRequest(string CardHandle, byte[] Data, bool isECC)
        {
            // No argument is checked; a null string or array is stored as given and later printed
            // as empty text after its label.
            this.CardHandle = CardHandle;
            this.Data = Data;
            this.isECC = isECC;
        }

        public string CardHandle { get; init; }
        public byte[] Data { get; init; }
        public bool isECC { get; init; }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("ExternalAuthenticateRequest");
            builder.Append(" { ");
            if (PrintMembers(builder))
                builder.Append(' ');
            builder.Append('}');
            return builder.ToString();
        }

        protected virtual bool PrintMembers(StringBuilder builder)
        {
            // Throws InsufficientExecutionStackException when little stack is left, which stops
            // deep recursion while printing nested records.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("CardHandle = ");
            builder.Append((object)CardHandle);
            builder.Append(", Data = ");
            builder.Append((object)Data);
            builder.Append(", isECC = ");
            // Appends "True" or "False"; Data, like any array, shows only as System.Byte[].
            builder.Append(isECC.ToString());
            return true;
        }

        public void Deconstruct(out string CardHandle, out byte[] Data, out bool isECC)
        {
            CardHandle = this.CardHandle;
            Data = this.Data;
            isECC = this.isECC;
        }
    }
}
