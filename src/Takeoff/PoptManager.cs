/*
 * Manages Popt records, each identified by a pair of aircraft type and engine type, and keeps the
 * repository and a snapshot store in step. Reads go only to the snapshot manager, which looks up
 * the item matching the pair, optionally as of a given time. Every write is saved to the
 * repository at once. Update and delete call the snapshot manager's GetOrAddAsync while the stored
 * row still holds its old state. After saving, they call UnAnchorLatestSnapshotAsync with the
 * timestamp the save produced. Creation refuses a second record for an existing pair, and update
 * keeps the pair fixed while replacing every other setting passed in.
 */
using System;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.Extensions.Localization;
using IxbeRio.ObjectsComparer;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Localization;
using IxbeRio.ScapBoeing.Takeoff.Caching;
using IxbeRio.ScapBoeing.Takeoff.Managers;
using IxbeRio.ScapBoeing.Scap;

using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapBoeing.Takeoff;

/// <summary>
/// Domain service that is the single entry point, within this class, for writing Popt rows. Each
/// method pairs repository calls with snapshot calls in a set order.
/// </summary>
public class PoptManager : DomainService, IPoptManager
{
    /// <summary>
    /// Localizer for user-facing error text. Like the properties below, it is resolved through
    /// ABP's lazy service provider when first read, not injected through the constructor.
    /// </summary>
    protected IStringLocalizer<ScapBoeingResource> L => LazyServiceProvider.LazyGetRequiredService<IStringLocalizer<ScapBoeingResource>>();
    /// <summary>
    /// Used only by UpdateAsync to tell whether the submitted values differ from the stored ones.
    /// </summary>
    protected IObjectsComparerFactory ComparerFactory => LazyServiceProvider.LazyGetRequiredService<IObjectsComparerFactory>();

    /// <summary>
    /// Repository for Popt rows; every write below passes autoSave true, so changes are flushed
    /// before the next step runs.
    /// </summary>
    protected IPoptRepository PoptRepository => LazyServiceProvider.LazyGetRequiredService<IPoptRepository>();

    /// <summary>
    /// Snapshot manager shared by all four methods. Reads are served from it, and writes notify it
    /// before and after the repository change.
    /// </summary>
    protected IPoptSnapshotManager PoptSnapshotManager => LazyServiceProvider.LazyGetRequiredService<IPoptSnapshotManager>();

    /// <summary>
    /// Returns the cached item for one aircraft/engine pair rather than the entity. retrieveTime is
    /// passed through unchanged and is null when omitted.
    /// </summary>
    public async Task<PoptCacheItem> GetPoptAsync([NotNull] AcType acType, [NotNull] EngineType engineType,DateTime? retrieveTime = null)
    {
        // The predicate matches both AcType and EngineType, the same pair CreateAsync keeps
        // unique, so at most one stored record should fit it.
        return await PoptSnapshotManager.GetOrAddAsync(_ => _.AcType == acType && _.EngineType == engineType,
            retrieveTime).ConfigureAwait(false);
    }

