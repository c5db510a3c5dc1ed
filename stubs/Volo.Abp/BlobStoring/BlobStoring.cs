// Replaces Volo.Abp.BlobStoring and Volo.Abp.BlobStoring.FileSystem (ABP packages not served by
// the registry): blob containers kept as files under a base folder, one folder per tenant and
// container.
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;
using Volo.Abp.IO;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.BlobStoring;

/// <summary>
/// Names a blob container; without it the name is the container type's full name.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class BlobContainerNameAttribute : Attribute
{
    public string Name { get; }

    public BlobContainerNameAttribute(string name)
    {
        Name = Check.NotNullOrWhiteSpace(name, nameof(name));
    }

    public static string GetContainerName<T>() => GetContainerName(typeof(T));

    public static string GetContainerName(Type type)
        => type.GetCustomAttribute<BlobContainerNameAttribute>(true)?.Name ?? type.FullName;
}

public class BlobAlreadyExistsException : AbpException
{
    public BlobAlreadyExistsException(string message) : base(message)
    {
    }
}

public class AbpBlobStoringOptions
{
    /// <summary>
    /// Folder holding the blobs; null means configuration "BlobStoring:BasePath", else
    /// "{temp}/abp-blobs".
    /// </summary>
    public string BasePath { get; set; }
}

public interface IBlobFilePathProvider
{
    /// <summary>
    /// The base folder: <see cref="AbpBlobStoringOptions.BasePath"/>, else configuration
    /// "BlobStoring:BasePath", else Path.Combine(Path.GetTempPath(), "abp-blobs").
    /// </summary>
    string GetBasePath();

    /// <summary>
    /// The file of a blob of the current tenant: {base}/host/{container}/{blob} or
    /// {base}/tenants/{tenant id:D}/{container}/{blob}.
    /// </summary>
    string GetBlobFilePath(string containerName, string blobName);
}

public class BlobFilePathProvider : IBlobFilePathProvider, ITransientDependency
{
    private readonly AbpBlobStoringOptions _options;
    private readonly IConfiguration _configuration;
    private readonly ICurrentTenant _currentTenant;

    public BlobFilePathProvider(IOptions<AbpBlobStoringOptions> options, IConfiguration configuration,
        ICurrentTenant currentTenant)
    {
        _options = options.Value;
        _configuration = configuration;
        _currentTenant = currentTenant;
    }

    /// <summary>
    /// The configuration key "BlobStoring:BasePath" and the temp-folder fallback belong to this
    /// stub only; in ABP the file system provider takes the base path from each container's own
    /// configuration.
    /// </summary>
    public virtual string GetBasePath()
        => _options.BasePath ?? _configuration["BlobStoring:BasePath"] ?? Path.Combine(Path.GetTempPath(), "abp-blobs");

    public virtual string GetBlobFilePath(string containerName, string blobName)
        => Combine(GetBasePath(), _currentTenant.Id, containerName, blobName);

    /// <summary>
    /// {basePath}/host/{containerName}/{blobName}, or {basePath}/tenants/{tenantId:D}/... for a tenant.
    /// </summary>
    public static string Combine(string basePath, Guid? tenantId, string containerName, string blobName)
    {
        var tenantPath = tenantId == null ? "host" : Path.Combine("tenants", tenantId.Value.ToString("D"));
        return Path.Combine(basePath, tenantPath, containerName, blobName);
    }
}

public interface IBlobContainer
{
    /// <summary>
    /// Throws <see cref="BlobAlreadyExistsException"/> when the blob exists and
    /// <paramref name="overrideExisting"/> is false.
    /// </summary>
    Task SaveAsync(string name, Stream stream, bool overrideExisting = false, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(string name, CancellationToken cancellationToken = default);

    Task<bool> ExistsAsync(string name, CancellationToken cancellationToken = default);

    /// <summary>
    /// Throws when the blob does not exist.
    /// </summary>
    Task<Stream> GetAsync(string name, CancellationToken cancellationToken = default);

    Task<Stream> GetOrNullAsync(string name, CancellationToken cancellationToken = default);
}

public interface IBlobContainer<TContainer> : IBlobContainer
    where TContainer : class
{
}

/// <summary>
/// Every container here writes straight to the file system under the current tenant's folder. ABP
/// chooses a provider for each container from its configuration, and uses the tenant's folder only
/// for a container configured as multi-tenant. ABP's file system provider also retries a file
/// operation that fails with an I/O error; this stub does not retry.
/// </summary>
public class BlobContainer<TContainer> : IBlobContainer<TContainer>
    where TContainer : class
{
    private readonly IBlobFilePathProvider _filePathProvider;

    public BlobContainer(IBlobFilePathProvider filePathProvider)
    {
        _filePathProvider = filePathProvider;
    }

    protected string ContainerName { get; } = BlobContainerNameAttribute.GetContainerName<TContainer>();

    public virtual async Task SaveAsync(string name, Stream stream, bool overrideExisting = false,
        CancellationToken cancellationToken = default)
    {
        var filePath = GetFilePath(name);
        if (!overrideExisting && File.Exists(filePath))
        {
            throw new BlobAlreadyExistsException(
                $"Saving BLOB '{name}' does already exists in the container '{ContainerName}'! Set {nameof(overrideExisting)} if it should be overwritten.");
        }

        DirectoryHelper.CreateIfNotExists(Path.GetDirectoryName(filePath)!);
        await using var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
        await stream.CopyToAsync(fileStream, cancellationToken).ConfigureAwait(false);
    }

    public virtual Task<bool> DeleteAsync(string name, CancellationToken cancellationToken = default)
        => Task.FromResult(FileHelper.DeleteIfExists(GetFilePath(name)));

    public virtual Task<bool> ExistsAsync(string name, CancellationToken cancellationToken = default)
        => Task.FromResult(File.Exists(GetFilePath(name)));

    public virtual async Task<Stream> GetAsync(string name, CancellationToken cancellationToken = default)
    {
        return await GetOrNullAsync(name, cancellationToken).ConfigureAwait(false)
               ?? throw new AbpException($"Could not found the requested BLOB '{name}' in the container '{ContainerName}'!");
    }

    public virtual async Task<Stream> GetOrNullAsync(string name, CancellationToken cancellationToken = default)
    {
        var filePath = GetFilePath(name);
        if (!File.Exists(filePath)) return null;

        return new MemoryStream(await File.ReadAllBytesAsync(filePath, cancellationToken).ConfigureAwait(false));
    }

    protected virtual string GetFilePath(string name)
        => _filePathProvider.GetBlobFilePath(ContainerName, Check.NotNullOrWhiteSpace(name, nameof(name)));
}

public static class BlobContainerExtensions
{
    public static async Task SaveAsync(this IBlobContainer container, string name, byte[] bytes,
        bool overrideExisting = false, CancellationToken cancellationToken = default)
    {
        using var stream = new MemoryStream(bytes);
        await container.SaveAsync(name, stream, overrideExisting, cancellationToken).ConfigureAwait(false);
    }
}
