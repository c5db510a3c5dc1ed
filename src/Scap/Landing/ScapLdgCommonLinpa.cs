/*
 * Holds the LINPA array for a landing run. Its elements are tagged with short codes and a "{0}"
 * format. The manager fills the aircraft fields by object mapping and then attaches the airport
 * through a chaining call.
 */
using System;
using System.Collections.Generic;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using Volo.Abp;

namespace IxbeRio.ScapBoeing.Scap.Landing;
public class ScapLdgCommonLinpa : IHasScapItems, IHasArrayName, IHasScapElements
{
    public string ArrayName => "LINPA";
    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();
    /// <summary>
    /// Each ScapElement pairs a code such as ACTYPL with the format "{0}", into which the property
    /// value goes.
    /// </summary>
    [ScapElement(
        "ACTYPL", "{0}", Description = "AIRCRAFT TYPE")
    ]
    public AcType AcType { get; protected set; }
    [ScapElement(
        "ENGTYL", "{0}", Description = "ENGINE TYPE")
    ]
    public EngineType EngineType { get; protected set; }
    [ScapElement(
        "BRAKEL", "{0}", Description = "BRAKES TYPE")
    ]
    public BrakesType BrakesType { get; protected set; }
    [ScapElement(
        "CERTIL", "{0}", Description = "Certification Basis")
    ]
    public CertificationBasis CertificationBasis { get; protected set; }
    [ScapElement(
        "REVNBL", "{0}", Description = "REVISION NUMBER")
    ]
    public string RevisionNumber { get; protected set; }
    [ScapElement(
        "AMDBIL", "{0}", Description = "MANUFACTURER DATABASE IDENTIFICATION CODE")
    ]
    public string ManufacturerDatabaseIdentificationCode { get; protected set; }
    [ScapElement(
        "APTIDL", "{0}", Description = "AIRPORT IDENTIFICATION")
    ]
    public string AirportIdentification { get; protected set; }
    /// <summary>
    /// Carries no ScapElement attribute, unlike the airport code it accompanies.
    /// </summary>
    public Guid? AirportId { get; set; }
    /// <summary>
    /// Returns the same instance, so it can be chained right after ObjectMapper.Map.
    /// </summary>
    public ScapLdgCommonLinpa WithAirportIdentification(string airportIdentification, Guid? airportId = null)
    {
        // Check.NotNullOrWhiteSpace throws on null, empty or whitespace input. Neither property
        // changes in that case.
        Check.NotNullOrWhiteSpace(airportIdentification, nameof(airportIdentification));

        AirportIdentification = airportIdentification;
        AirportId = airportId;
        return this;
    }
}