    /// <summary>
    /// Creates the single Popt for an aircraft/engine pair from the full set of takeoff settings,
    /// saves it, and registers it with the snapshot manager. Optional settings default to null and
    /// are stored as given.
    /// </summary>
    public async Task<Popt> CreateAsync([NotNull] AcType acType,[NotNull] EngineType engineType,[NotNull] V1VrRangeChoice v1VrRangeChoice,[NotNull] V1VrChoice v1VrChoice,[NotNull] ImprovedClimbChoice improvedClimbChoice,int improvedClimbValue,[NotNull] TakeoffFlightPath takeoffFlightPath,double alignmentAllowanceForToraTodaInMeters,double alignmentAllowanceForAsdaInMeters,[NotNull] FixedGrossLevelOffHeightFlag fixedGrossLevelOffHeightFlag,[NotNull] SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,[NotNull] TakeoffThrustTimeLimit takeoffThrustTimeLimit,[NotNull] ImprovedClimbRangeChoice improvedClimbRangeChoice,[NotNull] OutputDistanceAdjustmentFlag outputDistanceAdjustmentFlag,[NotNull] LowestLimitOrFixedGrossLevelOffHeightType lowestLimitOrFixedGrossLevelOffHeightType,[NotNull] DividedClimbRunwayLimitedWeightFlag dividedClimbRunwayLimitedWeightFlag,[NotNull] AccountForContaminantDragDuringRtoOperation accountForContaminantDragDuringRtoOperation,double? v1VrRangeMinValue=null,double? v1VrRangeMaxValue=null,double? fixedV1ValueInKtOrV1VrRatio=null,double? lowestLimitGrossLevelOffHeightInFeet=null,double? selectedMaxComputationalWeightInKilograms=null,DeratedTakeoffThrustLevelOfB24? deratedTakeoffThrustLevelOfB24=null,DeratedTakeoffThrustLevelOfB24A? deratedTakeoffThrustLevelOfB24A=null,DeratedTakeoffThrustLevelOfB26? deratedTakeoffThrustLevelOfB26=null,int? deratedTakeoffThrustLevelOfB28=null,int? improvedClimbRangeMinValue=null,int? improvedClimbRangeMaxValue=null,ForwardCenterOfGravityPositionLimitFlag4? forwardCenterOfGravityPositionLimitFlag4=null,ForwardCenterOfGravityPositionLimitFlag2? forwardCenterOfGravityPositionLimitFlag2=null,double? airplaneCenterOfGravity=null,DryCheckDeactivation? dryCheckDeactivation=null,UseMfrRecommendedAlignmentDistancesFlag? useMfrRecommendedAlignmentDistancesFlag=null,AssumedTemperatureMaxThrustPowerReduction? assumedTemperatureMaxThrustPowerReduction=null,MaxUsableAssumedTemperatureCalculation? maxUsableAssumedTemperatureCalculation=null)
    {
        // Check.NotNull throws ArgumentNullException naming the parameter. Only reference-typed
        // required settings are checked here. The plain numbers and the nullable optional values
        // are not checked.
        Check.NotNull(acType,nameof(acType));
        Check.NotNull(engineType,nameof(engineType));
        Check.NotNull(v1VrRangeChoice,nameof(v1VrRangeChoice));
        Check.NotNull(v1VrChoice,nameof(v1VrChoice));
        Check.NotNull(improvedClimbChoice,nameof(improvedClimbChoice));
        Check.NotNull(takeoffFlightPath,nameof(takeoffFlightPath));
        Check.NotNull(fixedGrossLevelOffHeightFlag,nameof(fixedGrossLevelOffHeightFlag));
        Check.NotNull(selectedMaxComputationalWeightFlag,nameof(selectedMaxComputationalWeightFlag));
        Check.NotNull(takeoffThrustTimeLimit,nameof(takeoffThrustTimeLimit));
        Check.NotNull(improvedClimbRangeChoice,nameof(improvedClimbRangeChoice));
        Check.NotNull(outputDistanceAdjustmentFlag,nameof(outputDistanceAdjustmentFlag));
        Check.NotNull(lowestLimitOrFixedGrossLevelOffHeightType,nameof(lowestLimitOrFixedGrossLevelOffHeightType));
        Check.NotNull(dividedClimbRunwayLimitedWeightFlag,nameof(dividedClimbRunwayLimitedWeightFlag));
        Check.NotNull(accountForContaminantDragDuringRtoOperation,nameof(accountForContaminantDragDuringRtoOperation));

        // Uniqueness is per pair: creating for aircraft A with engine E fails if A/E already
        // exists, but A with engine F is allowed. The check runs before any id is generated or row
        // inserted.
        if (await PoptRepository.AnyAsync(_ => _.AcType == acType && _.EngineType == engineType).ConfigureAwait(false))
        {
            // The message is a localized template filled with the localized entity name. A
            // UserFriendlyException lets ABP show that text to the caller.
            throw new UserFriendlyException(L["GivenEntityAlreadyExist", L["Popt"]]);
        }
        
        // The id comes from ABP's GuidGenerator; every other value is copied unchanged from the
        // arguments.
        var popt = new Popt(  
            id: GuidGenerator.Create() ,
            acType: acType,
            engineType: engineType,
            v1VrRangeChoice: v1VrRangeChoice,
            v1VrChoice: v1VrChoice,
            improvedClimbChoice: improvedClimbChoice,
            improvedClimbValue: improvedClimbValue,
            takeoffFlightPath: takeoffFlightPath,
            alignmentAllowanceForToraTodaInMeters: alignmentAllowanceForToraTodaInMeters,
            alignmentAllowanceForAsdaInMeters: alignmentAllowanceForAsdaInMeters,
            fixedGrossLevelOffHeightFlag: fixedGrossLevelOffHeightFlag,
            selectedMaxComputationalWeightFlag: selectedMaxComputationalWeightFlag,
            takeoffThrustTimeLimit: takeoffThrustTimeLimit,
            improvedClimbRangeChoice: improvedClimbRangeChoice,
            outputDistanceAdjustmentFlag: outputDistanceAdjustmentFlag,
            lowestLimitOrFixedGrossLevelOffHeightType: lowestLimitOrFixedGrossLevelOffHeightType,
            dividedClimbRunwayLimitedWeightFlag: dividedClimbRunwayLimitedWeightFlag,
            accountForContaminantDragDuringRtoOperation: accountForContaminantDragDuringRtoOperation,
            v1VrRangeMinValue: v1VrRangeMinValue,
            v1VrRangeMaxValue: v1VrRangeMaxValue,
            fixedV1ValueInKtOrV1VrRatio: fixedV1ValueInKtOrV1VrRatio,
            lowestLimitGrossLevelOffHeightInFeet: lowestLimitGrossLevelOffHeightInFeet,
            selectedMaxComputationalWeightInKilograms: selectedMaxComputationalWeightInKilograms,
            deratedTakeoffThrustLevelOfB24: deratedTakeoffThrustLevelOfB24,
            deratedTakeoffThrustLevelOfB24A: deratedTakeoffThrustLevelOfB24A,
            deratedTakeoffThrustLevelOfB26: deratedTakeoffThrustLevelOfB26,
            deratedTakeoffThrustLevelOfB28: deratedTakeoffThrustLevelOfB28,
            improvedClimbRangeMinValue: improvedClimbRangeMinValue,
            improvedClimbRangeMaxValue: improvedClimbRangeMaxValue,
            forwardCenterOfGravityPositionLimitFlag4: forwardCenterOfGravityPositionLimitFlag4,
            forwardCenterOfGravityPositionLimitFlag2: forwardCenterOfGravityPositionLimitFlag2,
            airplaneCenterOfGravity: airplaneCenterOfGravity,
            dryCheckDeactivation: dryCheckDeactivation,
            useMfrRecommendedAlignmentDistancesFlag: useMfrRecommendedAlignmentDistancesFlag,
            assumedTemperatureMaxThrustPowerReduction: assumedTemperatureMaxThrustPowerReduction,
            maxUsableAssumedTemperatureCalculation: maxUsableAssumedTemperatureCalculation);
        
        // autoSave true writes the row immediately, so it exists in the database before the
        // snapshot manager is asked about this id.
        await PoptRepository.InsertAsync(popt, true).ConfigureAwait(false);
        
        // Registers a snapshot for the new id straight after the insert. The returned cache item
        // is not used; the entity itself is returned.
        await PoptSnapshotManager.GetOrAddAsync(popt.Id).ConfigureAwait(false);

        return popt;
    }
    
