/*
 * Turns a SCAP input text and an optional tabulated result text into a list of cases. ParseScapIn
 * builds one base case from the input's fixed layout: element lines up to OPTIONS, two arrays
 * whose values end with '/', then NAME(position) value outputs. Each data row of the result table
 * is zipped with its header row, and each row then gives one copy of the base case with its values
 * merged in by UpdateScapCase. Error lines are attached to the base case before copying, so every
 * returned case carries them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Parser;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ZmvbMissia.Extensions;

namespace IxbeRio.ScapBoeing.Scap.Parsers;

public class TabularScapCasesParser : IScapCasesParser<ScapBoeingDomainModule>
{
    // extraScapTextBytes holds the tabulated results
    // It might contain many cases which will be parsed into many ScapCases
    // And errorScapTextBytes the error text
    public List<ScapCase> Parse(byte[] scapInTextBytes, byte[] extraScapTextBytes, byte[]? errorScapTextBytes = null)
    {
        var scapInText = Encoding.UTF8.GetString(scapInTextBytes);
        var scapCase = ParseScapIn(scapInText);

        // With no result table the base case is returned alone, and any error text is not applied.
        if (extraScapTextBytes == null)
        {
            return [scapCase];
        }
        
        // Result lines are trimmed, emptied lines dropped and exact duplicates removed, so a
        // repeated row yields one case only. The first remaining line must be the header row; with
        // no line left the base case is returned, as it is when there is no table.
        var scapTextLines = Encoding.UTF8.GetString(extraScapTextBytes)
            .Split('\n',
                StringSplitOptions.RemoveEmptyEntries
                | StringSplitOptions.TrimEntries)
            .Distinct().ToArray();
        if (scapTextLines.Length == 0)
        {
            return [scapCase];
        }

        // Headers are tokens such as WT(1); each row is split on spaces or tabs the same way and
        // paired by Zip, which stops at the shorter side. Example: header "WT(1) V(2)" and row
        // "60000 135" give ParseParts("WT(1) 60000") and ParseParts("V(2) 135"). A header with no
        // data rows yields an empty list.
        var headers = scapTextLines.First().Split([' ', '\t'],
            StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        var scapPartsArrayList = scapTextLines.Skip(1)
            .Select(line =>
                headers.Zip(line.Split([' ', '\t'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                    .Select(pair => ParseParts($"{pair.First} {pair.Second}")).ToArray())
                    .ToList();

        // Error lines are numbered from 1, and one dictionary instance backs both ERRMSG and
        // ERRMSL in the base case; both flags get the conversion error code.
        if (errorScapTextBytes != null)
        {
            var errorTexts = Encoding.UTF8.GetString(errorScapTextBytes)
                .SplitToLines(StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (errorTexts.Any())
            {
                var items = errorTexts.Select((text, i) => (i: i + 1, text))
                    .ToDictionary(t => t.i, t => new ScapItem(t.i, t.text));
                scapCase.ElementMap["ERFLAG"] = new ScapElement("ERFLAG", ErrorCode.ConversionError.DisplayNameOrStringValue());
                scapCase.ArrayMap["ERRMSG"] = new ScapArray("ERRMSG") { ItemMap = items };
                scapCase.ElementMap["ERFLAL"] = new ScapElement("ERFLAL", ErrorCode.ConversionError.DisplayNameOrStringValue());
                scapCase.ArrayMap["ERRMSL"] = new ScapArray("ERRMSL") { ItemMap = items };
            }
        }
        
        // Each row is merged into its own DeepCopy of the base case rather than into the base
        // case, so rows don't overwrite each other's values.
        return scapPartsArrayList.Select(x =>
        {
            var caseCopy = scapCase.DeepCopy();
            UpdateScapCase(caseCopy, x);
            return caseCopy;
        }).ToList();
    }

    /// <summary>
    /// Comment lines starting with '#' and lines holding any listed command phrase are dropped
    /// first, so every offset below counts only the remaining lines.
    /// </summary>
    protected virtual ScapCase ParseScapIn(string scapInText)
    {
        var formattedScapInText = scapInText.Split('\n',
                StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Where(line => !line.StartsWith('#')
                           && !line.Contains("TABULATE ERRORS")
                           && !line.Contains("FILTER ON")
                           && !line.Contains("FILTER OFF")
                           && !line.Contains("CLEAR LOOPS")
                           && !line.Contains("CLEAR OUTPUTS")
                           && !line.Contains("ESA ON")
                           && !line.Contains("ESA OFF")
                           && !line.Contains("COMFLG ON"))
            .ToArray();

        // Element lines are all lines before the one that equals "OPTIONS" exactly.
        var elements = formattedScapInText
            .TakeWhile(line => string.CompareOrdinal(line, "OPTIONS") != 0)
            .ToArray();
        
        // Each ';' item is split on a single space into name and text value, e.g. "WEIGHT 60000"
        // gives WEIGHT = "60000"; an item with no space throws, and a repeated name makes
        // ToDictionary throw.
        var elementMap = elements.SelectMany(line => line.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            .Select(item =>
            {
                var kv = item.Split(' ');
                return new ScapElement(kv[0], kv[1]);
            })
            .ToDictionary(x => x.Name);
        
        var arrayMap = new Dictionary<string, ScapArray>();

        // Skipping elements.Length + 1 passes the element lines and the OPTIONS line; if OPTIONS
        // is absent, First throws.
        var firstArrayMnemonic = formattedScapInText.Skip(elements.Length + 1).First().ToUpper();
        // Blank lines were already removed, so line[^1] always has a character to read.
        var firstArrayLines = formattedScapInText.Skip(elements.Length + 2)
            .TakeWhileIncludingLast(line => line[^1] != '/').ToArray(); // Should not have Index Out Of Range...
        // Positions count every value, including skipped 9.E20 / 9E20 ones, so the remaining items
        // keep their original positions.
        var firstArrayMap = firstArrayLines.SelectMany(line => line.Split(['\t', '/'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            .Select((item, i) => item is "9.E20" or "9E20" ? null : new ScapItem(i + 1, double.Parse(item, CultureInfo.InvariantCulture)))
            .Where(x => x != null).ToDictionary(x => x!.Position);
        // Example: value lines "1.5\t9E20" and "3/" give the tokens 1.5, 9E20 and 3, which become
        // items at positions 1 and 3 under the upper-cased mnemonic.
        arrayMap[firstArrayMnemonic] = new ScapArray(firstArrayMnemonic) { ItemMap = firstArrayMap };
        
        // The offset counts elements, OPTIONS, the first mnemonic and its value lines; the second
        // array is then parsed the same way.
        var secondArrayMnemonic = formattedScapInText.Skip(elements.Length + 2 + firstArrayLines.Length).First().ToUpper();
        var secondArrayLines = formattedScapInText.Skip(elements.Length + 3 + firstArrayLines.Length)
            .TakeWhileIncludingLast(line => line[^1] != '/').ToArray(); // Should not have Index Out Of Range...
        var secondArrayMap = secondArrayLines.SelectMany(line => line.Split(['\t', '/'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            .Select((item, i) => item is "9.E20" or "9E20" ? null : new ScapItem(i + 1, double.Parse(item, CultureInfo.InvariantCulture)))
            .Where(x => x != null).ToDictionary(x => x!.Position);
        arrayMap[secondArrayMnemonic] = new ScapArray(secondArrayMnemonic) { ItemMap = secondArrayMap };

        // Outputs run from after the second array's lines up to the exact line "OUTPUT OPTION
        // VARIABLE", or to the end.
        var outputs = formattedScapInText.Skip(elements.Length + 3 + firstArrayLines.Length + secondArrayLines.Length)
            .TakeWhile(line => string.CompareOrdinal(line, "OUTPUT OPTION VARIABLE") != 0)
            .SelectMany(line => line.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            .Select(ParseParts).ToArray();
        foreach (var part in outputs)
        {
            // An output for an unknown array creates it; one for a known position replaces the
            // item there.
            if (!arrayMap.TryGetValue(part.Name, out var array))
            {
                array = new ScapArray(part.Name);
                arrayMap[part.Name] = array;
            }
            array.ItemMap[part.Position] = new ScapItem(part.Position, part.Value);
        }

        return new ScapCase(1) // The extra kvp will be specify for each scap_text
        {
            ArrayMap = arrayMap,
            ElementMap = elementMap
        };
    }

    private void UpdateScapCase(ScapCase originalScapCase, ScapParts[] scapPartsArray)
    {
        // A row's parts are grouped into arrays by name; a repeated name and position within one
        // row makes ToDictionary throw. Example: base WT {1: 50000, 2: 55000} and row WT(2) 60000
        // give WT {1: 50000, 2: 60000}.
        var arrayMap = scapPartsArray.GroupBy(x => x.Name)
            .Select(g => new ScapArray(g.Key)
            {
                ItemMap = g.Select(x => new ScapItem(x.Position, x.Value)).ToDictionary(x => x.Position)
            })
            .ToDictionary(x => x.Name);
        
        var sourceArrayMap = originalScapCase.ArrayMap;

        foreach (var (key, value) in arrayMap)
        {
            if (!sourceArrayMap.TryGetValue(key, out var array))
            {
                sourceArrayMap[value.Name] = value;
                continue;
            }

            var map = array.ItemMap;
            foreach (var item in value.Items)
            {
                map[item.Position] = item;
            }
        }
    }

    private record ScapParts(string Name, int Position, object? Value);
    private ScapParts ParseParts(string text)
    {
        var span = text.AsSpan();
        var firstSpace = span.IndexOf(' ');
        
        var nameSpan = span[..firstSpace];
        var openParenthesis = nameSpan.IndexOf('(');
        // The position is read between '(' and the first ')'; e.g. "V(3) -1.5E2" gives name V,
        // position 3 and value -150.
        var position = int.Parse(nameSpan.Slice(openParenthesis + 1, nameSpan.IndexOf(')') - openParenthesis - 1));
        var valueSpan = span[(firstSpace + 1)..];
        var value = double.Parse(valueSpan,
            NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign
            | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
            CultureInfo.InvariantCulture);
        // A value of exactly 9E20 is stored as null.
        return new ScapParts(nameSpan[..openParenthesis].ToString(), position, value == 9E20 ? null : value);
    }
}
