/*
 * Shared base for connector and terminal records: identity, connection flag, a slot count held as
 * text, the device type and the cards the device holds.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public abstract class TiDeviceInformation
{
    public string Id { get; set; }
    public string Name { get; set; }
    public bool Connected { get; set; }
    public string SlotCount { get; set; }
    public TiDeviceType TiDeviceType { get; set; }
    public List<CardInformation> Cards { get; set; }
}
