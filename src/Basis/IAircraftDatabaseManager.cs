/*
 * Declares the domain service for aircraft database records, which are keyed by an AcType and
 * EngineType pair. The service creates and updates records that carry a revision and five optional
 * file-name pairs, looks records up or prepares a cache item for a type pair, manages blobs stored
 * under a record's Guid, and disables records. It implements both IDomainService and
 * ITransientDependency, so ABP dependency injection resolves it and gives a new instance on each
 * resolution.
 */
using System.Threading.Tasks;
using JetBrains.Annotations;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapBoeing.Basis;

public interface IAircraftDatabaseManager : IDomainService, ITransientDependency
{
    /// <summary>
    /// The five file-name pairs (list, aero, propulsion, table1, table2) may each be null. Only the
    /// revision number is required.
    /// </summary>
    Task<AircraftDatabase> CreateAsync(
        AcType acType,
        EngineType engineType,
        bool isEnabled,
        Scap.BrakesType brakesType,
        Scap.CertificationBasis certificationBasis,
        [NotNull] string revisionNumber,
        [CanBeNull] string listDatabase1,
        [CanBeNull] string listDatabase2,
        [CanBeNull] string aeroDatabase1,
        [CanBeNull] string aeroDatabase2,
        [CanBeNull] string propulsionDatabase1,
        [CanBeNull] string propulsionDatabase2,
        [CanBeNull] string table1Database1,
        [CanBeNull] string table1Database2,
        [CanBeNull] string table2Database1,
        [CanBeNull] string table2Database2);

    /// <summary>
    /// The record is selected by id, and there are no AcType or EngineType parameters, so this call
    /// cannot change a record's type pair; the other arguments follow the same order and
    /// nullability as CreateAsync.
    /// </summary>
    Task<AircraftDatabase> UpdateAsync(
        [NotNull] System.Guid id,
        bool isEnabled,
        Scap.BrakesType brakesType,
        Scap.CertificationBasis certificationBasis,
        [NotNull] string revisionNumber,
        [CanBeNull] string listDatabase1,
        [CanBeNull] string listDatabase2,
        [CanBeNull] string aeroDatabase1,
        [CanBeNull] string aeroDatabase2,
        [CanBeNull] string propulsionDatabase1,
        [CanBeNull] string propulsionDatabase2,
        [CanBeNull] string table1Database1,
        [CanBeNull] string table1Database2,
        [CanBeNull] string table2Database1,
        [CanBeNull] string table2Database2);

    /// <summary>
    /// Returns the entity itself, while PrepareAsync returns the cache item type for the same
    /// AcType and EngineType pair.
    /// </summary>
    Task<AircraftDatabase> FindAsync(
        AcType acType,
        EngineType engineType);

    Task<Caching.AircraftDatabaseCacheItem> PrepareAsync(
        AcType acType,
        EngineType engineType);

    Task RemoveAllBlobsAsync(System.Guid aircraftDatabaseId);

    /// <summary>
    /// Blobs are addressed by the owning record's Guid plus a file name; overrideExisting defaults
    /// to false, so callers must opt in to replacing a file that is already stored under that name.
    /// </summary>
    Task SaveBlobAsync(
        System.Guid aircraftDatabaseId,
        string fileName,
        byte[] bytes,
        bool overrideExisting = false);

    Task DeleteBlobAsync(
        System.Guid aircraftDatabaseId,
        string fileName);

    Task<bool> BlobExistsAsync(
        System.Guid aircraftDatabaseId,
        string fileName);
    
    /// <summary>
    /// One disable call selects records by type pair; the next takes only a single record's Guid.
    /// </summary>
    Task DisableAircraftDatabases(
        AcType acType,
        EngineType engineType);

    Task DisableOtherAircraftDatabases(
        System.Guid aircraftDatabaseId);
}
