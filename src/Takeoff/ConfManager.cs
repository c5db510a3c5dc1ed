/*
 * Manages Conf records, each keyed by an aircraft type and engine type pair, and pairs every
 * repository write with calls to a snapshot manager. Creation rejects a pair that already exists,
 * inserts the new row and then asks the snapshot manager to get or add a snapshot for the new id.
 * Update and delete both call GetOrAddAsync before changing the row and
 * UnAnchorLatestSnapshotAsync after saving, passing the row's modification or deletion time. Reads
 * go through the snapshot manager, with an optional retrieval time, and not through the
 * repository. Every dependency is fetched through LazyServiceProvider when a property is read.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.Extensions.Localization;
using IxbeRio.ObjectsComparer;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Localization;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Takeoff.Caching;
using IxbeRio.ScapBoeing.Takeoff.Managers;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapBoeing.Takeoff;

public class ConfManager : DomainService, IConfManager
{
    /// <summary>
    /// Builds the duplicate-entity error in CreateAsync, where both the message key and its
    /// argument are looked up in ScapBoeingResource.
    /// </summary>
    protected IStringLocalizer<ScapBoeingResource> L
    {
        get
        {
            return LazyServiceProvider.LazyGetRequiredService<IStringLocalizer<ScapBoeingResource>>();
        }
    }

    /// <summary>
    /// Supplies IsEqual, which UpdateAsync uses to find that nothing changed so it can skip the
    /// save and both snapshot calls.
    /// </summary>
    protected IObjectsComparerFactory ComparerFactory
    {
        get
        {
            return LazyServiceProvider.LazyGetRequiredService<IObjectsComparerFactory>();
        }
    }

    protected IConfRepository ConfRepository
    {
        get
        {
            return LazyServiceProvider.LazyGetRequiredService<IConfRepository>();
        }
    }

    protected IConfSnapshotManager ConfSnapshotManager
    {
        get
        {
            return LazyServiceProvider.LazyGetRequiredService<IConfSnapshotManager>();
        }
    }

    /// <summary>
    /// Filters on the AcType and EngineType pair through the snapshot manager and passes
    /// retrieveTime on unchanged; the result type allows null.
    /// </summary>
    public async Task<ConfCacheItem?> GetConfAsync(AcType acType, EngineType engineType, DateTime? retrieveTime = null)
    {
        return await ConfSnapshotManager.GetOrAddAsync(x => x.AcType == acType && x.EngineType == engineType, retrieveTime).ConfigureAwait(false);
    }

    public async Task<Conf> CreateAsync(AcType acType, EngineType engineType
        , SlatFlapChoice slatFlapChoice, AirConditioning3 airConditioning, AntiSkid antiSkid
        , ThrustReverseCredit thrustReverseCredit, LandingGearPositionAfterFirstSegment landingGearPositionAfterFirstSegment
        , PowerManagementSystem powerManagementSystem, TakeoffFlapPosition minFlapPosition, TakeoffFlapPosition maxFlapPosition
        , TakeoffFlapPosition? flapPosition = null, AntiIcing3? antiIcing3 = null, AntiIcing4? antiIcing4 = null, TireSpeed? tireSpeed = null
        , ApproachClimbFlapPosition? approachFlapPosition = null, AirConditioning2? approachAirConditioning = null, AntiIcing3? approachAntiIcing = null
        , TailskidConfiguration? tailskidConfiguration = null, LandingFlapPosition4? landingFlapPosition = null
        , double? zeroFuelWeightInKilograms = null, ApproachClimbSpeedFlag2? approachClimbSpeedFlag = null, double? approachClimbSpeedIncrementInKt = null
        , FlightManagementComputerConfiguration? fmcConfiguration = null, FlapCutoutRestorationDoors? flapCutoutRestorationDoors = null)
    {
        // Only the settings without defaults are checked; the optional parameters may be null and
        // are stored as given.
        Check.NotNull(acType, nameof(acType));
        Check.NotNull(engineType, nameof(engineType));

        Check.NotNull(slatFlapChoice, nameof(slatFlapChoice));
        Check.NotNull(airConditioning, nameof(airConditioning));
        Check.NotNull(antiSkid, nameof(antiSkid));
        Check.NotNull(thrustReverseCredit, nameof(thrustReverseCredit));
        Check.NotNull(landingGearPositionAfterFirstSegment, nameof(landingGearPositionAfterFirstSegment));
        Check.NotNull(powerManagementSystem, nameof(powerManagementSystem));
        Check.NotNull(minFlapPosition, nameof(minFlapPosition));
        Check.NotNull(maxFlapPosition, nameof(maxFlapPosition));

        // A Conf that already has the same AcType and EngineType makes creation fail with a
        // localized UserFriendlyException, so no insert or snapshot call happens.
        if (await ConfRepository.AnyAsync(x => x.AcType == acType && x.EngineType == engineType).ConfigureAwait(false))
        {
            throw new UserFriendlyException(L["GivenEntityAlreadyExist", L["Conf"]]);
        }

        var conf = new Conf(GuidGenerator.Create(), acType, engineType
            , slatFlapChoice, airConditioning, antiSkid
            , thrustReverseCredit, landingGearPositionAfterFirstSegment
            , powerManagementSystem, minFlapPosition, maxFlapPosition
            , flapPosition, antiIcing3, antiIcing4, tireSpeed
            , approachFlapPosition, approachAirConditioning, approachAntiIcing
            , tailskidConfiguration, landingFlapPosition
            , zeroFuelWeightInKilograms, approachClimbSpeedFlag, approachClimbSpeedIncrementInKt
            , fmcConfiguration, flapCutoutRestorationDoors);
        // autoSave: true saves at once, so the row is stored before the snapshot manager is called
        // with its Id.
        await ConfRepository.InsertAsync(conf, autoSave: true).ConfigureAwait(false);

        // Gets or adds the first snapshot for the new Conf; the returned item is discarded.
        await ConfSnapshotManager.GetOrAddAsync(conf.Id).ConfigureAwait(false);

        return conf;
    }
    /// <summary>
    /// AcType and EngineType cannot change here: they are taken from the stored row, and only the
    /// settings are replaced.
    /// </summary>
    public async Task<Conf> UpdateAsync(Guid id,
        SlatFlapChoice slatFlapChoice, AirConditioning3 airConditioning, AntiSkid antiSkid
        , ThrustReverseCredit thrustReverseCredit, LandingGearPositionAfterFirstSegment landingGearPositionAfterFirstSegment
        , PowerManagementSystem powerManagementSystem, TakeoffFlapPosition minFlapPosition, TakeoffFlapPosition maxFlapPosition
        , TakeoffFlapPosition? flapPosition = null, AntiIcing3? antiIcing3 = null, AntiIcing4? antiIcing4 = null, TireSpeed? tireSpeed = null
        , ApproachClimbFlapPosition? approachFlapPosition = null, AirConditioning2? approachAirConditioning = null, AntiIcing3? approachAntiIcing = null
        , TailskidConfiguration? tailskidConfiguration = null, LandingFlapPosition4? landingFlapPosition = null
        , double? zeroFuelWeightInKilograms = null, ApproachClimbSpeedFlag2? approachClimbSpeedFlag = null, double? approachClimbSpeedIncrementInKt = null
        , FlightManagementComputerConfiguration? fmcConfiguration = null, FlapCutoutRestorationDoors? flapCutoutRestorationDoors = null)
    {
        Check.NotNull(slatFlapChoice, nameof(slatFlapChoice));
        Check.NotNull(airConditioning, nameof(airConditioning));
        Check.NotNull(antiSkid, nameof(antiSkid));
        Check.NotNull(thrustReverseCredit, nameof(thrustReverseCredit));
        Check.NotNull(landingGearPositionAfterFirstSegment, nameof(landingGearPositionAfterFirstSegment));
        Check.NotNull(powerManagementSystem, nameof(powerManagementSystem));
        Check.NotNull(minFlapPosition, nameof(minFlapPosition));
        Check.NotNull(maxFlapPosition, nameof(maxFlapPosition));

        // Throws if no Conf has this id, before any comparison or snapshot work.
        var confInDb = await ConfRepository.GetAsync(id).ConfigureAwait(false);
        // Builds a Conf that is never saved, from the stored key pair and the new values, so that
        // it can be compared with the stored row.
        var confObj = new Conf(GuidGenerator.Create(), confInDb.AcType, confInDb.EngineType
            , slatFlapChoice, airConditioning, antiSkid
            , thrustReverseCredit, landingGearPositionAfterFirstSegment
            , powerManagementSystem, minFlapPosition, maxFlapPosition
            , flapPosition, antiIcing3, antiIcing4, tireSpeed
            , approachFlapPosition, approachAirConditioning, approachAntiIcing
            , tailskidConfiguration, landingFlapPosition
            , zeroFuelWeightInKilograms, approachClimbSpeedFlag, approachClimbSpeedIncrementInKt
            , fmcConfiguration, flapCutoutRestorationDoors);
        // When the comparer reports no difference, the stored row is returned as it is, with no
        // snapshot call and no save.
        if (ComparerFactory.IsEqual(confObj, confInDb))
        {
            return confInDb;
        }

        // Called before any field is overwritten, so the snapshot manager is asked for this id
        // while the row still holds its old values.
        await ConfSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);

        // Every setting is overwritten, the optional ones included, so an optional argument left
        // out clears that field to null.
        confInDb.SlatFlapChoice = slatFlapChoice;
        confInDb.AirConditioning = airConditioning;
        confInDb.AntiSkid = antiSkid;
        confInDb.ThrustReverseCredit = thrustReverseCredit;
        confInDb.LandingGearPositionAfterFirstSegment = landingGearPositionAfterFirstSegment;
        confInDb.PowerManagementSystem = powerManagementSystem;
        confInDb.MinFlapPosition = minFlapPosition;
        confInDb.MaxFlapPosition = maxFlapPosition;
        confInDb.FlapPosition = flapPosition;
        confInDb.AntiIcing3 = antiIcing3;
        confInDb.AntiIcing4 = antiIcing4;
        confInDb.TireSpeed = tireSpeed;
        confInDb.ApproachFlapPosition = approachFlapPosition;
        confInDb.ApproachAirConditioning = approachAirConditioning;
        confInDb.ApproachAntiIcing = approachAntiIcing;
        confInDb.TailskidConfiguration = tailskidConfiguration;
        confInDb.LandingFlapPosition = landingFlapPosition;
        confInDb.ZeroFuelWeightInKilograms = zeroFuelWeightInKilograms;
        confInDb.ApproachClimbSpeedFlag = approachClimbSpeedFlag;
        confInDb.ApproachClimbSpeedIncrementInKt = approachClimbSpeedIncrementInKt;
        confInDb.FmcConfiguration = fmcConfiguration;
        confInDb.FlapCutoutRestorationDoors = flapCutoutRestorationDoors;

        // After this save, the next line needs LastModificationTime to have a value, or .Value
        // throws InvalidOperationException.
        await ConfRepository.UpdateAsync(confInDb, autoSave: true).ConfigureAwait(false);

        // Gives the save's modification time to the snapshot manager, tying the latest snapshot's
        // unanchoring to the moment the change was stored.
        await ConfSnapshotManager.UnAnchorLatestSnapshotAsync(id, confInDb.LastModificationTime!.Value).ConfigureAwait(false);

        return confInDb;
    }
    /// <summary>
    /// Same order as UpdateAsync: load (which throws if the id is missing), get or add the snapshot
    /// while the row still exists, delete with autoSave, then unanchor.
    /// </summary>
    public async Task DeleteAsync(Guid id)
    {
        var conf = await ConfRepository.GetAsync(id).ConfigureAwait(false);
        await ConfSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);
        await ConfRepository.DeleteAsync(conf, autoSave: true).ConfigureAwait(false);
        // Reads DeletionTime from the loaded entity after the delete; if it has no value, .Value
        // throws InvalidOperationException.
        await ConfSnapshotManager.UnAnchorLatestSnapshotAsync(id, conf.DeletionTime!.Value).ConfigureAwait(false);
    }
}