    /// <summary>
    /// Replaces every setting of an existing Popt except its aircraft and engine type. It skips all
    /// writes when nothing changed, and otherwise notifies the snapshot manager around the save.
    /// </summary>
    public async Task<Popt> UpdateAsync([NotNull] Guid id,[NotNull] V1VrRangeChoice v1VrRangeChoice,[NotNull] V1VrChoice v1VrChoice,[NotNull] ImprovedClimbChoice improvedClimbChoice,int improvedClimbValue,[NotNull] TakeoffFlightPath takeoffFlightPath,double alignmentAllowanceForToraTodaInMeters,double alignmentAllowanceForAsdaInMeters,[NotNull] FixedGrossLevelOffHeightFlag fixedGrossLevelOffHeightFlag,[NotNull] SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,[NotNull] TakeoffThrustTimeLimit takeoffThrustTimeLimit,[NotNull] ImprovedClimbRangeChoice improvedClimbRangeChoice,[NotNull] OutputDistanceAdjustmentFlag outputDistanceAdjustmentFlag,[NotNull] LowestLimitOrFixedGrossLevelOffHeightType lowestLimitOrFixedGrossLevelOffHeightType,[NotNull] DividedClimbRunwayLimitedWeightFlag dividedClimbRunwayLimitedWeightFlag,[NotNull] AccountForContaminantDragDuringRtoOperation accountForContaminantDragDuringRtoOperation,double? v1VrRangeMinValue=null,double? v1VrRangeMaxValue=null,double? fixedV1ValueInKtOrV1VrRatio=null,double? lowestLimitGrossLevelOffHeightInFeet=null,double? selectedMaxComputationalWeightInKilograms=null,DeratedTakeoffThrustLevelOfB24? deratedTakeoffThrustLevelOfB24=null,DeratedTakeoffThrustLevelOfB24A? deratedTakeoffThrustLevelOfB24A=null,DeratedTakeoffThrustLevelOfB26? deratedTakeoffThrustLevelOfB26=null,int? deratedTakeoffThrustLevelOfB28=null,int? improvedClimbRangeMinValue=null,int? improvedClimbRangeMaxValue=null,ForwardCenterOfGravityPositionLimitFlag4? forwardCenterOfGravityPositionLimitFlag4=null,ForwardCenterOfGravityPositionLimitFlag2? forwardCenterOfGravityPositionLimitFlag2=null,double? airplaneCenterOfGravity=null,DryCheckDeactivation? dryCheckDeactivation=null,UseMfrRecommendedAlignmentDistancesFlag? useMfrRecommendedAlignmentDistancesFlag=null,AssumedTemperatureMaxThrustPowerReduction? assumedTemperatureMaxThrustPowerReduction=null,MaxUsableAssumedTemperatureCalculation? maxUsableAssumedTemperatureCalculation=null)
    {
        // Same null checks as CreateAsync, minus the two pair fields, which cannot be changed
        // here.
        Check.NotNull(v1VrRangeChoice,nameof(v1VrRangeChoice));
        Check.NotNull(v1VrChoice,nameof(v1VrChoice));
        Check.NotNull(improvedClimbChoice,nameof(improvedClimbChoice));
        Check.NotNull(takeoffFlightPath,nameof(takeoffFlightPath));
        Check.NotNull(fixedGrossLevelOffHeightFlag,nameof(fixedGrossLevelOffHeightFlag));
        Check.NotNull(selectedMaxComputationalWeightFlag,nameof(selectedMaxComputationalWeightFlag));
        Check.NotNull(takeoffThrustTimeLimit,nameof(takeoffThrustTimeLimit));
        Check.NotNull(improvedClimbRangeChoice,nameof(improvedClimbRangeChoice));
        Check.NotNull(outputDistanceAdjustmentFlag,nameof(outputDistanceAdjustmentFlag));
        Check.NotNull(lowestLimitOrFixedGrossLevelOffHeightType,nameof(lowestLimitOrFixedGrossLevelOffHeightType));
        Check.NotNull(dividedClimbRunwayLimitedWeightFlag,nameof(dividedClimbRunwayLimitedWeightFlag));
        Check.NotNull(accountForContaminantDragDuringRtoOperation,nameof(accountForContaminantDragDuringRtoOperation));

        // ABP's GetAsync throws EntityNotFoundException for an unknown id, so nothing below runs
        // and no snapshot is touched in that case.
        var poptInDb = await PoptRepository.GetAsync(id).ConfigureAwait(false);
        
        // Throwaway entity used only for the equality test below and never saved. Its pair is
        // copied from the stored row so that the pair cannot show up as a difference.
        var popt = new Popt(  
            id: GuidGenerator.Create() ,
            acType: poptInDb.AcType,
            engineType: poptInDb.EngineType,
            v1VrRangeChoice: v1VrRangeChoice,
            v1VrChoice: v1VrChoice,
            improvedClimbChoice: improvedClimbChoice,
            improvedClimbValue: improvedClimbValue,
            takeoffFlightPath: takeoffFlightPath,
            alignmentAllowanceForToraTodaInMeters: alignmentAllowanceForToraTodaInMeters,
            alignmentAllowanceForAsdaInMeters: alignmentAllowanceForAsdaInMeters,
            fixedGrossLevelOffHeightFlag: fixedGrossLevelOffHeightFlag,
            selectedMaxComputationalWeightFlag: selectedMaxComputationalWeightFlag,
            takeoffThrustTimeLimit: takeoffThrustTimeLimit,
            improvedClimbRangeChoice: improvedClimbRangeChoice,
            outputDistanceAdjustmentFlag: outputDistanceAdjustmentFlag,
            lowestLimitOrFixedGrossLevelOffHeightType: lowestLimitOrFixedGrossLevelOffHeightType,
            dividedClimbRunwayLimitedWeightFlag: dividedClimbRunwayLimitedWeightFlag,
            accountForContaminantDragDuringRtoOperation: accountForContaminantDragDuringRtoOperation,
            v1VrRangeMinValue: v1VrRangeMinValue,
            v1VrRangeMaxValue: v1VrRangeMaxValue,
            fixedV1ValueInKtOrV1VrRatio: fixedV1ValueInKtOrV1VrRatio,
            lowestLimitGrossLevelOffHeightInFeet: lowestLimitGrossLevelOffHeightInFeet,
            selectedMaxComputationalWeightInKilograms: selectedMaxComputationalWeightInKilograms,
            deratedTakeoffThrustLevelOfB24: deratedTakeoffThrustLevelOfB24,
            deratedTakeoffThrustLevelOfB24A: deratedTakeoffThrustLevelOfB24A,
            deratedTakeoffThrustLevelOfB26: deratedTakeoffThrustLevelOfB26,
            deratedTakeoffThrustLevelOfB28: deratedTakeoffThrustLevelOfB28,
            improvedClimbRangeMinValue: improvedClimbRangeMinValue,
            improvedClimbRangeMaxValue: improvedClimbRangeMaxValue,
            forwardCenterOfGravityPositionLimitFlag4: forwardCenterOfGravityPositionLimitFlag4,
            forwardCenterOfGravityPositionLimitFlag2: forwardCenterOfGravityPositionLimitFlag2,
            airplaneCenterOfGravity: airplaneCenterOfGravity,
            dryCheckDeactivation: dryCheckDeactivation,
            useMfrRecommendedAlignmentDistancesFlag: useMfrRecommendedAlignmentDistancesFlag,
            assumedTemperatureMaxThrustPowerReduction: assumedTemperatureMaxThrustPowerReduction,
            maxUsableAssumedTemperatureCalculation: maxUsableAssumedTemperatureCalculation);
        
        // If every submitted value matches the stored row, the stored entity is returned with no
        // snapshot call and no write. For example, resubmitting an unchanged form costs only this
        // read and comparison.
        if(ComparerFactory.IsEqual(popt,poptInDb)) return poptInDb;
        
        // Called while poptInDb still holds the values being replaced, so the snapshot manager
        // sees the pre-update state of this id. Moving this after the assignments would lose that
        // ordering.
        await PoptSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);
        
