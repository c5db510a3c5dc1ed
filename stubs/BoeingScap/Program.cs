// Stands in for Boeing's STAS (takeoff) and LAND (landing) SCAP programs, host programs that are not
// rebuilt here. Like them it runs in the working folder, reads its commands on standard input (the
// BoeingScapSsi template: INPUT/OUTPUT/TABLE/ERROR file names, RUN, END), reads the .inp that the
// BoeingScapIn template wrote and writes the .TBL table, the .OUT listing and the .ERR file. Its
// figures are plain formulas of the input values (no aircraft data): see Takeoff and Landing below.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace BoeingScap;

/// <summary>
/// Entry point: reads the commands from standard input and runs the named input file.
/// </summary>
public static class Program
{
    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static int Main(string[] args)
    {
        var files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var ran = false;
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (parts.Length == 0)
            {
                continue;
            }

            var command = parts[0].ToUpperInvariant();
            if (command == "END")
            {
                break;
            }

            if (command == "RUN")
            {
                if (!files.TryGetValue("INPUT", out var input))
                {
                    Console.Error.WriteLine("RUN WITHOUT AN INPUT FILE");
                    return 2;
                }

                Run(input, files);
                ran = true;
            }
            else if (parts.Length == 2)
            {
                files[command] = parts[1];
            }
        }

        if (!ran)
        {
            Console.Error.WriteLine("NO RUN COMMAND ON STANDARD INPUT");
            return 2;
        }

        return 0;
    }

    /// <summary>
    /// Reads the input file and writes the three output files; names not given on standard input
    /// follow the input file's name.
    /// </summary>
    private static void Run(string inputFile, Dictionary<string, string> files)
    {
        var name = Path.GetFileNameWithoutExtension(inputFile);
        var outFile = files.GetValueOrDefault("OUTPUT") ?? name + ".OUT";
        var tblFile = files.GetValueOrDefault("TABLE") ?? name.ToUpperInvariant() + ".TBL";
        var errFile = files.GetValueOrDefault("ERROR") ?? name + ".ERR";

        var errors = new List<string>();
        var listing = new StringBuilder();
        var table = new StringBuilder();
        listing.AppendLine("SCAP STAND-IN RUN OF " + inputFile);

        ScapInput input = null;
        try
        {
            input = ScapInput.Read(File.ReadAllText(inputFile));
        }
        catch (Exception e) when (e is IOException or FormatException or InvalidOperationException or ArgumentException)
        {
            errors.Add("INPUT FILE " + inputFile + " UNREADABLE: " + e.Message);
        }

        if (input != null)
        {
            Calculate(input, errors, listing, table);
        }

        foreach (var error in errors)
        {
            listing.AppendLine("*** " + error);
        }

        File.WriteAllText(tblFile, table.ToString());
        File.WriteAllText(outFile, listing.ToString());
        File.WriteAllText(errFile, errors.Count == 0 ? string.Empty : string.Join('\n', errors) + "\n");
    }

    /// <summary>
    /// One table row per combination of the input variables' values; a figure that cannot be
    /// computed is written as 9E20 (no value) and its reason goes to the error list once.
    /// </summary>
    private static void Calculate(ScapInput input, List<string> errors, StringBuilder listing, StringBuilder table)
    {
        Func<ScapInput, List<string>, Dictionary<(string, int), double>> calculate;
        if (input.Arrays.ContainsKey("POPT"))
        {
            listing.AppendLine("TAKEOFF CALCULATION (STAS)");
            calculate = Takeoff.Calculate;
        }
        else if (input.Arrays.ContainsKey("POPTL"))
        {
            listing.AppendLine("LANDING CALCULATION (LAND)");
            calculate = Landing.Calculate;
        }
        else
        {
            errors.Add("NEITHER POPT NOR POPTL GIVEN: NO CALCULATION");
            calculate = (_, _) => new Dictionary<(string, int), double>();
        }

        foreach (var (key, value) in input.Elements)
        {
            listing.AppendLine($"  {key,-8}{value}");
        }

        var headers = input.InputVariables.Select(v => v.Label).Concat(input.OutputVariables.Select(v => v.Label));
        table.AppendLine(string.Join(' ', headers));

        foreach (var combination in Combinations(input.InputVariables))
        {
            var rowErrors = new List<string>();
            for (var i = 0; i < combination.Length; i++)
            {
                var variable = input.InputVariables[i];
                if (combination[i] is { } value)
                {
                    input.Set(variable.Array, variable.Position, value);
                }
                else
                {
                    rowErrors.Add(variable.Label + " HAS NO VALUE");
                }
            }

            var results = rowErrors.Count == 0 ? calculate(input, rowErrors) : new Dictionary<(string, int), double>();
            foreach (var error in rowErrors.Where(e => !errors.Contains(e)))
            {
                errors.Add(error);
            }

            var outputs = input.OutputVariables
                .Select(v => results.TryGetValue((v.Array, v.Position), out var r) ? r : (double?)null).ToList();
            table.AppendLine(string.Join(' ', combination.Concat(outputs).Select(v => v is { } d ? d.ToString(Inv) : "9E20")));

            listing.AppendLine(string.Join("  ", input.InputVariables.Select((v, i) => v.Label + "=" + Format(combination[i]))));
            for (var i = 0; i < outputs.Count; i++)
            {
                listing.AppendLine($"    {input.OutputVariables[i].Label,-12}" + Format(outputs[i]));
            }
        }
    }

    private static string Format(double? value) => value is { } d ? d.ToString(Inv) : "NO VALUE";

    /// <summary>
    /// Every combination of the variables' values, the first variable varying slowest; no
    /// variables give one empty combination.
    /// </summary>
    private static IEnumerable<double?[]> Combinations(List<ScapVariable> variables)
    {
        IEnumerable<double?[]> result = new[] { Array.Empty<double?>() };
        foreach (var variable in variables)
        {
            var values = variable.Values.Count == 0 ? new List<double?> { null } : variable.Values;
            result = result.SelectMany(c => values.Select(v => c.Append(v).ToArray())).ToList();
        }

        return result;
    }
}

