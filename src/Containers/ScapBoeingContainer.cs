using Volo.Abp.BlobStoring;

namespace IxbeRio.ScapBoeing.Containers;

/// <summary>
/// Blob container of the SCAP program files and the aircraft database files.
/// </summary>
[BlobContainerName("scap-boeing")]
public class ScapBoeingContainer
{
}
