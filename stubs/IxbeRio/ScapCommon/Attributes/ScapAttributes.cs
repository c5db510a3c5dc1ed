// Replaces the maker's ScapCommon module (not in this repository): the attributes that bind
// properties to SCAP array positions, elements and collections.
using System;
using System.Reflection;

namespace IxbeRio.ScapCommon.Attributes;

/// <summary>
/// Binds a property to a position of its section's SCAP array. The version-bound form
/// <c>ScapItem(position, typeof(Consts), name)</c> applies only when the active SCAP version equals
/// the constant <c>name</c> of <c>Consts</c>.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public class ScapItemAttribute : Attribute
{
    public ScapItemAttribute(int position)
    {
        Position = position;
    }

    public ScapItemAttribute(int position, Type versionType, string versionName) : this(position)
    {
        VersionType = versionType;
        VersionName = versionName;
    }

    public int Position { get; }

    public Type VersionType { get; }

    public string VersionName { get; }

    public string Description { get; set; }

    /// <summary>
    /// The version this item is bound to (the constant's value), or null when it is not bound.
    /// </summary>
    public string Version
    {
        get
        {
            if (VersionType == null || VersionName == null) return null;
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            return (VersionType.GetField(VersionName, flags)?.GetValue(null)
                    ?? VersionType.GetProperty(VersionName, flags)?.GetValue(null))?.ToString()
                   ?? throw new InvalidOperationException($"{VersionType.Name} has no constant {VersionName}.");
        }
    }

    /// <summary>
    /// True when the item is not version-bound, or bound to <paramref name="version"/>.
    /// </summary>
    public bool AppliesTo(string version) => VersionName == null || (version != null && Version == version);
}

/// <summary>
/// The property whose getter gives the value sent at this position (a computed or constant value).
/// </summary>
public class ScapItemGetterAttribute : ScapItemAttribute
{
    public ScapItemGetterAttribute(int position) : base(position)
    {
    }

    public ScapItemGetterAttribute(int position, Type versionType, string versionName) : base(position, versionType, versionName)
    {
    }
}

/// <summary>
/// The property that receives a value written to this position; it is not read for the input.
/// </summary>
public class ScapItemSetterAttribute : ScapItemAttribute
{
    public ScapItemSetterAttribute(int position) : base(position)
    {
    }

    public ScapItemSetterAttribute(int position, Type versionType, string versionName) : base(position, versionType, versionName)
    {
    }
}

/// <summary>
/// Binds a property to a SCAP element, written with <see cref="Format"/>.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ScapElementAttribute : Attribute
{
    public ScapElementAttribute(string name, string format = "{0}")
    {
        Name = name;
        Format = format;
    }

    public string Name { get; }

    public string Format { get; }

    public string Description { get; set; }
}

/// <summary>
/// Binds a collection property to a SCAP array of its own, one item per entry from position 1.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ScapCollectionAttribute : Attribute
{
    public ScapCollectionAttribute(string name, string format = "{0}")
    {
        Name = name;
        Format = format;
    }

    public string Name { get; }

    public string Format { get; }

    public string Description { get; set; }
}

/// <summary>
/// How a <see cref="ScapPositionFilterAttribute"/> treats its positions.
/// </summary>
public enum ScapPositionFilterMode
{
    Include,
    Exclude
}

/// <summary>
/// Keeps (Include) or drops (Exclude) the given positions of the named array when a case is built.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public class ScapPositionFilterAttribute : Attribute
{
    public ScapPositionFilterAttribute(string arrayName, params int[] positions)
    {
        ArrayName = arrayName;
        Positions = positions ?? Array.Empty<int>();
    }

    public string ArrayName { get; }

    public int[] Positions { get; }

    public ScapPositionFilterMode FilterMode { get; set; } = ScapPositionFilterMode.Include;

    public bool Keeps(int position) => Array.IndexOf(Positions, position) >= 0 == (FilterMode == ScapPositionFilterMode.Include);
}
