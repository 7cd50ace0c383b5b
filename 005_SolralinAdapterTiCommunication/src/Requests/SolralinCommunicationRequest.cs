/*
 * Models requests identified by a Query string: a base record holding Query, Post and Put variants
 * that add FhirXmlContent, and an accept variant that builds its Query from a task id and an
 * access code. Each derived ToString calls its own override of PrintMembers, which prints the base
 * Query first and then its own fields, so the text chains from base to derived. Deconstruct
 * overloads with different parameter counts let callers take either the Query alone or the derived
 * pair.
 */
using System.Text;

namespace SolralinAdapter.TiCommunication.Requests
{
    public record SolralinCommunicationRequest
    {
        public SolralinCommunicationRequest(string Query)
        {
            this.Query = Query;
        }

        public string Query { get; init; }


        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("SolralinCommunicationRequest");
            builder.Append(" { ");
            // PrintMembers always returns true, giving e.g. "SolralinCommunicationRequest { Query =
            // x }".
            if (PrintMembers(builder))
                builder.Append(' ');
            builder.Append('}');
            return builder.ToString();
        }

        protected virtual bool PrintMembers(StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Query = ");
            // A null Query appends nothing, giving "Query = ".
            builder.Append((object)Query);
            return true;
        }

        public void Deconstruct(out string Query)
        {
            Query = this.Query;
        }
    }

    public record SolralinCommunicationPostRequest : SolralinCommunicationRequest
    {
        public string FhirXmlContent { get; init; }
        /// <summary>
        /// Query goes to the base constructor first and FhirXmlContent is set after; neither is
        /// validated.
        /// </summary>
        public SolralinCommunicationPostRequest(string Query, string FhirXmlContent) : base(Query)
        {
            this.FhirXmlContent = FhirXmlContent;
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("SolralinCommunicationPostRequest");
            builder.Append(" { ");
            if (PrintMembers(builder))
                builder.Append(' ');
            builder.Append('}');
            return builder.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder)
        {
            // The base always returns true, so ", " always separates Query from FhirXmlContent,
            // e.g. "SolralinCommunicationPostRequest { Query = q, FhirXmlContent = <x/> }".
            if (base.PrintMembers(builder))
                builder.Append(", ");
            builder.Append("FhirXmlContent = ");
            builder.Append((object)FhirXmlContent);
            return true;
        }

        /// <summary>
        /// This overloads rather than replaces the base one-value Deconstruct, so a two-variable
        /// pattern picks this one.
        /// </summary>
        public void Deconstruct(out string Query, out string FhirXmlContent)
        {
            Query = this.Query;
            FhirXmlContent = this.FhirXmlContent;
        }
    }

    public record SolralinCommunicationPutRequest : SolralinCommunicationRequest
    {
        public string FhirXmlContent { get; init; }
        /// <summary>
        /// Same shape as the Post variant; only the type, and so the name in ToString and the
        /// outcome of record equality, tells them apart.
        /// </summary>
        public SolralinCommunicationPutRequest(string Query, string FhirXmlContent) : base(Query)
        {
            this.FhirXmlContent = FhirXmlContent;
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("SolralinCommunicationPutRequest");
            builder.Append(" { ");
            if (PrintMembers(builder))
                builder.Append(' ');
            builder.Append('}');
            return builder.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder)
        {
            if (base.PrintMembers(builder))
                builder.Append(", ");
            builder.Append("FhirXmlContent = ");
            builder.Append((object)FhirXmlContent);
            return true;
        }

        public void Deconstruct(out string Query, out string FhirXmlContent)
        {
            Query = this.Query;
            FhirXmlContent = this.FhirXmlContent;
        }
    }

    public record SolralinCommunicationAcceptRequest : SolralinCommunicationRequest
    {
        /// <summary>
        /// The task is named by taskId and accessCode, in the query as in the other task requests.
        /// </summary>
        public SolralinCommunicationAcceptRequest(string taskId, string accessCode) : base($"{SolralinAdapter.Core.TiClient.SolralinPaths.Task}/{taskId}/$accept?ac={accessCode}")
        {
            // The base Query is already built when these run; for example, taskId "t1" and
            // accessCode "a1" give the Task path followed by "/t1/$accept?ac=a1", with both values
            // inserted verbatim.
            this.taskId = taskId;
            this.accessCode = accessCode;
        }

        /// <summary>
        /// Query is computed only in the constructor, so changing taskId or accessCode with an
        /// initializer or a with-expression leaves Query as it was.
        /// </summary>
        public string taskId { get; init; }
        public string accessCode { get; init; }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("SolralinCommunicationAcceptRequest");
            builder.Append(" { ");
            if (PrintMembers(builder))
                builder.Append(' ');
            builder.Append('}');
            return builder.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder)
        {
            // The output lists Query, then taskId and accessCode, so both values appear twice:
            // once inside Query and once on their own.
            if (base.PrintMembers(builder))
                builder.Append(", ");
            builder.Append("taskId = ");
            builder.Append((object)taskId);
            builder.Append(", accessCode = ");
            builder.Append((object)accessCode);
            return true;
        }

        /// <summary>
        /// Query is left out: it follows from taskId and accessCode.
        /// </summary>
        public void Deconstruct(out string taskId, out string accessCode)
        {
            taskId = this.taskId;
            accessCode = this.accessCode;
        }
    }
}
