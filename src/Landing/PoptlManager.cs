/*
 * Manages Poptl records, allowing one per AcType and EngineType pair on create, and keeps the
 * snapshot manager in step with every write. Reads go through the snapshot manager rather than the
 * repository, optionally for a given time. Create inserts the row and then asks the snapshot
 * manager for it by id. Update and delete first ask for a snapshot of the current state, then
 * change the row, then un-anchor the latest snapshot at the row's modification or deletion time.
 * Every collaborator is resolved lazily from ABP's service provider.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using IxbeRio.EntitySnapshot.Manager;
using IxbeRio.ObjectsComparer;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Landing.Caching;
using IxbeRio.ScapBoeing.Landing.Managers;
using IxbeRio.ScapBoeing.Localization;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapBoeing.Landing
{
    public class PoptlManager : DomainService, IPoptlManager
    {
        /// <summary>
        /// Localizer for user-facing text; used here only to build the duplicate-entry error
        /// message.
        /// </summary>
        protected IStringLocalizer<ScapBoeingResource> L =>
            LazyServiceProvider.LazyGetRequiredService<IStringLocalizer<ScapBoeingResource>>();

        /// <summary>
        /// Used by UpdateAsync to detect an update that changes nothing, before any snapshot
        /// request or write happens.
        /// </summary>
        protected IObjectsComparerFactory ComparerFactory =>
            LazyServiceProvider.LazyGetRequiredService<IObjectsComparerFactory>();

        protected IPoptlRepository PoptlRepository =>
            LazyServiceProvider.LazyGetRequiredService<IPoptlRepository>();

        protected IPoptlSnapshotManager PoptlSnapshotManager =>
            LazyServiceProvider.LazyGetRequiredService<IPoptlSnapshotManager>();

        /// <summary>
        /// Finds a Poptl by aircraft and engine type through the snapshot manager's GetOrAddAsync
        /// with a predicate built here; retrieveTime is forwarded unchanged, including the default
        /// null.
        /// </summary>
        public async Task<PoptlCacheItem> GetPoptlAsync([NotNull] AcType acType, [NotNull] EngineType engineType,
            DateTime? retrieveTime = null) =>
            await PoptlSnapshotManager.GetOrAddAsync(
                x => x.AcType == acType && x.EngineType == engineType,
                retrieveTime).ConfigureAwait(false);

        /// <summary>
        /// The two type keys and the six flag parameters are required; the eleven nullable values
        /// default to null and are stored exactly as given.
        /// </summary>
        public async Task<Poptl> CreateAsync(
            [NotNull] AcType acType, [NotNull] EngineType engineType,
            [NotNull] SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
            [NotNull] ForwardCenterOfGravityPositionLimitFlag2 forwardCenterOfGravityPositionLimitFlag,
            [NotNull] ThresholdSpeedFlag thresholdSpeedFlag,
            [NotNull] ApproachClimbGrossGradientFlag approachClimbGrossGradientFlag,
            [NotNull] LandingClimbGrossGradientFlag landingClimbGrossGradientFlag,
            [NotNull] LandingClimbSpeedFlag landingClimbSpeedFlag,
            double? selectedMaxComputationalWeightInKilograms = null,
            double? thresholdSpeedIncrementInKt = null,
            double? approachClimbGrossGradientValue = null,
            ApproachClimbSpeedFlagOfOpts034? approachClimbSpeedFlagOfOpts034 = null,
            ApproachClimbSpeedFlagOfOpts013? approachClimbSpeedFlagOfOpts013 = null,
            double? approachClimbSpeedIncrementOrFixedSpeedInKt = null,
            double? landingClimbGrossGradientValue = null,
            double? landingClimbSpeedIncrementOrFixedSpeedInKt = null,
            double? airplaneCenterOfGravity = null,
            LandingDistanceCalculationMode? landingDistanceCalculationMode = null,
            double? brakeTemperatureIndicationPriorToLanding = null)
        {
            // ABP's Check.NotNull throws ArgumentNullException naming the parameter, so a null
            // required argument fails before any database call.
            Check.NotNull(acType, nameof(acType));
            Check.NotNull(engineType, nameof(engineType));
            Check.NotNull(selectedMaxComputationalWeightFlag, nameof(selectedMaxComputationalWeightFlag));
            Check.NotNull(forwardCenterOfGravityPositionLimitFlag, nameof(forwardCenterOfGravityPositionLimitFlag));
            Check.NotNull(thresholdSpeedFlag, nameof(thresholdSpeedFlag));
            Check.NotNull(approachClimbGrossGradientFlag, nameof(approachClimbGrossGradientFlag));
            Check.NotNull(landingClimbGrossGradientFlag, nameof(landingClimbGrossGradientFlag));
            Check.NotNull(landingClimbSpeedFlag, nameof(landingClimbSpeedFlag));

            // Uniqueness rule: only one Poptl per AcType and EngineType. For example, a second
            // create for a pair already stored reaches the exception below and nothing is
            // inserted.
            var exist = await PoptlRepository
                .AnyAsync(x => x.AcType == acType && x.EngineType == engineType).ConfigureAwait(false);
            if (exist)
            {
                // The message comes from the GivenEntityAlreadyExist resource filled with the
                // localized Poptl name, and the exception is logged at Warning rather than Error
                // level.
                throw new UserFriendlyException(L["GivenEntityAlreadyExist", L["Poptl"]], logLevel: LogLevel.Warning);
            }

            // The id is generated here by GuidGenerator; the argument order must match Poptl's
            // positional constructor parameters.
            var poptl = new Poptl(
                GuidGenerator.Create(),
                acType,
                engineType,
                selectedMaxComputationalWeightFlag,
                forwardCenterOfGravityPositionLimitFlag,
                thresholdSpeedFlag,
                approachClimbGrossGradientFlag,
                landingClimbGrossGradientFlag,
                landingClimbSpeedFlag,
                selectedMaxComputationalWeightInKilograms,
                thresholdSpeedIncrementInKt,
                approachClimbGrossGradientValue,
                approachClimbSpeedFlagOfOpts034,
                approachClimbSpeedFlagOfOpts013,
                approachClimbSpeedIncrementOrFixedSpeedInKt,
                landingClimbGrossGradientValue,
                landingClimbSpeedIncrementOrFixedSpeedInKt,
                airplaneCenterOfGravity,
                landingDistanceCalculationMode,
                brakeTemperatureIndicationPriorToLanding);

            await PoptlRepository.InsertAsync(poptl).ConfigureAwait(false);

            // Runs only after the insert, so the snapshot manager is asked about an id whose row
            // already exists; the returned item is discarded.
            await PoptlSnapshotManager.GetOrAddAsync(poptl.Id).ConfigureAwait(false);

            return poptl;
        }

        /// <summary>
        /// Replaces every editable field of an existing Poptl. AcType and EngineType are not
        /// parameters, so the pair checked in CreateAsync cannot change here. Omitted optional
        /// values arrive as null and overwrite stored values, so a caller must pass every value it
        /// wants to keep.
        /// </summary>
        public async Task<Poptl> UpdateAsync(Guid id,
            [NotNull] SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
            [NotNull] ForwardCenterOfGravityPositionLimitFlag2 forwardCenterOfGravityPositionLimitFlag,
            [NotNull] ThresholdSpeedFlag thresholdSpeedFlag,
            [NotNull] ApproachClimbGrossGradientFlag approachClimbGrossGradientFlag,
            [NotNull] LandingClimbGrossGradientFlag landingClimbGrossGradientFlag,
            [NotNull] LandingClimbSpeedFlag landingClimbSpeedFlag,
            double? selectedMaxComputationalWeightInKilograms = null,
            double? thresholdSpeedIncrementInKt = null,
            double? approachClimbGrossGradientValue = null,
            ApproachClimbSpeedFlagOfOpts034? approachClimbSpeedFlagOfOpts034 = null,
            ApproachClimbSpeedFlagOfOpts013? approachClimbSpeedFlagOfOpts013 = null,
            double? approachClimbSpeedIncrementOrFixedSpeedInKt = null,
            double? landingClimbGrossGradientValue = null,
            double? landingClimbSpeedIncrementOrFixedSpeedInKt = null,
            double? airplaneCenterOfGravity = null,
            LandingDistanceCalculationMode? landingDistanceCalculationMode = null,
            double? brakeTemperatureIndicationPriorToLanding = null)
        {
            Check.NotNull(selectedMaxComputationalWeightFlag, nameof(selectedMaxComputationalWeightFlag));
            Check.NotNull(forwardCenterOfGravityPositionLimitFlag, nameof(forwardCenterOfGravityPositionLimitFlag));
            Check.NotNull(thresholdSpeedFlag, nameof(thresholdSpeedFlag));
            Check.NotNull(approachClimbGrossGradientFlag, nameof(approachClimbGrossGradientFlag));
            Check.NotNull(landingClimbGrossGradientFlag, nameof(landingClimbGrossGradientFlag));
            Check.NotNull(landingClimbSpeedFlag, nameof(landingClimbSpeedFlag));

            // ABP's GetAsync throws EntityNotFoundException when no row has this id, so a missing
            // Poptl stops the update before anything changes.
            var poptlInDb = await PoptlRepository.GetAsync(id).ConfigureAwait(false);

            // A throwaway Poptl holding the requested state under the stored AcType and
            // EngineType, with a new Guid unlike poptlInDb.Id; it is never inserted and serves
            // only the comparison below.
            var tmpPoptl = new Poptl(
                GuidGenerator.Create(),
                poptlInDb.AcType,
                poptlInDb.EngineType,
                selectedMaxComputationalWeightFlag,
                forwardCenterOfGravityPositionLimitFlag,
                thresholdSpeedFlag,
                approachClimbGrossGradientFlag,
                landingClimbGrossGradientFlag,
                landingClimbSpeedFlag,
                selectedMaxComputationalWeightInKilograms,
                thresholdSpeedIncrementInKt,
                approachClimbGrossGradientValue,
                approachClimbSpeedFlagOfOpts034,
                approachClimbSpeedFlagOfOpts013,
                approachClimbSpeedIncrementOrFixedSpeedInKt,
                landingClimbGrossGradientValue,
                landingClimbSpeedIncrementOrFixedSpeedInKt,
                airplaneCenterOfGravity,
                landingDistanceCalculationMode,
                brakeTemperatureIndicationPriorToLanding);

            // When requested and stored state compare equal, the stored entity is returned
            // untouched: no snapshot is requested, nothing is written and nothing is un-anchored.
            if (ComparerFactory.IsEqual(tmpPoptl, poptlInDb))
            {
                return poptlInDb;
            }

            // Must come before the assignments below, while poptlInDb still holds the old values,
            // so anything the snapshot manager reads from the entity reflects the state being
            // replaced.
            await PoptlSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);

            // The seventeen assignments mirror the parameters one to one; a value added to Poptl
            // needs a line here as well as in tmpPoptl, or it would be compared but never saved.
            poptlInDb.SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
            poptlInDb.ForwardCenterOfGravityPositionLimitFlag = forwardCenterOfGravityPositionLimitFlag;
            poptlInDb.ThresholdSpeedFlag = thresholdSpeedFlag;
            poptlInDb.ApproachClimbGrossGradientFlag = approachClimbGrossGradientFlag;
            poptlInDb.LandingClimbGrossGradientFlag = landingClimbGrossGradientFlag;
            poptlInDb.LandingClimbSpeedFlag = landingClimbSpeedFlag;
            poptlInDb.SelectedMaxComputationalWeightInKilograms = selectedMaxComputationalWeightInKilograms;
            poptlInDb.ThresholdSpeedIncrementInKt = thresholdSpeedIncrementInKt;
            poptlInDb.ApproachClimbGrossGradientValue = approachClimbGrossGradientValue;
            poptlInDb.ApproachClimbSpeedFlagOfOpts034 = approachClimbSpeedFlagOfOpts034;
            poptlInDb.ApproachClimbSpeedFlagOfOpts013 = approachClimbSpeedFlagOfOpts013;
            poptlInDb.ApproachClimbSpeedIncrementOrFixedSpeedInKt = approachClimbSpeedIncrementOrFixedSpeedInKt;
            poptlInDb.LandingClimbGrossGradientValue = landingClimbGrossGradientValue;
            poptlInDb.LandingClimbSpeedIncrementOrFixedSpeedInKt = landingClimbSpeedIncrementOrFixedSpeedInKt;
            poptlInDb.AirplaneCenterOfGravity = airplaneCenterOfGravity;
            poptlInDb.LandingDistanceCalculationMode = landingDistanceCalculationMode;
            poptlInDb.BrakeTemperatureIndicationPriorToLanding = brakeTemperatureIndicationPriorToLanding;
            await PoptlRepository.UpdateAsync(poptlInDb).ConfigureAwait(false);

            // The null-forgiving operator only silences the compiler: if LastModificationTime is
            // still null after the update, .Value throws InvalidOperationException.
            await PoptlSnapshotManager.UnAnchorLatestSnapshotAsync(id, poptlInDb.LastModificationTime!.Value)
                .ConfigureAwait(false);

            return poptlInDb;
        }

        /// <summary>
        /// Four ordered steps: load the row, which throws if it is missing; request a snapshot of
        /// its current state; delete it; then un-anchor the latest snapshot.
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            var poptl = await PoptlRepository.GetAsync(id).ConfigureAwait(false);

            await PoptlSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);
            await PoptlRepository.DeleteAsync(poptl).ConfigureAwait(false);
            // Reads DeletionTime from the same instance passed to DeleteAsync, so it relies on the
            // delete setting that property; if it stays null, .Value throws
            // InvalidOperationException.
            await PoptlSnapshotManager.UnAnchorLatestSnapshotAsync(id, poptl.DeletionTime!.Value).ConfigureAwait(false);
        }
    }
}
