/*
 * Wraps an identifier string in a record compared by value that deconstructs back to that string.
 */
namespace SolralinAdapter.TiCommunication.Interfaces;

public record TelematikId
{
    public TelematikId(string Id)
    {
        this.Id = Id;
    }
    
    public string Id { get; init; }

    /// <summary>
    /// Enables positional deconstruction, e.g. var (id) = telematikId.
    /// </summary>
    public void Deconstruct(out string Id)
    {
        Id = this.Id;
    }
}
