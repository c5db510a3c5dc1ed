/*
 * Lists and counts SCAP program records held in memory. GetListAsync and GetCountAsync share
 * ApplyFilter, so the count is the size of the unpaged list. The list is then sorted by a Dynamic
 * LINQ order string, newest first with Id breaking ties unless a sorting is given, and paged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapBoeing.Repositories;

/// <summary>
/// In-memory repository of <see cref="ScapExecutable"/>.
/// </summary>
public class ScapExecutableRepository : InMemoryRepository<ScapExecutable, Guid>, IScapExecutableRepository
{
    public ScapExecutableRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    public virtual async Task<List<ScapExecutable>> GetListAsync(string filterText = null, string identifier = null,
        bool? isEnabled = null, string stasVersion = null, string landVersion = null, string remark = null,
        string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), filterText, identifier, isEnabled,
            stasVersion, landVersion, remark);
        return query.OrderBy(sorting.IsNullOrWhiteSpace() ? "CreationTime desc, Id" : sorting)
            .PageBy(skipCount, maxResultCount).ToList();
    }

    public virtual async Task<long> GetCountAsync(string filterText = null, string identifier = null,
        bool? isEnabled = null, string stasVersion = null, string landVersion = null, string remark = null,
        CancellationToken cancellationToken = default)
    {
        // Counts before any sorting or paging, so the total covers all pages.
        return ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), filterText, identifier, isEnabled,
            stasVersion, landVersion, remark).LongCount();
    }

    protected virtual IQueryable<ScapExecutable> ApplyFilter(IQueryable<ScapExecutable> query, string filterText,
        string identifier, bool? isEnabled, string stasVersion, string landVersion, string remark)
    {
        // Null or blank arguments switch their filter off, and the rest combine with AND. The free
        // text matches a substring of any of six texts, skipping null ones, so "LAND" finds a
        // record whose LandExeFile is "LAND.sh". The identifier filter is also a substring match,
        // so "STAS" finds "STAS-1".
        return query
            .WhereIf(!filterText.IsNullOrWhiteSpace(), e =>
                new[] { e.Identifier, e.StasVersion, e.StasExeFile, e.LandVersion, e.LandExeFile, e.Remark }
                    .Any(x => x != null && x.Contains(filterText)))
            .WhereIf(!identifier.IsNullOrWhiteSpace(), e => e.Identifier != null && e.Identifier.Contains(identifier))
            .WhereIf(isEnabled.HasValue, e => e.IsEnabled == isEnabled)
            .WhereIf(!stasVersion.IsNullOrWhiteSpace(),
                e => e.StasVersion != null && e.StasVersion.Contains(stasVersion))
            .WhereIf(!landVersion.IsNullOrWhiteSpace(),
                e => e.LandVersion != null && e.LandVersion.Contains(landVersion))
            .WhereIf(!remark.IsNullOrWhiteSpace(), e => e.Remark != null && e.Remark.Contains(remark));
    }
}
