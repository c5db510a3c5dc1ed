// Replaces the maker's ZmvbMissia library (not in this repository): where local copies of blobs go
// by default.
using System;
using System.IO;

namespace IxbeRio.ZmvbMissia.FileBlobStoring;

public class BlobFilePathCalculatorOptions
{
    /// <summary>
    /// Default root of the local copies: the machine-wide application data folder's BOEING folder
    /// (for example /usr/share/BOEING or C:\ProgramData\BOEING).
    /// </summary>
    public string LocalBasePath { get; set; } =
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BOEING");
}
