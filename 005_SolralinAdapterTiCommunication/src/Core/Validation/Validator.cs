using System.Runtime.CompilerServices;
using SolralinAdapter.Core.Exceptions;

namespace SolralinAdapter.Core.Validation;

public static class Validator
{
    /// <summary>
    /// Throws a <see cref="ValidationException"/> naming the argument when it is null or an empty string.
    /// </summary>
    public static void ValidateExists<T>(T value, [CallerArgumentExpression(nameof(value))] string name = "")
    {
        if (value is null || value is string { Length: 0 })
        {
            throw new ValidationException($"{name} is required.");
        }
    }
}
