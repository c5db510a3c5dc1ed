/*
 * Writes a byte array to a new temporary file on construction and deletes that file on disposal.
 */
using System;
using System.IO;
using Volo.Abp.IO;

namespace IxbeRio.ScapBoeing.IO;

public sealed class TempFileInfo : IDisposable
{
    public string TempPath { get; }

    public TempFileInfo(byte[] bytes)
    {
        TempPath = Path.GetTempFileName();
        File.WriteAllBytes(TempPath, bytes);
    }

    public void Dispose()
    {
        FileHelper.DeleteIfExists(TempPath);
    }
}
