/*
 * Names two workspace kinds: To is 0 and Ldg is 1.
 */
namespace IxbeRio.ScapBoeing.Workspace.Caching;

public enum ScapWorkspaceType
{
    To,
    Ldg
}
