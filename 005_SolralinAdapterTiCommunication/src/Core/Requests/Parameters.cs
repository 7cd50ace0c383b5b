namespace SolralinAdapter.Core.Requests;

/// <summary>
/// Query or form parameters of a request, by name.
/// </summary>
public class Parameters : Dictionary<string, string>
{
}