/// <summary>
/// An input or output variable of the "OUTPUT OPTION VARIABLE" section: NAME(pos) and, for an
/// input variable, the values it takes.
/// </summary>
public sealed record ScapVariable(string Array, int Position, List<double?> Values)
{
    public string Label => $"{Array}({Position})";
}

/// <summary>
/// The .inp as the BoeingScapIn template writes it: "NAME VALUE" elements up to "OPTIONS", the
/// program options and configuration lists (tab-separated, closed by '/', 9.E20 for an empty
/// position), "NAME(pos) value" items up to "OUTPUT OPTION VARIABLE", then "INPUT NAME(pos) v1 v2 ..."
/// and "OUTPUT NAME(pos)" lines up to "END". Lines starting with '#' are comments.
/// </summary>
public sealed class ScapInput
{
    private static readonly string[] ControlWords =
        ["TABULATE ERRORS", "FILTER ON", "FILTER OFF", "CLEAR LOOPS", "CLEAR OUTPUTS", "ESA ON", "ESA OFF", "COMFLG ON"];

    public Dictionary<string, string> Elements { get; } = new();
    public Dictionary<string, Dictionary<int, double>> Arrays { get; } = new();
    public List<ScapVariable> InputVariables { get; } = [];
    public List<ScapVariable> OutputVariables { get; } = [];

    public double? Get(string array, int position) =>
        Arrays.TryGetValue(array, out var items) && items.TryGetValue(position, out var value) ? value : null;

    public void Set(string array, int position, double value)
    {
        if (!Arrays.TryGetValue(array, out var items))
        {
            Arrays[array] = items = new Dictionary<int, double>();
        }

        items[position] = value;
    }

    public static ScapInput Read(string text)
    {
        var lines = text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Where(l => !l.StartsWith('#') && !ControlWords.Any(l.Contains))
            .ToList();
        var input = new ScapInput();
        var i = 0;
        for (; lines[i] != "OPTIONS"; i++)
        {
            foreach (var pair in lines[i].Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var kv = pair.Split(' ', 2, StringSplitOptions.TrimEntries);
                input.Elements[kv[0]] = kv.Length > 1 ? kv[1] : string.Empty;
            }
        }

        i++;
        for (var list = 0; list < 2; list++)
        {
            var name = lines[i++].ToUpperInvariant();
            var items = new Dictionary<int, double>();
            var position = 0;
            while (true)
            {
                var current = lines[i++];
                foreach (var value in current.Split(['\t', '/'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    position++;
                    if (ParseValue(value) is { } number)
                    {
                        items[position] = number;
                    }
                }

                if (current.EndsWith('/'))
                {
                    break;
                }
            }

            input.Arrays[name] = items;
        }

        for (; lines[i] != "OUTPUT OPTION VARIABLE"; i++)
        {
            foreach (var part in lines[i].Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var kv = part.Split(' ', 2, StringSplitOptions.TrimEntries);
                var (array, position) = ParseLabel(kv[0]);
                if (ParseValue(kv[1]) is { } value)
                {
                    input.Set(array, position, value);
                }
            }
        }

        for (i++; i < lines.Count && lines[i] != "END"; i++)
        {
            var words = lines[i].Split([' ', '\t'], StringSplitOptions.RemoveEmptyEntries);
            var (array, position) = ParseLabel(words[1]);
            var variable = new ScapVariable(array, position, words.Skip(2).Select(ParseValue).ToList());
            (words[0] == "INPUT" ? input.InputVariables : input.OutputVariables).Add(variable);
        }

        return input;
    }

    private static (string Array, int Position) ParseLabel(string label)
    {
        var open = label.IndexOf('(');
        return (label[..open].ToUpperInvariant(), int.Parse(label[(open + 1)..label.IndexOf(')')], CultureInfo.InvariantCulture));
    }

    private static double? ParseValue(string text)
    {
        var value = double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        return value >= 9E20 ? null : value;
    }
}
