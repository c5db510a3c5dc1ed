/*
 * Resolves a working directory for an aircraft and engine pair, creates it on disk if needed, and
 * caches the path in a distributed cache under a To or Ldg key. On a cache miss, the factory
 * builds CommonApplicationData/BOEING, then host or tenants/{tenant id}, then the aircraft
 * database id. Each level is created if it is absent. A cached path whose folder has since
 * vanished is evicted and resolved again. RemoveCachesAsync drops both entries so the next lookups
 * recompute them.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Workspace.Caching;
using IxbeRio.ZmvbMissia.Extensions;
using Volo.Abp;
using Volo.Abp.Caching;
using Volo.Abp.DependencyInjection;
using Volo.Abp.IO;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapBoeing.Workspace;

public class ScapWorkspaceManager : IScapWorkspaceManager, ITransientDependency
{
    private readonly ICurrentTenant _currentTenant;
    private readonly IAircraftDatabaseManager _aircraftDatabaseManager;
    private readonly IDistributedCache<ScapWorkingDirectoryCacheItem, ScapWorkingDirectoryCacheKey> _workingDirectoryCache;

    public ScapWorkspaceManager(
        ICurrentTenant currentTenant,
        IAircraftDatabaseManager aircraftDatabaseManager,
        IDistributedCache<ScapWorkingDirectoryCacheItem, ScapWorkingDirectoryCacheKey> workingDirectoryCache)
    {
        _currentTenant = currentTenant;
        _aircraftDatabaseManager = aircraftDatabaseManager;
        _workingDirectoryCache = workingDirectoryCache;
    }

    public async Task<string> GetScapToWorkingDirectoryAsync(AcType acType, EngineType engineType)
    {
        // GetOrAddAsync runs the factory only on a miss and stores what it returns. If the factory
        // throws, nothing is cached.
        var cacheItem = await _workingDirectoryCache.GetOrAddAsync(
            new ScapWorkingDirectoryCacheKey(ScapWorkspaceType.To, acType, engineType),
            async () =>
            {
                var boeingCommonFolder = PrepareBoeingCommonDirectory();

                // The host has no tenant id and uses "host". A tenant uses its id in "N" format,
                // which is 32 hex digits without dashes.
                var workingDirectory = _currentTenant.Id is null
                    ? Path.Combine(boeingCommonFolder, "host")
                    : Path.Combine(boeingCommonFolder, "tenants", _currentTenant.Id.Value.ToString("N"));

                var aircraftDatabase = await _aircraftDatabaseManager.FindAsync(acType, engineType).ConfigureAwait(false);
                // An unknown pair fails with business error ScapBoeing:010001, and the error
                // carries the display names of both values.
                if (aircraftDatabase is null) throw new BusinessException("ScapBoeing:010001").WithData("acType", acType.DisplayNameOrValue()).WithData("engineType", engineType.DisplayNameOrValue());

                // The resulting path looks like
                // CommonApplicationData/BOEING/tenants/{tenantN}/{databaseIdN}.
                workingDirectory = Path.Combine(workingDirectory, aircraftDatabase.Id.ToString("N"));
                DirectoryHelper.CreateIfNotExists(workingDirectory);

                return new ScapWorkingDirectoryCacheItem { WorkingDirectory = workingDirectory };
            }).ConfigureAwait(false);

        // A cached path can be stale if its folder was deleted after caching, so it is checked
        // before it is returned.
        if (Directory.Exists(cacheItem.WorkingDirectory)) return cacheItem.WorkingDirectory;

        // Evicts the stale entry and recurses. The factory then recreates the folder, so the next
        // pass normally returns it.
        await _workingDirectoryCache.RemoveAsync(
            new ScapWorkingDirectoryCacheKey(ScapWorkspaceType.To, acType, engineType)).ConfigureAwait(false);
        return await GetScapToWorkingDirectoryAsync(acType, engineType).ConfigureAwait(false);
    }

    /// <summary>
    /// Follows the same steps as the To lookup but under the Ldg key. The built path has no
    /// workspace type in it, so both lookups give the same folder for a given tenant and aircraft
    /// database.
    /// </summary>
    public async Task<string> GetScapLdgWorkingDirectoryAsync(AcType acType, EngineType engineType)
    {
        var cacheItem = await _workingDirectoryCache.GetOrAddAsync(
            new ScapWorkingDirectoryCacheKey(ScapWorkspaceType.Ldg, acType, engineType),
            async () =>
            {
                var boeingCommonFolder = PrepareBoeingCommonDirectory();

                var workingDirectory = _currentTenant.Id is null
                    ? Path.Combine(boeingCommonFolder, "host")
                    : Path.Combine(boeingCommonFolder, "tenants", _currentTenant.Id.Value.ToString("N"));

                var aircraftDatabase = await _aircraftDatabaseManager.FindAsync(acType, engineType).ConfigureAwait(false);
                if (aircraftDatabase is null) throw new BusinessException("ScapBoeing:010001").WithData("acType", acType.DisplayNameOrValue()).WithData("engineType", engineType.DisplayNameOrValue());

                workingDirectory = Path.Combine(workingDirectory, aircraftDatabase.Id.ToString("N"));
                DirectoryHelper.CreateIfNotExists(workingDirectory);

                return new ScapWorkingDirectoryCacheItem { WorkingDirectory = workingDirectory };
            }).ConfigureAwait(false);

        if (Directory.Exists(cacheItem.WorkingDirectory)) return cacheItem.WorkingDirectory;

        await _workingDirectoryCache.RemoveAsync(
            new ScapWorkingDirectoryCacheKey(ScapWorkspaceType.Ldg, acType, engineType)).ConfigureAwait(false);
        return await GetScapLdgWorkingDirectoryAsync(acType, engineType).ConfigureAwait(false);
    }

    /// <summary>
    /// Evicts only the two cache entries for this pair. The folders on disk are left in place.
    /// </summary>
    public async Task RemoveCachesAsync(AcType acType, EngineType engineType)
    {
        await _workingDirectoryCache.RemoveAsync(
            new ScapWorkingDirectoryCacheKey(ScapWorkspaceType.To, acType, engineType)).ConfigureAwait(false);

        await _workingDirectoryCache.RemoveAsync(
            new ScapWorkingDirectoryCacheKey(ScapWorkspaceType.Ldg, acType, engineType)).ConfigureAwait(false);
    }

    #region Tools

    /// <summary>
    /// CommonApplicationData is a machine-wide folder, for example ProgramData on Windows. The
    /// BOEING folder under it is created on first use.
    /// </summary>
    private string PrepareBoeingCommonDirectory()
    {
        var boeingCommonFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BOEING");
        DirectoryHelper.CreateIfNotExists(boeingCommonFolder);

        return boeingCommonFolder;
    }

    #endregion
}
