namespace Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaV3;

// The patient-record service's models that the clients and their other models name. Their members
// come with the clients that exchange them.

/// <summary>
/// A file the service answers, such as the rendered medication list.
/// </summary>
public class FileResponse
{
}

/// <summary>
/// The media types the medication list can be rendered in.
/// </summary>
public enum EmlMediaType
{
}

/// <summary>
/// The status of an insurant's patient record.
/// </summary>
public class Insurant
{
}

/// <summary>
/// The answer to setting an entitlement.
/// </summary>
public class SetEntitlementResult
{
}

/// <summary>
/// An insurant's consent decision for one function.
/// </summary>
public enum Decision
{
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
