/*
 * Pairs an aircraft type with an engine type to form the key for cached aircraft databases.
 */
namespace IxbeRio.ScapBoeing.Basis.Caching;

public class FullPathAircraftDatabaseCacheKey
{
    public AcType AcType { get; set; }

    public EngineType EngineType { get; set; }

    public FullPathAircraftDatabaseCacheKey(AcType acType, EngineType engineType)
    {
        AcType = acType;
        EngineType = engineType;
    }

    /// <summary>
    /// ABP's distributed cache turns key objects into text through ToString, so the key reads
    /// AcType, an underscore, then EngineType.
    /// </summary>
    public override string ToString()
    {
        return $"{AcType}_{EngineType}";
    }
}
