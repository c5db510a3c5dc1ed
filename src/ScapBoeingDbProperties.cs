/*
 * Keeps the connection string name, table prefix and optional schema for this module's database
 * mapping.
 */
using Volo.Abp.Data;

namespace IxbeRio.ScapBoeing;

public static class ScapBoeingDbProperties
{
    public const string ConnectionStringName = "ScapBoeing";

    public static string DbTablePrefix { get; set; } = "ScapBoeing";

    public static string? DbSchema { get; set; } = null;
}
