/*
 * Base for Boeing SCAP managers that fills in the hooks of the shared ScapManagerBase. It turns
 * the divided inputs into a single-case BoeingScapBlock. It renders the BoeingScapIn template for
 * the input file and BoeingScapSsi for the bytes written to the process's standard input. It names
 * the .inp, .OUT, .TBL and .ERR files and limits each process to a chunk size of 1. The .TBL name
 * is built the same way in both places it is used: through GetScapTblNameFunc and then
 * upper-cased. Helper services are resolved through LazyServiceProvider when their property is
 * read, not in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Localization;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Localization;
using IxbeRio.ScapBoeing.Version;
using IxbeRio.ScapBoeing.Workspace;
using IxbeRio.ScapCommon.Dividable;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using Volo.Abp.ObjectMapping;
using Volo.Abp.Security.Encryption;

namespace IxbeRio.ScapBoeing.Scap;

/// <summary>
/// ScapTo implements every listed interface and has a public parameterless constructor, so it meets
/// these constraints.
/// </summary>
public abstract class ScapBoeingManagerBase<TScapIn> : ScapManagerBase<TScapIn, AcType, EngineType, BoeingScapBlock>
    where TScapIn : class, IDividable, IHasScapProperties, IScapCaseConvertible, IHasUniIdentifier,
    IHasAirportId, IHasRunwayId, IHasQfuId, new()
{
    protected IStringLocalizer<ScapBoeingResource> L => LazyServiceProvider.LazyGetRequiredService<
        IStringLocalizer<ScapBoeingResource>>();

    protected IObjectMapper<ScapBoeingDomainModule> ObjectMapper => LazyServiceProvider
        .LazyGetRequiredService<IObjectMapper<ScapBoeingDomainModule>>();

    protected IScapWorkspaceManager WorkspaceManager =>
        LazyServiceProvider.LazyGetRequiredService<IScapWorkspaceManager>();

    protected IAircraftDatabaseManager AircraftDatabaseManager =>
        LazyServiceProvider.LazyGetRequiredService<IAircraftDatabaseManager>();

    protected IStringEncryptionService StringEncryptionService =>
        LazyServiceProvider.LazyGetRequiredService<IStringEncryptionService>();

    /// <summary>
    /// First() throws InvalidOperationException when the map is empty or every array in it is
    /// empty; any inputs after the first are not included in the model.
    /// </summary>
    protected override Task<BoeingScapBlock> MapToRenderModelAsync(
        IDictionary<Guid, TScapIn[]> dividedScapInsMap)
    {
        // The Boeing SCAP is block-based and each block holds a single case, built from the first input
        var mergedScapIn = dividedScapInsMap.Values.SelectMany(x => x).First();
        // The case is created with id 1.
        var scapCase = mergedScapIn.ToScapCase(1, null);
        // Copies the maps and EndRun into a BoeingScapCase, so the POPT, CONF, POPTL and CONFL
        // accessors and RemainArrays work on the same data.
        var mergedBoeingCase = new BoeingScapCase(scapCase.Id)
        {
            ArrayMap = scapCase.ArrayMap,
            ElementMap = scapCase.ElementMap,
            EndRun = scapCase.EndRun
        };
       
        // The block id is always 1, matching the single block produced.
        return Task.FromResult(new BoeingScapBlock(1, mergedBoeingCase));
    }

    protected override bool RedirectProcessStandardInput => true;

    protected override async Task<byte[]> GetRedirectStandardInputBytesAsync(Guid identifier)
    {
        // 注意，课程 boeingScap 有专门的模板 BoeingScapSsi
        string ssiScript = await TemplateRenderer.RenderAsync("BoeingScapSsi",
            GetScapNameFunc(identifier)).ConfigureAwait(false);
        // Encoding.UTF8.GetBytes writes no byte-order mark, so the process receives only the
        // rendered text.
        return Encoding.UTF8.GetBytes(ssiScript);
    }

    /// <summary>
    /// 波音限制每个 SCAP 进程最多并发 1 个
    /// </summary>
    protected override int? LimitedProcessedChunkSize => 1;

    protected override string TemplateName => "BoeingScapIn";
    protected override string GetVersionOrNull(AcType acType, EngineType engineType)
    {
        return ScapVersionConsts.GetVersion(acType, engineType, throwIfMissing: false);
    }

    /// <summary>
    /// 根据 SCAP 名称（Identifier）获取 SCAP 输入文件名
    /// </summary>
    /// <param name="scapName">SCAP 名称</param>
    protected override string GetScapInNameFunc(string scapName)
    {
        // The name is not upper-cased here, so a SCAP name "run1" gives "run1.inp".
        return $"{scapName}.inp";
    }

    ///<inheritdoc />
    protected override string GetScapOutNameFunc(string scapName)
    {
        return $"{scapName}.OUT";
    }

    /// <inheritdoc />
    protected virtual string GetScapTblNameFunc(string scapName)
    {
        // Virtual so a derived manager can change the TBL name; GetScapTblName and
        // GetExtraParsingScapName both build on it.
        return $"{scapName}.TBL";
    }

    /// <inheritdoc />
    protected string GetScapTblName(Guid identifier)
    {
        // Upper-cases the whole name, so a SCAP name "run1" gives "RUN1.TBL".
        return GetScapTblNameFunc(GetScapNameFunc(identifier)).ToUpper();
    }

    /// <inheritdoc />
    protected override string GetScapErrNameFunc(string scapName)
    {
        return $"{scapName}.ERR";
    }

    /// <inheritdoc />
    protected override string[] GetOutputFileNames(string workingDirectory, Guid identifier)
    {
        // The files are listed in the order OUT, TBL, ERR.
        return new[]
               {
                   GetScapOutName(identifier),
                   GetScapTblName(identifier),
                   GetScapErrName(identifier)
               };
    }

    /// <inheritdoc />
    protected override string GetExtraParsingScapName(string scapName)
    {
        // The TBL file is the extra file parsed after the run, upper-cased as it is collected.
        return GetScapTblNameFunc(scapName).ToUpper();
    }
}
