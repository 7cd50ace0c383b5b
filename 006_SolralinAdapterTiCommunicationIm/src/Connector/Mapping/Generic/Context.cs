/*
 * Groups four string identifiers into a record, set only at initialization and compared by value.
 */
namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;

internal record Context
{
    public string ClientSystemId { get; init; }

    public string MandantId { get;  init;}

    public string WorkplaceId { get; init; }

    public string UserId { get; init; }
}
