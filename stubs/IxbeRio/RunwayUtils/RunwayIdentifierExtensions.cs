// Replaces the maker's RunwayUtils library (not in this repository): the magnetic bearing a runway
// identifier stands for.
using System;
using System.Globalization;
using System.Linq;

namespace IxbeRio.RunwayUtils;

public static class RunwayIdentifierExtensions
{
    /// <summary>
    /// The magnetic bearing in degrees that a runway identifier's number stands for: "09L" gives 90,
    /// "27" gives 270, "36R" and "RWY36" give 360.
    /// </summary>
    public static short ToMagneticBearing(this string runwayIdentifier)
    {
        var text = runwayIdentifier?.Trim().ToUpperInvariant() ?? string.Empty;
        if (text.StartsWith("RWY", StringComparison.Ordinal))
        {
            text = text.Substring(3).TrimStart();
        }

        var digits = new string(text.TakeWhile(char.IsAsciiDigit).ToArray());
        if (digits.Length is < 1 or > 2
            || !short.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out var number)
            || number > 36)
        {
            throw new FormatException($"'{runwayIdentifier}' is not a runway identifier.");
        }

        return (short)((number == 0 ? 36 : number) * 10);
    }
}
