/*
 * Holds the status text of a file export and gives it value equality, so two results are equal and
 * hash alike when their Status strings match, with a null Status hashing to 0.
 */
using Milaro.Plugin.FileSystem.Contracts;

namespace Milaro.Plugin.FileSystem.Models;

public class ExportFileResult : IFileManagementResult
{
    public string Status { get; set; }

    protected bool Equals(ExportFileResult other)
    {
        return Status == other.Status;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The exact runtime type must match, so a subclass instance never equals an
        // ExportFileResult even when the statuses agree.
        if (obj.GetType() != GetType()) return false;
        return Equals((ExportFileResult)obj);
    }

    public override int GetHashCode()
    {
        return Status != null ? Status.GetHashCode() : 0;
    }

    public override string ToString()
    {
        return "Status: " + Status;
    }
}
