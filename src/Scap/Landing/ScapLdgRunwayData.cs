/*
 * Describes landing runway data for the RWYDL array. Each value carries a ScapItem position, some
 * positions apply only to the ScapVersionConsts versions listed with them, and the runway
 * identification is a separate RWYNBL element. The parameterless constructor captures the ambient
 * unit from AsyncLocalScapUnitAccessor. The full constructor converts elevation and every
 * distance-type value into that unit before storing them, and keeps factors, slope, surface and
 * option values as given.
 */
using System;
using System.Collections.Generic;
using IxbeRio.AirportManagement.AirportInformation;
using IxbeRio.ScapBoeing.Version;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;
using Volo.Abp;

namespace IxbeRio.ScapBoeing.Scap.Landing;

public class ScapLdgRunwayData : IHasScapItems, IHasArrayName, IHasScapElements
{
    /// <summary>
    /// ArrayName returns this constant, so every instance reports RWYDL.
    /// </summary>
    protected internal const string ConstArrayName = "RWYDL";

    internal readonly ScapUnit Unit;

    public string ArrayName => ConstArrayName;

    [ScapElement("RWYNBL", "{0}", Description = "RUNWAY IDENTIFICATION")]
    public string RunwayIdentification { get; protected set; } = null!;

    /// <summary>
    /// Converted from altitudeUnit, which defaults to feet, and kept as a double without rounding,
    /// unlike Airport1.Elevation.
    /// </summary>
    [ScapItem(1, Description = "ELEVATION")]
    public double Elevation { get; protected set; }

    [ScapItem(2, Description = "LANDING DISTANCE AVAILABLE")]
    public double Lda { get; protected set; }

    [ScapItem(3, Description = "LDA SLOPE")]
    public double LdaSlope { get; protected set; }

    /// <summary>
    /// For B737_8_Leap_1B28, position 4 takes the surface set by the constructor.
    /// </summary>
    [ScapItem(4, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "RUNWAY SURFACE")]
    public RunwaySurface Surface { get; protected set; }

