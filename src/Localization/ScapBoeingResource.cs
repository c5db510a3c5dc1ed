using Volo.Abp.Localization;

namespace IxbeRio.ScapBoeing.Localization;

/// <summary>
/// Localization resource of the module; its texts are Localization/ScapBoeing/*.json, embedded in
/// the assembly and registered by <see cref="ScapBoeingDomainSharedModule"/>.
/// </summary>
[LocalizationResourceName("ScapBoeing")]
public class ScapBoeingResource
{
}