        // AcType and EngineType are never assigned, which keeps the uniqueness rule from
        // CreateAsync intact without a second AnyAsync check.
        poptInDb.V1VrRangeChoice = v1VrRangeChoice;
        poptInDb.V1VrChoice = v1VrChoice;
        poptInDb.ImprovedClimbChoice = improvedClimbChoice;
        poptInDb.ImprovedClimbValue = improvedClimbValue;
        poptInDb.TakeoffFlightPath = takeoffFlightPath;
        poptInDb.AlignmentAllowanceForToraTodaInMeters = alignmentAllowanceForToraTodaInMeters;
        poptInDb.AlignmentAllowanceForAsdaInMeters = alignmentAllowanceForAsdaInMeters;
        poptInDb.FixedGrossLevelOffHeightFlag = fixedGrossLevelOffHeightFlag;
        poptInDb.SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
        poptInDb.TakeoffThrustTimeLimit = takeoffThrustTimeLimit;
        poptInDb.ImprovedClimbRangeChoice = improvedClimbRangeChoice;
        poptInDb.OutputDistanceAdjustmentFlag = outputDistanceAdjustmentFlag;
        poptInDb.LowestLimitOrFixedGrossLevelOffHeightType = lowestLimitOrFixedGrossLevelOffHeightType;
        poptInDb.DividedClimbRunwayLimitedWeightFlag = dividedClimbRunwayLimitedWeightFlag;
        poptInDb.UseMfrRecommendedAlignmentDistancesFlag = useMfrRecommendedAlignmentDistancesFlag;
        poptInDb.AccountForContaminantDragDuringRtoOperation = accountForContaminantDragDuringRtoOperation;
        poptInDb.V1VrRangeMinValue = v1VrRangeMinValue;
        poptInDb.V1VrRangeMaxValue = v1VrRangeMaxValue;
        poptInDb.FixedV1ValueInKtOrV1VrRatio = fixedV1ValueInKtOrV1VrRatio;
        poptInDb.LowestLimitGrossLevelOffHeightInFeet = lowestLimitGrossLevelOffHeightInFeet;
        poptInDb.SelectedMaxComputationalWeightInKilograms = selectedMaxComputationalWeightInKilograms;
        poptInDb.DeratedTakeoffThrustLevelOfB24 = deratedTakeoffThrustLevelOfB24;
        poptInDb.DeratedTakeoffThrustLevelOfB24A = deratedTakeoffThrustLevelOfB24A;
        poptInDb.DeratedTakeoffThrustLevelOfB26 = deratedTakeoffThrustLevelOfB26;
        poptInDb.DeratedTakeoffThrustLevelOfB28 = deratedTakeoffThrustLevelOfB28;
        poptInDb.ImprovedClimbRangeMinValue = improvedClimbRangeMinValue;
        poptInDb.ImprovedClimbRangeMaxValue = improvedClimbRangeMaxValue;
        poptInDb.ForwardCenterOfGravityPositionLimitFlag4 = forwardCenterOfGravityPositionLimitFlag4;
        poptInDb.ForwardCenterOfGravityPositionLimitFlag2 = forwardCenterOfGravityPositionLimitFlag2;
        poptInDb.AirplaneCenterOfGravity = airplaneCenterOfGravity;
        poptInDb.DryCheckDeactivation = dryCheckDeactivation;
        poptInDb.AssumedTemperatureMaxThrustPowerReduction = assumedTemperatureMaxThrustPowerReduction;
        poptInDb.MaxUsableAssumedTemperatureCalculation = maxUsableAssumedTemperatureCalculation;
        // Saving with autoSave true makes the repository fill LastModificationTime on the tracked
        // entity, which the next line reads.
        await PoptRepository.UpdateAsync(poptInDb, true).ConfigureAwait(false);
        
