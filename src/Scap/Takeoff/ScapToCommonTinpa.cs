namespace IxbeRio.ScapBoeing.Scap.Takeoff;

/// <summary>
///     The class is stand for TAKEOFF COMMON TINPA
/// </summary>
public class ScapToCommonTinpa : IHasScapItems, IHasScapElements
{
    /// <inheritdoc />
    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    /// <inheritdoc />
    public string ArrayName => "TINPA";

    /// <summary>
    ///     Manufacturer's Module ID.
    /// </summary>
    [ScapElement("MMID", Description = "Manufacturer's Module ID")]
    public string ManufacturerModuleId { get; protected set; } = "BTM";

    /// <summary>
    ///     Type of Aircraft
    /// </summary>
    [ScapElement("ACTYPE", Description = "AIRCRAFT TYPE")]
    public AcType AcType { get; protected set; }

    /// <summary>
    ///     Type of Engine
    /// </summary>
    [ScapElement("ENGTYP", Description = "ENGINE TYPE")]
    public EngineType EngineType { get; protected set; }

    /// <summary>
    ///     Type of brakes
    /// </summary>
    [ScapElement("BRAKES", Description = "BRAKES TYPE")]
    public BrakesType BrakesType { get; protected set; }

    /// <summary>
    ///     Certification Basis
    /// </summary>
    [ScapElement("CERTIF", Description = "Certification Basis")]
    public CertificationBasis CertificationBasis { get; protected set; }

    /// <summary>
    ///     Revision Number
    /// </summary>
    [ScapElement("REVNBR", Description = "REVISION NUMBER")]
    public string RevisionNumber { get; protected set; }

    /// <summary>
    ///     Manufacturer Database Identification Code
    /// </summary>
    [ScapElement("ACMDBI", Description = "MANUFACTURER DATABASE IDENTIFICATION CODE")]
    public string ManufacturerDatabaseIdentificationCode { get; protected set; }

    /// <summary>
    ///     AIRPORT IDENTIFICATION
    /// </summary>
    [ScapElement("APTIDT", Description = "AIRPORT IDENTIFICATION")]
    public string AirportIdentification { get; protected set; }

    /// <summary>
    ///     Airport Id
    /// </summary>
    public Guid? AirportId { get; set; }

    /// <summary>
    /// Sets the airport code and id together. A later call replaces both, and a null airportId
    /// clears any id set before.
    /// </summary>
    public ScapToCommonTinpa WithAirportIdentification(string airportIdentification, Guid? airportId = null)
    {
        // A null, empty or whitespace code throws here, so an object that passed through this
        // method always has a usable airport identification.
        Check.NotNullOrWhiteSpace(airportIdentification, nameof(airportIdentification));
        AirportIdentification = airportIdentification;
        AirportId = airportId;
        return this;
    }

    /// <summary>
    ///     Initial a new instance of class <see cref="ScapToCommonTinpa"/>.
    /// </summary>
    public ScapToCommonTinpa(AcType acType,
        EngineType engineType,
        BrakesType brakesType,
        CertificationBasis certificationBasis,
        string revisionNumber,
        string manufacturerDatabaseIdentificationCode)
    {
        // Stores the values unchecked. AirportIdentification stays unset until
        // WithAirportIdentification is called.
        AcType = acType;
        EngineType = engineType;
        BrakesType = brakesType;
        CertificationBasis = certificationBasis;
        RevisionNumber = revisionNumber;
        ManufacturerDatabaseIdentificationCode = manufacturerDatabaseIdentificationCode;
    }

    /// <summary>
    ///     Initial a new instance of class <see cref="ScapToCommonTinpa"/>.
    /// </summary>
    public ScapToCommonTinpa()
    {

    }
}
