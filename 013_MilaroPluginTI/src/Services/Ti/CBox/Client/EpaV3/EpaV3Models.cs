using Newtonsoft.Json;

namespace Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaV3;

// The patient-record service's models that the clients and their other models name; the members
// are those something reads or sends.

/// <summary>
/// A file the service answers, such as the rendered medication list; disposing it ends the answer.
/// </summary>
public class FileResponse(Stream stream, IDisposable response) : IDisposable
{
    public Stream Stream { get; } = stream;

    public void Dispose()
    {
        Stream.Dispose();
        response.Dispose();
    }
}

/// <summary>
/// The media types the medication list can be rendered in.
/// </summary>
public enum EmlMediaType
{
    [System.Runtime.Serialization.EnumMember(Value = @"pdf")]
    Pdf = 0,
}

/// <summary>
/// The status of an insurant's patient record.
/// </summary>
public class Insurant
{
}

/// <summary>
/// The answer to setting an entitlement: until when it holds.
/// </summary>
public class SetEntitlementResult
{
    [JsonProperty("validTo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string ValidTo { get; set; }
}

/// <summary>
/// An insurant's consent decision for one function.
/// </summary>
public enum Decision
{
    [System.Runtime.Serialization.EnumMember(Value = @"permit")]
    Permit = 0,

    [System.Runtime.Serialization.EnumMember(Value = @"deny")]
    Deny = 1,
}

/// <summary>
/// How the frontend shows documents.
/// </summary>
public enum DocumentViewMode
{
}

public class DocumentAuthor
{
}

public class GenericCodedElement
{
}

public class Identifier
{
}

public class Person
{
}
