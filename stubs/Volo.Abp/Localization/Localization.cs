// Replaces Volo.Abp.Localization (ABP package not served by the registry): localization resources
// whose texts are ABP JSON files ({"culture":"en","texts":{...}}) embedded in the module
// assemblies, read through IStringLocalizer<TResource>.
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;
using Volo.Abp.VirtualFileSystem;

namespace Volo.Abp.Localization;

public interface ILocalizableString
{
    LocalizedString Localize(IStringLocalizerFactory stringLocalizerFactory);
}

public class LocalizableString : ILocalizableString
{
    public Type ResourceType { get; }

    public string Name { get; }

    public LocalizableString(Type resourceType, string name)
    {
        ResourceType = resourceType;
        Name = Check.NotNullOrEmpty(name, nameof(name));
    }

    public virtual LocalizedString Localize(IStringLocalizerFactory stringLocalizerFactory)
        => stringLocalizerFactory.Create(ResourceType)[Name];
}

[AttributeUsage(AttributeTargets.Class)]
public class LocalizationResourceNameAttribute : Attribute
{
    public string Name { get; }

    public LocalizationResourceNameAttribute(string name)
    {
        Name = name;
    }

    public static string GetName(Type resourceType)
        => resourceType.GetCustomAttribute<LocalizationResourceNameAttribute>()?.Name ?? resourceType.FullName;
}

/// <summary>
/// This stub's resource has no base resources or contributors, unlike ABP's, where AddBaseTypes
/// lets a resource fall back to the texts of other resources.
/// </summary>
public class LocalizationResource
{
    public Type ResourceType { get; }

    public string ResourceName => LocalizationResourceNameAttribute.GetName(ResourceType);

    public string DefaultCultureName { get; set; }

    /// <summary>
    /// Virtual folders holding the resource's "{culture}.json" files.
    /// </summary>
    public List<string> VirtualJsonPaths { get; } = new();

    public LocalizationResource(Type resourceType, string defaultCultureName = null)
    {
        ResourceType = resourceType;
        DefaultCultureName = defaultCultureName;
    }
}

public static class LocalizationResourceExtensions
{
    public static TResource AddVirtualJson<TResource>(this TResource resource, string virtualPath)
        where TResource : LocalizationResource
    {
        resource.VirtualJsonPaths.Add(Check.NotNullOrWhiteSpace(virtualPath, nameof(virtualPath)));
        return resource;
    }
}

public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource>
{
    /// <summary>
    /// Adding a type twice silently replaces the earlier resource here, whereas ABP throws an
    /// AbpException for a resource that was already added.
    /// </summary>
    public LocalizationResource Add<TResource>(string defaultCultureName = null)
    {
        var resource = new LocalizationResource(typeof(TResource), defaultCultureName);
        this[typeof(TResource)] = resource;
        return resource;
    }
}

public class AbpLocalizationOptions
{
    public LocalizationResourceDictionary Resources { get; } = new();
}

/// <summary>
/// Makes the localizers of the resources in <see cref="AbpLocalizationOptions"/>; a type that is no
/// resource gets a localizer without texts (it answers the names).
/// </summary>
[Dependency(ReplaceServices = true)]
public class JsonStringLocalizerFactory : IStringLocalizerFactory, ISingletonDependency
{
    private readonly AbpLocalizationOptions _localizationOptions;
    private readonly AbpVirtualFileSystemOptions _virtualFileSystemOptions;
    private readonly ConcurrentDictionary<Type, IStringLocalizer> _localizers = new();

    public JsonStringLocalizerFactory(IOptions<AbpLocalizationOptions> localizationOptions,
        IOptions<AbpVirtualFileSystemOptions> virtualFileSystemOptions)
    {
        _localizationOptions = localizationOptions.Value;
        _virtualFileSystemOptions = virtualFileSystemOptions.Value;
    }

    public IStringLocalizer Create(Type resourceSource) => _localizers.GetOrAdd(resourceSource, CreateLocalizer);

    public IStringLocalizer Create(string baseName, string location)
    {
        var resource = _localizationOptions.Resources.Values.FirstOrDefault(x => x.ResourceName == baseName);
        return resource == null ? new JsonStringLocalizer(new(), null) : Create(resource.ResourceType);
    }

    private IStringLocalizer CreateLocalizer(Type resourceType)
    {
        var texts = new Dictionary<string, Dictionary<string, string>>();
        if (!_localizationOptions.Resources.TryGetValue(resourceType, out var resource))
        {
            return new JsonStringLocalizer(texts, null);
        }

        foreach (var fileSet in _virtualFileSystemOptions.FileSets)
        foreach (var path in resource.VirtualJsonPaths)
        foreach (var (fileName, resourceName) in fileSet.GetFiles(path))
        {
            if (!fileName.EndsWith(".json", StringComparison.OrdinalIgnoreCase)) continue;

            using var document = JsonDocument.Parse(fileSet.ReadAllText(resourceName));
            // In this stub a file without a culture property takes its culture from the file name,
            // for example "en.json" gives "en"; ABP throws for a JSON file whose culture is empty.
            var culture = document.RootElement.TryGetProperty("culture", out var cultureElement)
                ? cultureElement.GetString()
                : fileName.Substring(0, fileName.Length - ".json".Length);
            var cultureTexts = texts.GetOrAdd(culture!, () => new Dictionary<string, string>());
            if (!document.RootElement.TryGetProperty("texts", out var textsElement)) continue;

            foreach (var text in textsElement.EnumerateObject()) cultureTexts[text.Name] = text.Value.GetString();
        }

        return new JsonStringLocalizer(texts, resource.DefaultCultureName);
    }
}

/// <summary>
/// Looks a name up in the current UI culture, its parents, then the default culture; formats the
/// arguments with the current culture. A missing name gives the name itself.
/// </summary>
public class JsonStringLocalizer : IStringLocalizer
{
    private readonly Dictionary<string, Dictionary<string, string>> _texts;
    private readonly string _defaultCultureName;

    public JsonStringLocalizer(Dictionary<string, Dictionary<string, string>> texts, string defaultCultureName)
    {
        _texts = texts;
        _defaultCultureName = defaultCultureName;
    }

    public LocalizedString this[string name]
    {
        get
        {
            var value = FindText(name);
            return new LocalizedString(name, value ?? name, value == null);
        }
    }

    public LocalizedString this[string name, params object[] arguments]
    {
        get
        {
            var value = FindText(name);
            return new LocalizedString(name, string.Format(CultureInfo.CurrentCulture, value ?? name, arguments), value == null);
        }
    }

    /// <summary>
    /// includeParentCultures is ignored here: parent cultures and the default culture are always
    /// included, while ABP leaves the parent cultures out when it is false.
    /// </summary>
    public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures)
    {
        return GetCultureNames().SelectMany(c => _texts.GetOrDefault(c) ?? new Dictionary<string, string>())
            .GroupBy(x => x.Key)
            .Select(x => new LocalizedString(x.Key, x.First().Value, false));
    }

    private string FindText(string name)
    {
        foreach (var cultureName in GetCultureNames())
        {
            if (_texts.TryGetValue(cultureName, out var texts) && texts.TryGetValue(name, out var value)) return value;
        }

        return null;
    }

    private IEnumerable<string> GetCultureNames()
    {
        for (var culture = CultureInfo.CurrentUICulture; !string.IsNullOrEmpty(culture.Name); culture = culture.Parent)
        {
            yield return culture.Name;
        }

        if (_defaultCultureName != null) yield return _defaultCultureName;
    }
}
