using System;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Dividable;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.Takeoff;
using IxbeRio.ScapCommon.Scap.Units;
using Volo.Abp;

namespace IxbeRio.ScapBoeing.Scap.Takeoff;

/// <summary>
/// Boeing Takeoff SCAP
/// </summary>
public sealed class ScapTo : IDividable, IScapCaseConvertible, IHasScapProperties, IHasScapElements,IHasUniIdentifier,
    IHasAirportId,
    IHasRunwayId, IHasQfuId
{
    /// <summary>
    /// Program Options
    /// </summary>
    public ScapToProgramOptions Popt { get; private set; }

    /// <summary>
    /// Aircraft configuration
    /// </summary>
    public ScapToAircraftConfiguration Conf { get; private set; }

    /// <summary>
    /// Meteorological Conditions
    /// </summary>
    public ScapToMeteorologicalConditions Xmet { get; private set; }

    /// <summary>
    /// Runway data
    /// </summary>
    public ScapToRunwayData Rwyd { get; private set; }

    /// <summary>
    /// Obstacle data
    /// </summary>
    public ScapToObstacleData Obsd { get; private set; }
    
    /// <summary>
    /// Common Takeoff & Landing Performance Analysis
    /// </summary>
    public ScapToCommonTinpa CommonTinpa { get; private set; }

    /// <summary>
    /// UNIT name/value pairs
    /// “1” SI 米-千克-秒-度后
    /// “3” ENG1 英尺-磅-分钟 -华氏度
    /// “4” ENG2 英尺-磅-小时-华氏度
    /// “5” SI2 米-千克-分钟-度后
    /// “6” 北京 ENG
    /// “8” 哥大 ENG2
    /// “9” 莫斯科 ENG2
    /// “10” 迪拜 ENG2
    /// </summary>
    [ScapPositionFilter("UNIT", new[] { 1, 3, 4, 5, 6, 8, 9, 10 }, FilterMode = ScapPositionFilterMode.Include)]
    public ScapUnit Unit { get; private set; }

    /// <summary>
    /// These ids throw if CommonTinpa or Rwyd are unset, which can happen after the parameterless
    /// constructor.
    /// </summary>
    public Guid? AirportId => CommonTinpa.AirportId;
    public Guid? RunwayId => Rwyd.RunwayId;
    public Guid? QfuId => Rwyd.QfuId;

    /// <summary>
    /// Chains to the parameterless constructor first, so Unit is taken from the ambient accessor
    /// before the sections are set.
    /// </summary>
    public ScapTo(ScapToCommonTinpa commonTinpa, ScapToProgramOptions popt, ScapToAircraftConfiguration conf,
        ScapToMeteorologicalConditions xmet, ScapToRunwayData rwyd, ScapToObstacleData obsd) : this()
    {
        Check.NotNull(commonTinpa, nameof(commonTinpa));
        Check.NotNull(popt, nameof(popt));
        Check.NotNull(conf, nameof(conf));
        Check.NotNull(xmet, nameof(xmet));
        Check.NotNull(rwyd, nameof(rwyd));
        Check.NotNull(obsd, nameof(obsd));

        CommonTinpa = commonTinpa;
        Popt = popt;
        Conf = conf;
        Xmet = xmet;
        Rwyd = rwyd;
        // Obstacle output is always reduced to the minimal set, whatever the caller passed.
        Obsd = obsd.WithMinimalOutput();
    }

    /// <summary>
    /// Unique Identifier
    /// </summary>
    [ScapElement("MISCLA", "{0:N}", Description = "Unique Identifier")]
    public Guid UniIdentifier { get; private set; } = Guid.NewGuid();

    /// <summary>
    /// Without parameters ctor, due to <see cref="AsyncLocal{Object}"/> 的特性 会丢失上下文，再次查询
    /// </summary>
    public ScapTo()
    {
        // Takes whatever unit the current async flow holds; an instance built outside that flow
        // may get a different or unset unit.
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }
}
