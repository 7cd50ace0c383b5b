/*
 * Carries the outcome of a certificate check: a status, the role list and any error codes, with
 * ToString built through PrintMembers and Deconstruct returning the three in constructor order.
 */
using System.Text;

namespace SolralinAdapter.TiCommunication.Responses
{
    public record VerifyCertificateResponse
    {
        /// <summary>
        /// ErrorCodes is params, so callers may list codes inline or pass none, which yields an
        /// empty array rather than null; an explicit null still stores null.
        /// </summary>
        public VerifyCertificateResponse(VerifyCertificateStatus VerifyCertificateStatus, string[] RoleList, params string[] ErrorCodes)
        {
            this.VerifyCertificateStatus = VerifyCertificateStatus;
            this.RoleList = RoleList;
            this.ErrorCodes = ErrorCodes;
        }

        public VerifyCertificateStatus VerifyCertificateStatus { get; init; }
        public string[] RoleList { get; init; }
        public string[] ErrorCodes { get; init; }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("VerifyCertificateResponse");
            builder.Append(" { ");
            if (PrintMembers(builder))
                builder.Append(' ');
            builder.Append('}');
            return builder.ToString();
        }

        protected virtual bool PrintMembers(StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("VerifyCertificateStatus = ");
            // The status is printed through its own ToString, while both arrays show only their
            // type name, System.String[], not their entries.
            builder.Append(this.VerifyCertificateStatus.ToString());
            builder.Append(", RoleList = ");
            builder.Append((object)RoleList);
            builder.Append(", ErrorCodes = ");
            builder.Append((object)ErrorCodes);
            return true;
        }

        public void Deconstruct(out VerifyCertificateStatus VerifyCertificateStatus, out string[] RoleList, out string[] ErrorCodes)
        {
            VerifyCertificateStatus = this.VerifyCertificateStatus;
            RoleList = this.RoleList;
            ErrorCodes = this.ErrorCodes;
        }
    }
}
