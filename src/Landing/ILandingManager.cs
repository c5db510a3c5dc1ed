/*
 * Declares the landing service that turns stored settings into the SCAP landing inputs
 * ScapLdgProgramOptions and ScapLdgAircraftConfiguration. The async getters take the type pair, an
 * optional registration, an arrival time and a retrieve time. The synchronous mappers convert
 * PoptlCacheItem and ConflCacheItem, the types that IPoptlManager and IConflManager return.
 */
using System.Threading.Tasks;
using JetBrains.Annotations;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Landing.Caching;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Scap.Landing;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapBoeing.Landing;

public interface ILandingManager : IDomainService,
    ITransientDependency
{
    /// <summary>
    /// acReg and retrieveTime are marked CanBeNull, and arrivalTime is nullable but has no default,
    /// so every argument must still be supplied.
    /// </summary>
    Task<ScapLdgProgramOptions> GetProgramOptionsAsync(
        AcType acType,
        EngineType engineType,
        [CanBeNull] string acReg,
        System.DateTime? arrivalTime,
        [CanBeNull] System.DateTime? retrieveTime);

    Task<ScapLdgAircraftConfiguration> GetAircraftConfigurationAsync(
        AcType acType,
        EngineType engineType,
        [CanBeNull] string acReg,
        System.DateTime? arrivalTime,
        [CanBeNull] System.DateTime? retrieveTime);

    /// <summary>
    /// Synchronous and without a type pair, it works only from the given cache item.
    /// </summary>
    ScapLdgProgramOptions MapToProgramOptions(
        PoptlCacheItem cacheItem);

    ScapLdgAircraftConfiguration MapToAircraftConfiguration(
        ConflCacheItem cacheItem);
}
