// Replaces Volo.Abp.ObjectMapping (ABP package not served by the registry): the object mapper
// abstraction; Volo.Abp.AutoMapper's replacement implements it.
namespace Volo.Abp.ObjectMapping;

public interface IObjectMapper
{
    TDestination Map<TSource, TDestination>(TSource source);

    TDestination Map<TSource, TDestination>(TSource source, TDestination destination);
}

/// <summary>
/// The object mapper of a module (the context), registered by AddAutoMapperObjectMapper.
/// </summary>
public interface IObjectMapper<TContext> : IObjectMapper
{
}
