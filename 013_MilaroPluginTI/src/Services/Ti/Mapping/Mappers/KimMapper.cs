/*
 * Copies a KIM configuration DTO field by field into the domain KimConfiguration, in constructor
 * order: host, POP3 port and user name, SMTP port and user name, password.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.Kim;
using Milaro.Plugin.TI.Services.Ti.Kim.Domain;
using Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.Mapping.Mappers
{
    public class KimMapper : IKimMapper
    {
        /// <summary>
        /// Nothing is validated here; blank or zero values pass straight through.
        /// </summary>
        public KimConfiguration ToDomain(KimConfigurationDto configDto)
        {
            return new KimConfiguration(
                configDto.Host,
                configDto.Pop3Port,
                configDto.Pop3UserName,
                configDto.SmtpPort,
                configDto.SmtpUserName,
                configDto.Password
            );
        }
    }
}
