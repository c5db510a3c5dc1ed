/*
 * Lists and counts aircraft database records held in memory, filtered by type, engine, enabled
 * state, brakes type, certification basis, revision and identification code. Both methods pass the
 * same arguments through ApplyFilter, so the count is the size of the unpaged list. GetListAsync
 * then sorts by a Dynamic LINQ order string, newest first with Id breaking ties by default, and
 * pages. A null or blank argument turns its filter off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapBoeing.Repositories;

/// <summary>
/// In-memory repository of <see cref="AircraftDatabase"/>.
/// </summary>
public class AircraftDatabaseRepository : InMemoryRepository<AircraftDatabase, Guid>, IAircraftDatabaseRepository
{
    public AircraftDatabaseRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    public virtual async Task<List<AircraftDatabase>> GetListAsync(string filterText = null, AcType? acType = null,
        EngineType? engineType = null, bool? isEnabled = null, BrakesType? brakesType = null,
        CertificationBasis? certificationBasis = null, string revisionNumber = null,
        string manufacturerDatabaseIdentificationCode = null, string sorting = null,
        int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default)
    {
        var query = ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), filterText, acType, engineType,
            isEnabled, brakesType, certificationBasis, revisionNumber, manufacturerDatabaseIdentificationCode);
        // PageBy skips skipCount items and takes maxResultCount, so skip 0 with the default
        // int.MaxValue returns the whole filtered list.
        return query.OrderBy(sorting.IsNullOrWhiteSpace() ? "CreationTime desc, Id" : sorting)
            .PageBy(skipCount, maxResultCount).ToList();
    }

    public virtual async Task<long> GetCountAsync(string filterText = null, AcType? acType = null,
        EngineType? engineType = null, bool? isEnabled = null, BrakesType? brakesType = null,
        CertificationBasis? certificationBasis = null, string revisionNumber = null,
        string manufacturerDatabaseIdentificationCode = null, CancellationToken cancellationToken = default)
    {
        // Uses the same filter with no sorting or paging, so it counts across all pages.
        return ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), filterText, acType, engineType,
            isEnabled, brakesType, certificationBasis, revisionNumber, manufacturerDatabaseIdentificationCode).LongCount();
    }

    /// <summary>
    /// The identification code is the name of the first list database file, as the manager builds it.
    /// </summary>
    protected virtual IQueryable<AircraftDatabase> ApplyFilter(IQueryable<AircraftDatabase> query, string filterText,
        AcType? acType, EngineType? engineType, bool? isEnabled, BrakesType? brakesType,
        CertificationBasis? certificationBasis, string revisionNumber, string manufacturerDatabaseIdentificationCode)
    {
        // The free text matches a substring of the revision number or of any of the ten file
        // names, skipping null ones; each enum and the enabled flag must match exactly. The code
        // is matched against the file name without its extension: for a ListDatabase1 of "BDF.LST"
        // the compared text is "BDF", so "BD" matches and "LST" does not.
        return query
            .WhereIf(!filterText.IsNullOrWhiteSpace(), e =>
                (e.RevisionNumber != null && e.RevisionNumber.Contains(filterText)) ||
                new[]
                {
                    e.ListDatabase1, e.ListDatabase2, e.AeroDatabase1, e.AeroDatabase2, e.PropulsionDatabase1,
                    e.PropulsionDatabase2, e.Table1Database1, e.Table1Database2, e.Table2Database1, e.Table2Database2
                }.Any(x => x != null && x.Contains(filterText)))
            .WhereIf(acType.HasValue, e => e.AcType == acType)
            .WhereIf(engineType.HasValue, e => e.EngineType == engineType)
            .WhereIf(isEnabled.HasValue, e => e.IsEnabled == isEnabled)
            .WhereIf(brakesType.HasValue, e => e.BrakesType == brakesType)
            .WhereIf(certificationBasis.HasValue, e => e.CertificationBasis == certificationBasis)
            .WhereIf(!revisionNumber.IsNullOrWhiteSpace(),
                e => e.RevisionNumber != null && e.RevisionNumber.Contains(revisionNumber))
            .WhereIf(!manufacturerDatabaseIdentificationCode.IsNullOrWhiteSpace(),
                e => e.ListDatabase1 != null && Path.GetFileNameWithoutExtension(e.ListDatabase1)
                    .Contains(manufacturerDatabaseIdentificationCode));
    }
}
