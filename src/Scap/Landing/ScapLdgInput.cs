/*
 * Landing input that adds an optional arrival time and a runway surface contamination condition to
 * the common input.
 */
using System;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapCommon.Scap;

namespace IxbeRio.ScapBoeing.Scap.Landing;
public class ScapLdgInput : ScapCommonInput<AcType, EngineType>
{
    public DateTime? ArrivalTime { get; set; }
    public SurfaceContaminationCondition SurfaceContaminationCondition { get; set; }
}
