// Replaces the maker's AirportManagement module (not in this repository): the module class of the
// shared airport information types.
using Volo.Abp.Modularity;

namespace IxbeRio.AirportManagement;

public class AirportManagementDomainSharedModule : AbpModule
{
}
