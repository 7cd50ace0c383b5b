/*
 * Keeps the current user, workplace and tenant per asynchronous flow, so one instance can serve
 * parallel requests without sharing their context.
 */
using System.Threading;
using SolralinAdapter.TiCommunication.Implementation.Configuration.Models;
using Milaro.Plugin.TI.Services.Ti.Common.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.Common.Services
{
    public class UserContextProvider : IUserContextProvider
    {
        /// <summary>
        /// The field is static, so every instance shares the slot, while AsyncLocal still gives
        /// each async flow its own value.
        /// </summary>
        private static readonly AsyncLocal<UserContext> UserContext = new();

        public UserContext CurrentContext { get => UserContext.Value; private set => UserContext.Value = value; }

        public void SetContext(string userId, string workplaceId = null, string tenantId = null)
        {
            CurrentContext = new UserContext { UserId = userId, WorkplaceId = workplaceId, MandantId = tenantId };
        }
    }
}
