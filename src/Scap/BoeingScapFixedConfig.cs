/*
 * Holds a static table from aircraft type to its fixed engine types and answers lookups against
 * it. The class is registered as a singleton through ABP's ISingletonDependency.
 */
using System;
using System.Collections.Generic;
using IxbeRio.ScapBoeing.Basis;
using Volo.Abp.DependencyInjection;

namespace IxbeRio.ScapBoeing.Scap;

public class BoeingScapFixedConfig : ISingletonDependency
{
    /// <summary>
    /// Key is the type of aircraft, value is fixed engines types
    /// </summary>
    private static readonly IDictionary<AcType, EngineType[]> AcTypeToEngineTypesMap =
        new Dictionary<AcType, EngineType[]>()
        {
            // B737F
            [AcType.B737F] = new EngineType[]
                             {
                                 EngineType.CFM56_3C1,
                                 EngineType.V2500
                             },
            // B747400F
            [AcType.B747400F] = new EngineType[]
                                {
                                    EngineType.CF6_80C2B1F
                                },
            // B777F
            [AcType.B777F] = new EngineType[]
                             {
                                 EngineType.PW4090
                             }
        };

    /// <summary>
    /// Returns the table's own array rather than a copy, so callers must not modify it. Any AcType
    /// other than B737F, B747400F or B777F throws ArgumentOutOfRangeException; B737F gives two
    /// engines, the others one each.
    /// </summary>
    public EngineType[] GetEngineTypes(AcType acType)
    {
        if (!AcTypeToEngineTypesMap.ContainsKey(acType))
            throw new ArgumentOutOfRangeException(nameof(acType), acType, null);

        return AcTypeToEngineTypesMap[acType];
    }
}
