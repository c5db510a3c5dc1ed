/*
 * Manages aircraft database records, each keyed by aircraft type and engine type, along with the
 * data files stored for them in a blob container. Create, update, find and disable methods work on
 * the repository, while the blob methods store, test and remove files under names prefixed with
 * the owning entity id. PrepareAsync ties these together: it looks up the enabled executable
 * record and the enabled database for a type pair, copies each referenced blob into a local folder
 * under the common application data directory, and caches the encrypted local paths in a
 * distributed cache so later calls skip the lookups and downloads.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Polly;
using IxbeRio.ScapBoeing.Basis.Caching;
using IxbeRio.ScapBoeing.Containers;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ZmvbMissia.Extensions;
using IxbeRio.ZmvbMissia.FileBlobStoring;
using Volo.Abp;
using Volo.Abp.BlobStoring;
using Volo.Abp.Caching;
using Volo.Abp.Domain.Services;
using Volo.Abp.IO;
using Volo.Abp.Security.Encryption;

namespace IxbeRio.ScapBoeing.Basis;

public class AircraftDatabaseManager : DomainService, IAircraftDatabaseManager
{
    private readonly IAircraftDatabaseRepository _aircraftDatabaseRepository;

    /// <summary>
    /// Holds one prepared item per aircraft type and engine type pair; its paths point at local
    /// files, so an entry is useful only while those files still exist, which PrepareAsync checks
    /// on every call.
    /// </summary>
    private readonly IDistributedCache<AircraftDatabaseCacheItem, FullPathAircraftDatabaseCacheKey>
        _fullPathAircraftDatabaseCache;

    private readonly IBlobContainer<ScapBoeingContainer> _blobContainer;

    private readonly IScapExecutableRepository _scapExecutableRepository;

    /// <summary>
    /// Maps an id and blob name to a local file path; GetOrSaveDataFile and DeleteIfExists pass it
    /// different directory and flag arguments.
    /// </summary>
    private readonly IBlobFilePathCalculator _blobFilePathCalculator;

    /// <summary>
    /// Encrypts local file paths before they go into the cache item and decrypts the check path
    /// when a cached item is tested.
    /// </summary>
    private readonly IStringEncryptionService _stringEncryptionService;

    public AircraftDatabaseManager(IAircraftDatabaseRepository aircraftDatabaseRepository,
                                   IDistributedCache<AircraftDatabaseCacheItem,
                                       FullPathAircraftDatabaseCacheKey> fullPathAircraftDatabaseCache,
                                   IBlobContainer<ScapBoeingContainer> blobContainer,
                                   IScapExecutableRepository scapExecutableRepository,
                                   IBlobFilePathCalculator blobFilePathCalculator,
                                   IStringEncryptionService stringEncryptionService)
    {
        _aircraftDatabaseRepository = aircraftDatabaseRepository;
        _fullPathAircraftDatabaseCache = fullPathAircraftDatabaseCache;
        _blobContainer = blobContainer;
        _scapExecutableRepository = scapExecutableRepository;
        _blobFilePathCalculator = blobFilePathCalculator;
        _stringEncryptionService = stringEncryptionService;
    }

    public async Task<AircraftDatabase> CreateAsync(AcType acType, EngineType engineType, bool isEnabled, BrakesType brakesType, CertificationBasis certificationBasis, string revisionNumber,
                                                    string listDatabase1, string listDatabase2, string aeroDatabase1, string aeroDatabase2, string propulsionDatabase1, string propulsionDatabase2,
                                                    string table1Database1, string table1Database2, string table2Database1, string table2Database2)
    {
        // The id comes from the framework's GUID generator, so it is known before the insert runs.
        var aircraftDatabase = new AircraftDatabase(GuidGenerator.Create(), acType, engineType, isEnabled, brakesType, certificationBasis, revisionNumber, listDatabase1, listDatabase2, aeroDatabase1, aeroDatabase2, propulsionDatabase1,
                                                    propulsionDatabase2, table1Database1, table1Database2, table2Database1, table2Database2);

        return await _aircraftDatabaseRepository.InsertAsync(aircraftDatabase).ConfigureAwait(false);
    }

    public async Task<AircraftDatabase> UpdateAsync(Guid id, bool isEnabled, BrakesType brakesType, CertificationBasis certificationBasis, string revisionNumber,
                                                    string listDatabase1, string listDatabase2, string aeroDatabase1, string aeroDatabase2, string propulsionDatabase1, string propulsionDatabase2,
                                                    string table1Database1, string table1Database2, string table2Database1, string table2Database2)
    {
        // GetAsync throws when no record has this id, so nothing is changed for an unknown id.
        // Aircraft type and engine type are not parameters, so a record cannot be moved to another
        // type pair here.
        var aircraftDatabase = await _aircraftDatabaseRepository.GetAsync(id).ConfigureAwait(false);

        aircraftDatabase.IsEnabled = isEnabled;

        aircraftDatabase.BrakesType = brakesType;

        aircraftDatabase.CertificationBasis = certificationBasis;

        aircraftDatabase.RevisionNumber = revisionNumber;

        aircraftDatabase.ListDatabase1 = listDatabase1;

        aircraftDatabase.ListDatabase2 = listDatabase2;

        aircraftDatabase.AeroDatabase1 = aeroDatabase1;

        aircraftDatabase.AeroDatabase2 = aeroDatabase2;

        aircraftDatabase.PropulsionDatabase1 = propulsionDatabase1;

        aircraftDatabase.PropulsionDatabase2 = propulsionDatabase2;

        aircraftDatabase.Table1Database1 = table1Database1;

        aircraftDatabase.Table1Database2 = table1Database2;

        aircraftDatabase.Table2Database1 = table2Database1;

        aircraftDatabase.Table2Database2 = table2Database2;

        return await _aircraftDatabaseRepository.UpdateAsync(aircraftDatabase).ConfigureAwait(false);
    }

    public Task<AircraftDatabase> FindAsync(AcType acType, EngineType engineType)
    {
        // Disabled records never match; disabling every other record of the pair, as
        // DisableOtherAircraftDatabases does, leaves one candidate for this query.
        return _aircraftDatabaseRepository.FindAsync(x => x.AcType == acType && x.EngineType == engineType && x.IsEnabled);
    }

    public async Task<AircraftDatabaseCacheItem> PrepareAsync(AcType acType, EngineType engineType)
    {
        // The factory runs only on a cache miss; on a hit none of the checks or downloads below
        // are repeated.
        var aircraftDatabaseCacheItem = await _fullPathAircraftDatabaseCache.GetOrAddAsync(new FullPathAircraftDatabaseCacheKey(acType, engineType), async () =>
        {
            // Check. 
            var scapExecutable = await _scapExecutableRepository.FindAsync(x => x.IsEnabled).ConfigureAwait(false);

            // An enabled executable record is required before any database file is touched;
            // without one the business error for this case is raised and nothing is cached.
            if (scapExecutable is null) throw new BusinessException("ScapBoeing:010005");

            var aircraftDatabase = await FindAsync(acType, engineType).ConfigureAwait(false);

            // Both type display names are attached as error data so the message can name the pair
            // that has no enabled database.
            if (aircraftDatabase is null) throw new BusinessException("ScapBoeing:010001").WithData("acType", acType.DisplayNameOrStringValue())
                                                                                               .WithData("engineType", engineType.DisplayNameOrStringValue());

            // Save files. 

            var stasExeFilePath = await GetOrSaveDataFile(aircraftDatabase.Id, scapExecutable.Id, scapExecutable.StasExeFile, scapExecutable.LastModificationTime ?? scapExecutable.CreationTime).ConfigureAwait(false);

            // Executable files are placed locally under the aircraft database id but fetched from
            // blobs named with the executable's id, and their freshness is judged by the
            // executable record's own timestamps.
            var landExeFilePath = await GetOrSaveDataFile(aircraftDatabase.Id, scapExecutable.Id, scapExecutable.LandExeFile, scapExecutable.LastModificationTime ?? scapExecutable.CreationTime).ConfigureAwait(false);

            // Only the list database 1 path is kept: it yields the identification code and serves
            // as the file whose presence shows the prepared files are still on disk. The remaining
            // files are saved under the same local id without their paths being kept.
            var listDatabase1 = await GetOrSaveDataFile(aircraftDatabase.Id, aircraftDatabase.Id, aircraftDatabase.ListDatabase1, aircraftDatabase.LastModificationTime ?? aircraftDatabase.CreationTime).ConfigureAwait(false);

            await GetOrSaveDataFile(aircraftDatabase.Id, aircraftDatabase.Id, aircraftDatabase.ListDatabase2, aircraftDatabase.LastModificationTime ?? aircraftDatabase.CreationTime).ConfigureAwait(false);

            await GetOrSaveDataFile(aircraftDatabase.Id, aircraftDatabase.Id, aircraftDatabase.AeroDatabase1, aircraftDatabase.LastModificationTime ?? aircraftDatabase.CreationTime).ConfigureAwait(false);

            await GetOrSaveDataFile(aircraftDatabase.Id, aircraftDatabase.Id, aircraftDatabase.AeroDatabase2, aircraftDatabase.LastModificationTime ?? aircraftDatabase.CreationTime).ConfigureAwait(false);

            await GetOrSaveDataFile(aircraftDatabase.Id, aircraftDatabase.Id, aircraftDatabase.PropulsionDatabase1, aircraftDatabase.LastModificationTime ?? aircraftDatabase.CreationTime).ConfigureAwait(false);

            await GetOrSaveDataFile(aircraftDatabase.Id, aircraftDatabase.Id, aircraftDatabase.PropulsionDatabase2, aircraftDatabase.LastModificationTime ?? aircraftDatabase.CreationTime).ConfigureAwait(false);

            await GetOrSaveDataFile(aircraftDatabase.Id, aircraftDatabase.Id, aircraftDatabase.Table1Database1, aircraftDatabase.LastModificationTime ?? aircraftDatabase.CreationTime).ConfigureAwait(false);

            await GetOrSaveDataFile(aircraftDatabase.Id, aircraftDatabase.Id, aircraftDatabase.Table1Database2, aircraftDatabase.LastModificationTime ?? aircraftDatabase.CreationTime).ConfigureAwait(false);

            // Table 2 names may be blank; GetOrSaveDataFile returns null for a blank name and
            // skips the download.
            await GetOrSaveDataFile(aircraftDatabase.Id, aircraftDatabase.Id, aircraftDatabase.Table2Database1, aircraftDatabase.LastModificationTime ?? aircraftDatabase.CreationTime).ConfigureAwait(false);

            await GetOrSaveDataFile(aircraftDatabase.Id, aircraftDatabase.Id, aircraftDatabase.Table2Database2, aircraftDatabase.LastModificationTime ?? aircraftDatabase.CreationTime).ConfigureAwait(false);

            // ManufacturerDatabaseIdentificationCode is the list database 1 local file name
            // without its extension, so a path ending in AB12.dat gives AB12; the three paths are
            // stored encrypted.
            return new AircraftDatabaseCacheItem()
                        {
                            AcType = aircraftDatabase.AcType,
                            EngineType = aircraftDatabase.EngineType,
                            IsEnabled = aircraftDatabase.IsEnabled,
                            BrakesType = aircraftDatabase.BrakesType,
                            CertificationBasis = aircraftDatabase.CertificationBasis,
                            RevisionNumber = aircraftDatabase.RevisionNumber,
                            ManufacturerDatabaseIdentificationCode = Path.GetFileNameWithoutExtension(listDatabase1),
                            StasExeFile = _stringEncryptionService.Encrypt(stasExeFilePath),
                            LandExeFile = _stringEncryptionService.Encrypt(landExeFilePath),
                            CheckFilePath = _stringEncryptionService.Encrypt(listDatabase1)
                        };
        }).ConfigureAwait(false);

        // A cached item can outlive its local files. When the check file is gone the entry is
        // removed and PrepareAsync runs again, so the factory repeats the checks and downloads the
        // files anew.
        if (!File.Exists(_stringEncryptionService.Decrypt(aircraftDatabaseCacheItem.CheckFilePath)))
        {
            await _fullPathAircraftDatabaseCache.RemoveAsync(new FullPathAircraftDatabaseCacheKey(acType, engineType)).ConfigureAwait(false);

            aircraftDatabaseCacheItem = await PrepareAsync(acType, engineType).ConfigureAwait(false);
        }

        return aircraftDatabaseCacheItem;
    }

    public async Task RemoveAllBlobsAsync(Guid aircraftDatabaseId)
    {
        // Each database field has its blob deleted first and then its local copy.
        var aircraftDatabase = await _aircraftDatabaseRepository.GetAsync(aircraftDatabaseId).ConfigureAwait(false);

        // The first eight fields are handled unconditionally: GetUniqueBlobName throws on a blank
        // name, which ends the method and leaves the later files in place.
        await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, aircraftDatabase.ListDatabase1)).ConfigureAwait(false);

        DeleteIfExists(aircraftDatabaseId, aircraftDatabase.ListDatabase1);

        await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, aircraftDatabase.ListDatabase2)).ConfigureAwait(false);

        DeleteIfExists(aircraftDatabaseId, aircraftDatabase.ListDatabase2);

        await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, aircraftDatabase.AeroDatabase1)).ConfigureAwait(false);

        DeleteIfExists(aircraftDatabaseId, aircraftDatabase.AeroDatabase1);

        await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, aircraftDatabase.AeroDatabase2)).ConfigureAwait(false);

        DeleteIfExists(aircraftDatabaseId, aircraftDatabase.AeroDatabase2);

        await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, aircraftDatabase.PropulsionDatabase1)).ConfigureAwait(false);

        DeleteIfExists(aircraftDatabaseId, aircraftDatabase.PropulsionDatabase1);

        await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, aircraftDatabase.PropulsionDatabase2)).ConfigureAwait(false);

        DeleteIfExists(aircraftDatabaseId, aircraftDatabase.PropulsionDatabase2);

        await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, aircraftDatabase.Table1Database1)).ConfigureAwait(false);

        DeleteIfExists(aircraftDatabaseId, aircraftDatabase.Table1Database1);

        await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, aircraftDatabase.Table1Database2)).ConfigureAwait(false);

        DeleteIfExists(aircraftDatabaseId, aircraftDatabase.Table1Database2);

        // Table 2 files are optional, so blank names are skipped here instead of failing in
        // GetUniqueBlobName.
        if (!string.IsNullOrWhiteSpace(aircraftDatabase.Table2Database1))
        {
            await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, aircraftDatabase.Table2Database1)).ConfigureAwait(false);

            DeleteIfExists(aircraftDatabaseId, aircraftDatabase.Table2Database1);
        }

        if (!string.IsNullOrWhiteSpace(aircraftDatabase.Table2Database2))
        {
            await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, aircraftDatabase.Table2Database2)).ConfigureAwait(false);

            DeleteIfExists(aircraftDatabaseId, aircraftDatabase.Table2Database2);
        }
    }

    public async Task SaveBlobAsync(Guid aircraftDatabaseId, [NotNull] string fileName, [NotNull] byte[] bytes, bool overrideExisting = false)
    {
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));

        Check.NotNull(bytes, nameof(bytes));

        // With overrideExisting left false, saving the same file name for the same entity a second
        // time fails in the blob container unless the caller asks to overwrite.
        await _blobContainer.SaveAsync(GetUniqueBlobName(aircraftDatabaseId, fileName), bytes, overrideExisting).ConfigureAwait(false);
    }

    public async Task DeleteBlobAsync(Guid aircraftDatabaseId, [NotNull] string fileName)
    {
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));

        // The local copy is removed before the blob; DeleteIfExists does nothing when the file is
        // absent.
        DeleteIfExists(aircraftDatabaseId, fileName);

        await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, fileName)).ConfigureAwait(false);
    }

    public Task<bool> BlobExistsAsync(Guid aircraftDatabaseId, [NotNull] string fileName)
    {
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));

        return _blobContainer.ExistsAsync(GetUniqueBlobName(aircraftDatabaseId, fileName));
    }

    public async Task DisableAircraftDatabases(AcType acType, EngineType engineType)
    {
        // Only enabled records of the pair are loaded, so records already disabled are not written
        // again.
        var queryable = (await _aircraftDatabaseRepository.GetQueryableAsync().ConfigureAwait(false)).Where(x => x.AcType == acType && x.EngineType == engineType && x.IsEnabled);

        var aircraftDatabases = await AsyncExecuter.ToListAsync(queryable).ConfigureAwait(false);

        // With no match, no update is sent.
        if (aircraftDatabases.Any())
        {
            aircraftDatabases.ForEach(item => { item.IsEnabled = false; });

            // autoSave: true saves the changes at once instead of waiting for the end of the unit
            // of work.
            await _aircraftDatabaseRepository.UpdateManyAsync(aircraftDatabases, autoSave: true).ConfigureAwait(false);
        }
    }

    public async Task DisableOtherAircraftDatabases(Guid aircraftDatabaseId)
    {
        var aircraftDatabase = await _aircraftDatabaseRepository.GetAsync(aircraftDatabaseId).ConfigureAwait(false);

        // Unlike DisableAircraftDatabases this also loads records already disabled, and the given
        // record's own IsEnabled flag is left as it is.
        var queryable = (await _aircraftDatabaseRepository.GetQueryableAsync().ConfigureAwait(false)).Where(x => x.AcType == aircraftDatabase.AcType && x.EngineType == aircraftDatabase.EngineType && x.Id != aircraftDatabaseId);

        var aircraftDatabases = await AsyncExecuter.ToListAsync(queryable).ConfigureAwait(false);

        if (aircraftDatabases.Any())
        {
            aircraftDatabases.ForEach(item => { item.IsEnabled = false; });

            await _aircraftDatabaseRepository.UpdateManyAsync(aircraftDatabases, autoSave: true).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Returns the local path of a blob's copy, downloading it only when needed. uniqueId chooses
    /// the local location and entityId the blob name; the two differ for executable files.
    /// </summary>
    private async Task<string> GetOrSaveDataFile(Guid uniqueId, Guid entityId, string blobName, DateTime lastModificationTime)
    {
        // A blank name yields null, which callers treat as a file that is not present.
        if (string.IsNullOrWhiteSpace(blobName)) return null;

        var boeingCommonDirectory = PrepareBoeingCommonDirectory();

        var filePath = _blobFilePathCalculator.Calculate<ScapBoeingContainer>(uniqueId, blobName, boeingCommonDirectory, false);

        DirectoryHelper.CreateIfNotExists(Path.GetDirectoryName(filePath)!);

        // A local copy is reused only when written later than the owning record's last change.
        // Example: record changed at 10:00 and file written at 09:30 means a new download, a file
        // written at 10:05 is returned as is, and an equal time also downloads again.
        if (File.Exists(filePath) && File.GetLastWriteTime(filePath) > lastModificationTime) return filePath;

        try
        {
            // Only IOException is retried, up to two more times after waits of 1 and then 2
            // seconds, so three attempts in all; any other exception fails at once.
            await Policy.Handle<IOException>().WaitAndRetryAsync(2, retryCount => TimeSpan.FromSeconds(retryCount)).ExecuteAsync(async () =>
            {
                // FileMode.Create truncates an existing file, so each attempt writes from an empty
                // file.
                await using var fileStream = new FileStream(filePath, FileMode.Create);

                await using var blobStream = await _blobContainer.GetAsync(GetUniqueBlobName(entityId, blobName)).ConfigureAwait(false);

                await blobStream.CopyToAsync(fileStream).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }
        catch
        {
            // The empty or partial file of a failed copy is removed, so the next call downloads
            // again instead of taking it for a valid copy.
            FileHelper.DeleteIfExists(filePath);
            throw;
        }

        return filePath;
    }

    private void DeleteIfExists(Guid aircraftDatabaseId, string blobName)
    {
        if (string.IsNullOrWhiteSpace(blobName)) return;

        // The path is computed with no base directory and the flag set to true, unlike the call in
        // GetOrSaveDataFile.
        var filePath = _blobFilePathCalculator.Calculate<ScapBoeingContainer>(aircraftDatabaseId, blobName, null, true);

        FileHelper.DeleteIfExists(filePath);
    }

    private string GetUniqueBlobName(Guid entityId, string fileName)
    {
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));

        // Format N writes the id as 32 hex digits without hyphens, so id
        // 3f2504e0-4f89-11d3-9a0c-0305e82c3301 with list.dat gives
        // 3f2504e04f8911d39a0c0305e82c3301_list.dat; one file name under two entities gives two
        // distinct blob names.
        return $"{entityId:N}_{fileName}";
    }

    private string PrepareBoeingCommonDirectory()
    {
        // CommonApplicationData is the machine-wide data folder shared by all users, so every
        // process on the machine reads and writes the same local copies.
        var directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BOEING");

        DirectoryHelper.CreateIfNotExists(directoryPath);

        return directoryPath;
    }
}
