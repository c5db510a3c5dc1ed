// Replaces the maker's ScapCommon module (not in this repository): conversion of an input into a
// SCAP case, of a case back into an output class, and writing one array position.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Utilities;
using IxbeRio.ScapCommon.Version;
using Volo.Abp;

namespace IxbeRio.ScapCommon.Extensions;

public static class ScapCaseExtensions
{
    /// <summary>
    /// Values at or above this mean "no value" in SCAP files.
    /// </summary>
    public const double EmptyValue = 9E20;

    /// <summary>
    /// Converts an input into a case: its own <c>[ScapElement]</c>/<c>[ScapCollection]</c>
    /// properties, and each section property into an array (named by <see cref="IHasArrayName"/>,
    /// else the property name upper-cased) with the section's elements. Only items of
    /// <paramref name="version"/> (the ambient <see cref="ScapVersionInfo.Version"/> when null) are
    /// taken, a getter-marked property gives the value of its position, setter-marked ones are
    /// skipped, and <c>[ScapPositionFilter]</c> on a section property filters its array.
    /// </summary>
    public static ScapCase ToScapCase(this IScapCaseConvertible source, int id, string version = null)
    {
        Check.NotNull(source, nameof(source));
        version ??= ScapVersionInfo.Version;
        var scapCase = new ScapCase(id);
        AddSection(scapCase, source, null, version);
        foreach (var property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (!property.PropertyType.IsClass || property.PropertyType == typeof(string) || property.GetIndexParameters().Length > 0
                || property.IsDefined(typeof(ScapElementAttribute), true) || property.IsDefined(typeof(ScapCollectionAttribute), true))
            {
                continue;
            }

            var value = property.GetValue(source);
            if (value == null || !IsSection(value.GetType()))
            {
                continue;
            }

            AddSection(scapCase, value, (value as IHasArrayName)?.ArrayName ?? property.Name.ToUpperInvariant(), version);
            foreach (var filter in property.GetCustomAttributes<ScapPositionFilterAttribute>(true))
            {
                if (!scapCase.ArrayMap.TryGetValue(filter.ArrayName, out var array)) continue;
                foreach (var position in array.ItemMap.Keys.Where(p => !filter.Keeps(p)).ToList())
                {
                    array.ItemMap.Remove(position);
                }
            }
        }

        return scapCase;
    }

    /// <summary>
    /// Sets the property bound to <paramref name="index"/> (by <c>[ScapItem]</c> or
    /// <c>[ScapItemSetter]</c>, of the ambient version; every version's when none is set) to
    /// <paramref name="value"/> converted to its type, enums included. A position without such a
    /// property goes into <see cref="IHasScapItems.ScapItems"/>.
    /// </summary>
    public static T WithArrayItem<T>(this T source, string arrayName, int index, double value) where T : class
    {
        Check.NotNull(source, nameof(source));
        if (source is IHasArrayName named && !string.Equals(named.ArrayName, arrayName, StringComparison.OrdinalIgnoreCase))
        {
            throw new ArgumentException($"{source.GetType().Name} is array {named.ArrayName}, not {arrayName}.", nameof(arrayName));
        }

        var version = ScapVersionInfo.Version;
        var properties = source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.SetMethod != null && p.GetCustomAttributes<ScapItemAttribute>(true)
                .Any(a => a is not ScapItemGetterAttribute && a.Position == index && (version == null || a.AppliesTo(version))))
            .ToList();
        foreach (var property in properties)
        {
            SetValue(source, property, ConvertValue(value, property.PropertyType));
        }

        if (properties.Count == 0)
        {
            if (source is not IHasScapItems hasItems)
            {
                throw new ArgumentOutOfRangeException(nameof(index), index, $"{source.GetType().Name} has no item at {arrayName}({index}).");
            }

            foreach (var item in hasItems.ScapItems.Where(x => x.Position == index).ToList())
            {
                hasItems.ScapItems.Remove(item);
            }

            hasItems.ScapItems.Add(new ScapItem(index, value));
        }

