// Replaces the maker's ScapCommon module (not in this repository): the SCAP run. Renders the input
// template into the working folder, runs the program there, and reads the parsed cases back into
// the output class.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IxbeRio.ScapCommon.Dividable;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.Parser;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;
using IxbeRio.ScapCommon.Version;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Volo.Abp.Domain.Services;
using Volo.Abp.Settings;
using Volo.Abp.TextTemplating;

namespace IxbeRio.ScapCommon.Scap.Data;

/// <summary>
/// Base of a SCAP manager: <see cref="CalculateAsync{TScapOut}"/> drives the steps that derived
/// managers override (names of the files, template, program, working folder, render model).
/// </summary>
public abstract class ScapManagerBase<TScapIn, TAcType, TEngineType, TBlock> : DomainService, IScapManager<TScapIn>
    where TScapIn : class, IDividable, IHasScapProperties, IScapCaseConvertible, IHasUniIdentifier
    where TBlock : ScapBlock
{
    protected ITemplateRenderer TemplateRenderer => LazyServiceProvider.LazyGetRequiredService<ITemplateRenderer>();

    protected ISettingProvider SettingProvider => LazyServiceProvider.LazyGetRequiredService<ISettingProvider>();

    /// <summary>
    /// The calculation this manager runs.
    /// </summary>
    protected abstract CalculationStage CalculationStage { get; }

    /// <summary>
    /// Name of the text template that renders the input file from the <typeparamref name="TBlock"/>.
    /// </summary>
    protected abstract string TemplateName { get; }

    /// <summary>
    /// Inputs per program run; null runs all inputs at once.
    /// </summary>
    protected virtual int? LimitedProcessedChunkSize => null;

    /// <summary>
    /// Whether the program gets <see cref="GetRedirectStandardInputBytesAsync"/> on standard input.
    /// </summary>
    protected virtual bool RedirectProcessStandardInput => false;

    protected virtual Task<byte[]> GetRedirectStandardInputBytesAsync(Guid identifier) => Task.FromResult<byte[]>(null);

    /// <summary>
    /// The SCAP version of the type pair, or null; version-bound items follow it during the run.
    /// </summary>
    protected virtual string GetVersionOrNull(TAcType acType, TEngineType engineType) => null;

    /// <summary>
    /// The unit set of the run (the ambient one unless overridden).
    /// </summary>
    protected virtual ScapUnit GetScapUnit(TAcType acType, TEngineType engineType) => AsyncLocalScapUnitAccessor.Instance.Unit;

    /// <summary>
    /// The base name of the files of the run <paramref name="identifier"/>.
    /// </summary>
    protected virtual string GetScapNameFunc(Guid identifier) => identifier.ToString("N");

    protected virtual string GetScapInNameFunc(string scapName) => $"{scapName}.in";

    protected virtual string GetScapOutNameFunc(string scapName) => $"{scapName}.out";

    protected virtual string GetScapErrNameFunc(string scapName) => $"{scapName}.err";

    protected string GetScapInName(Guid identifier) => GetScapInNameFunc(GetScapNameFunc(identifier));

    protected string GetScapOutName(Guid identifier) => GetScapOutNameFunc(GetScapNameFunc(identifier));

    protected string GetScapErrName(Guid identifier) => GetScapErrNameFunc(GetScapNameFunc(identifier));

    /// <summary>
    /// The files the program writes (relative to the working folder).
    /// </summary>
    protected virtual string[] GetOutputFileNames(string workingDirectory, Guid identifier)
        => new[] { GetScapOutName(identifier), GetScapErrName(identifier) };

    /// <summary>
    /// The result file handed to the parser beside the input file, or null.
    /// </summary>
    protected virtual string GetExtraParsingScapName(string scapName) => null;

    /// <summary>
    /// The local path of the program to run.
    /// </summary>
    protected abstract Task<string> PrepareExecutableFileAsync(TAcType acType, TEngineType engineType);

    /// <summary>
    /// The folder the input is written to and the program runs in.
    /// </summary>
    protected abstract Task<string> PrepareWorkingDirectoryAsync(TAcType acType, TEngineType engineType);

    protected abstract (TAcType acType, TEngineType engineType) FetchAcTypeAndEngineType(params TScapIn[] scapIns);

    /// <summary>
    /// The template model of one run, from its inputs keyed by their unique identifier.
    /// </summary>
    protected abstract Task<TBlock> MapToRenderModelAsync(IDictionary<Guid, TScapIn[]> dividedScapInsMap);

    /// <summary>
    /// The parser of the manager's module: the registered one from the same assembly, else the only one.
    /// </summary>
    protected virtual IScapCasesParser GetScapCasesParser()
    {
        var parsers = LazyServiceProvider.LazyGetRequiredService<IEnumerable<IScapCasesParser>>().ToList();
        return parsers.FirstOrDefault(x => x.GetType().Assembly == GetType().Assembly)
               ?? parsers.SingleOrDefault()
               ?? throw new InvalidOperationException("No IScapCasesParser implementation is registered.");
    }

    /// <inheritdoc />
    public virtual async Task<TScapOut[]> CalculateAsync<TScapOut>(params TScapIn[] inputs) where TScapOut : class, new()
    {
        var (acType, engineType) = FetchAcTypeAndEngineType(inputs);
        if (inputs.Length == 0) return Array.Empty<TScapOut>();
        ScapVersionInfo.Version = GetVersionOrNull(acType, engineType);
        AsyncLocalScapUnitAccessor.Instance.Unit = GetScapUnit(acType, engineType);

        var workingDirectory = await PrepareWorkingDirectoryAsync(acType, engineType).ConfigureAwait(false);
        Directory.CreateDirectory(workingDirectory);
        var executable = await PrepareExecutableFileAsync(acType, engineType).ConfigureAwait(false);
        if (!OperatingSystem.IsWindows())
        {
            File.SetUnixFileMode(executable, File.GetUnixFileMode(executable)
                                             | UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        }

        var parser = GetScapCasesParser();
        var outputs = new List<TScapOut>();
        foreach (var chunk in inputs.Chunk(LimitedProcessedChunkSize ?? inputs.Length))
        {
            outputs.AddRange(await CalculateChunkAsync<TScapOut>(chunk, workingDirectory, executable, parser).ConfigureAwait(false));
        }

        return outputs.ToArray();
    }

    /// <summary>
    /// One program run: render, write and run, then parse and read one output per input.
    /// </summary>
    protected virtual async Task<TScapOut[]> CalculateChunkAsync<TScapOut>(TScapIn[] chunk, string workingDirectory,
        string executable, IScapCasesParser parser) where TScapOut : class, new()
    {
        var identifier = GuidGenerator.Create();
        var scapName = GetScapNameFunc(identifier);
        var inPath = Path.Combine(workingDirectory, GetScapInName(identifier));
        var extraName = GetExtraParsingScapName(scapName);
        var producedPaths = GetOutputFileNames(workingDirectory, identifier).Append(extraName).Where(x => x != null)
            .Distinct().Select(x => Path.Combine(workingDirectory, x)).ToArray();
        try
        {
            var model = await MapToRenderModelAsync(chunk.GroupBy(x => x.UniIdentifier)
                .ToDictionary(x => x.Key, x => x.ToArray())).ConfigureAwait(false);
            var inText = await TemplateRenderer.RenderAsync(TemplateName, model).ConfigureAwait(false);
            await File.WriteAllTextAsync(inPath, inText).ConfigureAwait(false);

            await RunProcessAsync(executable, workingDirectory, identifier).ConfigureAwait(false);

            var files = producedPaths.Where(File.Exists).ToDictionary(x => x, File.ReadAllBytes);
            var extra = extraName == null ? null : files.GetValueOrDefault(Path.Combine(workingDirectory, extraName));
            var error = files.GetValueOrDefault(Path.Combine(workingDirectory, GetScapErrName(identifier)));
            error = error is { Length: > 0 } ? error : null;
            var errorLines = error == null
                ? Array.Empty<string>()
                : Encoding.UTF8.GetString(error).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

            if (errorLines.Length == 0 && extraName != null && extra == null)
            {
                errorLines = new[] { $"SCAP {CalculationStage} wrote no {extraName}." };
            }

            var cases = parser.Parse(await File.ReadAllBytesAsync(inPath).ConfigureAwait(false), extra, error);
            var caseOutputs = cases.Select(x => x.ToScapOut<TScapOut>()).ToList();
            return chunk.Select((input, i) =>
            {
                var output = caseOutputs.FirstOrDefault(x => (x as IHasUniIdentifier)?.UniIdentifier == input.UniIdentifier)
                             ?? (caseOutputs.Count == chunk.Length && caseOutputs[i] is not IHasUniIdentifier ? caseOutputs[i] : null);
                if (output != null) return Complete(output, input, errorLines);
                // No case for this input: its own elements, flagged with the run's errors.
                return Complete(input.ToScapCase(1).ToScapOut<TScapOut>(), input,
                    errorLines.Length > 0 ? errorLines : new[] { $"SCAP {CalculationStage} gave no result for {input.UniIdentifier:N}." });
            }).ToArray();
        }
        finally
        {
            foreach (var path in producedPaths.Append(inPath))
            {
                if (File.Exists(path)) File.Delete(path);
            }
        }
    }

    /// <summary>
    /// Starts the program in the working folder, feeds its standard input and waits for it.
    /// </summary>
    protected virtual async Task RunProcessAsync(string executable, string workingDirectory, Guid identifier)
    {
        var startInfo = new ProcessStartInfo(executable)
        {
            WorkingDirectory = workingDirectory,
            UseShellExecute = false,
            RedirectStandardInput = RedirectProcessStandardInput,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        using var process = Process.Start(startInfo) ?? throw new InvalidOperationException($"{executable} did not start.");
        var stdout = process.StandardOutput.ReadToEndAsync();
        var stderr = process.StandardError.ReadToEndAsync();
        if (RedirectProcessStandardInput)
        {
            var bytes = await GetRedirectStandardInputBytesAsync(identifier).ConfigureAwait(false);
            try
            {
                if (bytes != null)
                {
                    await process.StandardInput.BaseStream.WriteAsync(bytes).ConfigureAwait(false);
                }

                process.StandardInput.Close();
            }
            catch (IOException)
            {
                // The program ended without reading its input; its exit code and files tell the rest.
            }
        }

        await process.WaitForExitAsync().ConfigureAwait(false);
        await Task.WhenAll(stdout, stderr).ConfigureAwait(false);
        Logger.Log(process.ExitCode == 0 ? LogLevel.Debug : LogLevel.Warning, "SCAP {Stage} {Name} exited with {ExitCode}: {Error}",
            CalculationStage, GetScapNameFunc(identifier), process.ExitCode, stderr.Result);
    }

    /// <summary>
    /// Carries the input's airport, runway and QFU ids and identifier onto the output, and the error
    /// lines of the run when the parsed case has none.
    /// </summary>
    protected virtual TScapOut Complete<TScapOut>(TScapOut output, TScapIn input, string[] errorLines)
    {
        SetProperty(output, nameof(IHasUniIdentifier.UniIdentifier), input.UniIdentifier);
        SetProperty(output, nameof(IHasAirportId.AirportId), (input as IHasAirportId)?.AirportId);
        SetProperty(output, nameof(IHasRunwayId.RunwayId), (input as IHasRunwayId)?.RunwayId);
        SetProperty(output, nameof(IHasQfuId.QfuId), (input as IHasQfuId)?.QfuId);
        if (errorLines.Length > 0 && output is IHasErrorMessages { ErrorMessages: { Count: 0 } messages })
        {
            foreach (var line in errorLines) messages.Add(line);
        }

        if (errorLines.Length > 0 && output is IScapOut { ErrorCode: ErrorCode.None })
        {
            SetProperty(output, nameof(IScapOut.ErrorCode), ErrorCode.ConversionError);
        }

        return output;
    }

    private static void SetProperty(object target, string name, object value)
        => ScapCaseExtensions.SetValue(target, target.GetType().GetProperty(name), value);
}
