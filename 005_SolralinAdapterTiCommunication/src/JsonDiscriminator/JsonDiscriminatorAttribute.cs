namespace SolralinAdapter.TiCommunication.JsonDiscriminator;

/// <summary>
/// On the base type: the name of the JSON property that tells the derived types apart. On a derived
/// type: the value of that property that stands for it.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class JsonDiscriminatorAttribute(string value) : Attribute
{
    public string Value { get; } = value;
}
