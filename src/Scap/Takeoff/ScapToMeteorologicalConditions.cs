/*
 * Holds the takeoff weather inputs written under the XMET array name. These are temperatures, a
 * signed along-runway wind, a crosswind, an altitude or pressure reference, and optional wind
 * limits. Every speed, temperature, altitude and pressure value goes through ConvertFromTo into
 * the unit set captured in Unit when the object is built, so callers may pass values in other
 * supported units. The setters store raw wind values, and the Actual getters clamp them to the
 * limits each time they are read. The Set methods return the same instance, so calls can be
 * chained.
 */
using System;
using System.Collections.Generic;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;

namespace IxbeRio.ScapBoeing.Scap.Takeoff;

public class ScapToMeteorologicalConditions : IHasScapItems, IHasArrayName, IWindComponentsLimitation
{
    protected internal const string ConstArrayName = "XMET";
    /// <summary>
    /// Set once by the parameterless constructor; every conversion in this class converts into this
    /// unit set.
    /// </summary>
    internal readonly ScapUnit Unit;
    public string ArrayName => ConstArrayName;

    [ScapItem(1, Description = "TEMPERATURE")]
    public double Temperature { get; protected set; }
    /// <summary>
    /// Item 2 is tagged as a setter here and as a getter on ActualWindComponent. The raw signed
    /// value is kept, and the clamped value is the one that carries the item description.
    /// </summary>
    [ScapItemSetter(2)]
    public double WindComponent { get; protected set; }

    public ScapToMeteorologicalConditions SetWindComponent(
        double windComponent,
        SpeedUnit speedUnit = SpeedUnit.Knot)
    {
        WindComponent = windComponent.ConvertFromTo(speedUnit, Unit.Speed);
        return this;
    }

    public double? MaxHeadWindComponent { get; protected set; }
    public double? MaxTailWindComponent { get; protected set; }

    [ScapItemGetter(2, Description = "WIND COMPONENT")]
    public double ActualWindComponent
    {
        get
        {
            // A positive value is treated as headwind and capped at MaxHeadWindComponent: 30 with
            // a limit of 25 gives 25. With no limit, the raw value passes through.
            if (WindComponent > 0)
            {
                if (MaxHeadWindComponent is not null)
                {
                    if (WindComponent > MaxHeadWindComponent)
                    {
                        return MaxHeadWindComponent.Value;
                    }
                    return WindComponent;
                }
                return WindComponent;
            }

            // A negative value is tailwind. The limit is stored as a positive number, so the
            // magnitude is compared and the cap is returned negated: -15 with a limit of 10 gives
            // -10. Zero falls through unchanged.
            if (WindComponent < 0)
            {
                if (MaxTailWindComponent is not null)
                {
                    if (Math.Abs(WindComponent) > MaxTailWindComponent)
                    {
                        return MaxTailWindComponent.Value * -1;
                    }
                    return WindComponent;
                }
                return WindComponent;
            }

            return WindComponent;
        }
    }

    [ScapItemSetter(3)]
    public double CrossWindComponent { get; protected set; }

    public ScapToMeteorologicalConditions SetCrossWindComponent(
        double crossWindComponent,
        SpeedUnit speedUnit = SpeedUnit.Knot)
    {
        CrossWindComponent = crossWindComponent.ConvertFromTo(speedUnit, Unit.Speed);
        return this;
    }

    public double? MaxCrossWindComponent { get; protected set; }

    [ScapItemGetter(3, Description = "CROSSWIND COMPONENT")]
    public double ActualCrossWindComponent
    {
        get
        {
            if (MaxCrossWindComponent is null) return CrossWindComponent;
            // The magnitude is compared against the non-negative limit and the sign is restored.
            // For example, -28 with a limit of 20 gives -20, so the crosswind side is kept.
            if (!(Math.Abs(CrossWindComponent) > MaxCrossWindComponent.Value)) return CrossWindComponent;
            return MaxCrossWindComponent.Value * Math.Sign(CrossWindComponent);
        }
    }

