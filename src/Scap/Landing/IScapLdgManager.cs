/*
 * Extends the shared IScapManager for ScapLdg with one mapping step, from a landing input and
 * Boeing QFU items to an array of ScapLdg, and registers as transient.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Annotations;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap.Data;
using IxbeRio.ScapCommon.Scap;
using Volo.Abp.DependencyInjection;

namespace IxbeRio.ScapBoeing.Scap.Landing;

public interface IScapLdgManager : IScapManager<ScapLdg>,
    ITransientDependency
{
    /// <summary>
    /// Both the input and the item list are marked NotNull.
    /// </summary>
    Task<ScapLdg[]> MapToScapLdgsAsync(
        [NotNull] ScapLdgInput input,
        [NotNull] List<BoeingQfuItem> items);
}
