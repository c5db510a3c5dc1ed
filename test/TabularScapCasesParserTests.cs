/*
 * Feeds a SCAP input text and a result table to the parser that the container resolves for this
 * module, both as UTF-8 bytes, and checks the single case that comes back: its scalar elements,
 * its option arrays, its indexed inputs and the output columns read from the table.
 */
using System.Linq;
using System.Text;
using IxbeRio.ScapCommon.Scap.Parser;
using Volo.Abp.Localization;
using Xunit;

namespace IxbeRio.ScapBoeing.Scap.Parsers;

/// <summary>
/// Jobs 10 and 11: the parser of the SCAP files, as the module registers it.
/// </summary>
public class TabularScapCasesParserTests : ScapBoeingTestBase
{
    [Fact]
    public void Empty_positions_in_either_spelling_are_skipped_and_duplicate_rows_give_one_case()
    {
        // 9E20 and 9.E20 are the two empty spellings under test. POPT has them at positions 2 and
        // 4 and CONF at positions 1 and 3, so each array keeps only its other two positions.
        const string scapIn = "MISCLA 0123456789abcdef0123456789abcdef\nRWYNBR 18\nOPTIONS\nPOPT\n1\t9.E20\t3\t9E20/\nCONF\n"
                              + "9E20\t2\t9.E20\t4/\nXMET(1) 15\nRWYD(3) 3000\nOUTPUT OPTION VARIABLE\nINPUT XMET(1) 15 15\n"
                              + "OUTPUT CLIMIT(1)\nOUTPUT CLIMIT(5)\nEND\n";
        // The two data rows are identical, so the parser must fold them into one case.
        const string table = "XMET(1) CLIMIT(1) CLIMIT(5)\n15 88731 9E20\n15 88731 9E20\n";

        var cases = Get<IScapCasesParser<ScapBoeingDomainModule>>()
            .Parse(Encoding.UTF8.GetBytes(scapIn), Encoding.UTF8.GetBytes(table));

        var scapCase = Assert.Single(cases);
        Assert.Equal("18", scapCase.ElementMap["RWYNBR"].Value);
        Assert.Equal(new[] { (1, 1d), (3, 3d) }, scapCase.ArrayMap["POPT"].Items.Select(x => (x.Position, (double)x.Value)));
        Assert.Equal(new[] { (2, 2d), (4, 4d) }, scapCase.ArrayMap["CONF"].Items.Select(x => (x.Position, (double)x.Value)));
        Assert.Equal(3000d, scapCase.ArrayMap["RWYD"].ItemMap[3].Value);
        Assert.Equal(88731d, scapCase.ArrayMap["CLIMIT"].ItemMap[1].Value);
        // The table's 9E20 under CLIMIT(5) still yields an item at position 5, but that item's
        // value is null.
        Assert.Null(scapCase.ArrayMap["CLIMIT"].ItemMap[5].Value);
    }

    [Fact]
    public void Numbers_are_read_with_a_decimal_point_under_a_decimal_comma_culture()
    {
        const string scapIn = "MISCLA 0\nOPTIONS\nPOPT\n1.5/\nCONF\n2/\nRWYD(3) 3000.5\nOUTPUT OPTION VARIABLE\nEND\n";
        // Under de-DE the comma is the decimal separator, so a parse that followed the current
        // culture would not read 1.5 as one and a half.
        using (CultureHelper.Use("de-DE"))
        {
            var scapCase = Assert.Single(Get<IScapCasesParser<ScapBoeingDomainModule>>()
                .Parse(Encoding.UTF8.GetBytes(scapIn), Encoding.UTF8.GetBytes("CLIMIT(1)\n88731.5\n")));
            Assert.Equal(new object[] { 1.5, 3000.5, 88731.5 }, new[]
            {
                scapCase.ArrayMap["POPT"].ItemMap[1].Value, scapCase.ArrayMap["RWYD"].ItemMap[3].Value,
                scapCase.ArrayMap["CLIMIT"].ItemMap[1].Value
            });
        }
    }
}
