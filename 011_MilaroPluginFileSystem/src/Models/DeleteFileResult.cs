/*
 * Holds the status text of a delete operation with value equality: two results are equal only when
 * their runtime types match exactly and their Status strings are equal, null included.
 */
using Milaro.Plugin.FileSystem.Contracts;

namespace Milaro.Plugin.FileSystem.Models
{
    public class DeleteFileResult : IFileManagementResult
    {
        public string Status { get; set; }

        protected bool Equals(DeleteFileResult other)
        {
            return Status == other.Status;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((DeleteFileResult) obj);
        }

        public override int GetHashCode()
        {
            // A null Status hashes to 0, which matches Equals, since Equals treats two null
            // statuses as equal.
            return (Status != null ? Status.GetHashCode() : 0);
        }

        public override string ToString()
        {
            return "Status: " + Status;
        }
    }
}
