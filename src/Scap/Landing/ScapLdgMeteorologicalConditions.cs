/*
 * Holds the landing weather inputs of the XMETL array: outside air temperature, along-runway and
 * cross-runway wind, and a pressure-altitude setting chosen by flag. Speed, temperature, altitude
 * and pressure values are converted on entry from the caller's unit into the unit system captured
 * from AsyncLocalScapUnitAccessor at construction. Optional head, tail and cross wind limits are
 * kept as magnitudes, and the Actual properties clamp the raw winds to them on every read.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;

namespace IxbeRio.ScapBoeing.Scap.Landing;

public class ScapLdgMeteorologicalConditions : IHasScapItems, IHasArrayName, IWindComponentsLimitation
{
    protected internal const string ConstArrayName = "XMETL";

    /// <summary>
    /// Read once by the parameterless constructor and never reassigned, so every conversion in the
    /// instance uses this same unit object.
    /// </summary>
    internal readonly ScapUnit Unit;

    public string ArrayName => ConstArrayName;

    [CanBeNull]
    [ScapItem(1, Description = "OUTSIDE AIR TEMPERATURE")]
    public double Temperature { get; protected set; }

    [ScapItemSetter(2)]
    public double WindComponent { get; protected set; }

    /// <summary>
    /// Replaces the raw wind and keeps its sign; ActualWindComponent treats a positive value as
    /// headwind and a negative value as tailwind.
    /// </summary>
    public ScapLdgMeteorologicalConditions SetWindComponent(double windComponent,
        SpeedUnit speedUnit = SpeedUnit.Kts)
    {
        WindComponent = windComponent.ConvertFromTo(speedUnit, Unit.Speed);
        return this;
    }


    [CanBeNull]
    public double? MaxHeadWindComponent { get; protected set; }

    public double? MaxTailWindComponent { get; protected set; }

    /// <summary>
    /// Item 2 as reported, paired with the setter tag on WindComponent. Positive wind is capped at
    /// the head limit. Zero or negative wind is compared by magnitude with the tail limit and, if
    /// larger, is replaced by the negated limit. With no limit the raw value passes through.
    /// Example: 25 with a head limit of 20 gives 20, and -15 with a tail limit of 10 gives -10.
    /// </summary>
    [ScapItemGetter(2, Description = "WIND COMPONENT")]
    public double ActualWindComponent
    {
        get
        {
            if (WindComponent > 0)
            {
                return MaxHeadWindComponent != null && WindComponent > MaxHeadWindComponent
                    ? MaxHeadWindComponent.Value
                    : WindComponent;
            }
            else
            {
                return MaxTailWindComponent != null &&
                       Math.Abs(WindComponent) > MaxTailWindComponent
                    ? MaxTailWindComponent.Value * -1
                    : WindComponent;
            }
        }
    }

    /// <summary>
    /// 正数为右侧风，负数为左侧风。
    /// </summary>
    [CanBeNull]
    public double CrossWindComponent { get; protected set; }

    public ScapLdgMeteorologicalConditions SetCrossWindComponent(double crossWindComponent,
        SpeedUnit speedUnit = SpeedUnit.Kts)
    {
        CrossWindComponent = crossWindComponent.ConvertFromTo(speedUnit, Unit.Speed);
        return this;
    }


    [CanBeNull]
    public double? MaxCrossWindComponent { get; protected set; }

    /// <summary>
    /// Clamps the magnitude and keeps the side through Math.Sign, so -30 with a limit of 25 gives
    /// -25. Without a limit the raw value is returned.
    /// </summary>
    public double ActualCrossWindComponent
    {
        get
        {
            return MaxCrossWindComponent == null ? CrossWindComponent :
                Math.Abs(CrossWindComponent) > MaxCrossWindComponent
                    ? MaxCrossWindComponent.Value * Math.Sign(CrossWindComponent)
                    : CrossWindComponent;
        }
    }

    [ScapItem(4, Description = "ALTITUDE FLAG: 0. AIRPORT PRESSURE ALTITUDE 1. QNH 2. QFE")]
    public AltitudeFlag AltitudeFlag { get; protected set; }

    [CanBeNull]
    [ScapItem(5, Description = "ALTITUDE VALUE")]
    public double? AltitudeValue { get; protected set; }

    /// <summary>
    /// Each altitude setter assigns the flag and the value together, so the last one called decides
    /// items 4 and 5. This one converts an altitude; the other two convert a pressure.
    /// </summary>
    public ScapLdgMeteorologicalConditions SetAirportPressureAltitude(double pressureAltitude,
        AltitudeUnit unit = AltitudeUnit.Feet)
    {
        AltitudeFlag = AltitudeFlag.AirportPressureAltitude;
        AltitudeValue = pressureAltitude.ConvertFromTo(unit, Unit.Altitude);
        return this;
    }

    public ScapLdgMeteorologicalConditions SetQnh(double qnh, PressureUnit unit = PressureUnit.InHg)
    {
        AltitudeFlag = AltitudeFlag.QNH;
        AltitudeValue = qnh.ConvertFromTo(unit, Unit.Pressure);
        return this;
    }

    public ScapLdgMeteorologicalConditions SetQfe(double qfe, PressureUnit unit = PressureUnit.InHg)
    {
        AltitudeFlag = AltitudeFlag.QFE;
        AltitudeValue = qfe.ConvertFromTo(unit, Unit.Pressure);
        return this;
    }

    /// <summary>
    /// Chains to this() first so Unit exists before any conversion runs. Each limit is converted
    /// and a negative result is flipped, so -20 becomes 20. A null limit stays null because a
    /// lifted comparison of null with 0 is false.
    /// </summary>
    public ScapLdgMeteorologicalConditions(double temperature,
        double windComponent,
        double crossWindComponent,
        double? maxHeadWindComponent,
        double? maxTailWindComponent,
        double? maxCrossWindComponent,
        TemperatureUnit temperatureUnit = TemperatureUnit.Celcius,
        SpeedUnit speedUnit = SpeedUnit.Kts) : this()
    {
        Temperature = temperature.ConvertFromTo(temperatureUnit, Unit.Temperature);
        WindComponent = windComponent.ConvertFromTo(speedUnit, Unit.Speed);
        CrossWindComponent = crossWindComponent.ConvertFromTo(speedUnit, Unit.Speed);
        MaxHeadWindComponent = maxHeadWindComponent?.ConvertFromTo(speedUnit, Unit.Speed);
        if (MaxHeadWindComponent < 0)
        {
            MaxHeadWindComponent = MaxHeadWindComponent * -1;
        }

        MaxTailWindComponent = maxTailWindComponent?.ConvertFromTo(speedUnit, Unit.Speed);
        if (MaxTailWindComponent < 0)
        {
            MaxTailWindComponent = MaxTailWindComponent * -1;
        }

        MaxCrossWindComponent = maxCrossWindComponent?.ConvertFromTo(speedUnit, Unit.Speed);
        if (MaxCrossWindComponent < 0)
        {
            MaxCrossWindComponent = MaxCrossWindComponent * -1;
        }
    }

    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    public ScapLdgMeteorologicalConditions()
    {
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }
}
