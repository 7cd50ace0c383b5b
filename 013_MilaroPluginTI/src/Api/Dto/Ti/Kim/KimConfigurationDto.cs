/*
 * Immutable connection settings for one host: POP3 and SMTP ports, user names and one shared
 * password.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.Kim;

public record KimConfigurationDto(string Host, int Pop3Port, string Pop3UserName, 
int SmtpPort, string SmtpUserName, string Password);
