/*
 * Data record for one card reported by the connector: its handle, holder, serial number,
 * certificate expiry, insurance number, card type, terminal slot and optional PIN state.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public class CardInformation
{
  public string CardHandle { get; set; }
  public string? CardHolder { get; set; }
  public string ICSSN { get; set; }
  public DateTime? CertificateExpiration { get; set; }
  public string? Kvnr { get; set; }
  public CardTypeEnum CardType { get; set; }
  public string CardTerminalId { get; set; }
  public string CardTerminalSlotId { get; set; }
  public PinStatusEnum? PinStatus { get; set; }
}
