/*
 * Defines the AutoMapper conversions between stored landing settings, their cache items and the
 * objects the landing calculation takes. Program options and aircraft configuration can each be
 * built from the stored record or from its cache item. Cache items can be filled from stored
 * records, from snapshots, or back from the calculation objects. Runway ends and aircraft database
 * cache items are also mapped into landing inputs. Stored values are kept in kilograms and knots,
 * so every mapping into the calculation names those units explicitly.
 */
using AutoMapper;
using IxbeRio.AirportManagement.AirportInformation;
using IxbeRio.ScapBoeing.Basis.Caching;
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ScapBoeing.Landing.Caching;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Scap.Data;
using IxbeRio.ScapBoeing.Scap.Landing;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using Volo.Abp.AutoMapper;

namespace IxbeRio.ScapBoeing.AutoMappers;

/// <summary>
/// ScapLdg
/// </summary>
public class ScapLdgAutoMapperProfile : Profile
{
    /// <summary>
    /// All maps are registered when the profile is constructed. Maps that use ConstructUsing pass
    /// MemberList.None, so configuration validation does not require each destination member to
    /// have a source.
    /// </summary>
    public ScapLdgAutoMapperProfile()
    {
        // Builds options through the constructor. The calculation option, trace level and
        // time-history flag are fixed, and several arguments are null. Weight is declared in
        // kilograms and every speed in knots because the source fields hold those units. Null enum
        // fields fall back to defaults: for example, a null LandingDistanceCalculationMode becomes
        // InlineCalculation, and a null brake temperature becomes 0.
        CreateMap<Poptl, ScapLdgProgramOptions>(MemberList.None)
            .ConstructUsing(src => new ScapLdgProgramOptions(
                LandingCalculationOption.BoeingUnit,
                TraceFlagLevel.Level0,
                null,
                null,
                src.SelectedMaxComputationalWeightFlag,
                src.SelectedMaxComputationalWeightInKilograms,
                WeightUnit.Kilogram,
                src.ForwardCenterOfGravityPositionLimitFlag,
                src.ThresholdSpeedFlag,
                src.ThresholdSpeedIncrementInKt,
                SpeedUnit.Knot,
                src.ApproachClimbGrossGradientFlag,
                src.ApproachClimbGrossGradientValue,
                src.ApproachClimbSpeedFlagOfOpts034 ?? ApproachClimbSpeedFlagOfOpts034.SpeedIncrementToVaa,
                src.ApproachClimbSpeedFlagOfOpts013 ?? ApproachClimbSpeedFlagOfOpts013.SpeedIncrementToVref,
                src.ApproachClimbSpeedIncrementOrFixedSpeedInKt,
                SpeedUnit.Knot,
                src.LandingClimbGrossGradientFlag,
                src.LandingClimbGrossGradientValue,
                src.LandingClimbSpeedFlag,
                src.LandingClimbSpeedIncrementOrFixedSpeedInKt,
                SpeedUnit.Knot,
                TimeHistoryFlag.Level0,
                null,
                src.AirplaneCenterOfGravity,
                null,
                src.LandingDistanceCalculationMode ?? LandingDistanceCalculationMode.InlineCalculation,
                src.BrakeTemperatureIndicationPriorToLanding ?? 0));

        // A snapshot carries its key as PoptlId, so Id is mapped from it explicitly. The other
        // members match by name.
        CreateMap<PoptlSnapshot, PoptlCacheItem>()
            .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.PoptlId));

        // Builds the configuration through its constructor. Nullable choices get defaults: landing
        // flaps become 30 degrees, reverse thrust becomes full, and tire speed becomes 225 kt.
        // Tailskid, anti-skid box and flap cutout doors become their standard values. The other
        // fields pass through unchanged.
        CreateMap<Confl, ScapLdgAircraftConfiguration>(MemberList.None)
            .ConstructUsing((src => new ScapLdgAircraftConfiguration
            (
                src.ApproachClimbFlapPosition,
                src.LandingFlapPosition3 ?? LandingFlapPosition3._30Degrees,
                src.LandingFlapPosition4 ?? LandingFlapPosition4._30Degrees,
                src.AirConditioning,
                src.AntiIcing,
                src.GroundSpoilers,
                src.AntiSkid,
                src.ThrustReverseCredit,
                src.ReverseThrustLevelSelection ?? ReverseThrustLevelSelection.FullReverseThrust,
                src.LandingGearPositionForApproachLandingAndGoAround,
                src.PowerManagementSystem,
                src.AutoBrakesChoice,
                src.AutoBrakesSetting,
                src.TireSpeed ?? TireSpeed._225Kt,
                src.LandingCategoryChoice,
                src.ResidualIceAccretion,
                src.AutoLandContaminatedDistanceFactor,
                src.TailskidConfiguration ?? TailskidConfiguration.TailskidIsStandard,
                src.AntiSkidControlBox ?? AntiSkidControlBox.AntiSkidControlBoxIsStandard,
                src.FlapCutoutRestorationDoors ?? FlapCutoutRestorationDoors.FlapCutoutRestorationDoorsAreStandard
            )));

        // Same as the options snapshot map: Id comes from ConflId.
        CreateMap<ConflSnapshot, ConflCacheItem>()
            .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.ConflId));

        // Takes the same argument list as the Poptl map above, so options read from cache match
        // those read from the stored record. If one list changes, the other must change too.
        CreateMap<PoptlCacheItem, ScapLdgProgramOptions>(MemberList.None)
            .ConstructUsing(src => new ScapLdgProgramOptions(
                LandingCalculationOption.BoeingUnit,
                TraceFlagLevel.Level0,
                null,
                null,
                src.SelectedMaxComputationalWeightFlag,
                src.SelectedMaxComputationalWeightInKilograms,
                WeightUnit.Kilogram,
                src.ForwardCenterOfGravityPositionLimitFlag,
                src.ThresholdSpeedFlag,
                src.ThresholdSpeedIncrementInKt,
                SpeedUnit.Knot,
                src.ApproachClimbGrossGradientFlag,
                src.ApproachClimbGrossGradientValue,
                src.ApproachClimbSpeedFlagOfOpts034 ?? ApproachClimbSpeedFlagOfOpts034.SpeedIncrementToVaa,
                src.ApproachClimbSpeedFlagOfOpts013 ?? ApproachClimbSpeedFlagOfOpts013.SpeedIncrementToVref,
                src.ApproachClimbSpeedIncrementOrFixedSpeedInKt,
                SpeedUnit.Knot,
                src.LandingClimbGrossGradientFlag,
                src.LandingClimbGrossGradientValue,
                src.LandingClimbSpeedFlag,
                src.LandingClimbSpeedIncrementOrFixedSpeedInKt,
                SpeedUnit.Knot,
                TimeHistoryFlag.Level0,
                null,
                src.AirplaneCenterOfGravity,
                null,
                src.LandingDistanceCalculationMode ?? LandingDistanceCalculationMode.InlineCalculation,
                src.BrakeTemperatureIndicationPriorToLanding ?? 0));

        // Reverse of the map above. Id is ignored because the calculation options have no key.
        // Each unit-bearing value goes through ConvertFromTo, from the unit recorded in src.Unit
        // to kilograms or knots. For example, a weight stated in another weight unit is stored as
        // its kilogram equivalent. A null value stays null instead of being converted.
        CreateMap<ScapLdgProgramOptions, PoptlCacheItem>()
            .Ignore(x => x.Id)
            .ForMember(dest => dest.SelectedMaxComputationalWeightInKilograms,
                opt => opt.MapFrom(src => src.SelectedMaxComputationalWeight != null
                    ? src.SelectedMaxComputationalWeight.Value.ConvertFromTo(src.Unit.Weight, WeightUnit.Kilogram)
                    : (double?)null))
            .ForMember(dest => dest.ThresholdSpeedIncrementInKt,
                opt => opt.MapFrom(src => src.ThresholdSpeedIncrement != null
                    ? src.ThresholdSpeedIncrement.Value.ConvertFromTo(src.Unit.Speed, SpeedUnit.Knot)
                    : (double?)null))
            .ForMember(dest => dest.ApproachClimbSpeedIncrementOrFixedSpeedInKt,
                opt => opt.MapFrom(src => src.ApproachClimbSpeedIncrementOrFixedSpeed != null
                    ? src.ApproachClimbSpeedIncrementOrFixedSpeed.Value.ConvertFromTo(src.Unit.Speed, SpeedUnit.Knot)
                    : (double?)null))
            .ForMember(dest => dest.LandingClimbSpeedIncrementOrFixedSpeedInKt,
                opt => opt.MapFrom(src => src.LandingClimbSpeedIncrementOrFixedSpeed != null
                    ? src.LandingClimbSpeedIncrementOrFixedSpeed.Value.ConvertFromTo(src.Unit.Speed, SpeedUnit.Knot)
                    : (double?)null));

        // Mirrors the Confl map, with the same defaults, so a configuration read from cache equals
        // one built from the stored record.
        CreateMap<ConflCacheItem, ScapLdgAircraftConfiguration>(MemberList.None)
            .ConstructUsing((src => new ScapLdgAircraftConfiguration
            (
                src.ApproachClimbFlapPosition,
                src.LandingFlapPosition3 ?? LandingFlapPosition3._30Degrees,
                src.LandingFlapPosition4 ?? LandingFlapPosition4._30Degrees,
                src.AirConditioning,
                src.AntiIcing,
                src.GroundSpoilers,
                src.AntiSkid,
                src.ThrustReverseCredit,
                src.ReverseThrustLevelSelection ?? ReverseThrustLevelSelection.FullReverseThrust,
                src.LandingGearPositionForApproachLandingAndGoAround,
                src.PowerManagementSystem,
                src.AutoBrakesChoice,
                src.AutoBrakesSetting,
                src.TireSpeed ?? TireSpeed._225Kt,
                src.LandingCategoryChoice,
                src.ResidualIceAccretion,
                src.AutoLandContaminatedDistanceFactor,
                src.TailskidConfiguration ?? TailskidConfiguration.TailskidIsStandard,
                src.AntiSkidControlBox ?? AntiSkidControlBox.AntiSkidControlBoxIsStandard,
                src.FlapCutoutRestorationDoors ?? FlapCutoutRestorationDoors.FlapCutoutRestorationDoorsAreStandard
            )));

        // Id is ignored, so a cache item filled from a configuration has no key set by this map.
        CreateMap<ScapLdgAircraftConfiguration, ConflCacheItem>()
            .Ignore(x => x.Id);

        // MemberList.Destination makes configuration validation require a source for every cache
        // item member.
        CreateMap<Poptl, PoptlCacheItem>(MemberList.Destination);

        // Same destination-checked mapping for the configuration record.
        CreateMap<Confl, ConflCacheItem>(MemberList.Destination);

        // The runway name concatenates RunwayIdentifier and Ident with nothing between them; "A"
        // and "B" give "AB". A missing landing distance becomes 0. Any surface other than Dry is
        // passed as Wet. Altitude is declared in feet and distance in meters to match the source
        // fields. RunwayId and QfuId are set after construction through the object initializer.
        CreateMap<BoeingQfuItem, ScapLdgRunwayData>(MemberList.None)
            .ConstructUsing(src => new ScapLdgRunwayData
            (
                string.Format("{0}{1}", src.RunwayIdentifier, src.Ident),
                src.RunwayEndElevationInFeet,
                src.LdaInMeters ?? 0,
                src.SlopeInPercent,
                src.LandingRunwaySurface == RunwaySurface.Dry ? RunwaySurface.Dry : RunwaySurface.Wet,
                1,
                0,
                HorizontalDistanceFromThresholdCrossingToTouchdownFlag.Level0,
                null, null, null,
                null,
                AltitudeUnit.Feet, DistanceUnit.Meter
            )
            {
                RunwayId = src.RunwayId, //前端提交的有 RunwayId 和 QfuId 但是 TAL 返回的没有
                QfuId = src.QfuId
            });

        // Relies on AutoMapper's default construction and same-name member matching.
        CreateMap<AircraftDatabaseCacheItem, ScapLdgCommonLinpa>(MemberList.None);
    }
}
