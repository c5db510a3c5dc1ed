/*
 * Groups the five landing input parts (program options, aircraft configuration, meteorological
 * conditions, runway data and the shared common part) into one object, and reads its airport,
 * runway and QFU identifiers straight from those parts. The unit is captured from the ambient
 * async-local accessor when the object is built, and each instance gets its own new unique
 * identifier.
 */
using System;
using IxbeRio.ScapCommon.Dividable;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;
using IxbeRio.ScapCommon.Attributes;
using Volo.Abp;

namespace IxbeRio.ScapBoeing.Scap.Landing;

public sealed class ScapLdg : IDividable, IScapCaseConvertible, IHasScapProperties, IHasScapElements,  IHasUniIdentifier, IHasAirportId, IHasRunwayId, IHasQfuId
{
    public ScapLdgProgramOptions Poptl { get; private set; }
    public ScapLdgAircraftConfiguration Confl { get; private set; }
    public ScapLdgMeteorologicalConditions Xmetl { get; private set; }
    public ScapLdgRunwayData Rwydl { get; private set; }
    public ScapLdgCommonLinpa CommonLinpa { get; private set; }
    
    [ScapPositionFilter("UNITL", 1, 3, 4, 5, 6, 8, 9, 10, FilterMode = ScapPositionFilterMode.Exclude)]
    public ScapUnit Unitl { get; private set; }

    /* IHAsAirportId implementation */
    public Guid? AirportId => CommonLinpa.AirportId;
    
    /* IHAsRunwayId implementation */
    public Guid? RunwayId => Rwydl.RunwayId;
    
    /* IHasQfuId implementation */
    public Guid? QfuId => Rwydl.QfuId;
    
    /// <summary>
    /// Chains to the parameterless constructor first, so Unitl is captured before the checks run;
    /// any null argument makes Check.NotNull throw before a single part is assigned.
    /// </summary>
    public ScapLdg(ScapLdgCommonLinpa commonLinpa, ScapLdgProgramOptions poptl, ScapLdgAircraftConfiguration confl, ScapLdgMeteorologicalConditions xmetl, ScapLdgRunwayData rwydl) : this()
    {
        Check.NotNull(commonLinpa, nameof(commonLinpa));
        Check.NotNull(poptl, nameof(poptl));
        Check.NotNull(confl, nameof(confl));
        Check.NotNull(xmetl, nameof(xmetl));
        Check.NotNull(rwydl, nameof(rwydl));

        CommonLinpa = commonLinpa;
        Poptl = poptl;
        Confl = confl;
        Xmetl = xmetl;
        Rwydl = rwydl;
    }
    
    /* IHasUniIdentifier implementation */
    [ScapElement("MISCLL", "{0:N}", Description = "Unique Identifier")]
    public Guid UniIdentifier { get; private set; } = Guid.NewGuid();
    
    public ScapLdg()
    {
        // Takes the unit set on the current async flow at construction time; a later reassignment
        // of the accessor's unit does not change this property.
        Unitl = AsyncLocalScapUnitAccessor.Instance.Unit;
    }
}
