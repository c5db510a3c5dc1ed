// Replaces Volo.Abp.Timing (ABP package not served by the registry): the clock service, local time
// as ABP's default (unspecified kind) clock gives.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Timing;

public interface IClock
{
    DateTime Now { get; }
}

public class Clock : IClock, ISingletonDependency
{
    public virtual DateTime Now => DateTime.Now;
}
