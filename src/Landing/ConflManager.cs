/*
 * Manages Confl records by creating, updating, deleting and reading them, and pairs every write
 * with calls to a snapshot manager. Reads go through the snapshot manager, matched on aircraft and
 * engine type at an optional point in time. A create rejects a second record for the same type
 * pair, saves the record at once, then asks the snapshot manager to get or add an entry for the
 * new Id. Update and delete follow a fixed order: load the record, call the snapshot manager's
 * GetOrAddAsync, save the change, and then un-anchor the latest snapshot at the entity's
 * modification or deletion time. Services are resolved lazily from ABP's LazyServiceProvider on
 * first use.
 */
using JetBrains.Annotations;
using Microsoft.Extensions.Localization;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using IxbeRio.EntitySnapshot;
using IxbeRio.ObjectsComparer;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Landing.Caching;
using IxbeRio.ScapBoeing.Landing.Managers;
using IxbeRio.ScapBoeing.Localization;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapBoeing.Landing;

public class ConflManager : DomainService, IConflManager
{
    #region protected service accessor

    /// <summary>
    /// Localizer for the duplicate-record error message.
    /// </summary>
    protected IStringLocalizer<ScapBoeingResource> L => LazyServiceProvider.LazyGetRequiredService<IStringLocalizer<ScapBoeingResource>>();

    /// <summary>
    /// Used only by UpdateAsync to skip writes that would change nothing.
    /// </summary>
    protected IObjectsComparerFactory ComparerFactory => LazyServiceProvider.LazyGetRequiredService<IObjectsComparerFactory>();

    protected IConflRepository ConflRepository => LazyServiceProvider.LazyGetRequiredService<IConflRepository>();

    protected IConflSnapshotManager ConflSnapshotManager => LazyServiceProvider.LazyGetRequiredService<IConflSnapshotManager>();
    #endregion

    /// <summary>
    /// The predicate matches on the aircraft and engine type pair, and retrieveTime (null by
    /// default) is passed through unchanged; the result is nullable, so callers must handle a
    /// missing record.
    /// </summary>
    public async Task<ConflCacheItem?> GetConflAsync(AcType acType, EngineType engineType, DateTime? retrieveTime = default)
    {
        return await ConflSnapshotManager.GetOrAddAsync(x => x.AcType == acType && x.EngineType == engineType, retrieveTime).ConfigureAwait(false);
    }
    public async Task<Confl> CreateAsync([NotNull] AcType acType, [NotNull] EngineType engineType, [NotNull] ApproachClimbFlapPosition approachClimbFlapPosition, [NotNull] AirConditioning2 airConditioning, [NotNull] AntiIcing3 antiIcing, [NotNull] GroundSpoilers groundSpoilers, [NotNull] AntiSkid antiSkid, [NotNull] ThrustReverseCredit thrustReverseCredit, [NotNull] LandingGearPositionForApproachLandingAndGoAround landingGearPositionForApproachLandingAndGoAround, [NotNull] PowerManagementSystem powerManagementSystem, [NotNull] AutoBrakesChoice autoBrakesChoice, [NotNull] LandingCategoryChoice landingCategoryChoice, [NotNull] ResidualIceAccretion residualIceAccretion, double autoLandContaminatedDistanceFactor, LandingFlapPosition3? landingFlapPosition3 = default, LandingFlapPosition4? landingFlapPosition4 = default, ReverseThrustLevelSelection? reverseThrustLevelSelection = default, AutoBrakesSetting? autoBrakesSetting = default, TireSpeed? tireSpeed = default, TailskidConfiguration? tailskidConfiguration = default, AntiSkidControlBox? antiSkidControlBox = default, FlapCutoutRestorationDoors? flapCutoutRestorationDoors = default)
    {
        // ABP's Check.NotNull throws ArgumentNullException naming the parameter; the optional
        // nullable settings and the double are not checked.
        Check.NotNull(acType, nameof(acType));
        Check.NotNull(engineType, nameof(engineType));
        Check.NotNull(approachClimbFlapPosition, nameof(approachClimbFlapPosition));
        Check.NotNull(airConditioning, nameof(airConditioning));
        Check.NotNull(antiIcing, nameof(antiIcing));
        Check.NotNull(groundSpoilers, nameof(groundSpoilers));
        Check.NotNull(antiSkid, nameof(antiSkid));
        Check.NotNull(thrustReverseCredit, nameof(thrustReverseCredit));
        Check.NotNull(landingGearPositionForApproachLandingAndGoAround, nameof(landingGearPositionForApproachLandingAndGoAround));
        Check.NotNull(powerManagementSystem, nameof(powerManagementSystem));
        Check.NotNull(autoBrakesChoice, nameof(autoBrakesChoice));
        Check.NotNull(landingCategoryChoice, nameof(landingCategoryChoice));
        Check.NotNull(residualIceAccretion, nameof(residualIceAccretion));

        // Enforces one record per AcType and EngineType pair; a duplicate throws a
        // UserFriendlyException whose message combines the localized text
        // "GivenEntityAlreadyExist" with the localized entity name "Confl".
        if (await ConflRepository.AnyAsync(x => x.AcType == acType && x.EngineType == engineType).ConfigureAwait(false))
        {
            throw new UserFriendlyException(L["GivenEntityAlreadyExist", L["Confl"]]);
        }

        var toInsert = new Confl(GuidGenerator.Create(), acType, engineType, approachClimbFlapPosition, airConditioning, antiIcing, groundSpoilers, antiSkid, thrustReverseCredit, landingGearPositionForApproachLandingAndGoAround, powerManagementSystem, autoBrakesChoice, landingCategoryChoice, residualIceAccretion, autoLandContaminatedDistanceFactor, landingFlapPosition3, landingFlapPosition4, reverseThrustLevelSelection, autoBrakesSetting, tireSpeed, tailskidConfiguration, antiSkidControlBox, flapCutoutRestorationDoors);
        // autoSave true writes the row at once, so it exists before the snapshot call that follows
        // looks it up by Id.
        await ConflRepository.InsertAsync(toInsert, true).ConfigureAwait(false);

        // The returned item is discarded; the call is made only for its effect.
        await ConflSnapshotManager.GetOrAddAsync(toInsert.Id).ConfigureAwait(false);

        return toInsert;
    }

