/*
 * Checks two behaviours of the program-record manager. At most one record is enabled at a time,
 * and each record's files are kept in blob storage under its id. Records are created and updated
 * through the manager and read back through the repository. Files are saved, checked for existence
 * and removed through the manager alone.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Version;
using Volo.Abp.BlobStoring;
using Xunit;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// Job 1: the SCAP program records and their files.
/// </summary>
public class ScapExecutableManagerTests : ScapBoeingTestBase
{
    private const string Version = ScapVersionConsts.B737_800W_Cfm56_7B26;

    [Fact]
    public async Task Enabling_A_Record_Disables_The_Others()
    {
        var manager = Get<IScapExecutableManager>();
        var repository = Get<IScapExecutableRepository>();
        // Creating the second enabled record turns the first one off.
        var first = await manager.CreateAsync(true, Version, "STAS.EXE", Version, "LAND.EXE", "first");
        var second = await manager.CreateAsync(true, Version, "STAS.EXE", Version, "LAND.EXE", "second");

        Assert.False((await repository.GetAsync(first.Id)).IsEnabled);
        Assert.True((await repository.GetAsync(second.Id)).IsEnabled);

        // Re-enabling the first record turns the second off. The file names, remark and
        // StasVersion change, while LandVersion keeps its old value because none is passed.
        await manager.UpdateAsync(first.Id, true, "STAS2.EXE", "LAND2.EXE", "first again",
            stasVersion: ScapVersionConsts.B737_8_Leap_1B28);
        var updated = await repository.GetAsync(first.Id);
        Assert.Equal((true, "STAS2.EXE", "LAND2.EXE", ScapVersionConsts.B737_8_Leap_1B28, Version),
            (updated.IsEnabled, updated.StasExeFile, updated.LandExeFile, updated.StasVersion, updated.LandVersion));
        Assert.Equal(first.Id, (await repository.FindAsync(x => x.IsEnabled)).Id);

        // Turning a record off enables no other one.
        await manager.UpdateAsync(first.Id, false, "STAS2.EXE", "LAND2.EXE", "first again");
        Assert.Equal(0, await repository.GetCountAsync(isEnabled: true));
    }

    [Fact]
    public async Task Saves_Checks_And_Deletes_Program_Files()
    {
        var manager = Get<IScapExecutableManager>();
        var executable = await manager.CreateAsync(true, Version, "STAS.EXE", Version, "LAND.EXE", null);
        var bytes = Encoding.ASCII.GetBytes("STAS program");

        // Blobs are keyed by record id and file name, so the same name under another id or a
        // different name is absent.
        await manager.SaveBlobAsync(executable.Id, "STAS.EXE", bytes);
        Assert.True(await manager.BlobExistsAsync(executable.Id, "STAS.EXE"));
        Assert.False(await manager.BlobExistsAsync(executable.Id, "LAND.EXE"));
        Assert.False(await manager.BlobExistsAsync(Guid.NewGuid(), "STAS.EXE"));

        // Saving the same name again throws unless overrideExisting is true.
        await Assert.ThrowsAsync<BlobAlreadyExistsException>(() => manager.SaveBlobAsync(executable.Id, "STAS.EXE", bytes));
        await manager.SaveBlobAsync(executable.Id, "STAS.EXE", bytes, overrideExisting: true);

        await manager.DeleteBlobAsync(executable.Id, "STAS.EXE");
        Assert.False(await manager.BlobExistsAsync(executable.Id, "STAS.EXE"));

        await manager.SaveBlobAsync(executable.Id, "STAS.EXE", bytes);
        await manager.SaveBlobAsync(executable.Id, "LAND.EXE", bytes);
        // Removes every file of the record in one call.
        await manager.RemoveAllBlobsAsync(executable.Id);
        Assert.False(await manager.BlobExistsAsync(executable.Id, "STAS.EXE"));
        Assert.False(await manager.BlobExistsAsync(executable.Id, "LAND.EXE"));
    }
}
