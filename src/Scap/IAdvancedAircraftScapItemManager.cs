/*
 * Declares the domain service for AdvancedAircraftScapItem values, each set for an aircraft
 * registration, an array name and an index. Each value has a remark, an effective time and an
 * optional due time. The service also reads cache items for one registration and array.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Annotations;
using IxbeRio.ScapBoeing.Scap.Caching;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapBoeing.Scap;

public interface IAdvancedAircraftScapItemManager : IDomainService,
    ITransientDependency
{
    Task<AdvancedAircraftScapItem> CreateAsync(
        [NotNull] string acReg,
        AdvancedScapArrayName arrayName,
        int index,
        double value,
        [NotNull] string remark,
        DateTime effectiveTime,
        DateTime? dueTime = null);

    /// <summary>
    /// Only value, remark and the two times can change. acReg, arrayName and index are not
    /// parameters, so the record's position cannot be changed through this call.
    /// </summary>
    Task<AdvancedAircraftScapItem> UpdateAsync(
        Guid id,
        double value,
        [NotNull] string remark,
        DateTime effectiveTime,
        DateTime? dueTime = null);

    /// <summary>
    /// Unlike the other members, its name has no Async suffix even though it returns a Task.
    /// </summary>
    Task<List<AdvancedAircraftScapItemCacheItem>> GetAdvancedAircraftScapItems(
        string acReg,
        AdvancedScapArrayName arrayName);
}
