namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;

/// <summary>
/// Maps any source to any destination type through the registered <see cref="IMapper{TSource,TDestination}"/>.
/// </summary>
internal interface IMapper
{
    TDestination Map<TSource, TDestination>(TSource source, Context context);
}

internal interface IMapper<in TSource, out TDestination>
{
    TDestination Map(TSource source, Context context);
}
