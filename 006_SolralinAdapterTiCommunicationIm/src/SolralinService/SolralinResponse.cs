/*
 * Carries response content and headers; headers start empty, each name mapping to several values.
 */
namespace SolralinAdapter.TiCommunication.Implementation.SolralinService;

public record SolralinResponse
{
    public string Content { get; init; }

    public IDictionary<string, string[]> Headers { get; init; } = new Dictionary<string, string[]>();
}
