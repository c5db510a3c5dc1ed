/*
 * Holds an aircraft database's type, engine, brakes, certification, revision, identification code
 * and executable file data as a plain object stored in ABP's distributed cache.
 */
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Caching;

namespace IxbeRio.ScapBoeing.Basis.Caching;

/// <summary>
/// ABP uses this name, not the class name, when it forms cache keys for these items.
/// </summary>
[CacheName("ScapBoeing:FullPathAircraftDatabases")]
public class AircraftDatabaseCacheItem
{
    public AcType AcType { get; set; }
    
    public EngineType EngineType { get; set; }
    
    public bool IsEnabled { get; set; }
    
    public BrakesType BrakesType { get; set; }
    
    public CertificationBasis CertificationBasis { get; set; }
    
    public string RevisionNumber { get; set; }
    
    public string ManufacturerDatabaseIdentificationCode { get; set; }
    
    public string StasExeFile { get; set; }
    
    public string LandExeFile { get; set; }
    
    public string CheckFilePath { get; set; }
}
