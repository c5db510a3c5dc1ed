// Replaces the maker's ZmvbMissia library (not in this repository): display texts of enum values.
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace IxbeRio.ZmvbMissia.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// The value's [Display(Name)] or [Description] text, else its number (for example 3).
    /// </summary>
    public static object DisplayNameOrValue(this Enum value)
    {
        return GetDisplayName(value) ?? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
    }

    /// <summary>
    /// The value's [Display(Name)] or [Description] text, else its name (for example "Runway").
    /// </summary>
    public static string DisplayNameOrStringValue(this Enum value)
    {
        return GetDisplayName(value) ?? value.ToString();
    }

    /// <summary>
    /// The text of the first member with this value that has one, so an alias member can carry it.
    /// </summary>
    private static string GetDisplayName(Enum value)
    {
        foreach (var field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (!value.Equals(field.GetValue(null)))
            {
                continue;
            }

            var name = field.GetCustomAttribute<DisplayAttribute>()?.GetName()
                       ?? field.GetCustomAttribute<DescriptionAttribute>()?.Description;
            if (name != null)
            {
                return name;
            }
        }

        return null;
    }
}
