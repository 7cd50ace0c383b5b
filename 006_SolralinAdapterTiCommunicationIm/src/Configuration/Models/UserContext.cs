using Microsoft.AspNetCore.Http;

namespace SolralinAdapter.TiCommunication.Implementation.Configuration.Models;

/// <summary>
/// Who works where for which mandant, as sent to the connector.
/// </summary>
public interface IUserContext
{
    string UserId { get; set; }

    string WorkplaceId { get; set; }

    string MandantId { get; set; }

    /// <summary>
    /// Takes over each value the other context sets; values it leaves empty stay as they are.
    /// </summary>
    void UpdateWith(IUserContext other)
    {
        if (!string.IsNullOrEmpty(other?.UserId)) UserId = other.UserId;
        if (!string.IsNullOrEmpty(other?.WorkplaceId)) WorkplaceId = other.WorkplaceId;
        if (!string.IsNullOrEmpty(other?.MandantId)) MandantId = other.MandantId;
    }
}

/// <summary>
/// The user context of the current request.
/// </summary>
public class UserContext : IUserContext
{
    public string UserId { get; set; }

    public string WorkplaceId { get; set; }

    public string MandantId { get; set; }

    /// <summary>
    /// Reads the override headers (<see cref="TiConnectorContextConsts"/>) of the current HTTP request, if any.
    /// </summary>
    public void UpdateFromHttpContext(IHttpContextAccessor httpContextAccessor)
    {
        var headers = httpContextAccessor.HttpContext?.Request.Headers;
        if (headers == null)
        {
            return;
        }

        ((IUserContext)this).UpdateWith(new UserContext
        {
            UserId = headers[TiConnectorContextConsts.UserIdHeaderName],
            WorkplaceId = headers[TiConnectorContextConsts.WorkplaceIdHeaderName],
            MandantId = headers[TiConnectorContextConsts.MandantIdHeaderName]
        });
    }
}
