/*
 * Declares the domain service for ScapExecutable records, each holding a stas and a land version
 * with their executable files and a remark. Beyond create and update, it stores, checks and
 * deletes blobs by the record's Guid and file name, and disables records. It is resolved through
 * ABP dependency injection as a transient service.
 */
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapBoeing.Basis;

public interface IScapExecutableManager : IDomainService, ITransientDependency
{
    /// <summary>
    /// The order is stasVersion, stasExeFile, landVersion, landExeFile, remark, so each version
    /// comes just before its file.
    /// </summary>
    Task<ScapExecutable> CreateAsync(
        bool isEnabled,
        string stasVersion,
        string stasExeFile, string landVersion,
        string landExeFile,
        string remark);

    /// <summary>
    /// The parameter order differs from CreateAsync: both files and the remark come first, and the
    /// two versions are optional trailing arguments that default to null, so positional calls
    /// copied from CreateAsync will misplace values.
    /// </summary>
    Task<ScapExecutable> UpdateAsync(
        System.Guid id,
        bool isEnabled,
        string stasExeFile,
        string landExeFile,
        string remark,
        string stasVersion = null,
        string landVersion = null);

    Task RemoveAllBlobsAsync(System.Guid scapExecutableId);

    Task SaveBlobAsync(
        System.Guid scapExecutableId,
        string fileName,
        byte[] bytes,
        bool overrideExisting = false);

    Task DeleteBlobAsync(
        System.Guid scapExecutableId,
        string fileName);

    Task<bool> BlobExistsAsync(
        System.Guid scapExecutableId,
        string fileName);
    
    /// <summary>
    /// Unlike the aircraft database manager's method of the same name, this one takes no
    /// parameters.
    /// </summary>
    Task DisableAircraftDatabases();

    Task DisableOtherAircraftDatabases(
        System.Guid scapExecutableId);
}