    /// <summary>
    /// AcType and EngineType are not parameters, so an update can never move a record to another
    /// type pair; both are copied from the stored record.
    /// </summary>
    public async Task<Confl> UpdateAsync(Guid id, [NotNull] ApproachClimbFlapPosition approachClimbFlapPosition, [NotNull] AirConditioning2 airConditioning, [NotNull] AntiIcing3 antiIcing, [NotNull] GroundSpoilers groundSpoilers, [NotNull] AntiSkid antiSkid, [NotNull] ThrustReverseCredit thrustReverseCredit, [NotNull] LandingGearPositionForApproachLandingAndGoAround landingGearPositionForApproachLandingAndGoAround, [NotNull] PowerManagementSystem powerManagementSystem, [NotNull] AutoBrakesChoice autoBrakesChoice, [NotNull] LandingCategoryChoice landingCategoryChoice, [NotNull] ResidualIceAccretion residualIceAccretion, double autoLandContaminatedDistanceFactor, LandingFlapPosition3? landingFlapPosition3 = default, LandingFlapPosition4? landingFlapPosition4 = default, ReverseThrustLevelSelection? reverseThrustLevelSelection = default, AutoBrakesSetting? autoBrakesSetting = default, TireSpeed? tireSpeed = default, TailskidConfiguration? tailskidConfiguration = default, AntiSkidControlBox? antiSkidControlBox = default, FlapCutoutRestorationDoors? flapCutoutRestorationDoors = default)
    {
        Check.NotNull(approachClimbFlapPosition, nameof(approachClimbFlapPosition));
        Check.NotNull(airConditioning, nameof(airConditioning));
        Check.NotNull(antiIcing, nameof(antiIcing));
        Check.NotNull(groundSpoilers, nameof(groundSpoilers));
        Check.NotNull(antiSkid, nameof(antiSkid));
        Check.NotNull(thrustReverseCredit, nameof(thrustReverseCredit));
        Check.NotNull(landingGearPositionForApproachLandingAndGoAround, nameof(landingGearPositionForApproachLandingAndGoAround));
        Check.NotNull(powerManagementSystem, nameof(powerManagementSystem));
        Check.NotNull(autoBrakesChoice, nameof(autoBrakesChoice));
        Check.NotNull(landingCategoryChoice, nameof(landingCategoryChoice));
        Check.NotNull(residualIceAccretion, nameof(residualIceAccretion));

        // ABP's GetAsync throws EntityNotFoundException when no record has this id, so nothing
        // below runs for an unknown id.
        var conflInDb = await ConflRepository.GetAsync(id).ConfigureAwait(false);

        // A throwaway entity carrying the stored type pair and the requested values; its fresh
        // Guid is never saved.
        var expected = new Confl(GuidGenerator.Create(), conflInDb.AcType, conflInDb.EngineType, approachClimbFlapPosition, airConditioning, antiIcing, groundSpoilers, antiSkid, thrustReverseCredit, landingGearPositionForApproachLandingAndGoAround, powerManagementSystem, autoBrakesChoice, landingCategoryChoice, residualIceAccretion, autoLandContaminatedDistanceFactor, landingFlapPosition3, landingFlapPosition4, reverseThrustLevelSelection, autoBrakesSetting, tireSpeed, tailskidConfiguration, antiSkidControlBox, flapCutoutRestorationDoors);
        // When nothing differs, the method returns before any write or snapshot call, so
        // LastModificationTime stays as it was.
        if (ComparerFactory.IsEqual(expected, conflInDb))
        {
            return conflInDb;
        }

        // Called while the tracked entity still holds its stored values, before any property is
        // overwritten.
        await ConflSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);

