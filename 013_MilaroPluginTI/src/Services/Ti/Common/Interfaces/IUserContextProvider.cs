/*
 * Exposes the current UserContext. SetContext takes a user id, with the workplace and tenant ids
 * optional and null by default.
 */
using SolralinAdapter.TiCommunication.Implementation.Configuration.Models;
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.Common.Interfaces;

public interface IUserContextProvider
{
	UserContext CurrentContext { get; }
	void SetContext(string userId, string? workplaceId = null, string? tenantId = null);
}
