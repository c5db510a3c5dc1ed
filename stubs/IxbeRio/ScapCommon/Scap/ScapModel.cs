// Replaces the maker's ScapCommon module (not in this repository): the SCAP case model that inputs
// are converted into, that templates render and that the parsers read back.
using System.Collections.Generic;
using System.Linq;

namespace IxbeRio.ScapCommon.Scap.ScapInterface;

/// <summary>
/// One value of a SCAP array at a 1-based position. Value is a double (enums and flags as their
/// number), a string (message lines) or null for an empty position.
/// </summary>
public class ScapItem
{
    public ScapItem(int position, object value, string description = null)
    {
        Position = position;
        Value = value;
        Description = description;
    }

    public int Position { get; set; }

    public object Value { get; set; }

    public string Description { get; set; }
}

/// <summary>
/// A named scalar of a SCAP case (<c>NAME VALUE</c>), its value already formatted as text.
/// </summary>
public class ScapElement
{
    public ScapElement(string name, string value)
    {
        Name = name;
        Value = value;
    }

    public string Name { get; set; }

    public string Value { get; set; }
}

/// <summary>
/// A named SCAP array: items keyed by position.
/// </summary>
public class ScapArray
{
    public ScapArray(string name)
    {
        Name = name;
    }

    public string Name { get; set; }

    public Dictionary<int, ScapItem> ItemMap { get; set; } = new();

    /// <summary>
    /// The items ordered by position.
    /// </summary>
    public List<ScapItem> Items => ItemMap.Values.OrderBy(x => x.Position).ToList();
}

/// <summary>
/// One SCAP case: its arrays and elements keyed by name.
/// </summary>
public class ScapCase
{
    public ScapCase(int id)
    {
        Id = id;
    }

    public int Id { get; set; }

    public Dictionary<string, ScapArray> ArrayMap { get; set; } = new();

    public Dictionary<string, ScapElement> ElementMap { get; set; } = new();

    /// <summary>
    /// The arrays in the order they were added.
    /// </summary>
    public List<ScapArray> Arrays => ArrayMap.Values.ToList();

    /// <summary>
    /// The elements in the order they were added.
    /// </summary>
    public List<ScapElement> Elements => ElementMap.Values.ToList();

    /// <summary>
    /// Whether the run ends after this case (the last case of an input).
    /// </summary>
    public bool EndRun { get; set; } = true;
}

/// <summary>
/// A block of cases rendered into one SCAP input file.
/// </summary>
public class ScapBlock
{
    public ScapBlock(int id)
    {
        Id = id;
    }

    public int Id { get; set; }

    public List<ScapCase> Cases { get; set; } = new();
}
