/*
 * Declares synchronous saving of e-prescription environment settings from an EnvSettingsDto.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;

public interface IErxTelematikEnvironmentService
{
	public void SaveSettings(EnvSettingsDto envSettings);
}
