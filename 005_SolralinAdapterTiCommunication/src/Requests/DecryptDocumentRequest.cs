/*
 * Carries a card handle and the document bytes for a decrypt call as an immutable record, with
 * hand-written ToString, PrintMembers and Deconstruct that follow the usual record layout.
 */
using System.Text;

namespace SolralinAdapter.TiCommunication.Requests
{
    public record DecryptDocumentRequest
    {
        public DecryptDocumentRequest(string CardHandle, byte[] DocumentData)
        {
            this.CardHandle = CardHandle;
            this.DocumentData = DocumentData;
        }

        public string CardHandle { get; init; }
        public byte[] DocumentData { get; init; }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("DecryptDocumentRequest");
            builder.Append(" { ");
            // PrintMembers always returns true, so the space before the closing brace is always
            // added, e.g. "DecryptDocumentRequest { CardHandle = h1, DocumentData = System.Byte[]
            // }".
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
            // Appending the array as an object writes only its type name, never the bytes.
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
