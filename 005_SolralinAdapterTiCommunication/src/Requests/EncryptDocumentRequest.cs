/*
 * Holds the card handle and document bytes for an encrypt call; ToString goes through
 * PrintMembers, and Deconstruct returns both values in constructor order.
 */
using System.Text;

namespace SolralinAdapter.TiCommunication.Requests
{
    public record EncryptDocumentRequest
    {
        public EncryptDocumentRequest(string CardHandle, byte[] DocumentData)
        {
            this.CardHandle = CardHandle;
            this.DocumentData = DocumentData;
        }

        public string CardHandle { get; init; }
        /// <summary>
        /// Record equality compares DocumentData by reference, so two requests whose separate
        /// arrays hold equal bytes are not equal.
        /// </summary>
        public byte[] DocumentData { get; init; }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("EncryptDocumentRequest");
            builder.Append(" { ");
            if (PrintMembers(builder))
                builder.Append(' ');
            builder.Append('}');
            return builder.ToString();
        }

        protected virtual bool PrintMembers(StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("CardHandle = ");
            builder.Append((object)CardHandle);
            builder.Append(", DocumentData = ");
            // Only the array's type name, System.Byte[], is written, so the text never shows
            // document contents.
            builder.Append((object)DocumentData);
            return true;
        }

        public void Deconstruct(out string CardHandle, out byte[] DocumentData)
        {
            CardHandle = this.CardHandle;
            DocumentData = this.DocumentData;
        }
    }
}
