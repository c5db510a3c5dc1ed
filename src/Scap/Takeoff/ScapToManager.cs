/*
 * Builds one ScapTo per runway-and-obstacle item and supplies the hooks the base manager needs to
 * run the takeoff program. Program options, aircraft configuration, common TINPA data and
 * wind-limit settings are each fetched once per call. Each item then gets deep copies of the
 * options and configuration, together with wind components derived from its runway bearing. The
 * remaining overrides pick the calculation stage, the run name, the executable file, the working
 * directory and the aircraft/engine type.
 */
using IxbeRio.ScapBoeing.Basis.Caching;
using IxbeRio.ScapBoeing.Scap.Data;
using IxbeRio.ScapBoeing.Settings;
using IxbeRio.ScapBoeing.Takeoff;

using ZmvbExtensions = IxbeRio.ZmvbMissia.Extensions;
using Math = System.Math;

namespace IxbeRio.ScapBoeing.Scap.Takeoff;

/// <summary>
///     Manager of <see cref="ScapTo"/>
/// </summary>
[ExposeServices(typeof(IScapToManager), typeof(IScapManager<ScapTo>))]
public class ScapToManager : ScapBoeingManagerBase<ScapTo>, IScapToManager
{
    /// <summary>
    ///     <see cref="TakeoffManager" />.
    /// </summary>
    protected ITakeoffManager TakeoffManager => LazyServiceProvider.LazyGetRequiredService<ITakeoffManager>();

    /// <summary>
    ///     Map to <see cref="ScapTo"/>s by <see cref="ScapToInput"/> and <paramref name="items"/>
    /// </summary>
    public virtual async Task<ScapTo[]> MapToScapTosAsync(ScapToInput input, List<BoeingQfuWithObstacleData> items)
    {
        // The original Timestamp, which may be null, is kept as the retrieval time before
        // DepartureTime is defaulted. The two values are passed separately.
        var retrieveTime = input.Timestamp;
        // Only a missing DepartureTime is filled, first from Timestamp and then from Clock.Now.
        // This writes into the caller's input object.
        input.DepartureTime ??= input.Timestamp ?? Clock.Now;
        var popt = await TakeoffManager.GetProgramOptionsAsync(input.AcType, input.EngineType, input.AcReg, input.DepartureTime, retrieveTime).ConfigureAwait(false);
        // The value returned by WithSurfaceContaminationCondition is reassigned, so whatever
        // object it returns is the one used from here on.
        popt = popt.WithSurfaceContaminationCondition(input.SurfaceContaminationCondition);

        var conf = await TakeoffManager.GetAircraftConfigurationAsync(input.AcType, input.EngineType, input.AcReg, input.DepartureTime, retrieveTime).ConfigureAwait(false);
        // The configuration's zero fuel weight is overridden only when the input carries one.
        // Because conf is changed before the per-item copies are made, every result receives the
        // override.
        if (input.ZeroFuelWeightInKilograms != null)
        {
            conf.WithZeroFuelWeight(input.ZeroFuelWeightInKilograms.Value);
        }

        // The same cache item feeds the common TINPA mapping below.
        var aircraftDatabaseCacheItem = await AircraftDatabaseManager.PrepareAsync(input.AcType, input.EngineType).ConfigureAwait(false);
        var commonTinpa = ObjectMapper.Map<AircraftDatabaseCacheItem, ScapToCommonTinpa>(aircraftDatabaseCacheItem)
            .WithAirportIdentification(input.AirportIcaoIdentifier, input.AirportId);

        // A missing setting yields null through ?. and reaches the meteorological conditions as
        // null.
        var maxHeadWindComponentInKt = (await SettingProvider.GetOrNullAsync(ScapBoeingSettings.MaxHeadWindComponentValueInKt).ConfigureAwait(false))?.To<double>();
        var maxTailWindComponentInKt = (await SettingProvider.GetOrNullAsync(ScapBoeingSettings.MaxTailWindComponentValueInKt).ConfigureAwait(false))?.To<double>();
        var maxCrossWindComponentInKt = (await SettingProvider.GetOrNullAsync(ScapBoeingSettings.MaxCrossWindComponentInKt).ConfigureAwait(false))?.To<double>();
        // This defaults to false when the setting is absent.
        var useConservativeWind = await SettingProvider.GetAsync(ScapBoeingSettings.UseConservativeWind, false).ConfigureAwait(false);

        return items.Select(item =>
        {
            // Deep copies give each ScapTo its own options and configuration. commonTinpa is not
            // copied, so all results share that one instance.
            var poptCopy = ZmvbExtensions.ObjectExtensions.DeepCopy(popt);
            var confCopy = ZmvbExtensions.ObjectExtensions.DeepCopy(conf);

            // When the QFU has no stored magnetic bearing, one is derived from the runway
            // identifier.
            var magneticBearing = item.Qfu.MagneticBearing ?? item.Qfu.RunwayIdentifier.ToMagneticBearing();
            var windComponent = magneticBearing.GetWindComponent(
                input.WindDirection,
                input.WindSpeedInKt,
                3);

            var crossWindComponent = magneticBearing.GetCrossWindComponent(
                input.WindDirection,
                input.WindSpeedInKt,
                3);

            // With conservative wind on, the head/tail component is floored, for example 12.7
            // becomes 12 and -3.2 becomes -4. The crosswind magnitude is floored while keeping its
            // sign, so 7.8 becomes 7 and -7.8 becomes -7.
            if (useConservativeWind)
            {
                windComponent = Math.Floor(windComponent);
                crossWindComponent = Math.Floor(Math.Abs(crossWindComponent)) * Math.Sign(crossWindComponent);
            }

            var condition = new ScapToMeteorologicalConditions(
                    input.TemperatureInCelsius,
                    windComponent,
                    crossWindComponent,
                    maxHeadWindComponentInKt,
                    maxTailWindComponentInKt,
                    maxCrossWindComponentInKt)
                .SetQnh(input.QnhInHPa);

            var rwy = ObjectMapper.Map<BoeingQfuItem, ScapToRunwayData>(item.Qfu);

            return new ScapTo(commonTinpa, poptCopy, confCopy, condition, rwy, item.ObstacleData.ToScapToObstacleData());
        }).ToArray();
    }

