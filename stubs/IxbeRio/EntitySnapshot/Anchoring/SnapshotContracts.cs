// Replaces the maker's EntitySnapshot module (not in this repository): the contracts of a snapshot
// row.
using System;

namespace IxbeRio.EntitySnapshot.Anchoring;

/// <summary>
/// Start of the period a snapshot's values were current.
/// </summary>
public interface IHasAnchorTime
{
    DateTime AnchorTime { get; set; }
}

/// <summary>
/// End of that period; null while the snapshot is still open.
/// </summary>
public interface IHasUnAnchorTime
{
    DateTime? UnAnchorTime { get; set; }
}

/// <summary>
/// The user who made the values current.
/// </summary>
public interface IHasModifierId
{
    Guid? ModifierId { get; set; }
}

/// <summary>
/// A time-stamped copy of an entity's values, valid from AnchorTime until UnAnchorTime. The
/// property holding the entity's id is marked with <see cref="AnchorEntityForeignKeyAttribute"/>.
/// </summary>
public interface IEntitySnapshot : IHasAnchorTime, IHasUnAnchorTime, IHasModifierId
{
}

/// <summary>
/// Marks the snapshot property that holds the id of the entity the snapshot was taken from.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class AnchorEntityForeignKeyAttribute : Attribute
{
}
