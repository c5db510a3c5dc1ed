// Replaces the maker's ObjectsComparer module (not in this repository): fluent ignore rules on the
// served package's ObjectsComparer.Comparer<T>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace IxbeRio.ObjectsComparer.Extensions;

public static class ComparerExtensions
{
    private static readonly string[] FullAuditedPropertyNames =
    [
        "CreationTime", "CreatorId", "LastModificationTime", "LastModifierId", "IsDeleted", "DeleterId", "DeletionTime"
    ];

    /// <summary>
    /// The ignore rules of each comparer; one package filter per comparer reads them, so rules
    /// never overlap as separate filters.
    /// </summary>
    private static readonly ConditionalWeakTable<object, List<Func<MemberInfo, bool>>> IgnoreRules = new();

    /// <summary>
    /// Leaves the member <paramref name="member"/> (for example <c>x =&gt; x.Id</c>) out of the
    /// comparison.
    /// </summary>
    public static global::ObjectsComparer.Comparer<T> Ignore<T, TMember>(
        this global::ObjectsComparer.Comparer<T> comparer, Expression<Func<T, TMember>> member)
    {
        var body = member.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : member.Body;
        if (body is not MemberExpression memberExpression)
        {
            throw new ArgumentException($"'{member}' is not a member access.", nameof(member));
        }

        var memberInfo = memberExpression.Member;
        return comparer.AddIgnoreRule(m => m.Name == memberInfo.Name && m.HasSameMetadataDefinitionAs(memberInfo));
    }

    /// <summary>
    /// Leaves T's audit properties (creation, modification and deletion time and user, IsDeleted)
    /// out of the comparison.
    /// </summary>
    public static global::ObjectsComparer.Comparer<T> IgnoreFullAuditedObjectProperties<T>(this global::ObjectsComparer.Comparer<T> comparer)
    {
        return comparer.AddIgnoreRule(m => FullAuditedPropertyNames.Contains(m.Name) && IsMemberOf<T>(m));
    }

    /// <summary>
    /// Leaves T's ExtraProperties dictionary out of the comparison.
    /// </summary>
    public static global::ObjectsComparer.Comparer<T> IgnoreExtraProperties<T>(this global::ObjectsComparer.Comparer<T> comparer)
    {
        return comparer.AddIgnoreRule(m => m.Name == "ExtraProperties" && IsMemberOf<T>(m));
    }

    private static bool IsMemberOf<T>(MemberInfo member)
    {
        return member.DeclaringType != null && member.DeclaringType.IsAssignableFrom(typeof(T));
    }

    private static global::ObjectsComparer.Comparer<T> AddIgnoreRule<T>(this global::ObjectsComparer.Comparer<T> comparer, Func<MemberInfo, bool> rule)
    {
        if (!IgnoreRules.TryGetValue(comparer, out var rules))
        {
            rules = new List<Func<MemberInfo, bool>>();
            IgnoreRules.Add(comparer, rules);
            comparer.IgnoreMember(m => rules.Any(r => r(m)));
        }

        rules.Add(rule);
        return comparer;
    }
}