    /// <inheritdoc />
    protected override CalculationStage CalculationStage => CalculationStage.TakeoffObstacle;

    /// <inheritdoc />
    protected override string GetScapNameFunc(Guid identifier) => "STAS_" + identifier.ToString("N").Truncate(6).ToUpper();


    /// <inheritdoc />
    protected override async Task<string> PrepareExecutableFileAsync(AcType acType, EngineType engineType)
    {
        // The cache item stores the executable file value encrypted, and the decrypted string is
        // returned to the base manager.
        var aircraftDatabaseCacheItem = await AircraftDatabaseManager.PrepareAsync(acType, engineType).ConfigureAwait(false);
        return StringEncryptionService.Decrypt(aircraftDatabaseCacheItem.StasExeFile);
    }

    /// <inheritdoc />
    protected override Task<string> PrepareWorkingDirectoryAsync(AcType acType, EngineType engineType)
        => WorkspaceManager.GetScapToWorkingDirectoryAsync(acType, engineType);

    /// <inheritdoc />
    protected override (AcType acType, EngineType engineType) FetchAcTypeAndEngineType(params ScapTo[] scapIns)
    {
        // At least one input is required, because the aircraft and engine types are read from the
        // first item.
        if (!scapIns.Any())
        {
            // An empty input array fails with this business error code instead of failing on
            // First().
            throw new BusinessException("ScapBoeing:010002");
        }

        // Only the first item's TINPA types are used, and later items are not checked against
        // them.
        var acType = scapIns.First().CommonTinpa.AcType;
        var engineType = scapIns.First().CommonTinpa.EngineType;

        return (acType, engineType);
    }
}
