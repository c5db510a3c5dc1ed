// Replaces Volo.Abp.AutoMapper (ABP package not served by the registry): IObjectMapper over one
// AutoMapper configuration made of the profiles that AbpAutoMapperOptions names.
using System.Linq.Expressions;
using AutoMapper;
using AutoMapper.Internal;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;
using Volo.Abp.Collections;
using Volo.Abp.DependencyInjection;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.AutoMapper;

public interface IAbpAutoMapperConfigurationContext
{
    IMapperConfigurationExpression MapperConfiguration { get; }

    IServiceProvider ServiceProvider { get; }
}

public class AbpAutoMapperOptions
{
    public List<Action<IAbpAutoMapperConfigurationContext>> Configurators { get; } = new();

    /// <summary>
    /// Profiles whose maps are checked when the configuration is built.
    /// </summary>
    public ITypeList<Profile> ValidatingProfiles { get; set; } = new TypeList<Profile>();

    /// <summary>
    /// Adds every profile (and [AutoMap] type) of the module's assembly.
    /// </summary>
    public void AddMaps<TModule>(bool validate = false)
    {
        var assembly = typeof(TModule).Assembly;
        Configurators.Add(context => context.MapperConfiguration.AddMaps(assembly));
        if (!validate) return;

        foreach (var profileType in assembly.GetTypes().Where(t =>
                     typeof(Profile).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType))
        {
            ValidatingProfiles.AddIfNotContains(profileType);
        }
    }
}

public interface IMapperAccessor
{
    IMapper Mapper { get; }
}

/// <summary>
/// Builds the mapper on first use from every configurator of <see cref="AbpAutoMapperOptions"/>.
/// </summary>
public class MapperAccessor : IMapperAccessor, ISingletonDependency
{
    private readonly Lazy<IMapper> _mapper;

    public MapperAccessor(IOptions<AbpAutoMapperOptions> options, IServiceProvider serviceProvider)
    {
        _mapper = new Lazy<IMapper>(() => CreateMapper(options.Value, serviceProvider));
    }

    public IMapper Mapper => _mapper.Value;

    private static IMapper CreateMapper(AbpAutoMapperOptions options, IServiceProvider serviceProvider)
    {
        var configuration = new MapperConfiguration(expression =>
        {
            var context = new ConfigurationContext(expression, serviceProvider);
            foreach (var configurator in options.Configurators) configurator(context);
        });

        foreach (var profileType in options.ValidatingProfiles)
        {
            ((IGlobalConfiguration)configuration).AssertConfigurationIsValid(profileType.FullName);
        }

        return configuration.CreateMapper(serviceProvider.GetService);
    }

    private sealed record ConfigurationContext(IMapperConfigurationExpression MapperConfiguration,
        IServiceProvider ServiceProvider) : IAbpAutoMapperConfigurationContext;
}

public class AutoMapperObjectMapper : IObjectMapper
{
    private readonly IMapperAccessor _mapperAccessor;

    public AutoMapperObjectMapper(IMapperAccessor mapperAccessor)
    {
        _mapperAccessor = mapperAccessor;
    }

    /// <summary>
    /// A null source is passed straight to AutoMapper here; ABP's default object mapper returns
    /// default for a null source before any mapping.
    /// </summary>
    public virtual TDestination Map<TSource, TDestination>(TSource source)
        => _mapperAccessor.Mapper.Map<TSource, TDestination>(source);

    public virtual TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        => _mapperAccessor.Mapper.Map(source, destination);
}

public class AutoMapperObjectMapper<TContext> : AutoMapperObjectMapper, IObjectMapper<TContext>
{
    public AutoMapperObjectMapper(IMapperAccessor mapperAccessor) : base(mapperAccessor)
    {
    }
}

public static class AbpAutoMapperServiceCollectionExtensions
{
    /// <summary>
    /// This replaces IObjectMapper itself, so every map goes straight to AutoMapper. In ABP this
    /// call registers an AutoMapper auto-mapping provider behind the default object mapper, which
    /// first looks for a registered IObjectMapper&lt;TSource, TDestination&gt;.
    /// </summary>
    public static IServiceCollection AddAutoMapperObjectMapper(this IServiceCollection services)
        => services.Replace(ServiceDescriptor.Transient<IObjectMapper, AutoMapperObjectMapper>());

    public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
        => services.Replace(ServiceDescriptor.Transient<IObjectMapper<TContext>, AutoMapperObjectMapper<TContext>>());
}

public static class AutoMapperExpressionExtensions
{
    public static IMappingExpression<TSource, TDestination> Ignore<TSource, TDestination, TMember>(
        this IMappingExpression<TSource, TDestination> mappingExpression,
        Expression<Func<TDestination, TMember>> destinationMember)
    {
        return mappingExpression.ForMember(destinationMember, options => options.Ignore());
    }
}
