using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Workspace.Caching;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapBoeing.Workspace;

public interface IScapWorkspaceManager
{
    /// <summary>
    /// Get the SCAP-TO working directory.
    /// </summary>
    Task<string> GetScapToWorkingDirectoryAsync(AcType acType, EngineType engineType);

    /// <summary>
    /// Get the SCAP-LDG working directory.
    /// </summary>
    Task<string> GetScapLdgWorkingDirectoryAsync(AcType acType, EngineType engineType);

    /// <summary>
    /// Takes the same aircraft and engine type pair as the directory lookups, so cached directories
    /// for that pair can be cleared.
    /// </summary>
    Task RemoveCachesAsync(AcType acType, EngineType engineType);
}
