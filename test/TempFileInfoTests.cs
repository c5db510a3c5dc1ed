using System.IO;
using Xunit;

namespace IxbeRio.ScapBoeing.IO;

/// <summary>
/// Job 19: a temporary file holding given bytes, removed on dispose.
/// </summary>
public class TempFileInfoTests : ScapBoeingTestBase
{
    [Fact]
    public void Holds_the_bytes_until_disposed()
    {
        var file = new TempFileInfo(new byte[] { 1, 2, 3 });

        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(file.TempPath));
        file.Dispose();
        Assert.False(File.Exists(file.TempPath));
        file.Dispose();
    }
}
