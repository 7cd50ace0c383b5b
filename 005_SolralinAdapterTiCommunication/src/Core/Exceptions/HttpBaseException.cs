using System.Net;

namespace SolralinAdapter.Core.Exceptions;

/// <summary>
/// An adapter error carrying the HTTP status it is reported with.
/// </summary>
public class HttpBaseException : Exception
{
    public HttpBaseException(HttpStatusCode statusCode, string message, Exception? innerException = null)
        : base(message, innerException)
    {
        HttpStatusCode = statusCode;
    }

    public HttpStatusCode HttpStatusCode { get; }
}

/// <summary>
/// A remote service (connector, identity provider, e-prescription service) failed or answered with an error.
/// </summary>
public class CommunicationException(string message, Exception? innerException = null)
    : HttpBaseException(HttpStatusCode.BadGateway, message, innerException);

/// <summary>
/// The connector could not read the elliptic-curve certificate of a card.
/// </summary>
public class EccCertificateException(string message) : CommunicationException(message);

/// <summary>
/// A request or a received document failed a check.
/// </summary>
public class ValidationException(string message) : HttpBaseException(HttpStatusCode.BadRequest, message);

/// <summary>
/// A token is unusable in a way no retry will mend (e.g. wrong system time).
/// </summary>
public class CriticalTokenException(string message) : HttpBaseException(HttpStatusCode.InternalServerError, message);

/// <summary>
/// The e-prescription task is in progress and held by the requesting institution.
/// </summary>
public class InProgressByInstitutionException()
    : HttpBaseException(HttpStatusCode.Conflict, "Task is processed by requesting institution");