    [ScapItem(4, Description = "ALTITUDE FLAG: 0. AIRPORT PRESSURE ALTITUDE 1. QNH 2. QFE")]
    public AltitudeFlag AltitudeFlag { get; protected set; }

    [ScapItem(5, Description = "ALTITUDE VALUE")]
    public double AltitudeValue { get; protected set; }

    /// <summary>
    /// Each altitude setter writes the flag and the value together, and the last one called wins.
    /// AltitudeValue is in altitude units for pressure altitude but in pressure units for QNH and
    /// QFE, so it must be read together with AltitudeFlag.
    /// </summary>
    public ScapToMeteorologicalConditions SetAirportPressureAltitude(
        double pressureAltitude, AltitudeUnit unit = AltitudeUnit.Feet)
    {
        AltitudeFlag = AltitudeFlag.PressureAltitude;
        AltitudeValue = pressureAltitude.ConvertFromTo(unit, Unit.Altitude);
        return this;
    }

    public ScapToMeteorologicalConditions SetQnh(double qnh, PressureUnit unit = PressureUnit.HectoPascal)
    {
        AltitudeFlag = AltitudeFlag.Qnh;
        AltitudeValue = qnh.ConvertFromTo(unit, Unit.Pressure);
        return this;
    }

    public ScapToMeteorologicalConditions SetQfe(double qfe, PressureUnit unit = PressureUnit.HectoPascal)
    {
        AltitudeFlag = AltitudeFlag.Qfe;
        AltitudeValue = qfe.ConvertFromTo(unit, Unit.Pressure);
        return this;
    }

    [ScapItem(6, Description = "ACTUAL OUTSIDE AIR TEMPERATURE (OAT)")]
    public double? ActualOutsideAirTemperature { get; protected set; }

    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    /// <summary>
    /// Chains to the parameterless constructor first, so Unit is set before any conversion runs.
    /// One speedUnit applies to all wind arguments, and one temperatureUnit applies to both
    /// temperatures.
    /// </summary>
    public ScapToMeteorologicalConditions(
        double temperature, double windComponent, double crossWindComponent,
        double? maxHeadWindComponent,
        double? maxTailWindComponent, double? maxCrossWindComponent,
        double? actualOutsideAirTemperature = null,
        TemperatureUnit temperatureUnit = TemperatureUnit.Degree,
        SpeedUnit speedUnit = SpeedUnit.Knot) : this()
    {
        Temperature = temperature.ConvertFromTo(temperatureUnit, Unit.Temperature);
        WindComponent = windComponent.ConvertFromTo(speedUnit, Unit.Speed);
        CrossWindComponent = crossWindComponent.ConvertFromTo(speedUnit, Unit.Speed);
        MaxHeadWindComponent = maxHeadWindComponent?.ConvertFromTo(speedUnit, Unit.Speed);
        // Limits are stored as magnitudes, so a limit of -25 becomes 25; the Actual getters rely
        // on this when they compare absolute values. A null limit stays null because the lifted
        // comparison is false.
        if (MaxHeadWindComponent < 0)
        {
            MaxHeadWindComponent *= -1;
        }
        MaxTailWindComponent = maxTailWindComponent?.ConvertFromTo(speedUnit, Unit.Speed);
        if (MaxTailWindComponent < 0)
        {
            MaxTailWindComponent *= -1;
        }
        MaxCrossWindComponent = maxCrossWindComponent?.ConvertFromTo(speedUnit, Unit.Speed);
        if (MaxCrossWindComponent < 0)
        {
            MaxCrossWindComponent *= -1;
        }
        // Null means no outside air temperature; otherwise the value is converted with the same
        // temperatureUnit as Temperature.
        ActualOutsideAirTemperature = actualOutsideAirTemperature?.ConvertFromTo(temperatureUnit, Unit.Temperature);
    }

    public ScapToMeteorologicalConditions()
    {
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }
}
