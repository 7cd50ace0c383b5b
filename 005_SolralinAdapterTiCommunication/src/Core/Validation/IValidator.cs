namespace SolralinAdapter.Core.Validation;

/// <summary>
/// Checks an input and throws when it is not valid; returns what the check yields.
/// </summary>
public interface IValidator<in TInput, out TOutput>
{
    TOutput Validate(TInput input);
}
