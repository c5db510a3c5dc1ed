/*
 * Gives each test its own application instance, built from an in-memory configuration, started
 * before the test and shut down after it. It also owns a blob folder unique to the instance.
 * Subclasses write settings into Configuration and then call base.InitializeAsync. Settings added
 * after that point do not reach the host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Xunit;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// Starts an ABP application on <see cref="ScapBoeingDomainModule"/>, as a host does, for each test.
/// </summary>
public abstract class ScapBoeingTestBase : IAsyncLifetime
{
    protected IAbpApplicationWithInternalServiceProvider Application { get; private set; }

    /// <summary>
    /// A new GUID per instance keeps the blob files of concurrent tests apart.
    /// </summary>
    protected string BlobBasePath { get; } =
        Path.Combine(Path.GetTempPath(), "scapboeing-tests", Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Configuration of the host; tests add settings before the application starts.
    /// </summary>
    protected Dictionary<string, string> Configuration { get; } = new();

    protected T Get<T>() where T : notnull => Application.ServiceProvider.GetRequiredService<T>();

    public virtual async Task InitializeAsync()
    {
        Configuration["Abp:Telemetry:IsEnabled"] = "false";
        Configuration["BlobStoring:BasePath"] = BlobBasePath;
        // Builds a snapshot of the dictionary. Later edits to Configuration are not seen.
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(Configuration!).Build();
        Application = await AbpApplicationFactory.CreateAsync<ScapBoeingDomainModule>(options =>
            options.Services.ReplaceConfiguration(configuration)).ConfigureAwait(false);
        await Application.InitializeAsync().ConfigureAwait(false);
    }

    public virtual async Task DisposeAsync()
    {
        await Application.ShutdownAsync().ConfigureAwait(false);
        Application.Dispose();
        // Checked because a test that stores no blob may leave no folder to delete.
        if (Directory.Exists(BlobBasePath))
        {
            Directory.Delete(BlobBasePath, true);
        }
    }
}
