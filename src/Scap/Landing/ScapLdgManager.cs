/*
 * Builds landing calculation inputs, one ScapLdg per runway item. It fetches the program options
 * and the aircraft configuration once for the arrival time and maps the aircraft database entry to
 * LINPA. It reads the wind limits from settings, then copies the shared pieces for each runway and
 * works out wind components against that runway's bearing. The overrides supply the base manager
 * with the run name, the decrypted executable, the working directory and the aircraft and engine
 * type taken from the first input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxbeRio.ObjectsComparer;
using IxbeRio.RunwayUtils;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Basis.Caching;
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Scap.Data;
using IxbeRio.ScapBoeing.Settings;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ZmvbMissia.Extensions;
using Volo.Abp;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Localization;
using Volo.Abp.ObjectMapping;
using Volo.Abp.Settings;
using Volo.Abp.Validation;

namespace IxbeRio.ScapBoeing.Scap.Landing;

[ExposeServices(typeof(IScapLdgManager), typeof(IScapManager<ScapLdg>))]
public class ScapLdgManager : ScapBoeingManagerBase<ScapLdg>, IScapLdgManager
{
    /// <summary>
    /// Resolved lazily, on first access, from the service provider.
    /// </summary>
    protected ILandingManager LandingManager => LazyServiceProvider.LazyGetRequiredService<ILandingManager>();
    public virtual async Task<ScapLdg[]> MapToScapLdgsAsync(ScapLdgInput input,
        List<BoeingQfuItem> items)
    {
        // Captured before ArrivalTime is defaulted, so retrieveTime stays null when the input has
        // no Timestamp.
        var retrieveTime = input.Timestamp;

        // Changes the caller's input object. ArrivalTime falls back to Timestamp, then to the
        // current clock time.
        input.ArrivalTime ??= input.Timestamp ?? Clock.Now;

        var poptl = await LandingManager.GetProgramOptionsAsync(input.AcType,
            input.EngineType, input.AcReg, input.ArrivalTime,
            retrieveTime).ConfigureAwait(false);
        poptl = poptl
            .WithSurfaceContaminationCondition(input.SurfaceContaminationCondition);

        var confl = await LandingManager.GetAircraftConfigurationAsync(input.AcType,
            input.EngineType, input.AcReg, input.ArrivalTime,
            retrieveTime).ConfigureAwait(false);

        var aircraftDatabaseCacheItem = await AircraftDatabaseManager.PrepareAsync(input.AcType,
            input.EngineType).ConfigureAwait(false);

        var commonLinpa = ObjectMapper.Map<AircraftDatabaseCacheItem, ScapLdgCommonLinpa>(aircraftDatabaseCacheItem)
            .WithAirportIdentification(input.AirportIcaoIdentifier, input.AirportId);

        // A missing setting gives null here rather than 0, and that null is passed on as the
        // limit.
        var maxHeadWindComponentInKt = (await SettingProvider.GetOrNullAsync(ScapBoeingSettings.MaxHeadWindComponentValueInKt).ConfigureAwait(false))
            ?.To<double>();
        var maxTailWindComponentInKt = (await SettingProvider.GetOrNullAsync(ScapBoeingSettings.MaxTailWindComponentValueInKt).ConfigureAwait(false))
            ?.To<double>();
        var maxCrossWindComponentInKt = (await SettingProvider.GetOrNullAsync(ScapBoeingSettings.MaxCrossWindComponentInKt).ConfigureAwait(false))
            ?.To<double>();
        // Defaults to false when the setting is not defined.
        var useConservativeWind = await SettingProvider.GetAsync(ScapBoeingSettings.UseConservativeWind, false).ConfigureAwait(false);
        return items.Select(qfu =>
        {
            // poptl and confl are fetched once for all runways, so each ScapLdg gets its own copy
            // instead of sharing one instance.
            var poptlCopy = poptl.DeepCopy();
            var conflCopy = confl.DeepCopy();
            // An explicit MagneticBearing wins. Otherwise the bearing is derived from the runway
            // identifier.
            var windDirectionMagneticBearing = qfu.MagneticBearing ?? qfu.RunwayIdentifier.ToMagneticBearing();
            var windComponent = windDirectionMagneticBearing
                .GetWindComponent(input.WindDirection, input.WindSpeedInKt, 3);
            var crossWindComponent = windDirectionMagneticBearing
                .GetCrossWindComponent(input.WindDirection, input.WindSpeedInKt, 3);
            if (useConservativeWind)
            {
                // Math.Floor rounds toward negative infinity: 7.8 becomes 7 and -2.3 becomes -3.
                windComponent = Math.Floor(windComponent);
                // The crosswind magnitude is floored with its sign kept: -5.7 becomes -5 and 5.7
                // becomes 5. A zero stays zero because Math.Sign(0) is 0.
                crossWindComponent = (Math.Floor(Math.Abs(crossWindComponent))) * Math.Sign(crossWindComponent);
            }
            var meteorologicalConditions = new ScapLdgMeteorologicalConditions(
                    input.TemperatureInCelsius,
                    windComponent,
                    crossWindComponent,
                    maxHeadWindComponentInKt,
                    maxTailWindComponentInKt,
                    maxCrossWindComponentInKt
                ).SetQnh(input.QnhInHPa, PressureUnit.HectoPascal);
            var rwyData = ObjectMapper.Map<BoeingQfuItem, ScapLdgRunwayData>(qfu);
            return new ScapLdg(commonLinpa, poptlCopy, conflCopy, meteorologicalConditions, rwyData);
        }).ToArray();
    }


    protected override string GetScapNameFunc(Guid identifier)
    {
        // The "N" format gives 32 hex digits without dashes. The first six are kept, so a GUID
        // starting 3f9a0c gives LAND_3F9A0C.
        return $@"LAND_{identifier.ToString("N").Truncate(6)}".ToUpper();
    }
    protected override async Task<string> PrepareExecutableFileAsync(AcType acType, EngineType engineType)
    {
        var aircraftDatabaseCacheItem = await AircraftDatabaseManager.PrepareAsync(acType,
            engineType).ConfigureAwait(false);
        // The LandExeFile value is cached in encrypted form and is decrypted here on each call.
        return StringEncryptionService.Decrypt(aircraftDatabaseCacheItem.LandExeFile);
    }
    protected override Task<string> PrepareWorkingDirectoryAsync(AcType acType, EngineType engineType)
    {
        return WorkspaceManager.GetScapLdgWorkingDirectoryAsync(acType, engineType);
    }

    protected override (AcType acType, EngineType engineType) FetchAcTypeAndEngineType(params ScapLdg[] scapIns)
    {
        // An empty call fails with business error code ScapBoeing:010002 before First() is
        // reached.
        if (!scapIns.Any())
        {
            throw new BusinessException("ScapBoeing:010002");
        }
        // Only the first item is read. The types of the remaining items are not compared.
        var acType = scapIns.First().CommonLinpa.AcType;
        var engineType = scapIns.First().CommonLinpa.EngineType;
        return (acType, engineType);
    }
    protected override CalculationStage CalculationStage => CalculationStage.Landing;
}
