using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Takeoff;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// What a SCAP calculation needs, made through the managers as a host would: the program record
/// with the stand-in behind a launcher script, an aircraft database with its files, and CONF, POPT,
/// CONFL and POPTL of a versioned type pair.
/// </summary>
public abstract class ScapTestHost : ScapBoeingTestBase
{
    protected const AcType TestAcType = TestData.Ac;

    protected const EngineType TestEngineType = TestData.Engine;

    private Guid? _aircraftDatabaseId;

    /// <summary>
    /// Creates the records of <see cref="TestAcType"/> / <see cref="TestEngineType"/> (option and
    /// configuration values as the seeders give them).
    /// </summary>
    protected async Task SetUpCalculationAsync()
    {
        var executables = Get<IScapExecutableManager>();
        var program = await executables.CreateAsync(true, "STAS 1.0", "STAS.sh", "LAND 1.0", "LAND.sh", null).ConfigureAwait(false);
        var launcher = Encoding.UTF8.GetBytes(
            $"#!/bin/sh\nexec dotnet \"{Path.Combine(AppContext.BaseDirectory, "BoeingScap.dll")}\" \"$@\"\n");
        await executables.SaveBlobAsync(program.Id, "STAS.sh", launcher).ConfigureAwait(false);
        await executables.SaveBlobAsync(program.Id, "LAND.sh", launcher).ConfigureAwait(false);

        var databases = Get<IAircraftDatabaseManager>();
        var files = new[] { "B38M.LST", "B38M2.LST", "B38M.AER", "B38M2.AER", "B38M.PRP", "B38M2.PRP", "B38M.TB1", "B38M2.TB1" };
        var database = await databases.CreateAsync(TestAcType, TestEngineType, true, default(BrakesType),
            default(CertificationBasis), "R01", files[0], files[1], files[2], files[3], files[4], files[5], files[6], files[7],
            null, null).ConfigureAwait(false);
        _aircraftDatabaseId = database.Id;
        foreach (var file in files)
        {
            await databases.SaveBlobAsync(database.Id, file, Encoding.ASCII.GetBytes(file)).ConfigureAwait(false);
        }

        await Get<IConfManager>().CreateFromAsync(TestData.NewConf()).ConfigureAwait(false);
        await Get<IPoptManager>().CreateFromAsync(TestData.NewPopt()).ConfigureAwait(false);
        await Get<IConflManager>().CreateFromAsync(TestData.NewConfl()).ConfigureAwait(false);
        await Get<IPoptlManager>().CreateFromAsync(TestData.NewPoptl()).ConfigureAwait(false);
    }

    public override async Task DisposeAsync()
    {
        await base.DisposeAsync().ConfigureAwait(false);
        if (_aircraftDatabaseId == null)
        {
            return;
        }

        // The local copies and the working folder of the database (CommonApplicationData/BOEING).
        var local = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BOEING",
            "host", _aircraftDatabaseId.Value.ToString("N"));
        if (Directory.Exists(local))
        {
            Directory.Delete(local, true);
        }
    }
}
