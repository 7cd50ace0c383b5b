/*
 * Turns the connector's GetCardsResponse into the adapter's GetCardsResponse and keeps only each
 * card's handle.
 */
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;
using Solralin.EventService;
using System.Linq;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping;

internal class GetCardsMapper : IMapper<global::Solralin.EventService.GetCardsResponse, global::SolralinAdapter.TiCommunication.Responses.GetCardsResponse>
{
	public global::SolralinAdapter.TiCommunication.Responses.GetCardsResponse Map(global::Solralin.EventService.GetCardsResponse source, Context context)
	{
		// Each card becomes a CardInfo holding its CardHandle, in the same order. Three cards give
		// a three-element array, and no cards give an empty array. The Context is not used.
		return new global::SolralinAdapter.TiCommunication.Responses.GetCardsResponse(source.Cards.Select(c => new global::SolralinAdapter.TiCommunication.Responses.CardInfo(c.CardHandle)).ToArray());
	}
}
