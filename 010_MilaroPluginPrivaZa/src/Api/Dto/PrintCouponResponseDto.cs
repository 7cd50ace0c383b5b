/*
 * Holds a list of print results, and bases its equality, hashing and text output on that one list.
 */
using System.Collections.Generic;
using Milaro.PrivaZa.Contracts;

namespace Milaro.Plugin.PrivaZa.Api.Dto;

public class PrintCouponResponseDto
{
    public List<IPrintResult> Result { get; set; }

    #region Equals

    protected bool Equals(PrintCouponResponseDto other)
    {
        // List does not override Equals, so results match only when both sides refer to the same
        // list or both are null.
        return Equals(Result, other.Result);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((PrintCouponResponseDto)obj);
    }

    public override int GetHashCode()
    {
        if (Result == null)
        {
            return 0;
        }
        return Result.GetHashCode();
    }

    public override string ToString()
    {
        return $"{nameof(Result)}: {Result}";
    }

    #endregion
}
