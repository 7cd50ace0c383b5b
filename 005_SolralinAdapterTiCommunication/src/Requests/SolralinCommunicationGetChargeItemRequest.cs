/*
 * Builds the request path from the ChargeItem path, the prescription id and an ac query value; id
 * 1 and code x give ChargeItem + "/1?ac=x".
 */
namespace SolralinAdapter.TiCommunication.Requests;

public record SolralinCommunicationGetChargeItemRequest(string prescriptionId, string accessCode) : SolralinCommunicationRequest($"{SolralinAdapter.Core.TiClient.SolralinPaths.ChargeItem}/{prescriptionId}?ac={accessCode}");
