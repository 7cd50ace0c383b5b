/*
 * Lets callers map with a TiConnectorConfiguration instead of a Context. The workplace, user,
 * client system and mandant ids are copied into a new Context, and the call is forwarded to
 * IMapper.Map with that Context.
 */
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Extensions
{
	internal static class IMapperExtensions
	{
		public static TDestination Map<TSource, TDestination>(this IMapper mapper, TSource source, TiConnectorConfiguration configuration)
		{
			var context = new Context()
			{
				WorkplaceId = configuration.WorkplaceId,
				UserId = configuration.UserId,
				ClientSystemId = configuration.ClientSystemId,
				MandantId = configuration.MandantId,
			};

			return mapper.Map<TSource, TDestination>(source, context);
		}
	}
}
