/*
 * Composite cache key made of a workspace type, an aircraft type and an engine type.
 */
using IxbeRio.ScapBoeing.Basis;

namespace IxbeRio.ScapBoeing.Workspace.Caching;

public class ScapWorkingDirectoryCacheKey
{
    public ScapWorkspaceType WorkspaceType { get; set; }
    public AcType AcType { get; set; }
    public EngineType EngineType { get; set; }

    public ScapWorkingDirectoryCacheKey(ScapWorkspaceType workspaceType, AcType acType, EngineType engineType)
    {
        WorkspaceType = workspaceType;
        AcType = acType;
        EngineType = engineType;
    }

    /// <summary>
    /// Enum values render as their names, so the key reads as the three names joined by
    /// underscores, for example To_{acType}_{engineType}.
    /// </summary>
    public override string ToString() => $"{WorkspaceType}_{AcType}_{EngineType}";
}
