/*
 * String constants naming the user, workplace and mandant HTTP headers, plus a description for
 * optional values that override configured ones.
 */
namespace SolralinAdapter.TiCommunication.Implementation.Configuration.Models;

public class TiConnectorContextConsts
{
    public const string UserIdHeaderName = "X-UserId";

    public const string WorkplaceIdHeaderName = "X-WorkplaceId";

    public const string MandantIdHeaderName = "X-MandantId";

    public const string Description =
        "(Optional) If provided this value will be used when communicating with Telematik instead of value provided by configuration.";
}
