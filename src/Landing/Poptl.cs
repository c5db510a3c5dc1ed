/*
 * Stores the landing program option values for one aircraft type and engine type as a
 * tenant-scoped, fully audited aggregate root. Most settings are a required flag paired with a
 * nullable number, such as ThresholdSpeedFlag with ThresholdSpeedIncrementInKt. The full
 * constructor requires the type, the engine and six flags. It makes every number and the remaining
 * enum-typed settings optional. Neither constructor sets TenantId.
 */
using System;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapBoeing.Landing;

public class Poptl: FullAuditedAggregateRoot<Guid>, IMultiTenant
{

    #region base type

    public virtual Guid? TenantId { get; set; }

    public virtual AcType AcType { get; set; }

    public virtual EngineType EngineType { get; set; }

    /// <summary>
    /// This flag is required while its companion weight is nullable, and nothing here checks that
    /// the two agree.
    /// </summary>
    public virtual SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; set; }  


    public virtual double? SelectedMaxComputationalWeightInKilograms { get; set; } 

    public virtual ForwardCenterOfGravityPositionLimitFlag2 ForwardCenterOfGravityPositionLimitFlag { get; set; }  

    public virtual ThresholdSpeedFlag ThresholdSpeedFlag { get; set; }

    public virtual double? ThresholdSpeedIncrementInKt { get; set; }

    public virtual ApproachClimbGrossGradientFlag ApproachClimbGrossGradientFlag {  get; set; }

    public virtual double? ApproachClimbGrossGradientValue { get; set; }

    /// <summary>
    /// Two different approach climb speed flag types are held, each nullable. The constructor
    /// stores both as given and does not require exactly one of them to be set.
    /// </summary>
    public virtual ApproachClimbSpeedFlagOfOpts034? ApproachClimbSpeedFlagOfOpts034 { get; set; }

    public virtual ApproachClimbSpeedFlagOfOpts013? ApproachClimbSpeedFlagOfOpts013 { get; set; }

    /// <summary>
    /// A single nullable number serves as the approach climb speed value whichever of the two flags
    /// above is set, and nothing in this class links it to either of them.
    /// </summary>
    public virtual double? ApproachClimbSpeedIncrementOrFixedSpeedInKt {  get; set; }

    public virtual LandingClimbGrossGradientFlag LandingClimbGrossGradientFlag { get; set; }

    public virtual double? LandingClimbGrossGradientValue {  get; set; }

    public virtual LandingClimbSpeedFlag LandingClimbSpeedFlag {  get; set; }

    public virtual double? LandingClimbSpeedIncrementOrFixedSpeedInKt {  get; set; }

    /// <summary>
    /// Optional; no range is enforced on it here.
    /// </summary>
    public virtual double? AirplaneCenterOfGravity {  get; set; }

    public virtual LandingDistanceCalculationMode? LandingDistanceCalculationMode { get; set; }

    public virtual double? BrakeTemperatureIndicationPriorToLanding {  get; set; }

    #endregion base type

    #region Constructors

    /// <summary>
    /// Leaves every flag at its zero enum value and every nullable setting at null.
    /// </summary>
    public Poptl()
    {
    }

    /// <summary>
    /// The identifiers and six flags are required. Every numeric value and the optional enum
    /// settings default to null, and the id is passed to the audited base.
    /// </summary>
    public Poptl(
        Guid id,
        AcType acType,
        EngineType engineType,
        SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
        ForwardCenterOfGravityPositionLimitFlag2 forwardCenterOfGravityPositionLimitFlag,
        ThresholdSpeedFlag thresholdSpeedFlag,
        ApproachClimbGrossGradientFlag approachClimbGrossGradientFlag,
        LandingClimbGrossGradientFlag landingClimbGrossGradientFlag,
        LandingClimbSpeedFlag landingClimbSpeedFlag,
        double? selectedMaxComputationalWeightInKilograms = null,        
        double? thresholdSpeedIncrementInKt = null,      
        double? approachClimbGrossGradientValue = null,      
        ApproachClimbSpeedFlagOfOpts034? approachClimbSpeedFlagOfOpts034 = null,
        ApproachClimbSpeedFlagOfOpts013? approachClimbSpeedFlagOfOpts013 = null,      
        double? approachClimbSpeedIncrementOrFixedSpeedInKt = null,      
        double? landingClimbGrossGradientValue = null,      
        double? landingClimbSpeedIncrementOrFixedSpeedInKt= null,      
        double? airplaneCenterOfGravity = null,      
        LandingDistanceCalculationMode? landingDistanceCalculationMode= null,
        double? brakeTemperatureIndicationPriorToLanding = null)
        : base(id)
    {
        // Each argument is copied straight to its property with no validation, so a flag and its
        // paired value may disagree, for example a flag set while its number is left null.
        AcType = acType;
        EngineType = engineType;
        SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
        ForwardCenterOfGravityPositionLimitFlag = forwardCenterOfGravityPositionLimitFlag;
        ThresholdSpeedFlag = thresholdSpeedFlag;
        ApproachClimbGrossGradientFlag = approachClimbGrossGradientFlag;
        LandingClimbGrossGradientFlag = landingClimbGrossGradientFlag;
        LandingClimbSpeedFlag = landingClimbSpeedFlag;
        SelectedMaxComputationalWeightInKilograms = selectedMaxComputationalWeightInKilograms;
        ThresholdSpeedIncrementInKt = thresholdSpeedIncrementInKt;
        ApproachClimbGrossGradientValue = approachClimbGrossGradientValue;
        ApproachClimbSpeedFlagOfOpts034 = approachClimbSpeedFlagOfOpts034;
        ApproachClimbSpeedFlagOfOpts013 = approachClimbSpeedFlagOfOpts013;
        ApproachClimbSpeedIncrementOrFixedSpeedInKt = approachClimbSpeedIncrementOrFixedSpeedInKt;
        LandingClimbGrossGradientValue = landingClimbGrossGradientValue;
        LandingClimbSpeedIncrementOrFixedSpeedInKt = landingClimbSpeedIncrementOrFixedSpeedInKt;
        AirplaneCenterOfGravity = airplaneCenterOfGravity;
        LandingDistanceCalculationMode = landingDistanceCalculationMode;
        BrakeTemperatureIndicationPriorToLanding = brakeTemperatureIndicationPriorToLanding;
    }

    #endregion Constructors
}
