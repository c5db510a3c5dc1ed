/*
 * Carries the result of one landing calculation as the CLIMIL array: airport and runway
 * identifiers, a maximum landing weight as item 1 that stays null until assigned, an error code, a
 * unique identifier and error messages, each tagged with its element name. All setters are
 * protected, so only this type or a subclass fills the values; AirportId, RunwayId and QfuId carry
 * no tag.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapBoeing.Scap.Landing
{
    public class ScapLdgOut : IHasScapItems, IHasArrayName, IHasScapElements, IScapOut, IHasAirportId, IHasRunwayId,
        IHasQfuId,
        IHasMaxWeight, IHasErrorMessages, IHasUniIdentifier
    {
        public string ArrayName => "CLIMIL";

        [CanBeNull]
        [ScapElement("APTIDL", "{0}")]
        public string AirportIdentification { get; protected set; }

        [CanBeNull]
        [ScapElement("RWYNBL", "{0}")]
        public string RunwayIdentification { get; protected set; }

        [ScapItem(1, Description = "MAX. LANDING WEIGHT")]
        public double? MaxWeight { get; protected set; }

        [ScapElement("ERFLAL", "{0}")]
        public ErrorCode ErrorCode { get; protected set; }

        public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

        [ScapElement("MISCLL", "{0}", Description = "Unique Identifier")]
        public Guid UniIdentifier { get; protected set; }

        public Guid? AirportId { get; protected set; }
        public Guid? RunwayId { get; protected set; }
        public Guid? QfuId { get; protected set; }

        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        [ScapCollection("ERRMSL", "{0}")]
        public ICollection<string> ErrorMessages { get; protected set; } =
            new List<string>();
    }
}
