using IxbeRio.ScapBoeing.Basis;

namespace IxbeRio.ScapBoeing.Version;

/// <summary>
/// The SCAP program versions. Items bound to a version name one of these constants
/// (<c>[ScapItem(position, typeof(ScapVersionConsts), name)]</c>); <see cref="GetVersion"/> gives
/// the version of an aircraft and engine type pair.
/// </summary>
public static class ScapVersionConsts
{
    public const string B737_700W_Cfm56_7B24 = "B737_700W_Cfm56_7B24";

    public const string B737_700W_Cfm56_7B24A = "B737_700W_Cfm56_7B24A";

    public const string B737_800W_Cfm56_7B26 = "B737_800W_Cfm56_7B26";

    public const string B737_8_Leap_1B28 = "B737_8_Leap_1B28";

    /// <summary>
    /// Version of each type pair that has one; a pair missing here (the 787 types, for one) has no
    /// version.
    /// </summary>
    private static readonly IReadOnlyDictionary<(AcType AcType, EngineType EngineType), string> Versions =
        new Dictionary<(AcType AcType, EngineType EngineType), string>
        {
            [(AcType.EFR, EngineType.EnhancedCfm56_7)] = B737_8_Leap_1B28,
            [(AcType.EFW, EngineType.SoftenedCfm56_7)] = B737_700W_Cfm56_7B24,
            [(AcType.EFW, EngineType.Cfm56_5)] = B737_700W_Cfm56_7B24A,
            [(AcType.BDF, EngineType.Cfm56_7)] = B737_800W_Cfm56_7B26
        };

    /// <summary>
    /// The version of the type pair. A pair with no version throws ScapBoeing:010004, or gives
    /// null when <paramref name="throwIfMissing"/> is false.
    /// </summary>
    public static string? GetVersion(AcType acType, EngineType engineType, bool throwIfMissing = true)
    {
        if (Versions.TryGetValue((acType, engineType), out var version))
        {
            return version;
        }

        if (throwIfMissing)
        {
            throw new BusinessException("ScapBoeing:010004")
                .WithData("acType", acType.ToString())
                .WithData("engineType", engineType.ToString());
        }

        return null;
    }
}
