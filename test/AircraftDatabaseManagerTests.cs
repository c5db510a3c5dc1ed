/*
 * Exercises the aircraft database manager against its repository, its blob store and the local
 * file system. Records are kept per aircraft and engine type pair, and only an enabled record of a
 * pair is found. PrepareAsync needs an enabled program record and an enabled database. It copies
 * their stored blobs into a folder under the common application data BOEING folder, named with the
 * database id, and returns the copied paths encrypted with the string encryption service. Each
 * test that prepares deletes that folder in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Version;
using Volo.Abp;
using Volo.Abp.Security.Encryption;
using Xunit;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// Job 2: the aircraft database records, their files and the local copies the SCAP programs read.
/// </summary>
public class AircraftDatabaseManagerTests : ScapBoeingTestBase
{
    /// <summary>
    /// List, aero, propulsion, table 1 and table 2 files; the last one is optional.
    /// </summary>
    private static readonly string[] Files =
    {
        "B73826A.LST", "B73826B.LST", "B73826A.AER", "B73826B.AER", "B73826A.PRP", "B73826B.PRP",
        "B73826A.TB1", "B73826B.TB1", "B73826A.TB2", null
    };

    /// <summary>
    /// These are the program files stored on the program record; PrepareAsync copies them next to
    /// the database files.
    /// </summary>
    private static readonly string[] ProgramFiles = { "STAS.EXE", "LAND.EXE" };

    private static readonly string BoeingFolder =
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BOEING");

    /// <summary>
    /// Creates a record with revision R12 and the ten file names in the order of Files, so the
    /// optional last one is null.
    /// </summary>
    private Task<AircraftDatabase> CreateDatabaseAsync(AcType acType, EngineType engineType, bool isEnabled) =>
        Get<IAircraftDatabaseManager>().CreateAsync(acType, engineType, isEnabled, default, default, "R12",
            Files[0], Files[1], Files[2], Files[3], Files[4], Files[5], Files[6], Files[7], Files[8], Files[9]);

    /// <summary>
    /// Each file gets different bytes, so a copy made under the wrong name fails the byte
    /// comparison.
    /// </summary>
    private static byte[] Content(string fileName) => Encoding.ASCII.GetBytes("content of " + fileName);

    /// <summary>
    /// An enabled program record and an enabled BDF/Cfm56_7 database, each with its files stored.
    /// </summary>
    private async Task<AircraftDatabase> StoreFilesAsync()
    {
        // Both programs get the version ScapVersionConsts gives for BDF with Cfm56_7, which is the
        // pair of the database created below.
        var version = ScapVersionConsts.GetVersion(AcType.BDF, EngineType.Cfm56_7);
        var executableManager = Get<IScapExecutableManager>();
        var executable = await executableManager.CreateAsync(true, version, "STAS.EXE", version, "LAND.EXE", null);
        foreach (var file in ProgramFiles)
        {
            await executableManager.SaveBlobAsync(executable.Id, file, Content(file));
        }

        var database = await CreateDatabaseAsync(AcType.BDF, EngineType.Cfm56_7, true);
        // The optional last file name is null, so there is no blob to save for it.
        foreach (var file in Files.Where(x => x != null))
        {
            await Get<IAircraftDatabaseManager>().SaveBlobAsync(database.Id, file, Content(file));
        }

        return database;
    }

    private static void DeleteFolder(string folder)
    {
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }

    [Fact]
    public async Task Creates_And_Updates()
    {
        var database = await CreateDatabaseAsync(AcType.BDF, EngineType.Cfm56_7, true);

        // Disables the record, moves it to R13 and fills in the last file name, which was null.
        await Get<IAircraftDatabaseManager>().UpdateAsync(database.Id, false, default, default, "R13",
            Files[0], Files[1], Files[2], Files[3], Files[4], Files[5], Files[6], Files[7], Files[8], "B73826B.TB2");

        var stored = await Get<IAircraftDatabaseRepository>().GetAsync(database.Id);
        Assert.Equal((AcType.BDF, EngineType.Cfm56_7, false, "R13", "B73826A.LST", "B73826B.TB2"),
            (stored.AcType, stored.EngineType, stored.IsEnabled, stored.RevisionNumber, stored.ListDatabase1,
                stored.Table2Database2));
        Assert.NotNull(stored.LastModificationTime);
    }

    [Fact]
    public async Task Finds_Only_The_Enabled_Record_Of_The_Pair()
    {
        // Creates two records of the BDF/Cfm56_7 pair, with only the second enabled, plus one
        // record of each of two other pairs.
        await CreateDatabaseAsync(AcType.BDF, EngineType.Cfm56_7, false);
        var enabled = await CreateDatabaseAsync(AcType.BDF, EngineType.Cfm56_7, true);
        await CreateDatabaseAsync(AcType.EFW, EngineType.SoftenedCfm56_7, true);
        await CreateDatabaseAsync(AcType.EFR, EngineType.EnhancedCfm56_7, false);

        var manager = Get<IAircraftDatabaseManager>();
        Assert.Equal(enabled.Id, (await manager.FindAsync(AcType.BDF, EngineType.Cfm56_7)).Id);
        // The EFR pair has only a disabled record, so the lookup gives null rather than that
        // record.
        Assert.Null(await manager.FindAsync(AcType.EFR, EngineType.EnhancedCfm56_7));
    }

    [Fact]
    public async Task Disables_The_Records_Of_A_Pair_Or_The_Others()
    {
        var manager = Get<IAircraftDatabaseManager>();
        var repository = Get<IAircraftDatabaseRepository>();
        var first = await CreateDatabaseAsync(AcType.BDF, EngineType.Cfm56_7, true);
        var second = await CreateDatabaseAsync(AcType.BDF, EngineType.Cfm56_7, true);
        var otherPair = await CreateDatabaseAsync(AcType.EFW, EngineType.SoftenedCfm56_7, true);

        async Task<bool[]> EnabledAsync() => new[]
        {
            (await repository.GetAsync(first.Id)).IsEnabled, (await repository.GetAsync(second.Id)).IsEnabled,
            (await repository.GetAsync(otherPair.Id)).IsEnabled
        };

        // Only first is disabled; the EFW record belongs to another pair and stays enabled.
        await manager.DisableOtherAircraftDatabases(second.Id);
        Assert.Equal(new[] { false, true, true }, await EnabledAsync());

        // Disables every record of the pair, second included, and leaves other pairs as they are.
        await manager.DisableAircraftDatabases(AcType.BDF, EngineType.Cfm56_7);
        Assert.Equal(new[] { false, false, true }, await EnabledAsync());
    }

    [Fact]
    public async Task Prepare_Copies_Every_File_And_Copies_Again_When_The_Check_File_Is_Gone()
    {
        var database = await StoreFilesAsync();
        var manager = Get<IAircraftDatabaseManager>();
        var encryption = Get<IStringEncryptionService>();

        // The returned paths are encrypted, so each one is decrypted before it is compared.
        var item = await manager.PrepareAsync(AcType.BDF, EngineType.Cfm56_7);
        var checkFile = encryption.Decrypt(item.CheckFilePath);
        var folder = Path.GetDirectoryName(checkFile)!;
        try
        {
            Assert.StartsWith(BoeingFolder + Path.DirectorySeparatorChar, folder);
            // The folder name holds the database id in N format, which is 32 hex digits without
            // hyphens. The check file is the first list file.
            Assert.Contains(database.Id.ToString("N"), folder);
            Assert.Equal(Path.Combine(folder, "B73826A.LST"), checkFile);
            Assert.NotEqual(checkFile, item.CheckFilePath);
            Assert.Equal(Path.Combine(folder, "STAS.EXE"), encryption.Decrypt(item.StasExeFile));
            Assert.Equal(Path.Combine(folder, "LAND.EXE"), encryption.Decrypt(item.LandExeFile));
            // Here the identification code equals the first list file name without its extension.
            Assert.Equal((AcType.BDF, EngineType.Cfm56_7, true, "R12", "B73826A"),
                (item.AcType, item.EngineType, item.IsEnabled, item.RevisionNumber,
                    item.ManufacturerDatabaseIdentificationCode));

            void AssertCopied()
            {
                foreach (var file in Files.Where(x => x != null).Concat(ProgramFiles))
                {
                    Assert.Equal(Content(file), File.ReadAllBytes(Path.Combine(folder, file)));
                }
            }

            AssertCopied();

            // Removing the folder also removes the check file, so the next PrepareAsync copies
            // everything again to the same paths.
            DeleteFolder(folder);
            var again = await manager.PrepareAsync(AcType.BDF, EngineType.Cfm56_7);
            Assert.Equal(checkFile, encryption.Decrypt(again.CheckFilePath));
            AssertCopied();
        }
        finally
        {
            DeleteFolder(folder);
        }
    }

    [Fact]
    public async Task Prepare_Needs_An_Enabled_Program_Record_And_Database()
    {
        var manager = Get<IAircraftDatabaseManager>();
        var version = ScapVersionConsts.B737_700W_Cfm56_7B24;
        await CreateDatabaseAsync(AcType.EFW, EngineType.SoftenedCfm56_7, false);
        await CreateDatabaseAsync(AcType.BDF, EngineType.Cfm56_7, true);

        // There is no program record yet. The call fails with 010005 even though the EFW database
        // is also disabled, so the program check comes first.
        var exception = await Assert.ThrowsAsync<BusinessException>(() =>
            manager.PrepareAsync(AcType.EFW, EngineType.SoftenedCfm56_7));
        Assert.Equal("ScapBoeing:010005", exception.Code);

        // A disabled program record counts as none, so the code stays the same.
        await Get<IScapExecutableManager>().CreateAsync(false, version, "STAS.EXE", version, "LAND.EXE", null);
        exception = await Assert.ThrowsAsync<BusinessException>(() =>
            manager.PrepareAsync(AcType.EFW, EngineType.SoftenedCfm56_7));
        Assert.Equal("ScapBoeing:010005", exception.Code);

        // With an enabled program record, the lack of an enabled EFW database gives 010001. The
        // enabled BDF record of another pair is not used instead.
        await Get<IScapExecutableManager>().CreateAsync(true, version, "STAS.EXE", version, "LAND.EXE", null);
        exception = await Assert.ThrowsAsync<BusinessException>(() =>
            manager.PrepareAsync(AcType.EFW, EngineType.SoftenedCfm56_7));
        Assert.Equal("ScapBoeing:010001", exception.Code);
    }

    [Fact]
    public async Task Delete_Removes_The_Blob_And_The_Local_Copy()
    {
        var database = await StoreFilesAsync();
        var manager = Get<IAircraftDatabaseManager>();
        var item = await manager.PrepareAsync(AcType.BDF, EngineType.Cfm56_7);
        var folder = Path.GetDirectoryName(Get<IStringEncryptionService>().Decrypt(item.CheckFilePath))!;
        try
        {
            Assert.True(File.Exists(Path.Combine(folder, "B73826A.AER")));

            // Deleting one blob removes that blob and its local copy only; B73826B.AER keeps both.
            await manager.DeleteBlobAsync(database.Id, "B73826A.AER");

            Assert.False(await manager.BlobExistsAsync(database.Id, "B73826A.AER"));
            Assert.False(File.Exists(Path.Combine(folder, "B73826A.AER")));
            Assert.True(await manager.BlobExistsAsync(database.Id, "B73826B.AER"));
            Assert.True(File.Exists(Path.Combine(folder, "B73826B.AER")));

            // A copy that fails leaves no file that a later call would take for the blob.
            DeleteFolder(folder);
            // Copying again fails because the B73826A.AER blob is gone. Once the blob is saved
            // again, PrepareAsync writes the file with its content.
            await Assert.ThrowsAsync<AbpException>(() => manager.PrepareAsync(AcType.BDF, EngineType.Cfm56_7));
            await manager.SaveBlobAsync(database.Id, "B73826A.AER", Content("B73826A.AER"));
            await manager.PrepareAsync(AcType.BDF, EngineType.Cfm56_7);
            Assert.Equal(Content("B73826A.AER"), File.ReadAllBytes(Path.Combine(folder, "B73826A.AER")));
        }
        finally
        {
            DeleteFolder(folder);
        }
    }
}
