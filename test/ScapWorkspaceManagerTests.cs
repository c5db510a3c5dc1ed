/*
 * Checks where the SCAP working folders are placed and how they are cached. A folder sits under
 * CommonApplicationData/BOEING, in "host" or in "tenants/{tenant}", and is named after the enabled
 * aircraft database of the type pair. Takeoff and landing share it. It is made again if it has
 * been deleted. Each test creates databases through the manager, asks the workspace manager for
 * folders, and deletes them in a finally block because they live outside the test's temporary
 * folder.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Workspace;
using Volo.Abp.MultiTenancy;
using Xunit;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// Job 12: the working folders of the SCAP runs.
/// </summary>
public class ScapWorkspaceManagerTests : ScapBoeingTestBase
{
    private static readonly string BoeingFolder =
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BOEING");

    /// <summary>
    /// Only the type pair and the current tenant differ between the databases made here.
    /// </summary>
    private Task<AircraftDatabase> CreateDatabaseAsync(AcType acType, EngineType engineType) =>
        Get<IAircraftDatabaseManager>().CreateAsync(acType, engineType, true, default, default, "R12",
            "B73826A.LST", "B73826B.LST", "B73826A.AER", "B73826B.AER", "B73826A.PRP", "B73826B.PRP",
            "B73826A.TB1", "B73826B.TB1", null, null);

    private static void DeleteFolders(params string[] folders)
    {
        foreach (var folder in folders)
        {
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }
    }

    [Fact]
    public async Task Folder_Is_Per_Tenant_And_Pair_And_Made_Again_When_Removed()
    {
        var workspace = Get<IScapWorkspaceManager>();
        var tenantId = Guid.NewGuid();
        var hostDatabase = await CreateDatabaseAsync(AcType.BDF, EngineType.Cfm56_7);
        var otherPairDatabase = await CreateDatabaseAsync(AcType.EFW, EngineType.SoftenedCfm56_7);
        AircraftDatabase tenantDatabase;
        string tenantFolder;
        // The tenant database is created and resolved under the tenant, so its folder goes under
        // that tenant.
        using (Get<ICurrentTenant>().Change(tenantId))
        {
            tenantDatabase = await CreateDatabaseAsync(AcType.BDF, EngineType.Cfm56_7);
            tenantFolder = await workspace.GetScapToWorkingDirectoryAsync(AcType.BDF, EngineType.Cfm56_7);
        }

        var hostFolder = await workspace.GetScapToWorkingDirectoryAsync(AcType.BDF, EngineType.Cfm56_7);
        var otherPairFolder = await workspace.GetScapLdgWorkingDirectoryAsync(AcType.EFW, EngineType.SoftenedCfm56_7);
        try
        {
            // Ids are formatted with "N", 32 hex digits with no dashes, both for the tenant and
            // for the database.
            Assert.Equal(Path.Combine(BoeingFolder, "tenants", tenantId.ToString("N"), tenantDatabase.Id.ToString("N")),
                tenantFolder);
            Assert.Equal(Path.Combine(BoeingFolder, "host", hostDatabase.Id.ToString("N")), hostFolder);
            Assert.Equal(Path.Combine(BoeingFolder, "host", otherPairDatabase.Id.ToString("N")), otherPairFolder);
            // Landing resolves to the same folder as takeoff for the same pair.
            Assert.Equal(hostFolder, await workspace.GetScapLdgWorkingDirectoryAsync(AcType.BDF, EngineType.Cfm56_7));
            Assert.True(Directory.Exists(tenantFolder) && Directory.Exists(hostFolder) && Directory.Exists(otherPairFolder));

            // The deleted folder is made again on the next request, by either the takeoff or the
            // landing call.
            Directory.Delete(hostFolder);
            Assert.Equal(hostFolder, await workspace.GetScapToWorkingDirectoryAsync(AcType.BDF, EngineType.Cfm56_7));
            Assert.True(Directory.Exists(hostFolder));

            Directory.Delete(hostFolder);
            Assert.Equal(hostFolder, await workspace.GetScapLdgWorkingDirectoryAsync(AcType.BDF, EngineType.Cfm56_7));
            Assert.True(Directory.Exists(hostFolder));
        }
        finally
        {
            // The parent of the tenant folder is removed, so the tenant's id folder goes too.
            DeleteFolders(Path.GetDirectoryName(tenantFolder), hostFolder, otherPairFolder);
        }
    }

    [Fact]
    public async Task Folder_Is_Cached_Until_The_Caches_Are_Removed()
    {
        var workspace = Get<IScapWorkspaceManager>();
        var first = await CreateDatabaseAsync(AcType.BDF, EngineType.Cfm56_7);
        var firstFolder = await workspace.GetScapToWorkingDirectoryAsync(AcType.BDF, EngineType.Cfm56_7);

        // The first database is disabled and a second enabled one is created for the same pair.
        await Get<IAircraftDatabaseManager>().DisableAircraftDatabases(AcType.BDF, EngineType.Cfm56_7);
        var second = await CreateDatabaseAsync(AcType.BDF, EngineType.Cfm56_7);
        // The earlier lookup is still cached, so the first database's folder comes back.
        var cachedFolder = await workspace.GetScapToWorkingDirectoryAsync(AcType.BDF, EngineType.Cfm56_7);

        // After the caches of the pair are removed, the lookup finds the second database.
        await workspace.RemoveCachesAsync(AcType.BDF, EngineType.Cfm56_7);
        var secondFolder = await workspace.GetScapToWorkingDirectoryAsync(AcType.BDF, EngineType.Cfm56_7);
        try
        {
            Assert.Equal(firstFolder, cachedFolder);
            Assert.EndsWith(first.Id.ToString("N"), firstFolder);
            Assert.EndsWith(second.Id.ToString("N"), secondFolder);
        }
        finally
        {
            // Both folders are removed, even if an assertion failed.
            DeleteFolders(firstFolder, secondFolder);
        }
    }
}
