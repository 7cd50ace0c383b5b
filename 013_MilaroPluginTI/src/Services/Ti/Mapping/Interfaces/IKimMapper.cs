/*
 * Maps a KIM configuration DTO to the KimConfiguration domain object.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.Kim;
using Milaro.Plugin.TI.Services.Ti.Kim.Domain;

namespace Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;

public interface IKimMapper
{
	KimConfiguration ToDomain(KimConfigurationDto configDto);
}
