/*
 * Builds the AutoMapper maps that move takeoff program options and aircraft configuration data
 * between stored records (Popt and Conf entities, their snapshots and cache items) and the ScapTo*
 * objects used for calculation, plus maps for runway and aircraft database items. Records and
 * cache items hold values in fixed units: knots, meters, feet and kilograms. Maps into ScapTo*
 * objects call positional constructors, pass the matching unit enums and fill nulls with default
 * enum values. Maps back into cache items convert each value from the object's own unit into those
 * fixed units. The entity and cache item maps into ScapToProgramOptions and
 * ScapToAircraftConfiguration are identical and must be changed together.
 */
using AutoMapper;
using IxbeRio.AirportManagement.AirportInformation;
using IxbeRio.ScapBoeing.Basis.Caching;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Scap.Data;
using IxbeRio.ScapBoeing.Scap.Takeoff;
using IxbeRio.ScapBoeing.Takeoff;
using IxbeRio.ScapBoeing.Takeoff.Caching;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using Volo.Abp.AutoMapper;
using static IxbeRio.ScapBoeing.Takeoff.Caching.PoptCacheItem;

namespace IxbeRio.ScapBoeing.AutoMappers;

/// <summary>
/// AutoMapper finds this profile and runs its maps; only the constructor holds configuration, and
/// the order of CreateMap calls does not change mapping results.
/// </summary>
public class ScapToAutoMapperProfile : Profile
{
    /// <summary>
    /// Each CreateMap here covers one direction only; a reverse conversion needs its own CreateMap,
    /// as the cache item maps below show.
    /// </summary>
    public ScapToAutoMapperProfile()
    {
        // MemberList.None turns off configuration validation for this map, so unmatched members
        // raise no error and construction is done by ConstructUsing. Arguments are positional, so
        // swapping two of the same type still compiles but gives wrong results. Values pass
        // through unchanged with knots, meters, feet and kilograms as their units. A null lowest
        // level-off height becomes 400 feet, null derate levels become Off (B28 becomes 0), and
        // tracing is always Off.
        CreateMap<Takeoff.Popt, ScapToProgramOptions>(MemberList.None)
            .ConstructUsing(src => new ScapToProgramOptions(
                TakeoffCalculationOption.ProgramOptions,
                src.V1VrRangeChoice,
                src.V1VrRangeMinValue,
                src.V1VrRangeMaxValue,
                src.V1VrChoice,
                src.FixedV1ValueInKtOrV1VrRatio,
                SpeedUnit.Knots,
                src.ImprovedClimbChoice,
                src.ImprovedClimbValue,
                src.TakeoffFlightPath,
                src.AlignmentAllowanceForToraTodaInMeters,
                src.AlignmentAllowanceForAsdaInMeters,
                DistanceUnit.Meters,
                src.FixedGrossLevelOffHeightFlag,
                src.LowestLimitGrossLevelOffHeightInFeet ?? 400,
                AltitudeUnit.Feet,
                TraceFlagLevel.Off,
                null,
                null,
                src.SelectedMaxComputationalWeightFlag,
                src.SelectedMaxComputationalWeightInKilograms,
                WeightUnit.Kilograms,
                src.DeratedTakeoffThrustLevelOfB24 ?? DeratedTakeoffThrustLevelOfB24.Off,
                src.DeratedTakeoffThrustLevelOfB24A ?? DeratedTakeoffThrustLevelOfB24A.Off,
                src.DeratedTakeoffThrustLevelOfB26 ?? DeratedTakeoffThrustLevelOfB26.Off,
                src.DeratedTakeoffThrustLevelOfB28 ?? 0,
                src.TakeoffThrustTimeLimit,
                src.ImprovedClimbRangeChoice,
                src.ImprovedClimbRangeMinValue,
                src.ImprovedClimbRangeMaxValue,
                null,
                src.OutputDistanceAdjustmentFlag,
                src.DryCheckDeactivation ?? DryCheckDeactivation.Off,
                src.LowestLimitOrFixedGrossLevelOffHeightType,
                src.DividedClimbRunwayLimitedWeightFlag,
                src.UseMfrRecommendedAlignmentDistancesFlag ?? UseMfrRecommendedAlignmentDistancesFlag.Off,
                src.AssumedTemperatureMaxThrustPowerReduction ?? AssumedTemperatureMaxThrustPowerReduction.None,
                src.AccountForContaminantDragDuringRtoOperation,
                src.MaxUsableAssumedTemperatureCalculation ?? MaxUsableAssumedTemperatureCalculation.Off));

        // Snapshot members are copied by matching names, except Id, which comes from PoptId. The
        // default destination validation requires every other cache item member to have a source
        // of the same name.
        CreateMap<PoptSnapshot, PoptCacheItem>()
            .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.PoptId));

        // Db Model to ScapToAircraftConfiguration
        CreateMap<Conf, ScapToAircraftConfiguration>(MemberList.None)
            .ConstructUsing(src => new ScapToAircraftConfiguration(
                src.SlatFlapChoice,
                src.FlapPosition,
                src.AirConditioning,
                src.AntiIcing3 ?? AntiIcing3.Off,
                src.AntiIcing4 ?? AntiIcing4.Off,
                src.AntiSkid,
                src.ThrustReverseCredit,
                src.LandingGearPositionAfterFirstSegment,
                src.PowerManagementSystem,
                src.TireSpeed ?? TireSpeed.Default,
                src.MinFlapPosition,
                src.MaxFlapPosition,
                src.ApproachFlapPosition ?? ApproachClimbFlapPosition.Flap15,
                src.ApproachAirConditioning ?? AirConditioning2.Off,
                src.ApproachAntiIcing ?? AntiIcing3.Off,
                src.TailskidConfiguration ?? TailskidConfiguration.Off,
                src.LandingFlapPosition ?? LandingFlapPosition4.Flap30,
                src.ZeroFuelWeightInKilograms ?? 0,
                WeightUnit.Kilograms,
                src.ApproachClimbSpeedFlag ?? ApproachClimbSpeedFlag2.Off,
                src.ApproachClimbSpeedIncrementInKt,
                SpeedUnit.Knots,
                src.FmcConfiguration ?? FlightManagementComputerConfiguration.NoFmcInstalled,
                src.FlapCutoutRestorationDoors ?? FlapCutoutRestorationDoors.Off));

        // Dimensioned values are converted into the cache item's fixed units, because the ScapTo*
        // object may carry weight and speed in any unit given by its Unit property.
        CreateMap<ScapToAircraftConfiguration, ConfCacheItem>()
            // Ignore mapping for Id property we create multiple and the only difference here is Id
            .Ignore(x => x.Id)
            .ForMember(dest => dest.ZeroFuelWeightInKilograms, opt =>
            {
                // When the weight is zero or negative the member is skipped, so a new cache item
                // keeps its default value. Reading it back with the map below turns that into 0
                // kg, so 0 and unset are treated the same.
                opt.PreCondition(src => src.ZeroFuelWeight > 0);
                // The conversion runs from src.Unit.Weight to kilograms; a configuration already
                // in kilograms with 60000 keeps 60000.
                opt.MapFrom(
                    src => src.ZeroFuelWeight.ConvertFromTo(src.Unit.Weight, WeightUnit.Kilograms));
            })
            .ForMember(dest => dest.ApproachClimbSpeedIncrementInKt, opt =>
                opt.MapFrom(src => src.ApproachClimbSpeedIncrement != null
                    ? src.ApproachClimbSpeedIncrement.Value.ConvertFromTo(src.Unit.Speed, SpeedUnit.Knots)
                    : (double?)null));

        // Entity to cache item maps copy by matching member names; MemberList.Destination makes
        // configuration validation fail if a cache item member has no source.
        CreateMap<Takeoff.Popt, PoptCacheItem>(MemberList.Destination);
        // Same rule as the Popt map above: every ConfCacheItem member needs a Conf member with the
        // same name.
        CreateMap<Takeoff.Conf, ConfCacheItem>(MemberList.Destination);

        // Cache item to ScapToProgramOptions
        CreateMap<PoptCacheItem, ScapToProgramOptions>(MemberList.None)
            .ConstructUsing(src => new ScapToProgramOptions(
                TakeoffCalculationOption.ProgramOptions,
                src.V1VrRangeChoice,
                src.V1VrRangeMinValue,
                src.V1VrRangeMaxValue,
                src.V1VrChoice,
                src.FixedV1ValueInKtOrV1VrRatio,
                SpeedUnit.Knots,
                src.ImprovedClimbChoice,
                src.ImprovedClimbValue,
                src.TakeoffFlightPath,
                src.AlignmentAllowanceForToraTodaInMeters,
                src.AlignmentAllowanceForAsdaInMeters,
                DistanceUnit.Meters,
                src.FixedGrossLevelOffHeightFlag,
                src.LowestLimitGrossLevelOffHeightInFeet ?? 400,
                AltitudeUnit.Feet,
                TraceFlagLevel.Off,
                null,
                null,
                src.SelectedMaxComputationalWeightFlag,
                src.SelectedMaxComputationalWeightInKilograms,
                WeightUnit.Kilograms,
                src.DeratedTakeoffThrustLevelOfB24 ?? DeratedTakeoffThrustLevelOfB24.Off,
                src.DeratedTakeoffThrustLevelOfB24A ?? DeratedTakeoffThrustLevelOfB24A.Off,
                src.DeratedTakeoffThrustLevelOfB26 ?? DeratedTakeoffThrustLevelOfB26.Off,
                src.DeratedTakeoffThrustLevelOfB28 ?? 0,
                src.TakeoffThrustTimeLimit,
                src.ImprovedClimbRangeChoice,
                src.ImprovedClimbRangeMinValue,
                src.ImprovedClimbRangeMaxValue,
                null,
                src.OutputDistanceAdjustmentFlag,
                src.DryCheckDeactivation ?? DryCheckDeactivation.Off,
                src.LowestLimitOrFixedGrossLevelOffHeightType,
                src.DividedClimbRunwayLimitedWeightFlag,
                src.UseMfrRecommendedAlignmentDistancesFlag ?? UseMfrRecommendedAlignmentDistancesFlag.Off,
                src.AssumedTemperatureMaxThrustPowerReduction ?? AssumedTemperatureMaxThrustPowerReduction.None,
                src.AccountForContaminantDragDuringRtoOperation,
                src.MaxUsableAssumedTemperatureCalculation ?? MaxUsableAssumedTemperatureCalculation.Off));

        // ScapToProgramOptions to cache item
        CreateMap<ScapToProgramOptions, PoptCacheItem>()
            .Ignore(x => x.Id)
            .ForMember(x => x.FixedV1ValueInKtOrV1VrRatio, x => x.Ignore())
            .ForMember(dest => dest.AlignmentAllowanceForToraTodaInMeters, opt =>
                opt.MapFrom(
                    src => src.AlignmentAllowanceForToraToda.ConvertFromTo(src.Unit.Distance, DistanceUnit.Meters)))
            .ForMember(dest => dest.AlignmentAllowanceForAsdaInMeters, opt =>
                opt.MapFrom(src => src.AlignmentAllowanceForAsda.ConvertFromTo(src.Unit.Distance, DistanceUnit.Meters)))
            .ForMember(dest => dest.LowestLimitGrossLevelOffHeightInFeet, opt =>
                opt.MapFrom(src => src.LowestLimitGrossLevelOffHeight != null
                    ? src.LowestLimitGrossLevelOffHeight.Value.ConvertFromTo(src.Unit.Altitude, AltitudeUnit.Feet)
                    : (double?)null))
            .ForMember(dest => dest.SelectedMaxComputationalWeightInKilograms, opt =>
                opt.MapFrom(src => src.SelectedMaxComputationalWeight != null
                    ? src.SelectedMaxComputationalWeight.Value.ConvertFromTo(src.Unit.Weight, WeightUnit.Kilograms)
                    : (double?)null))
            .AfterMap((src, dest) =>
            {
                // This member is ignored in the member maps above and set only here, because its
                // unit depends on V1VrChoice. Only ValueInKtStartingFromVr treats it as a speed
                // and converts it to knots; null stays null through the ?. operator. Every other
                // choice copies the value unchanged, as a ratio has no unit. The cache to object
                // map then always tags it as knots.
                if (src.V1VrChoice == V1VrChoice.ValueInKtStartingFromVr)
                    dest.FixedV1ValueInKtOrV1VrRatio = src.FixedV1ValueOrV1VrRatio
                        ?.ConvertFromTo(src.Unit.Speed, SpeedUnit.Knots);
                else
                    dest.FixedV1ValueInKtOrV1VrRatio = src.FixedV1ValueOrV1VrRatio;
            });


        // Cache item to ScapToAircraftConfiguration
        CreateMap<ConfCacheItem, ScapToAircraftConfiguration>(MemberList.None)
            .ConstructUsing(src => new ScapToAircraftConfiguration(
                src.SlatFlapChoice,
                src.FlapPosition,
                src.AirConditioning,
                src.AntiIcing3 ?? AntiIcing3.Off,
                src.AntiIcing4 ?? AntiIcing4.Off,
                src.AntiSkid,
                src.ThrustReverseCredit,
                src.LandingGearPositionAfterFirstSegment,
                src.PowerManagementSystem,
                src.TireSpeed ?? TireSpeed.Default,
                src.MinFlapPosition,
                src.MaxFlapPosition,
                src.ApproachFlapPosition ?? ApproachClimbFlapPosition.Flap15,
                src.ApproachAirConditioning ?? AirConditioning2.Off,
                src.ApproachAntiIcing ?? AntiIcing3.Off,
                src.TailskidConfiguration ?? TailskidConfiguration.Off,
                src.LandingFlapPosition ?? LandingFlapPosition4.Flap30,
                src.ZeroFuelWeightInKilograms ?? 0,
                WeightUnit.Kilograms,
                src.ApproachClimbSpeedFlag ?? ApproachClimbSpeedFlag2.Off,
                src.ApproachClimbSpeedIncrementInKt,
                SpeedUnit.Knots,
                src.FmcConfiguration ?? FlightManagementComputerConfiguration.NoFmcInstalled,
                src.FlapCutoutRestorationDoors ?? FlapCutoutRestorationDoors.Off));

        // Like the Popt snapshot map: members are copied by name and Id is taken from ConfId.
        CreateMap<ConfSnapshot, ConfCacheItem>()
            .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.ConfId));

        // The runway name joins RunwayIdentifier and Ident with no separator, so "27" and "R" give
        // "27R". TORA, ASDA and TODA are nullable and cast to double, so a null there throws
        // InvalidOperationException during mapping. The slope fills two constructor arguments. The
        // surface is Unknown only when both takeoff and stopway surfaces are Unknown; any other
        // mix becomes Asphalt. RunwayId and QfuId are set by the initializer after construction.
        CreateMap<BoeingQfuItem, ScapToRunwayData>(MemberList.None)
            .ConstructUsing(src => new ScapToRunwayData(
                string.Format("{0}{1}", src.RunwayIdentifier, src.Ident),
                src.RunwayEndElevationInFeet,
                RunwayDataType.Boeing,
                (double)src.ToraInMeters!,
                (double)src.AsdaInMeters!,
                (double)src.TodaInMeters!,
                src.SlopeInPercent,
                src.SlopeInPercent,
                src.TakeoffRunwaySurface == RunwaySurface.Unknown && src.StopwayRunwaySurface == RunwaySurface.Unknown
                    ? RunwaySurface.Unknown
                    : RunwaySurface.Asphalt,
                1.0,
                0,
                src.WidthInMeters,
                src.EntryAngle ?? BoeingEntryAngle.NoInput,
                null,
                null,
                AltitudeUnit.Feet,
                DistanceUnit.Meters,
                SpeedUnit.Knots)
        {
            RunwayId = src.RunwayId,
            QfuId = src.QfuId
        });

        // With no ConstructUsing and MemberList.None, matching members are copied by name and
        // validation is skipped. A ScapToCommonTinpa member with no same-named source keeps its
        // constructed value with no configuration error.
        CreateMap<AircraftDatabaseCacheItem, ScapToCommonTinpa>(MemberList.None);
    }
}
