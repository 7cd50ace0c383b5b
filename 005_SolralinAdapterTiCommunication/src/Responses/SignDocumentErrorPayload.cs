/*
 * Represents a sign-document payload that carries an Error text, tagged with the JsonDiscriminator
 * name "SignDocumentErrorPayload"; it has no constructor, so Error is set only through an
 * initializer and defaults to null.
 */
using SolralinAdapter.TiCommunication.JsonDiscriminator;
using System.Text;

namespace SolralinAdapter.TiCommunication.Responses
{
	[SolralinAdapter.TiCommunication.JsonDiscriminator.JsonDiscriminator("SignDocumentErrorPayload")]
	public record SignDocumentErrorPayload : SignDocumentResponsePayload
	{
		public string Error { get; init; }
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("SignDocumentErrorPayload");
			builder.Append(" { ");
			if (PrintMembers(builder))
				builder.Append(' ');
			builder.Append('}');
			return builder.ToString();
		}
		protected override bool PrintMembers(StringBuilder builder)
		{
			// Whether the separator is added depends on what the base PrintMembers returns.
			if (base.PrintMembers(builder))
				builder.Append(", ");
			builder.Append("Error = ");
			builder.Append((object)Error);
			return true;
		}
	}
}
