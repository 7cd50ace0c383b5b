namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Is a Dto to send connection test requests from milaro.
/// </summary>
public class TiReadVsdDto : TiDhcMessage
{
}
