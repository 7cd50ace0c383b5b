/*
 * Unwraps an Either to its right value and throws its left side, converting LanguageExt errors
 * through ToException first.
 */
using LanguageExt;

namespace Milaro.Plugin.PrivaZa.Helpers;

public static class EitherExtensions
{
    public static T ThrowIfError<T>(this Either<LanguageExt.Common.Error, T> prev)
    {
        return prev.IfLeft(e => { throw e.ToException(); });
    }

    public static T ThrowIfError<T>(this Either<Exception, T> prev)
    {
        return prev.IfLeft(e => throw e);
    }
}
