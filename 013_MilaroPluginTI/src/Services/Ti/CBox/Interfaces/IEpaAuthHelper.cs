/*
 * Declares adding an auth token to an HttpRequestMessage, unless already present.
 */
using System.Net.Http;

namespace Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;

public interface IEpaAuthHelper
{
	void AddAuthTokenIfNotExists(HttpRequestMessage request);
}
