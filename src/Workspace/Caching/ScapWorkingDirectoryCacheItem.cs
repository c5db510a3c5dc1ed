/*
 * Cached value holding the full path of one resolved working directory.
 */
using Volo.Abp.Caching;

namespace IxbeRio.ScapBoeing.Workspace.Caching;

[CacheName("ScapBoeing:ScapWorkingDirectories")]
public class ScapWorkingDirectoryCacheItem
{
    public string WorkingDirectory { get; set; }
}
