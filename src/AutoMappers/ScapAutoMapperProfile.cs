/*
 * Registers one AutoMapper map, from AdvancedAircraftScapItem to its cache item, with
 * MemberList.None so that unmapped members are not validated.
 */
using AutoMapper;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Scap.Caching;

namespace IxbeRio.ScapBoeing.AutoMappers;

public class ScapAutoMapperProfile : Profile
{
    public ScapAutoMapperProfile()
    {
        CreateMap<AdvancedAircraftScapItem, AdvancedAircraftScapItemCacheItem>(MemberList.None);
    }
}
