// Replaces the maker's ZmvbMissia library (not in this repository): file paths of an entity's blob
// files, both the blob store's own file and a local copy.
using System;
using System.IO;
using Microsoft.Extensions.Options;
using Volo.Abp;
using Volo.Abp.BlobStoring;
using Volo.Abp.DependencyInjection;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ZmvbMissia.FileBlobStoring;

public class BlobFilePathCalculator : IBlobFilePathCalculator, ITransientDependency
{
    private readonly IBlobFilePathProvider _blobFilePathProvider;
    private readonly ICurrentTenant _currentTenant;
    private readonly BlobFilePathCalculatorOptions _options;

    public BlobFilePathCalculator(IBlobFilePathProvider blobFilePathProvider, ICurrentTenant currentTenant,
        IOptions<BlobFilePathCalculatorOptions> options)
    {
        _blobFilePathProvider = blobFilePathProvider;
        _currentTenant = currentTenant;
        _options = options.Value;
    }

    public virtual string Calculate<TContainer>(Guid entityId, string fileName, string localBasePath = null, bool useDefaultLocalBasePath = false)
        where TContainer : class
    {
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));

        if (localBasePath == null && !useDefaultLocalBasePath)
        {
            return _blobFilePathProvider.GetBlobFilePath(BlobContainerNameAttribute.GetContainerName<TContainer>(), $"{entityId:N}_{fileName}");
        }

        var tenantPath = _currentTenant.Id == null ? "host" : Path.Combine("tenants", _currentTenant.Id.Value.ToString("N"));
        return Path.Combine(localBasePath ?? _options.LocalBasePath, tenantPath, entityId.ToString("N"), fileName);
    }
}
