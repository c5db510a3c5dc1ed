/*
 * Extends the shared IScapManager for ScapTo with one mapping step, from a takeoff input and QFU
 * items with obstacle data to an array of ScapTo, and registers as transient.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Annotations;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap.Data;
using IxbeRio.ScapCommon.Scap;
using Volo.Abp.DependencyInjection;

namespace IxbeRio.ScapBoeing.Scap.Takeoff;

public interface IScapToManager : IScapManager<ScapTo>,
    ITransientDependency
{
    /// <summary>
    /// Both arguments are marked NotNull.
    /// </summary>
    Task<ScapTo[]> MapToScapTosAsync(
        [NotNull] ScapToInput input,
        [NotNull] List<BoeingQfuWithObstacleData> items);
}
