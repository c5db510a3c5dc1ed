/*
 * Starts the domain module on an in-memory configuration and seeds the sample data. It then
 * registers a SCAP program and an aircraft database with their blob files and adds takeoff and
 * landing program options for the BDF / Cfm56_7 pair. Last, it runs one takeoff and one landing
 * calculation and prints each result. The application is initialized before any service is
 * resolved and is shut down at the end, and every record is keyed by the same type pair.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using IxbeRio.ScapBoeing;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Scap.Data;
using IxbeRio.ScapBoeing.Scap.Landing;
using IxbeRio.ScapBoeing.Scap.Takeoff;
using IxbeRio.ScapBoeing.Takeoff;
using IxbeRio.ScapCommon.Data;
using IxbeRio.ScapCommon.Scap;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Data;

// The host's part: configuration, the SCAP program and database files, and one type pair's records.
var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
{
    ["Abp:Telemetry:IsEnabled"] = "false",
    ["DataSeederPro:SeedSampleData"] = "true",
    ["BlobStoring:BasePath"] = Path.Combine(Path.GetTempPath(), "scapboeing-example"),
}).Build();

// ReplaceConfiguration puts the in-memory settings above in place, so telemetry is off, sample
// seeding is on and blobs go to a folder under the temp directory.
using var application = await AbpApplicationFactory.CreateAsync<ScapBoeingDomainModule>(options =>
    options.Services.ReplaceConfiguration(configuration));
await application.InitializeAsync();
var services = application.ServiceProvider;
// Resolves a registered service; GetRequiredService throws when none is registered, so a missing
// registration fails here rather than as a null later on.
T Get<T>() where T : notnull => services.GetRequiredService<T>();

// CONF and CONFL of BDF / Cfm56_7 come from the sample data.
await Get<IDataSeeder>().SeedAsync(new DataSeedContext());
const AcType acType = AcType.BDF;
const EngineType engineType = EngineType.Cfm56_7;

// The STAS and LAND program files launch the stand-in built next to this program.
var launcher = Encoding.UTF8.GetBytes(
    $"#!/bin/sh\nexec dotnet \"{Path.Combine(AppContext.BaseDirectory, "BoeingScap.dll")}\" \"$@\"\n");
// Both program files get the same script: a shell launcher that execs dotnet on BoeingScap.dll in
// this program's base directory and passes on all of its arguments through "$@".
var programs = Get<IScapExecutableManager>();
// STAS.sh and LAND.sh are the names the two blobs below are saved under.
var program = await programs.CreateAsync(true, "STAS-1", "STAS.sh", "LAND-1", "LAND.sh", "example");
await programs.SaveBlobAsync(program.Id, "STAS.sh", launcher, true);
await programs.SaveBlobAsync(program.Id, "LAND.sh", launcher, true);

var databases = Get<IAircraftDatabaseManager>();
// The eight names fill the record's file arguments in order, and the two trailing nulls leave the
// last two slots empty.
string[] files = ["BDF.LST", "BDF2.LST", "AERO1.DAT", "AERO2.DAT", "PROP1.DAT", "PROP2.DAT", "T11.DAT", "T12.DAT"];
var database = await databases.CreateAsync(acType, engineType, true, default, default, "R1",
    files[0], files[1], files[2], files[3], files[4], files[5], files[6], files[7], null, null);
foreach (var file in files)
{
    // Each blob holds only the UTF-8 bytes of its own name, so every file listed on the record has
    // a blob.
    await databases.SaveBlobAsync(database.Id, file, Encoding.UTF8.GetBytes(file), true);
}

await Get<IPoptManager>().CreateAsync(acType, engineType, V1VrRangeChoice.V1VrRange2, V1VrChoice.Vrm,
    ImprovedClimbChoice.Dig6, 0, TakeoffFlightPath.Js1_Normal, 0, 0, FixedGrossLevelOffHeightFlag.dg3_5,
    SelectedMaxComputationalWeightFlag.Off, TakeoffThrustTimeLimit.Max, ImprovedClimbRangeChoice.H0945,
    OutputDistanceAdjustmentFlag.ASDA, LowestLimitOrFixedGrossLevelOffHeightType.H35,
    DividedClimbRunwayLimitedWeightFlag.Off, AccountForContaminantDragDuringRtoOperation.Account);
await Get<IPoptlManager>().CreateAsync(acType, engineType, SelectedMaxComputationalWeightFlag.Off,
    ForwardCenterOfGravityPositionLimitFlag2.Off, ThresholdSpeedFlag.Off, ApproachClimbGrossGradientFlag.Off,
    LandingClimbGrossGradientFlag.Off, LandingClimbSpeedFlag.Off,
    landingDistanceCalculationMode: LandingDistanceCalculationMode.LandingCalculation);
// Prints True or False for each, telling whether the seeding produced a CONF and a CONFL record
// for the pair.
Console.WriteLine($"CONF {(await Get<IConfManager>().GetConfAsync(acType, engineType)) != null}, " +
                  $"CONFL {(await Get<IConflManager>().GetConflAsync(acType, engineType)) != null}");

// Every declared distance equals the given length except LDA, which is 300 m shorter:
// Runway("18L", 3200) gives TORA, ASDA and TODA of 3200 and an LDA of 2900. Each call makes new
// runway and QFU ids.
BoeingQfuItem Runway(string identifier, int length) => new()
{
    RunwayId = Guid.NewGuid(), QfuId = Guid.NewGuid(), RunwayIdentifier = identifier, WidthInMeters = 45,
    ToraInMeters = length, AsdaInMeters = length, TodaInMeters = length, LdaInMeters = length - 300,
    ThresholdElevationInFeet = 100, RunwayEndElevationInFeet = 100,
};

var runways = new[] { Runway("18L", 3200), Runway("36R", 2400) };
var takeoffInput = new ScapToInput
{
    AcType = acType, EngineType = engineType, AirportIcaoIdentifier = "ZBAA", AirportId = Guid.NewGuid(),
    WindDirection = 180, WindSpeedInKt = 10, TemperatureInCelsius = 25, QnhInHPa = 1013.25,
};
var scapToManager = Get<IScapToManager>();
// Each runway is paired with an empty ObstacleData, so no obstacles are given for either runway.
var scapTos = await scapToManager.MapToScapTosAsync(takeoffInput,
    runways.Select(x => new BoeingQfuWithObstacleData { Qfu = x, ObstacleData = new ObstacleData() }).ToList());
foreach (var result in await scapToManager.CalculateAsync<ScapToOut>(scapTos))
{
    Console.WriteLine($"Takeoff {result.AirportIdentification} {result.RunwayIdentification}: " +
                      $"max weight {result.MaxWeight} kg, V1 {result.V1Bal}, VR {result.Vr}, V2 {result.V2}, " +
                      $"error {result.ErrorCode} {string.Join("; ", result.ErrorMessages)}");
}

// Reuses the takeoff airport id, so both inputs name the same airport.
var landingInput = new ScapLdgInput
{
    AcType = acType, EngineType = engineType, AirportIcaoIdentifier = "ZBAA", AirportId = takeoffInput.AirportId,
    WindDirection = 360, WindSpeedInKt = 5, TemperatureInCelsius = 15, QnhInHPa = 1013.25,
};
var scapLdgManager = Get<IScapLdgManager>();
// Only runway 36R (2400 m, LDA 2100) is passed for landing.
var scapLdgs = await scapLdgManager.MapToScapLdgsAsync(landingInput, [runways[1]]);
foreach (var result in await scapLdgManager.CalculateAsync<ScapLdgOut>(scapLdgs))
{
    Console.WriteLine($"Landing {result.AirportIdentification} {result.RunwayIdentification}: " +
                      $"max weight {result.MaxWeight} kg, error {result.ErrorCode} {string.Join("; ", result.ErrorMessages)}");
}

await application.ShutdownAsync();
