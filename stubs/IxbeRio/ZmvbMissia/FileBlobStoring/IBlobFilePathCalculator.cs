// Replaces the maker's ZmvbMissia library (not in this repository): file paths of an entity's blob
// files, both the blob store's own file and a local copy.
using System;

namespace IxbeRio.ZmvbMissia.FileBlobStoring;

/// <summary>
/// An entity's file <c>fileName</c> is stored in the container as the blob
/// <c>"{entityId:N}_{fileName}"</c>; a local copy of it lives in the entity's own folder
/// <c>{localBasePath}/host/{entityId:N}/{fileName}</c> (a tenant: <c>tenants/{tenantId:N}</c>
/// instead of <c>host</c>).
/// </summary>
public interface IBlobFilePathCalculator
{
    /// <summary>
    /// With a <paramref name="localBasePath"/>, the local copy under it. Without one, the local copy
    /// under <see cref="BlobFilePathCalculatorOptions.LocalBasePath"/> when
    /// <paramref name="useDefaultLocalBasePath"/> is true, else the blob store's own file of the blob
    /// (so <c>Calculate&lt;T&gt;(id, name)</c> is the stored blob, and
    /// <c>Calculate&lt;T&gt;(id, name, null, true)</c> is the local copy that
    /// <c>Calculate&lt;T&gt;(id, name, options.LocalBasePath, false)</c> wrote).
    /// </summary>
    string Calculate<TContainer>(Guid entityId, string fileName, string localBasePath = null, bool useDefaultLocalBasePath = false)
        where TContainer : class;
}
