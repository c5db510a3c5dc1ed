// Replaces Volo.Abp.Settings (ABP package not served by the registry): setting definitions from the
// registered SettingDefinitionProviders, values from configuration ("Settings:<name>"), else the
// definition's default.
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Collections;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Localization;

namespace Volo.Abp.Settings;

public class SettingDefinition
{
    public string Name { get; }

    public string DefaultValue { get; set; }

    public ILocalizableString DisplayName { get; set; }

    public ILocalizableString Description { get; set; }

    public bool IsVisibleToClients { get; set; }

    public bool IsInherited { get; set; }

    public bool IsEncrypted { get; set; }

    public SettingDefinition(string name, string defaultValue = null, ILocalizableString displayName = null,
        ILocalizableString description = null, bool isVisibleToClients = false, bool isInherited = true,
        bool isEncrypted = false)
    {
        Name = Check.NotNullOrWhiteSpace(name, nameof(name));
        DefaultValue = defaultValue;
        DisplayName = displayName;
        Description = description;
        IsVisibleToClients = isVisibleToClients;
        IsInherited = isInherited;
        IsEncrypted = isEncrypted;
    }
}

public interface ISettingDefinitionContext
{
    SettingDefinition GetOrNull(string name);

    void Add(params SettingDefinition[] definitions);
}

public class SettingDefinitionContext : ISettingDefinitionContext
{
    public Dictionary<string, SettingDefinition> Settings { get; } = new();

    public virtual SettingDefinition GetOrNull(string name) => Settings.GetOrDefault(name);

    public virtual void Add(params SettingDefinition[] definitions)
    {
        foreach (var definition in definitions) Settings[definition.Name] = definition;
    }
}

public interface ISettingDefinitionProvider
{
    void Define(ISettingDefinitionContext context);
}

public abstract class SettingDefinitionProvider : ISettingDefinitionProvider, ITransientDependency
{
    public abstract void Define(ISettingDefinitionContext context);
}

/// <summary>
/// The definition provider types found while the modules registered their services.
/// </summary>
public class AbpSettingOptions
{
    public ITypeList<ISettingDefinitionProvider> DefinitionProviders { get; } = new TypeList<ISettingDefinitionProvider>();
}

public interface ISettingDefinitionManager
{
    /// <summary>
    /// Throws for an undefined setting.
    /// </summary>
    Task<SettingDefinition> GetAsync(string name);

    Task<SettingDefinition> GetOrNullAsync(string name);
}

public class SettingDefinitionManager : ISettingDefinitionManager, ISingletonDependency
{
    private readonly Lazy<SettingDefinitionContext> _definitions;

    public SettingDefinitionManager(IOptions<AbpSettingOptions> options, IServiceScopeFactory serviceScopeFactory)
    {
        _definitions = new Lazy<SettingDefinitionContext>(() =>
        {
            var context = new SettingDefinitionContext();
            using var scope = serviceScopeFactory.CreateScope();
            foreach (var providerType in options.Value.DefinitionProviders)
            {
                var provider = (ISettingDefinitionProvider)(scope.ServiceProvider.GetService(providerType)
                                                            ?? ActivatorUtilities.CreateInstance(scope.ServiceProvider, providerType));
                provider.Define(context);
            }

            return context;
        });
    }

    public virtual async Task<SettingDefinition> GetAsync(string name)
    {
        return await GetOrNullAsync(name).ConfigureAwait(false) ?? throw new AbpException("Undefined setting: " + name);
    }

    public virtual Task<SettingDefinition> GetOrNullAsync(string name)
        => Task.FromResult(_definitions.Value.GetOrNull(Check.NotNull(name, nameof(name))));
}

public interface ISettingProvider
{
    Task<string> GetOrNullAsync(string name);
}

public class SettingProvider : ISettingProvider, ITransientDependency
{
    private readonly ISettingDefinitionManager _settingDefinitionManager;
    private readonly IConfiguration _configuration;

    public SettingProvider(ISettingDefinitionManager settingDefinitionManager, IConfiguration configuration)
    {
        _settingDefinitionManager = settingDefinitionManager;
        _configuration = configuration;
    }

    /// <summary>
    /// The configuration value "Settings:{name}", else the definition's default (null when none);
    /// an undefined setting throws.
    /// </summary>
    public virtual async Task<string> GetOrNullAsync(string name)
    {
        var definition = await _settingDefinitionManager.GetAsync(name).ConfigureAwait(false);
        // Configuration is this stub's only value source, and its text comes back exactly as read.
        // ABP's own provider also asks its global, tenant and user value providers, and it
        // decrypts settings marked IsEncrypted.
        return _configuration["Settings:" + name] ?? definition.DefaultValue;
    }
}

public static class SettingProviderExtensions
{
    public static async Task<T> GetAsync<T>(this ISettingProvider settingProvider, string name, T defaultValue = default)
        where T : struct
    {
        var value = await settingProvider.GetOrNullAsync(name).ConfigureAwait(false);
        return value?.To<T>() ?? defaultValue;
    }
}
