// Replaces the maker's ScapCommon module (not in this repository): the interfaces the SCAP input,
// section and output classes implement.
using System;
using System.Collections.Generic;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapCommon.Scap.Interface
{
    /// <summary>
    /// A section that carries extra items of its array beside its attributed properties.
    /// </summary>
    public interface IHasScapItems
    {
        ICollection<ScapItem> ScapItems { get; }
    }

    /// <summary>
    /// A section with its own SCAP array name (otherwise the owning property's name is used).
    /// </summary>
    public interface IHasArrayName
    {
        string ArrayName { get; }
    }

    /// <summary>
    /// Marks a class holding <c>[ScapElement]</c> properties.
    /// </summary>
    public interface IHasScapElements
    {
    }

    /// <summary>
    /// Marks a class whose properties are SCAP sections.
    /// </summary>
    public interface IHasScapProperties
    {
    }

    /// <summary>
    /// Marks an input that <c>ToScapCase</c> converts into a <see cref="ScapCase"/>.
    /// </summary>
    public interface IScapCaseConvertible
    {
    }

    /// <summary>
    /// A calculation result read back from a SCAP case.
    /// </summary>
    public interface IScapOut
    {
        ErrorCode ErrorCode { get; }
    }

    public interface IHasMaxWeight
    {
        double? MaxWeight { get; }
    }

    public interface IHasErrorMessages
    {
        ICollection<string> ErrorMessages { get; }
    }

    /// <summary>
    /// Marks a section whose enum options may be tried one by one.
    /// </summary>
    public interface IHasTryAvailableOptionsEnumDividable : IxbeRio.ScapCommon.Dividable.IDividable
    {
    }

    /// <summary>
    /// Wind-component limits (positive magnitudes; null means no limit).
    /// </summary>
    public interface IWindComponentsLimitation
    {
        double? MaxHeadWindComponent { get; }

        double? MaxTailWindComponent { get; }

        double? MaxCrossWindComponent { get; }
    }
}

namespace IxbeRio.ScapCommon.Scap.Data
{
    /// <summary>
    /// The identifier that travels through the SCAP run (as an element) and pairs an output with
    /// its input.
    /// </summary>
    public interface IHasUniIdentifier
    {
        Guid UniIdentifier { get; }
    }

    public interface IHasAirportId
    {
        Guid? AirportId { get; }
    }

    public interface IHasRunwayId
    {
        Guid? RunwayId { get; }
    }

    public interface IHasQfuId
    {
        Guid? QfuId { get; }
    }
}

namespace IxbeRio.ScapCommon.Dividable
{
    /// <summary>
    /// Marks an input that may be divided into several SCAP inputs.
    /// </summary>
    public interface IDividable
    {
    }
}
