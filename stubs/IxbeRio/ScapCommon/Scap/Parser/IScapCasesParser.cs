// Replaces the maker's ScapCommon module (not in this repository): the parser of a SCAP run's files.
using System.Collections.Generic;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapCommon.Scap.Parser;

/// <summary>
/// Parses the input file, the extra result file and the error file of a run into cases.
/// </summary>
public interface IScapCasesParser
{
    List<ScapCase> Parse(byte[] scapInTextBytes, byte[] extraScapTextBytes, byte[] errorScapTextBytes = null);
}

/// <summary>
/// The parser of the module <typeparamref name="TModule"/>; ScapCommonDomainModule registers every
/// implementation found in the application's module assemblies.
/// </summary>
public interface IScapCasesParser<TModule> : IScapCasesParser
{
}
