// Replaces Volo.Abp.VirtualFileSystem (ABP package not served by the registry): the embedded file
// sets of the modules, where localization texts and text templates are looked up.
using System.IO;
using System.Reflection;

namespace Volo.Abp.VirtualFileSystem;

public class AbpVirtualFileSystemOptions
{
    public VirtualFileSetList FileSets { get; } = new();
}

public class VirtualFileSetList : List<EmbeddedFileSet>
{
    /// <summary>
    /// Adds the embedded resources of the assembly of <typeparamref name="T"/> (those under
    /// <paramref name="baseNamespace"/> when given).
    /// </summary>
    public void AddEmbedded<T>(string baseNamespace = null, string baseFolder = null)
    {
        Add(new EmbeddedFileSet(typeof(T).Assembly, baseNamespace));
    }
}

/// <summary>
/// Embedded resources of one assembly. A virtual path "/A/B/c.json" is the resource whose manifest
/// name ends with ".A.B.c.json" (the manifest name is the root namespace plus the path with dots).
/// </summary>
public class EmbeddedFileSet
{
    public Assembly Assembly { get; }

    public string BaseNamespace { get; }

    public EmbeddedFileSet(Assembly assembly, string baseNamespace = null)
    {
        Assembly = assembly;
        BaseNamespace = baseNamespace;
    }

    /// <summary>
    /// The resources directly in the folder (a virtual path such as "/Localization/ScapBoeing"),
    /// as file name and resource name.
    /// </summary>
    public IEnumerable<(string FileName, string ResourceName)> GetFiles(string folder)
    {
        var infix = "." + folder.Trim('/').Replace('/', '.') + ".";
        foreach (var resourceName in GetResourceNames())
        {
            var index = ("." + resourceName).LastIndexOf(infix, StringComparison.Ordinal);
            if (index < 0) continue;

            var fileName = resourceName.Substring(index + infix.Length - 1);
            if (fileName.Count(c => c == '.') == 1) yield return (fileName, resourceName);
        }
    }

    /// <summary>
    /// The resource of the given file name in any folder, or null.
    /// </summary>
    public string FindResourceName(string fileName)
    {
        return GetResourceNames().FirstOrDefault(x => x == fileName || x.EndsWith("." + fileName, StringComparison.Ordinal));
    }

    public Stream Open(string resourceName) => Assembly.GetManifestResourceStream(resourceName);

    public string ReadAllText(string resourceName)
    {
        using var reader = new StreamReader(Open(resourceName)!);
        return reader.ReadToEnd();
    }

    private IEnumerable<string> GetResourceNames()
    {
        return Assembly.GetManifestResourceNames()
            .Where(x => BaseNamespace == null || x.StartsWith(BaseNamespace + ".", StringComparison.Ordinal));
    }
}
