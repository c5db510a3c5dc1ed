/*
 * Holds the setting-name constants for wind limits and whether a calculation may go ahead when a
 * wind component is over its limit. Each name is Prefix plus a dot and a suffix, for example
 * "ScapBoeing.UseConservativeWind".
 */
namespace IxbeRio.ScapBoeing.Settings;

public static class ScapBoeingSettings
{
    public const string Prefix = "ScapBoeing";
    
    /// <summary>
    /// The constant is named MaxHeadWindComponentValueInKt, but its string is
    /// "ScapBoeing.MaxHeadWindComponentInKt" without "Value", so a lookup by the literal string
    /// must use that form; the same holds for MaxTailWindComponentValueInKt.
    /// </summary>
    public const string MaxHeadWindComponentValueInKt = Prefix + ".MaxHeadWindComponentInKt";

    public const string AllowCalculateWhenSurpassMaxHeadWind =
        Prefix + ".AllowCalculateWhenSurpassMaxHeadWind";
    
    public const string MaxTailWindComponentValueInKt = Prefix + ".MaxTailWindComponentInKt";

    public const string AllowCalculateWhenSurpassMaxTailWind =
        Prefix + ".AllowCalculateWhenSurpassMaxTailWind";
    
    public const string MaxCrossWindComponentInKt = Prefix + ".MaxCrossWindComponentInKt";

    public const string AllowCalculateWhenSurpassMaxCrossWind =
        Prefix + ".AllowCalculateWhenSurpassMaxCrossWind";
    
    public const string UseConservativeWind = Prefix + ".UseConservativeWind";
}
