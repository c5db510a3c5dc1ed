/*
 * Checks the text that Airport1 and RwysData write as AIRPORT1 and RWYS records. Names are
 * single-quoted with inner quotes doubled and null written as ''. Altitudes are converted to feet
 * and distances to metres, and the text is the same under a German culture.
 */
using System.Collections.Generic;
using IxbeRio.AirportManagement.AirportInformation;
using IxbeRio.ScapCommon.Scap;
using Volo.Abp.Localization;
using Xunit;

namespace IxbeRio.ScapBoeing.Scap.AirportData;

/// <summary>
/// Job 17: the AIRPORT1 and RWYS records (feet for altitudes and metres for distances by default).
/// </summary>
public class AirportTextTests : ScapBoeingTestBase
{
    [Fact]
    public void Airport_and_runways_are_written_as_records_in_the_scap_units()
    {
        var runway = new RwysData("18L", RunwayDataType.Boeing, 10000, 200, 0, 9000, 0.1, 0.2, -0.1, RunwaySurface.Asphalt,
            new List<ScapObstacleItem> { new(100, 2000, 50) }, DistanceUnit.Foot);
        var airport = new Airport1("ZBAA", "CAPITAL", "BEI'JING", ObstacleDatumFlag.ThresholdElevation, 35.2,
            new List<RwysData> { runway }, AltitudeUnit.Meter);

        // Worked numbers: 10000 ft of runway becomes 3048 m, 200 ft becomes 61 m and 9000 ft
        // becomes 2743 m. The airport's 35.2 m becomes 115 ft, and obstacle values keep two
        // decimals.
        const string text = "AIRPORT1\n\t'ZBAA'\t'CAPITAL'\t'BEI''JING'\t'FMRT'\t115\n"
                            + "RWYS\n\t'18L'\t0\t3048\t0\t61\t2743\t0.10\t0.20\t-0.10\t1\t3\n\t100.00\t2000.00\t50.00\n";
        Assert.Equal(text, airport.ToString().Replace("\r\n", "\n"));
        using (CultureHelper.Use("de-DE"))
        {
            Assert.Equal(text, airport.ToString().Replace("\r\n", "\n"));
        }
        Assert.StartsWith("AIRPORT1\n\t'ZBAD'\t'DAXING'\t''\t",
            new Airport1("ZBAD", "DAXING", null, ObstacleDatumFlag.ThresholdElevation, 100, new List<RwysData> { runway })
                .ToString().Replace("\r\n", "\n"));
    }
}
