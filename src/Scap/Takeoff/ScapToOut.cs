/*
 * Carries takeoff results read back under the CLIMIT array. These are maximum takeoff weight, V2,
 * Vr, the V1 range and balanced V1, and the thrust setting flag with its value. It also holds an
 * error code with messages, plus airport, runway and unique identifiers. Numbered items map to
 * CLIMIT item indexes, while named elements and the ERRMSG collection are tagged by their element
 * names.
 */
using System;
using System.Collections.Generic;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;

namespace IxbeRio.ScapBoeing.Scap.Takeoff;

public class ScapToOut : IHasScapItems, IHasArrayName, IHasScapElements, IScapOut, IHasAirportId, IHasRunwayId,
    IHasQfuId, IHasMaxWeight, IHasErrorMessages, IHasUniIdentifier
{
    public string ArrayName => "CLIMIT";

    [ScapElement("APTIDT", "{0}")]
    public string AirportIdentification { get; protected set; }

    [ScapElement("RWYNBR", "{0}")]
    public string RunwayIdentification { get; protected set; }

    [ScapItem(1, Description = "MAX. TAKEOFF WEIGHT")]
    public double? MaxWeight { get; protected set; }

    [ScapItem(5, Description = "Takeoff safety speed(IAS)")]
    public double? V2 { get; protected set; }

    [ScapItem(6, Description = "Rotation speed(IAS)")]
    public double? Vr { get; protected set; }

    [ScapItem(7, Description = "Decision Speed(IAS), Minimum V1")]
    public double? V1Min { get; protected set; }

    [ScapItem(13, Description = "Decision Speed(IAS), Maximum V1")]
    public double? V1Max { get; protected set; }

    /// <summary>
    /// This is the only property here with a public setter, so V1Bal can be assigned from outside
    /// after construction.
    /// </summary>
    [ScapItem(19, Description = "Decision Speed(IAS), Balanced V1")]
    public double? V1Bal { get; set; }

    [ScapItem(27, Description = "Primary takeoff thrust setting parameter flag")]
    public PrimaryTakeoffThrustSettingParameterFlag PrimaryThrustSettingParameter { get; protected set; }

    /// <summary>
    /// Read this together with PrimaryThrustSettingParameter, which states what kind of value this
    /// is.
    /// </summary>
    [ScapItem(28, Description = "Takeoff thrust setting value according to CLIMIT(27)")]
    public double? TakeoffThrustSettingValue { get; protected set; }

    [ScapElement("ERFLAG", "{0}")]
    public ErrorCode ErrorCode { get; protected set; }

    /// <summary>
    /// Starts as an empty list, so it is not null on a new instance.
    /// </summary>
    [ScapCollection("ERRMSG", "{0}")] public ICollection<string> ErrorMessages { get; protected set; } = new List<string>();

    [ScapElement("MISCLA", "{0}", Description = "Unique Identifier")]
    public Guid UniIdentifier { get; protected set; }

    /// <summary>
    /// These three ids carry no Scap attribute, unlike the identification strings above.
    /// </summary>
    public Guid? AirportId { get; protected set; }
    public Guid? RunwayId { get; protected set; }
    public Guid? QfuId { get; protected set; }

    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    public ScapToOut()
    {
    }
}
