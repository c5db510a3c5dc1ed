/*
 * Domain service that creates and updates executable records, disables the other records whenever
 * one is enabled, and stores each record's executable files as blobs. Blob names join the record
 * id and the file name, so the same file name under two records does not collide. Deleting first
 * removes a local file at a path computed from the id and the raw file name, then deletes the
 * blob.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Localization;
using IxbeRio.ScapBoeing.Containers;
using Volo.Abp;
using Volo.Abp.BlobStoring;
using Volo.Abp.Domain.Services;
using Volo.Abp.IO;
using IxbeRio.ScapBoeing.Localization;
using IxbeRio.ZmvbMissia.FileBlobStoring;

namespace IxbeRio.ScapBoeing.Basis;

public class ScapExecutableManager :
    DomainService,
    IScapExecutableManager
{
    /// <summary>
    /// Each dependency is resolved from the lazy provider on first access instead of being injected
    /// through a constructor.
    /// </summary>
    protected IStringLocalizer<ScapBoeingResource> L => LazyServiceProvider.LazyGetRequiredService<IStringLocalizer<ScapBoeingResource>>();

    protected IScapExecutableRepository ScapExecutableRepository => LazyServiceProvider.LazyGetRequiredService<IScapExecutableRepository>();
    
    protected IBlobContainer<ScapBoeingContainer> BlobContainer => LazyServiceProvider.LazyGetRequiredService<IBlobContainer<ScapBoeingContainer>>();

    protected IBlobFilePathCalculator BlobFilePathCalculator =>
        LazyServiceProvider.LazyGetRequiredService<IBlobFilePathCalculator>();

    public async Task<ScapExecutable> CreateAsync(
        bool isEnabled, string stasVersion, string stasExeFile,
        string landVersion, string landExeFile, string remark)
    {
        var scapExecutable = new ScapExecutable(
            GuidGenerator.Create(), isEnabled,
            stasVersion, stasExeFile,
            landVersion, landExeFile, remark
        );

        // The new record is not saved yet, so the Id filter excludes nothing and every existing
        // record is disabled before the insert.
        if (isEnabled)
        {
            await DisableOtherAircraftDatabases(scapExecutable.Id).ConfigureAwait(false);
        }

        return await ScapExecutableRepository.InsertAsync(scapExecutable).ConfigureAwait(false);
    }

    /// <summary>
    /// Both file names and the remark are always overwritten, even with null, while a version
    /// changes only when a non-blank value is given; the constructor's length checks do not run
    /// here.
    /// </summary>
    public async Task<ScapExecutable> UpdateAsync(
        Guid id, bool isEnabled, string stasExeFile, string landExeFile, string remark,
        string stasVersion = null, string landVersion = null)
    {
        // GetAsync throws when no record has this id, so nothing below runs for a missing record.
        var scapExecutable = await ScapExecutableRepository.GetAsync(id).ConfigureAwait(false);

        scapExecutable.IsEnabled = isEnabled;
        scapExecutable.StasExeFile = stasExeFile;
        scapExecutable.LandExeFile = landExeFile;
        scapExecutable.Remark = remark;
        if (!string.IsNullOrWhiteSpace(stasVersion))
        {
            scapExecutable.StasVersion = stasVersion;
        }

        if (!string.IsNullOrWhiteSpace(landVersion))
        {
            scapExecutable.LandVersion = landVersion;
        }

        if (isEnabled)
        {
            // This runs before the record's own update is saved and disables every other record.
            await DisableOtherAircraftDatabases(id).ConfigureAwait(false);
        }

        return await ScapExecutableRepository.UpdateAsync(scapExecutable).ConfigureAwait(false);
    }

    public async Task RemoveAllBlobsAsync(Guid scapExecutableId)
    {
        // Both stored file names are passed on, so a blank name in either one makes
        // DeleteBlobAsync throw at its check.
        var scapExecutable = await ScapExecutableRepository.GetAsync(scapExecutableId).ConfigureAwait(false);
        await DeleteBlobAsync(scapExecutableId, scapExecutable.StasExeFile).ConfigureAwait(false);
        await DeleteBlobAsync(scapExecutableId, scapExecutable.LandExeFile).ConfigureAwait(false);
    }

    public async Task SaveBlobAsync(
        Guid scapExecutableId,
        string fileName,
        byte[] bytes,
        bool overrideExisting = false)
    {
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));
        Check.NotNull(bytes, nameof(bytes));

        // With overrideExisting false, ABP's container throws if a blob with this name already
        // exists.
        await BlobContainer.SaveAsync(
            GetUniqueBlobName(scapExecutableId, fileName),
            bytes,
            overrideExisting
        ).ConfigureAwait(false);
    }

    public async Task DeleteBlobAsync(
        Guid scapExecutableId,
        string fileName)
    {
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));
        
        // The local file at the calculated path is removed first, using the raw file name; the
        // container blob is then deleted under the prefixed name.
        DeleteIfExists(scapExecutableId, fileName);

        await BlobContainer.DeleteAsync(
            GetUniqueBlobName(scapExecutableId, fileName)
        ).ConfigureAwait(false);
    }

    public Task<bool> BlobExistsAsync(
        Guid scapExecutableId,
        string fileName)
    {
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));

        return BlobContainer.ExistsAsync(GetUniqueBlobName(scapExecutableId, fileName));
    }

    public async Task DisableAircraftDatabases()
    {
        // Only enabled records are loaded, so only those are written back; when none are enabled,
        // no update is issued.
        var queryable = (await ScapExecutableRepository.GetQueryableAsync().ConfigureAwait(false)).Where(x => x.IsEnabled);
        List<ScapExecutable> result = await AsyncExecuter.ToListAsync(queryable).ConfigureAwait(false);

        if (result.Any())
        {
            result.ForEach(item => item.IsEnabled = false);
            await ScapExecutableRepository.UpdateManyAsync(result).ConfigureAwait(false);
        }
    }

    public async Task DisableOtherAircraftDatabases(Guid scapExecutableId)
    {
        // Unlike DisableAircraftDatabases, this loads every other record, enabled or not, and
        // writes all of them back.
        var queryable = (await ScapExecutableRepository.GetQueryableAsync().ConfigureAwait(false)).Where(x => x.Id != scapExecutableId);
        List<ScapExecutable> result = await AsyncExecuter.ToListAsync(queryable).ConfigureAwait(false);

        if (result.Any())
        {
            result.ForEach(item => item.IsEnabled = false);
            await ScapExecutableRepository.UpdateManyAsync(result).ConfigureAwait(false);
        }
    }

    private void DeleteIfExists(Guid scapExecutableId, string blobName)
    {
        if (blobName.IsNullOrWhiteSpace())
        {
            return;
        }

        var filePath = BlobFilePathCalculator.Calculate<ScapBoeingContainer>(scapExecutableId, blobName);
        FileHelper.DeleteIfExists(filePath);
    }

    private string GetUniqueBlobName(Guid scapExecutableId, string fileName)
    {
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));

        // For example, id 3f2504e0-4f89-41d3-9a0c-0305e82c3301 and fileName land.exe give
        // 3f2504e04f8941d39a0c0305e82c3301_land.exe, because the N format drops the hyphens.
        return scapExecutableId.ToString("N") + "_" + fileName;
    }
}