        // The snapshot manager receives the save time of this change. The ! only silences the
        // compiler; if LastModificationTime were still null, .Value would throw
        // InvalidOperationException after the row was already saved.
        await PoptSnapshotManager.UnAnchorLatestSnapshotAsync(id, poptInDb.LastModificationTime!.Value).ConfigureAwait(false);
        
        return poptInDb;
    }
    
    /// <summary>
    /// Deletes one Popt by id, keeping the snapshot manager informed before and after the
    /// repository delete.
    /// </summary>
    public async Task DeleteAsync([NotNull] Guid id)
    {
        // Loads the entity first; an unknown id throws here, before any snapshot work.
        var popt = await PoptRepository.GetAsync(id).ConfigureAwait(false);

        // Called while the row still exists, mirroring the step taken in UpdateAsync before the
        // change.
        await PoptSnapshotManager.GetOrAddAsync(id).ConfigureAwait(false);
        
        // autoSave true applies the delete at once. The next line expects DeletionTime to be set
        // on the entity afterwards.
        await PoptRepository.DeleteAsync(popt, true).ConfigureAwait(false);
        
        // The snapshot manager receives the deletion time. If DeletionTime stayed null, .Value
        // would throw InvalidOperationException after the delete had already been saved.
        await PoptSnapshotManager.UnAnchorLatestSnapshotAsync(id, popt.DeletionTime!.Value).ConfigureAwait(false);
    }
}
