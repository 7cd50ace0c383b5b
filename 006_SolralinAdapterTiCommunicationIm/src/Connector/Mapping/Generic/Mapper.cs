/*
 * Sends a generic Map call to the IMapper<TSource, TDestination> registered in the service
 * provider, passing the source and Context on. GetRequiredService throws InvalidOperationException
 * when no mapper is registered for that pair.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;

internal class Mapper : IMapper
{
	private readonly IServiceProvider _provider;

	public Mapper(IServiceProvider provider)
	{
		_provider = provider;
	}

	public TDestination Map<TSource, TDestination>(TSource source, Context context)
	{
		return _provider.GetRequiredService<IMapper<TSource, TDestination>>().Map(source, context);
	}
}