    /// <summary>
    /// For the three versions listed here, position 4 is read from this getter instead, and it
    /// always returns the zero value of RunwaySurface, whatever surface was passed in.
    /// </summary>
    [ScapItemGetter(4, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24), Description = "RUNWAY SURFACE")]
    [ScapItemGetter(4, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24A), Description = "RUNWAY SURFACE")]
    [ScapItemGetter(4, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26), Description = "RUNWAY SURFACE")]
    public RunwaySurface Surface1 => 0;

    /// <summary>
    /// Defaults to 1 in the constructor and, unlike the increment, is stored without unit
    /// conversion.
    /// </summary>
    [ScapItem(5, Description = "LDA MULTIPLICATION FACTOR(K)")]
    public double LdaMultiplicationFactor { get; protected set; }

    /// <summary>
    /// Defaults to 0 and is converted from distanceUnit into the captured distance unit, so callers
    /// must pass it in the same unit as the LDA.
    /// </summary>
    [ScapItem(6, Description = "LDA INCREMENT VALUE(A)")]
    public double LdaIncrementValue { get; protected set; }

    /// <summary>
    /// Defaults to Level0 in the constructor.
    /// </summary>
    [ScapItem(7, Description = "HORIZONTAL DISTANCE FROM THRESHOLD CROSSING TO TOUCHDOWN FLAG")]
    public HorizontalDistanceFromThresholdCrossingToTouchdownFlag HorizontalDistanceFromThresholdCrossingToTouchdownFlag { get; protected set; }

    /// <summary>
    /// Stays null unless supplied; a supplied value is converted like the LDA.
    /// </summary>
    [ScapItem(8, Description = "HORIZONTAL DISTANCE FROM THRESHOLD CROSSING TO TOUCHDOWN VALUE")]
    public double? HorizontalDistanceFromThresholdCrossingToTouchdownValue { get; protected set; }

    /// <summary>
    /// Positions 9, 10 and 12 are declared for B737_8_Leap_1B28, B737_700W_Cfm56_7B24 and
    /// B737_800W_Cfm56_7B26, but not for B737_700W_Cfm56_7B24A. No property here uses position 11.
    /// </summary>
    [ScapItem(9, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "OPERATIONAL LANDING DISTANCE FACTOR")]
    [ScapItem(9, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24), Description = "OPERATIONAL LANDING DISTANCE FACTOR")]
    [ScapItem(9, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26), Description = "OPERATIONAL LANDING DISTANCE FACTOR")]
    public double? OperationalLandingDistanceFactor { get; protected set; }

    /// <summary>
    /// The increment is converted into the captured distance unit, while the factor above is stored
    /// unchanged.
    /// </summary>
    [ScapItem(10, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "OPERATIONAL LANDING DISTANCE INCREMENT")]
    [ScapItem(10, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24), Description = "OPERATIONAL LANDING DISTANCE INCREMENT")]
    [ScapItem(10, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26), Description = "OPERATIONAL LANDING DISTANCE INCREMENT")]
    public double? OperationalLandingDistanceIncrement { get; protected set; }

    [ScapItem(12, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "OPERATIONAL LANDING DISTANCE/FACTOR/INCREMENT OPTION")]
    [ScapItem(12, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24), Description = "OPERATIONAL LANDING DISTANCE/FACTOR/INCREMENT OPTION")]
    [ScapItem(12, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26), Description = "OPERATIONAL LANDING DISTANCE/FACTOR/INCREMENT OPTION")]
    public OperationalLandingDistanceFactorIncrementOption? OperationalLandingDistanceFactorIncrementOption { get; protected set; }
    /// <summary>
    /// Starts empty, and nothing in this class adds to it.
    /// </summary>
    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    /// <summary>
    /// RunwayId and QfuId are set by callers; neither constructor assigns them.
    /// </summary>
    public Guid? RunwayId { get; set; }

    public Guid? QfuId { get; set; }

    /// <summary>
    /// Public, unlike the parameterless constructors of Airport1 and RwysData, so an empty instance
    /// can be created directly as long as the ambient unit is set.
    /// </summary>
    public ScapLdgRunwayData()
    {
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }

    /// <summary>
    /// Only runwayIdentification is validated, and it must be non-blank. Altitude defaults to feet
    /// and distances default to metres.
    /// </summary>
    public ScapLdgRunwayData(string runwayIdentification, double elevation, double lda, double ldaSlope, RunwaySurface surface, double ldaMultiplicationFactor = 1, double ldaIncrementValue = 0, HorizontalDistanceFromThresholdCrossingToTouchdownFlag horizontalDistanceFromThresholdCrossingToTouchdownFlag = HorizontalDistanceFromThresholdCrossingToTouchdownFlag.Level0,
        double? horizontalDistanceFromThresholdCrossingToTouchdownValue = null, double? operationalLandingDistanceFactor = null, double? operationalLandingDistanceIncrement = null, OperationalLandingDistanceFactorIncrementOption? operationalLandingDistanceFactorIncrementOption = null,
        AltitudeUnit altitudeUnit = AltitudeUnit.Foot, DistanceUnit distanceUnit = DistanceUnit.Meter)
        : this()
    {
        Check.NotNullOrWhiteSpace(runwayIdentification, nameof(runwayIdentification));

        RunwayIdentification = runwayIdentification;
        
        Elevation = elevation.ConvertFromTo(altitudeUnit, Unit.Altitude);
        Lda = lda.ConvertFromTo(distanceUnit, Unit.Distance);
        LdaSlope = ldaSlope;
        Surface = surface;
        
        LdaMultiplicationFactor = ldaMultiplicationFactor;
        LdaIncrementValue = ldaIncrementValue.ConvertFromTo(distanceUnit, Unit.Distance);
        
        HorizontalDistanceFromThresholdCrossingToTouchdownFlag = horizontalDistanceFromThresholdCrossingToTouchdownFlag;
        // The null-conditional call skips conversion for null, so an omitted value stays null
        // instead of becoming zero.
        HorizontalDistanceFromThresholdCrossingToTouchdownValue = horizontalDistanceFromThresholdCrossingToTouchdownValue?.ConvertFromTo(distanceUnit, Unit.Distance);
        OperationalLandingDistanceFactor = operationalLandingDistanceFactor;
        OperationalLandingDistanceIncrement = operationalLandingDistanceIncrement?.ConvertFromTo(distanceUnit, Unit.Distance);
        OperationalLandingDistanceFactorIncrementOption = operationalLandingDistanceFactorIncrementOption;
    }
}