        return source;
    }

    /// <summary>
    /// Reads a case into a new <typeparamref name="TOut"/>: <c>[ScapElement]</c> properties from
    /// the elements, <c>[ScapItem]</c>/<c>[ScapItemSetter]</c> properties from the array named by
    /// <see cref="IHasArrayName"/> (also copied into <see cref="IHasScapItems.ScapItems"/>), and
    /// <c>[ScapCollection]</c> properties from their arrays; values are converted to the property
    /// types and <see cref="EmptyValue"/> reads as no value.
    /// </summary>
    public static TOut ToScapOut<TOut>(this ScapCase scapCase, string version = null) where TOut : class, new()
    {
        Check.NotNull(scapCase, nameof(scapCase));
        version ??= ScapVersionInfo.Version;
        var output = new TOut();
        var array = output is IHasArrayName named ? scapCase.ArrayMap.GetValueOrDefault(named.ArrayName) : null;
        foreach (var property in typeof(TOut).GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            var element = property.GetCustomAttribute<ScapElementAttribute>(true);
            var collection = property.GetCustomAttribute<ScapCollectionAttribute>(true);
            var item = property.GetCustomAttributes<ScapItemAttribute>(true).FirstOrDefault(a => a is not ScapItemGetterAttribute && a.AppliesTo(version));
            if (element != null && scapCase.ElementMap.TryGetValue(element.Name, out var scapElement))
            {
                SetValue(output, property, ConvertValue(scapElement.Value, property.PropertyType));
            }
            else if (collection != null && scapCase.ArrayMap.TryGetValue(collection.Name, out var lines)
                                        && property.GetValue(output) is ICollection<string> texts)
            {
                foreach (var line in lines.Items.Where(x => x.Value != null))
                {
                    texts.Add(Convert.ToString(line.Value, CultureInfo.InvariantCulture));
                }
            }
            else if (item != null && array != null && array.ItemMap.TryGetValue(item.Position, out var scapItem))
            {
                SetValue(output, property, ConvertValue(scapItem.Value, property.PropertyType));
            }
        }

        if (array != null && output is IHasScapItems hasItems)
        {
            foreach (var scapItem in array.Items)
            {
                hasItems.ScapItems.Add(new ScapItem(scapItem.Position, scapItem.Value, scapItem.Description));
            }
        }

        return output;
    }

    /// <summary>
    /// Converts a case value (a double, a string, or null) to <paramref name="type"/>; null when
    /// empty or not convertible.
    /// </summary>
    public static object ConvertValue(object value, Type type)
    {
        var target = Nullable.GetUnderlyingType(type) ?? type;
        if (value is string text)
        {
            text = text.Trim();
            if (target == typeof(string)) return text;
            if (target == typeof(Guid)) return Guid.TryParse(text, out var guid) ? guid : null;
            if (target.IsEnum && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
            {
                return Enum.TryParse(target, text, true, out var member) ? member : null;
            }

            if (!double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var number))
            {
                return null;
            }

            value = number;
        }

        if (value == null) return null;
        if (target == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
        if (value is not IConvertible) return target.IsInstanceOfType(value) ? value : null;
        var d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
        if (d >= EmptyValue) return null;
        if (target.IsEnum) return Enum.ToObject(target, (long)Math.Round(d));
        if (target == typeof(bool)) return d != 0;
        return Convert.ChangeType(d, target, CultureInfo.InvariantCulture);
    }

    private static void AddSection(ScapCase scapCase, object section, string arrayName, string version)
    {
        var type = section.GetType();
        if (arrayName != null)
        {
            var array = scapCase.ArrayMap.GetValueOrDefault(arrayName) ?? new ScapArray(arrayName);
            var metas = ScapMetaHelper.GetScapPropertyMetas(type, version).Values
                .Where(m => m.Attribute is not ScapItemSetterAttribute)
                .OrderBy(m => m.Attribute is ScapItemGetterAttribute ? 1 : 0);
            foreach (var meta in metas)
            {
                array.ItemMap[meta.Position] = new ScapItem(meta.Position, ToItemValue(meta.Property.GetValue(section)), meta.Description);
            }

            if (section is IHasScapItems hasItems)
            {
                foreach (var item in hasItems.ScapItems)
                {
                    array.ItemMap[item.Position] = new ScapItem(item.Position, ToItemValue(item.Value), item.Description);
                }
            }

            if (array.ItemMap.Count > 0)
            {
                scapCase.ArrayMap[arrayName] = array;
            }
        }

        foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            var element = property.GetCustomAttribute<ScapElementAttribute>(true);
            if (element != null && property.GetValue(section) is { } value)
            {
                scapCase.ElementMap[element.Name] = new ScapElement(element.Name,
                    string.Format(CultureInfo.InvariantCulture, element.Format ?? "{0}", value));
            }

            var collection = property.GetCustomAttribute<ScapCollectionAttribute>(true);
            if (collection != null && property.GetValue(section) is IEnumerable entries and not string)
            {
                var items = entries.Cast<object>().Where(x => x != null)
                    .Select((x, i) => new ScapItem(i + 1, string.Format(CultureInfo.InvariantCulture, collection.Format ?? "{0}", x)))
                    .ToDictionary(x => x.Position);
                if (items.Count > 0)
                {
                    scapCase.ArrayMap[collection.Name] = new ScapArray(collection.Name) { ItemMap = items };
                }
            }
        }
    }

    private static bool IsSection(Type type)
        => typeof(IHasScapItems).IsAssignableFrom(type) || typeof(IHasScapElements).IsAssignableFrom(type)
           || type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Any(p => p.IsDefined(typeof(ScapItemAttribute), true)
               || p.IsDefined(typeof(ScapElementAttribute), true) || p.IsDefined(typeof(ScapCollectionAttribute), true));

    /// <summary>
    /// Array values are numbers: enums as their value, booleans as 1/0; text stays text.
    /// </summary>
    private static object ToItemValue(object value) => value switch
    {
        null => null,
        string text => text,
        IConvertible convertible => convertible.ToDouble(CultureInfo.InvariantCulture),
        _ => value.ToString()
    };

    private static bool IsNullable(Type type) => !type.IsValueType || Nullable.GetUnderlyingType(type) != null;

    /// <summary>
    /// Sets a public settable property, unless it is a null for a non-nullable value type.
    /// </summary>
    internal static void SetValue(object target, PropertyInfo property, object value)
    {
        if (property?.SetMethod != null && (value != null || IsNullable(property.PropertyType)))
        {
            property.SetValue(target, value);
        }
    }
}
