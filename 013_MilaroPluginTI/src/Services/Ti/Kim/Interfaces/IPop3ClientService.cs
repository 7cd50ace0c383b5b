/*
 * Declares reading KIM messages over POP3 into a list of KimMimeMessage.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Milaro.Plugin.TI.Services.Ti.Kim.Domain;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;

public interface IPop3ClientService
{
	Task<List<KimMimeMessage>> ReadMessagesAsync();
}
