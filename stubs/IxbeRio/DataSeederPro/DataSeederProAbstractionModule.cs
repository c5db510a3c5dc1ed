// Replaces the maker's DataSeederPro module (not in this repository): the module class; its
// ISampleSeeding is registered by convention.
using Volo.Abp.Modularity;

namespace IxbeRio.DataSeederPro;

/// <summary>
/// Provides <see cref="Sample.ISampleSeeding"/>, which tells seed contributors whether to add sample
/// data.
/// </summary>
public class DataSeederProAbstractionModule : AbpModule
{
}
