// Replaces the maker's ZmvbMissia library (not in this repository): a reflection deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace IxbeRio.ZmvbMissia.Extensions;

public static class ObjectExtensions
{
    private static readonly MethodInfo MemberwiseCloneMethod =
        typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic)!;

    /// <summary>
    /// A copy of <paramref name="obj"/> that shares no mutable object with it: every instance
    /// field (read-only and private ones too, of the base classes as well) is copied recursively;
    /// arrays, lists and dictionaries get their own copies; strings, primitives, enums and the other
    /// immutable values are kept; an object reached twice is copied once.
    /// </summary>
    public static T DeepCopy<T>(this T obj)
    {
        return (T)Copy(obj, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
    }

    private static object Copy(object obj, Dictionary<object, object> copies)
    {
        if (obj == null)
        {
            return null;
        }

        var type = obj.GetType();
        if (IsImmutable(type))
        {
            return obj;
        }

        if (copies.TryGetValue(obj, out var existing))
        {
            return existing;
        }

        if (obj is Array array)
        {
            return CopyArray(array, copies);
        }

        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            return CopyDictionary((IDictionary)obj, type, copies);
        }

        // Value types arrive boxed; the clone is a new box whose fields are set in place.
        var clone = MemberwiseCloneMethod.Invoke(obj, null)!;
        if (!type.IsValueType)
        {
            copies[obj] = clone;
        }

        for (var t = type; t != null && t != typeof(object); t = t.BaseType)
        {
            foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (IsImmutable(field.FieldType))
                {
                    continue;
                }

                field.SetValue(clone, Copy(field.GetValue(obj), copies));
            }
        }

        return clone;
    }

    private static Array CopyArray(Array array, Dictionary<object, object> copies)
    {
        var clone = (Array)array.Clone();
        copies[array] = clone;
        if (IsImmutable(array.GetType().GetElementType()!) || array.Length == 0)
        {
            return clone;
        }

        var indices = new int[array.Rank];
        for (var i = 0; i < array.Rank; i++)
        {
            indices[i] = array.GetLowerBound(i);
        }

        for (var n = 0; n < array.Length; n++)
        {
            clone.SetValue(Copy(array.GetValue(indices), copies), indices);

            // Next index, last dimension fastest.
            for (var d = array.Rank - 1; d >= 0; d--)
            {
                if (++indices[d] <= array.GetUpperBound(d))
                {
                    break;
                }

                indices[d] = array.GetLowerBound(d);
            }
        }

        return clone;
    }

    /// <summary>
    /// A dictionary is rebuilt with the same comparer rather than field by field, so keys that hash
    /// by identity still find their entries in the copy.
    /// </summary>
    private static IDictionary CopyDictionary(IDictionary dictionary, Type type, Dictionary<object, object> copies)
    {
        var comparer = type.GetProperty("Comparer")!.GetValue(dictionary);
        var clone = (IDictionary)Activator.CreateInstance(type, comparer)!;
        copies[dictionary] = clone;
        foreach (DictionaryEntry entry in dictionary)
        {
            clone.Add(Copy(entry.Key, copies)!, Copy(entry.Value, copies));
        }

        return clone;
    }

    private static bool IsImmutable(Type type)
    {
        return type.IsPrimitive
               || type.IsEnum
               || type.IsPointer
               || type == typeof(string)
               || type == typeof(decimal)
               || type == typeof(DateTime)
               || type == typeof(DateTimeOffset)
               || type == typeof(TimeSpan)
               || type == typeof(Guid)
               || typeof(Type).IsAssignableFrom(type)
               || typeof(MemberInfo).IsAssignableFrom(type)
               || typeof(Delegate).IsAssignableFrom(type)
               || (Nullable.GetUnderlyingType(type) is { } underlying && IsImmutable(underlying));
    }
}
