using SolralinAdapter.TiCommunication.Responses;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json.Serialization;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using SolralinAdapter.TiCommunication.JsonDiscriminator;

namespace SolralinAdapter.TiCommunication.Implementation.JsonConverter;

/// <summary>
/// Enables you to add the appropriate JHsonConverter for the TI Communication Service
/// </summary>
public static class JsonConverterRegistration
{
    /// <summary>
    /// Adds all demanded json converters for <see cref="TiCommunication.Implementation" />
    /// </summary>
    public static void AddJsonConverters(JsonOptions options)
    {
        // Registers the discriminator converter so SignDocumentResponsePayload subtypes round-trip
        // by their discriminator value.
        options.JsonSerializerOptions.Converters.Add(
            new DiscriminatorJsonConverter<SignDocumentResponsePayload>());
    }
}
