// Replaces the maker's ScapCommon module (not in this repository): the ambient SCAP version.
using System.Threading;

namespace IxbeRio.ScapCommon.Version;

/// <summary>
/// The SCAP version of the current async flow; version-bound items follow it.
/// </summary>
public static class ScapVersionInfo
{
    private static readonly AsyncLocal<string> Current = new();

    public static string Version
    {
        get => Current.Value;
        set => Current.Value = value;
    }
}
