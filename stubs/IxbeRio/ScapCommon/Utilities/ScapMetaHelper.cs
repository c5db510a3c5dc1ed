// Replaces the maker's ScapCommon module (not in this repository): the lookup of a type's SCAP item
// properties for a version.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IxbeRio.ScapCommon.Attributes;

namespace IxbeRio.ScapCommon.Utilities;

/// <summary>
/// A property bound to an array position by a <see cref="ScapItemAttribute"/> (or its getter and
/// setter forms).
/// </summary>
public class ScapPropertyMeta
{
    public ScapPropertyMeta(PropertyInfo property, ScapItemAttribute attribute)
    {
        Property = property;
        Attribute = attribute;
    }

    public PropertyInfo Property { get; }

    public ScapItemAttribute Attribute { get; }

    public int Position => Attribute.Position;

    public string Description => Attribute.Description;
}

public static class ScapMetaHelper
{
    /// <summary>
    /// The item properties of <typeparamref name="T"/> that apply to <paramref name="version"/>,
    /// keyed by property name (version-bound ones only when the version matches).
    /// </summary>
    public static Dictionary<string, ScapPropertyMeta> GetScapPropertyMetas<T>(string version)
        => GetScapPropertyMetas(typeof(T), version);

    public static Dictionary<string, ScapPropertyMeta> GetScapPropertyMetas(Type type, string version)
    {
        var metas = new Dictionary<string, ScapPropertyMeta>();
        foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            var attribute = property.GetCustomAttributes<ScapItemAttribute>(true).FirstOrDefault(a => a.AppliesTo(version));
            if (attribute != null)
            {
                metas[property.Name] = new ScapPropertyMeta(property, attribute);
            }
        }

        return metas;
    }
}
