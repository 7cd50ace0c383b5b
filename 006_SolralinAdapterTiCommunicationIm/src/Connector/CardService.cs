/*
 * Reads the PIN status of the SMC-B card through the connector. GetSmcbPinStatus asks the event
 * service for the card's handle. GetPinStatusAsync then wraps that handle and the PIN type in a
 * connector request, filling the context fields from the current configuration, and converts the
 * reply into the adapter's response type.
 */
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Responses;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;

namespace SolralinAdapter.TiCommunication.Implementation.Connector
{
	internal class CardService : ICardService
	{
		private readonly ITiConnectorCommunicationService _tiConnectorCommunicationService;
		private readonly ITiConnectorConfigurationProvider _configurationProvider;
		private readonly IEventService _eventService;

		public CardService(
		ITiConnectorCommunicationService tiConnectorCommunicationService,
		ITiConnectorConfigurationProvider configurationProvider,
		IEventService eventService)
		{
			_tiConnectorCommunicationService = tiConnectorCommunicationService;
			_configurationProvider = configurationProvider;
			_eventService = eventService;
		}

		public async Task<GetPinStatusResponse> GetSmcbPinStatus()
		{
			var smcBCardInfo = await _eventService.GetSmcBCardInfo();
			return await GetPinStatusAsync(smcBCardInfo.CardHandle, "PIN.SMC");
		}

		/// <summary>
		/// Throws an HttpBaseException with status 500 when the connector reply has no PIN status,
		/// and puts the JSON-serialized connector Status into the message.
		/// </summary>
		private async Task<GetPinStatusResponse> GetPinStatusAsync(string cardHandle, string pinTyp)
		{
			var configuration = await _configurationProvider.GetConfiguration();
			var request = new global::Solralin.CardService.GetPinStatusRequest
			{
				GetPinStatus = new global::Solralin.CardService.GetPinStatus
				{
					Context = new global::Solralin.CardService.ContextType
					{
						ClientSystemId = configuration.ClientSystemId,
						MandantId = configuration.MandantId,
						WorkplaceId = configuration.WorkplaceId,
						UserId = configuration.UserId
					},
					CardHandle = cardHandle,
					PinTyp = pinTyp
				}
			};

			var response = await _tiConnectorCommunicationService.GetPinStatus(request);
			if (response.PinStatusSpecified)
			{
				// The connector status is cast to PinStatus by its underlying numeric value, so
				// the two enums must keep matching values for each member.
				return new GetPinStatusResponse
				{
					PinStatus = (PinStatus)response.PinStatus
				};
			}
			else
			{
				throw new HttpBaseException(HttpStatusCode.InternalServerError, $"Unable to fetch PIN Status for smc-b. Connector error: {JsonSerializer.Serialize(response.Status)}");
			}
		}
	}
}
