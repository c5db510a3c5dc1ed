/*
 * Declares a domain service that returns ScapToProgramOptions and ScapToAircraftConfiguration
 * values for one aircraft, looked up by aircraft type, engine type and registration, with optional
 * departure and retrieval times. Its Map methods convert PoptCacheItem and ConfCacheItem into
 * those two types.
 */
using System;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap.Takeoff;
using IxbeRio.ScapBoeing.Takeoff.Caching;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapBoeing.Takeoff;

public interface ITakeoffManager : IDomainService
{
    Task<ScapToProgramOptions> GetProgramOptionsAsync(
        AcType acType,
        EngineType engineType,
        string acReg,
        DateTime? departureTime,
        DateTime? retrieveTime
    );

    Task<ScapToAircraftConfiguration> GetAircraftConfigurationAsync(
        AcType acType,
        EngineType engineType,
        string acReg,
        DateTime? departureTime,
        DateTime? retrieveTime
    );

    ScapToProgramOptions MapToProgramOptions(PoptCacheItem cacheItem);

    ScapToAircraftConfiguration MapToAircraftConfiguration(ConfCacheItem cacheItem);
}
