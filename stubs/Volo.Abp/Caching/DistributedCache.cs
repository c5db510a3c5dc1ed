// Replaces Volo.Abp.Caching (ABP package not served by the registry): typed distributed cache over
// Microsoft's IDistributedCache (in memory by default), items serialized as JSON.
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading;
using Microsoft.Extensions.Caching.Distributed;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Caching;

/// <summary>
/// Names the cache of an item type; without it the name is the type's full name less "CacheItem".
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class CacheNameAttribute : Attribute
{
    public string Name { get; }

    public CacheNameAttribute(string name)
    {
        Name = Check.NotNullOrWhiteSpace(name, nameof(name));
    }

    public static string GetCacheName(Type cacheItemType)
    {
        return cacheItemType.GetCustomAttribute<CacheNameAttribute>(true)?.Name
               ?? cacheItemType.FullName!.RemovePostFix("CacheItem");
    }
}

public interface IDistributedCache<TCacheItem> : IDistributedCache<TCacheItem, string>
    where TCacheItem : class
{
}

public interface IDistributedCache<TCacheItem, TCacheKey>
    where TCacheItem : class
{
    Task<TCacheItem> GetAsync(TCacheKey key, bool? hideErrors = null, bool considerUow = false,
        CancellationToken token = default);

    /// <summary>
    /// Returns the cached item, or runs the factory on a miss and caches its result.
    /// </summary>
    Task<TCacheItem> GetOrAddAsync(TCacheKey key, Func<Task<TCacheItem>> factory,
        Func<DistributedCacheEntryOptions> optionsFactory = null, bool? hideErrors = null, bool considerUow = false,
        CancellationToken token = default);

    Task SetAsync(TCacheKey key, TCacheItem value, DistributedCacheEntryOptions options = null, bool? hideErrors = null,
        bool considerUow = false, CancellationToken token = default);

    Task RemoveAsync(TCacheKey key, bool? hideErrors = null, bool considerUow = false, CancellationToken token = default);
}

public class DistributedCache<TCacheItem> : DistributedCache<TCacheItem, string>, IDistributedCache<TCacheItem>
    where TCacheItem : class
{
    public DistributedCache(IDistributedCache cache, ICurrentTenant currentTenant) : base(cache, currentTenant)
    {
    }
}

/// <summary>
/// Entries are stored under "c:{cache name},k:{key}", prefixed by "t:{tenant id}," while a tenant
/// is current, as ABP's key normalizer does. Entries slide out after 20 minutes unused.
/// </summary>
public class DistributedCache<TCacheItem, TCacheKey> : IDistributedCache<TCacheItem, TCacheKey>
    where TCacheItem : class
{
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { AllowNonPublicMembers } }
    };

    private readonly IDistributedCache _cache;
    private readonly ICurrentTenant _currentTenant;

    public DistributedCache(IDistributedCache cache, ICurrentTenant currentTenant)
    {
        _cache = cache;
        _currentTenant = currentTenant;
    }

    protected string CacheName { get; } = CacheNameAttribute.GetCacheName(typeof(TCacheItem));

    /// <summary>
    /// hideErrors and considerUow are ignored here, so a cache failure always propagates and a
    /// write is never deferred. By default ABP logs and hides cache errors, and with considerUow it
    /// applies changes when the unit of work completes.
    /// </summary>
    public virtual async Task<TCacheItem> GetAsync(TCacheKey key, bool? hideErrors = null, bool considerUow = false,
        CancellationToken token = default)
    {
        var bytes = await _cache.GetAsync(NormalizeKey(key), token).ConfigureAwait(false);
        return bytes == null ? null : JsonSerializer.Deserialize<TCacheItem>(bytes, JsonOptions);
    }

    public virtual async Task<TCacheItem> GetOrAddAsync(TCacheKey key, Func<Task<TCacheItem>> factory,
        Func<DistributedCacheEntryOptions> optionsFactory = null, bool? hideErrors = null, bool considerUow = false,
        CancellationToken token = default)
    {
        var value = await GetAsync(key, hideErrors, considerUow, token).ConfigureAwait(false);
        if (value != null) return value;

        // No lock guards a miss, so concurrent callers can each run the factory. ABP serializes
        // this path and checks the cache again inside the lock.
        value = await factory().ConfigureAwait(false);
        await SetAsync(key, value, optionsFactory?.Invoke(), hideErrors, considerUow, token).ConfigureAwait(false);
        return value;
    }

    public virtual Task SetAsync(TCacheKey key, TCacheItem value, DistributedCacheEntryOptions options = null,
        bool? hideErrors = null, bool considerUow = false, CancellationToken token = default)
    {
        return _cache.SetAsync(NormalizeKey(key), JsonSerializer.SerializeToUtf8Bytes(value, JsonOptions),
            options ?? new DistributedCacheEntryOptions { SlidingExpiration = TimeSpan.FromMinutes(20) }, token);
    }

    public virtual Task RemoveAsync(TCacheKey key, bool? hideErrors = null, bool considerUow = false,
        CancellationToken token = default)
    {
        return _cache.RemoveAsync(NormalizeKey(key), token);
    }

    protected virtual string NormalizeKey(TCacheKey key)
    {
        // ABP also puts the configured key prefix before the key, and leaves out the tenant part
        // for item types marked to ignore multi-tenancy; neither happens in this stub.
        var normalizedKey = $"c:{CacheName},k:{key}";
        return _currentTenant.Id.HasValue ? $"t:{_currentTenant.Id.Value},{normalizedKey}" : normalizedKey;
    }

    /// <summary>
    /// Lets cache items round-trip through non-public setters and a non-public parameterless
    /// constructor.
    /// </summary>
    private static void AllowNonPublicMembers(JsonTypeInfo typeInfo)
    {
        if (typeInfo.Kind != JsonTypeInfoKind.Object) return;

        foreach (var property in typeInfo.Properties)
        {
            if (property.Set == null && property.AttributeProvider is PropertyInfo info &&
                info.GetSetMethod(true) is { } setter)
            {
                property.Set = (obj, value) => setter.Invoke(obj, new[] { value });
            }
        }

        if (typeInfo.CreateObject == null &&
            typeInfo.Type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, Type.EmptyTypes) is { } ctor)
        {
            typeInfo.CreateObject = () => ctor.Invoke(null);
        }
    }
}
