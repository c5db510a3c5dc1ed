/*
 * Extends the generic ABP repository for AircraftDatabase with a filtered list query and a count
 * that takes the same filters. Every filter is optional and null by default. The list query adds
 * sorting and paging, and its defaults of skipCount 0 and maxResultCount int.MaxValue request no
 * paging limit.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapBoeing.Basis;

public interface IAircraftDatabaseRepository : IRepository<AircraftDatabase, System.Guid>
{
    Task<List<AircraftDatabase>> GetListAsync(
        string filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        bool? isEnabled = null,
        Scap.BrakesType? brakesType = null,
        Scap.CertificationBasis? certificationBasis = null,
        string revisionNumber = null,
        string manufacturerDatabaseIdentificationCode = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the same filters as GetListAsync but has no sorting or paging, so the total for a
    /// paged list comes from passing the same filter values here.
    /// </summary>
    Task<long> GetCountAsync(
        string filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        bool? isEnabled = null,
        Scap.BrakesType? brakesType = null,
        Scap.CertificationBasis? certificationBasis = null,
        string revisionNumber = null,
        string manufacturerDatabaseIdentificationCode = null,
        System.Threading.CancellationToken cancellationToken = default);
}
