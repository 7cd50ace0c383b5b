/*
 * Serializes a class hierarchy polymorphically: the base type's attribute names a JSON property,
 * and each concrete derived type in the same assembly carries the value for it. Writing serializes
 * the runtime type and puts that property first; reading looks up the value, strips the property
 * and deserializes the mapped type.
 */
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace SolralinAdapter.TiCommunication.JsonDiscriminator;

/// <summary>
/// Writes values of <typeparamref name="T"/> with the discriminator property of their runtime type and
/// reads them back as the derived type that property names (found in the assembly of <typeparamref name="T"/>).
/// </summary>
public class DiscriminatorJsonConverter<T> : JsonConverter<T> where T : class
{
    private static readonly string PropertyName = typeof(T).GetCustomAttribute<JsonDiscriminatorAttribute>()!.Value;

    /// <summary>
    /// Built once per T; two derived types with the same value make ToDictionary throw, which fails
    /// the type initializer.
    /// </summary>
    private static readonly Dictionary<string, Type> Types = typeof(T).Assembly.GetTypes()
        .Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<JsonDiscriminatorAttribute>() != null)
        .ToDictionary(t => t.GetCustomAttribute<JsonDiscriminatorAttribute>()!.Value);

    public override bool CanConvert(Type typeToConvert) => typeof(T).IsAssignableFrom(typeToConvert);

    public override T? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var node = JsonNode.Parse(ref reader)!.AsObject();
        var discriminator = node[PropertyName]?.GetValue<string>()
                            ?? throw new JsonException($"Missing discriminator '{PropertyName}' for {typeof(T).Name}.");
        if (!Types.TryGetValue(discriminator, out var type))
        {
            throw new JsonException($"Unknown {typeof(T).Name} '{discriminator}'.");
        }

        // Removing it leaves only the derived type's own properties.
        node.Remove(PropertyName);
        return (T?)node.Deserialize(type, WithoutSelf(options));
    }

    public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
    {
        var node = JsonSerializer.SerializeToNode(value, value.GetType(), WithoutSelf(options))!.AsObject();
        node.Insert(0, PropertyName, value.GetType().GetCustomAttribute<JsonDiscriminatorAttribute>()!.Value);
        node.WriteTo(writer, options);
    }

    /// <summary>
    /// Both directions go back through the serializer, so a copy without this converter keeps it
    /// from handling the derived type again and looping.
    /// </summary>
    private static JsonSerializerOptions WithoutSelf(JsonSerializerOptions options)
    {
        var copy = new JsonSerializerOptions(options);
        copy.Converters.Remove(copy.Converters.FirstOrDefault(c => c is DiscriminatorJsonConverter<T>)!);
        return copy;
    }
}
