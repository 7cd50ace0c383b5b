/*
 * Card terminal record that adds nothing to the device fields it inherits.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public class CardTerminalInformation : TiDeviceInformation
{
}