        // Every setting is overwritten, optional ones included, so omitting an argument clears it:
        // a call without tireSpeed sets TireSpeed to null even if a value was stored.
        conflInDb.ApproachClimbFlapPosition = approachClimbFlapPosition;
        conflInDb.AirConditioning = airConditioning;
        conflInDb.AntiIcing = antiIcing;
        conflInDb.GroundSpoilers = groundSpoilers;
        conflInDb.AntiSkid = antiSkid;
        conflInDb.ThrustReverseCredit = thrustReverseCredit;
        conflInDb.LandingGearPositionForApproachLandingAndGoAround = landingGearPositionForApproachLandingAndGoAround;
        conflInDb.PowerManagementSystem = powerManagementSystem;
        conflInDb.AutoBrakesChoice = autoBrakesChoice;
        conflInDb.LandingCategoryChoice = landingCategoryChoice;
        conflInDb.ResidualIceAccretion = residualIceAccretion;
        conflInDb.AutoLandContaminatedDistanceFactor = autoLandContaminatedDistanceFactor;
        conflInDb.LandingFlapPosition3 = landingFlapPosition3;
        conflInDb.LandingFlapPosition4 = landingFlapPosition4;
        conflInDb.ReverseThrustLevelSelection = reverseThrustLevelSelection;
        conflInDb.AutoBrakesSetting = autoBrakesSetting;
        conflInDb.TireSpeed = tireSpeed;
        conflInDb.TailskidConfiguration = tailskidConfiguration;
        conflInDb.AntiSkidControlBox = antiSkidControlBox;
        conflInDb.FlapCutoutRestorationDoors = flapCutoutRestorationDoors;
        // autoSave true lets ABP auditing stamp LastModificationTime during the save; the next
        // line reads that value with a non-null assertion.
        await ConflRepository.UpdateAsync(conflInDb, true).ConfigureAwait(false);

        // The modification time just stamped by the save is the moment handed to the snapshot
        // manager.
        await ConflSnapshotManager.UnAnchorLatestSnapshotAsync(id, conflInDb.LastModificationTime!.Value).ConfigureAwait(false);

        return conflInDb;
    }

    /// <summary>
    /// Same order as an update: load (throws if missing), call the snapshot manager, delete, then
    /// un-anchor at the deletion time.
    /// </summary>
    public async Task DeleteAsync(Guid id)
    {
        var conflInDb = await ConflRepository.GetAsync(id).ConfigureAwait(false);
        await ConflSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);
        // Confl is full-audited, so ABP performs a soft delete and sets DeletionTime on this
        // tracked instance, which the following line relies on.
        await ConflRepository.DeleteAsync(conflInDb, true).ConfigureAwait(false);
        await ConflSnapshotManager.UnAnchorLatestSnapshotAsync(id, conflInDb.DeletionTime!.Value).ConfigureAwait(false);
    }
}
