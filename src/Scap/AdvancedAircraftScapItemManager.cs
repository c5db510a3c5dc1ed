/*
 * Creates and updates aircraft SCAP items and serves cached lists of them per registration and
 * array name. Create and update both reject a record whose validity window overlaps another record
 * with the same registration, array name and index, throwing BusinessException
 * "ScapBoeing:010003". After a successful write, both evict the cache entry keyed by that
 * registration and array name. Reads fill that entry from the repository on a miss, mapping
 * entities to cache items through the module's object mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Distributed;
using IxbeRio.ScapBoeing.Scap.Caching;
using Volo.Abp;
using Volo.Abp.Caching;
using Volo.Abp.Domain.Services;
using Volo.Abp.ObjectMapping;

namespace IxbeRio.ScapBoeing.Scap;

public class AdvancedAircraftScapItemManager : DomainService, IAdvancedAircraftScapItemManager
{
    private readonly IObjectMapper<ScapBoeingDomainModule> _objectMapper;
    private readonly IAdvancedAircraftScapItemRepository _advancedAircraftScapItemRepository;

    private readonly IDistributedCache<AdvancedAircraftScapItemCacheData, AdvancedAircraftScapItemCacheKey>
        _cache;

    public AdvancedAircraftScapItemManager(IObjectMapper<ScapBoeingDomainModule> objectMapper,
        IAdvancedAircraftScapItemRepository advancedAircraftScapItemRepository,
        IDistributedCache<AdvancedAircraftScapItemCacheData, AdvancedAircraftScapItemCacheKey> cache
    )
    {
        _objectMapper = objectMapper;
        _advancedAircraftScapItemRepository = advancedAircraftScapItemRepository;
        _cache = cache;
    }


    public async Task<AdvancedAircraftScapItem> CreateAsync(
        string acReg,
        AdvancedScapArrayName arrayName,
        int index,
        double value,
        string remark,
        DateTime effectiveTime,
        DateTime? dueTime = null
    )
    {
        // Two windows overlap when each starts no later than the other ends, with a null DueTime
        // read as DateTime.MaxValue. For example, an existing item running day 1 to day 10 clashes
        // with a new one starting day 10, because the due time is inclusive, but not with one
        // starting day 11.
        var overlappingItems = (await _advancedAircraftScapItemRepository.GetQueryableAsync())
            .Where(x => x.AcReg == acReg && x.ArrayName == arrayName && x.Index == index)
            .Where(x => effectiveTime <= (x.DueTime ?? DateTime.MaxValue) &&
                        x.EffectiveTime <= (dueTime ?? DateTime.MaxValue))
            ;
        // Even one overlapping row rejects the call, and nothing has been written yet, so a
        // rejected create leaves both the store and the cache untouched.
        if (await AsyncExecuter.LongCountAsync(overlappingItems) > 0)
        {
            throw new BusinessException("ScapBoeing:010003");
        }

        var item = new AdvancedAircraftScapItem(
            GuidGenerator.Create(),
            acReg: acReg,
            arrayName: arrayName,
            index: index,
            value: value,
            remark: remark,
            effectiveTime: effectiveTime,
            dueTime: dueTime
        );
        var result = await _advancedAircraftScapItemRepository.InsertAsync(item);
        // Clears the cached list for this registration and array once the insert is stored, so the
        // next read reloads from the repository and no read in between keeps the old list.
        await _cache.RemoveAsync(new(acReg, arrayName), considerUow: true);
        return result;
    }

    public async Task<AdvancedAircraftScapItem> UpdateAsync(
        Guid id,
        double value,
        string remark,
        DateTime effectiveTime,
        DateTime? dueTime = null
    )
    {
        // Registration, array name and index come from the stored item and cannot be changed here;
        // only value, remark and the validity window are replaced.
        var advancedAircraftScapItem = await _advancedAircraftScapItemRepository.GetAsync(id);
        var overlappingItems = (await _advancedAircraftScapItemRepository.GetQueryableAsync())
            .Where(x => x.AcReg == advancedAircraftScapItem.AcReg && x.ArrayName == advancedAircraftScapItem.ArrayName && x.Index == advancedAircraftScapItem.Index)
            .Where(x => x.Id != id)
            .Where(x => effectiveTime <= (x.DueTime ?? DateTime.MaxValue) &&
                        x.EffectiveTime <= (dueTime ?? DateTime.MaxValue))
            ;
        if (await AsyncExecuter.LongCountAsync(overlappingItems) > 0)
        {
            throw new BusinessException("ScapBoeing:010003");
        }

        advancedAircraftScapItem.Value = value;
        advancedAircraftScapItem.Remark = remark;
        advancedAircraftScapItem.EffectiveTime = effectiveTime;
        advancedAircraftScapItem.DueTime = dueTime;
        var result = await _advancedAircraftScapItemRepository.UpdateAsync(advancedAircraftScapItem);
        // Clears the cache only after the overlap check passes and the update is stored, so a
        // rejected update leaves the cached list in place and no read in between keeps the old one.
        await _cache.RemoveAsync(new(advancedAircraftScapItem.AcReg, advancedAircraftScapItem.ArrayName), considerUow: true);
        return result;
    }

    /// <summary>
    /// Returns every item for the registration and array name, across all indexes and all validity
    /// windows; no time filtering is applied here. A registration with no items still yields an
    /// empty list, which is cached like any other.
    /// </summary>
    public virtual async Task<List<AdvancedAircraftScapItemCacheItem>> GetAdvancedAircraftScapItems(string acReg,
        AdvancedScapArrayName arrayName
    )
    {
        var data = await _cache.GetOrAddAsync(
            new(acReg, arrayName),
            async () =>
            {
                // Runs only on a cache miss; its result stays cached until a create or update for
                // the same registration and array name evicts it.
                var list = await _advancedAircraftScapItemRepository.GetListAsync(x =>
                    x.AcReg == acReg && x.ArrayName == arrayName);
                var items = _objectMapper.Map<List<AdvancedAircraftScapItem>, List<AdvancedAircraftScapItemCacheItem>>(list);
                return new AdvancedAircraftScapItemCacheData()
                {
                    Items = items,
                };
            }
        );
        return data.Items;
    }
}
