/*
 * Runs takeoff and landing calculations end to end. SetUpCalculationAsync creates the program
 * record, the aircraft database and the option and configuration rows. The managers map one input
 * plus a list of runways to one case per runway, and CalculateAsync runs the batch and returns one
 * output per case, in runway order. The tests check the figures against the formulas in the class
 * summary and per-runway error reporting. They also check that the airport, runway and QFU ids
 * come back, that an empty batch is refused, and how wind settings change the wind items written
 * to XMET and XMETL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap.Data;
using IxbeRio.ScapBoeing.Scap.Landing;
using IxbeRio.ScapBoeing.Scap.Takeoff;
using IxbeRio.ScapCommon.Data;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using Microsoft.Extensions.Configuration;
using Volo.Abp;
using Xunit;

namespace IxbeRio.ScapBoeing.Scap;

/// <summary>
/// Jobs 10 and 11: takeoff and landing calculations, through the SCAP stand-in. At sea level,
/// 15 °C, QNH 1013.25 and still air the stand-in gives a takeoff weight of 1500·√TORA·1.08 (flap
/// 25), V2 = 0.54·√W/√1.4, VR = V2 − 6, balanced V1 = VR − 3, and a landing weight of
/// LDA / 1.67 / 0.022.
/// </summary>
public class ScapCalculationTests : ScapTestHost
{
    /// <summary>
    /// One airport id is shared by all inputs, so every output can be checked to carry it back.
    /// </summary>
    private static readonly Guid AirportId = Guid.NewGuid();

    /// <summary>
    /// All four declared distances equal the given length, so one number limits both takeoff and
    /// landing.
    /// </summary>
    private static BoeingQfuItem Runway(string identifier, int lengthInMeters) => new()
    {
        RunwayId = Guid.NewGuid(),
        QfuId = Guid.NewGuid(),
        RunwayIdentifier = identifier,
        ToraInMeters = lengthInMeters,
        AsdaInMeters = lengthInMeters,
        TodaInMeters = lengthInMeters,
        LdaInMeters = lengthInMeters
    };

    /// <summary>
    /// Sets ZBAA at 15 °C with calm wind by default, the conditions the summary formulas assume.
    /// </summary>
    private static T Input<T>(T input, double windDirection = 0, double windSpeed = 0) where T : ScapCommonInput<AcType, EngineType>
    {
        input.AcType = TestAcType;
        input.EngineType = TestEngineType;
        input.AirportIcaoIdentifier = "ZBAA";
        input.AirportId = AirportId;
        input.WindDirection = windDirection;
        input.WindSpeedInKt = windSpeed;
        input.TemperatureInCelsius = 15;
        return input;
    }

    /// <summary>
    /// Each runway gets empty obstacle data, so no obstacle limits the weight.
    /// </summary>
    private async Task<ScapToOut[]> TakeoffAsync(params BoeingQfuItem[] runways)
    {
        var manager = Get<IScapToManager>();
        var scapTos = await manager.MapToScapTosAsync(Input(new ScapToInput()),
            runways.Select(x => new BoeingQfuWithObstacleData { Qfu = x, ObstacleData = new ObstacleData() }).ToList());
        return await manager.CalculateAsync<ScapToOut>(scapTos);
    }

    [Fact]
    public async Task Takeoff_gives_each_runway_its_figures_and_ids()
    {
        await SetUpCalculationAsync();
        var runways = new[] { Runway("18", 3000), Runway("36", 2000) };

        var outputs = await TakeoffAsync(runways);

        Assert.Equal(2, outputs.Length);
        // Traced through the formulas for runway 18: 1500·√3000·1.08 ≈ 88731, V2 =
        // 0.54·√88731/√1.4 ≈ 135.9, and VR = 129.9. For runway 36, √2000 gives 72449, 122.8 and
        // 116.8.
        var expected = new (string Runway, double Weight, double V2, double Vr)[] { ("18", 88731, 135.9, 129.9), ("36", 72449, 122.8, 116.8) };
        for (var i = 0; i < runways.Length; i++)
        {
            var o = outputs[i];
            Assert.Equal(ErrorCode.None, o.ErrorCode);
            Assert.Empty(o.ErrorMessages);
            Assert.Equal(("ZBAA", expected[i].Runway), (o.AirportIdentification, o.RunwayIdentification));
            Assert.Equal((AirportId, runways[i].RunwayId, runways[i].QfuId), (o.AirportId!.Value, o.RunwayId, o.QfuId));
            Assert.Equal(expected[i].Weight, o.MaxWeight);
            Assert.Equal(expected[i].V2, o.V2);
            Assert.Equal(expected[i].Vr, o.Vr);
            // V1Max equals VR.
            Assert.Equal(expected[i].Vr, o.V1Max);
            // V1Bal is VR − 3 and V1Min is VR − 15. They are compared to 6 decimals because the
            // subtraction is done in double.
            Assert.Equal(expected[i].Vr - 3, o.V1Bal!.Value, 6);
            Assert.Equal(expected[i].Vr - 15, o.V1Min!.Value, 6);
            // N1 93 % + 0.08 per °C.
            Assert.Equal(94.2, o.TakeoffThrustSettingValue);
        }
    }

    [Fact]
    public async Task Takeoff_on_a_runway_too_short_gives_the_programs_error()
    {
        await SetUpCalculationAsync();
        // At 800 m the program reports the runway as too short.
        var runway = Runway("09", 800);

        var output = Assert.Single(await TakeoffAsync(runway));

        // The program's message, with the runway name, is passed through. The code is
        // ConversionError, the figures stay null, and the ids are still filled.
        Assert.Equal(ErrorCode.ConversionError, output.ErrorCode);
        Assert.Null(output.MaxWeight);
        Assert.Null(output.V2);
        Assert.Contains(output.ErrorMessages, x => x.Contains("RUNWAY 09: RUNWAY TOO SHORT"));
        Assert.Equal((AirportId, runway.RunwayId, runway.QfuId), (output.AirportId!.Value, output.RunwayId, output.QfuId));
    }

    [Fact]
    public async Task An_empty_batch_is_refused()
    {
        // No setup is needed, because an empty batch is refused with the same business code on
        // both managers before anything runs.
        var takeoff = await Assert.ThrowsAsync<BusinessException>(() => Get<IScapToManager>().CalculateAsync<ScapToOut>());
        var landing = await Assert.ThrowsAsync<BusinessException>(() => Get<IScapLdgManager>().CalculateAsync<ScapLdgOut>());

        Assert.Equal(("ScapBoeing:010002", "ScapBoeing:010002"), (takeoff.Code, landing.Code));
    }

    [Fact]
    public async Task Landing_gives_each_runway_its_weight_or_the_programs_error()
    {
        await SetUpCalculationAsync();
        // 3000/1.67/0.022 ≈ 81655 for runway 18. The 600 m runway 36 is too short.
        var runways = new[] { Runway("18", 3000), Runway("36", 600) };
        var manager = Get<IScapLdgManager>();

        var scapLdgs = await manager.MapToScapLdgsAsync(Input(new ScapLdgInput()), runways.ToList());
        var outputs = await manager.CalculateAsync<ScapLdgOut>(scapLdgs);

        Assert.Equal(2, outputs.Length);
        Assert.Equal(ErrorCode.None, outputs[0].ErrorCode);
        Assert.Equal(81655, outputs[0].MaxWeight);
        Assert.Equal(("ZBAA", "18"), (outputs[0].AirportIdentification, outputs[0].RunwayIdentification));
        Assert.Equal(ErrorCode.ConversionError, outputs[1].ErrorCode);
        Assert.Null(outputs[1].MaxWeight);
        Assert.Contains(outputs[1].ErrorMessages, x => x.Contains("RUNWAY 36: RUNWAY TOO SHORT"));
        // The ids are carried on the failed output as well as the good one.
        for (var i = 0; i < runways.Length; i++)
        {
            Assert.Equal((AirportId, runways[i].RunwayId, runways[i].QfuId), (outputs[i].AirportId!.Value, outputs[i].RunwayId, outputs[i].QfuId));
        }
    }

    /// <summary>
    /// Runway 36; wind from 320° at 15 kt is 11.491 kt head and 9.642 kt from the left, from 200° at
    /// 10 kt 9.397 kt tail and 3.42 kt from the left.
    /// </summary>
    [Theory]
    [InlineData(320, 15, null, null, null, null, 11.491, -9.642)]
    [InlineData(320, 15, "true", null, null, null, 11, -9)]
    [InlineData(200, 10, "true", null, null, null, -10, -3)]
    [InlineData(320, 15, null, "10", null, "5", 10, -5)]
    [InlineData(200, 10, null, null, "5", null, -5, -3.42)]
    public async Task Wind_settings_shape_the_wind_items(double direction, double speed, string? conservative,
        string? maxHead, string? maxTail, string? maxCross, double head, double cross)
    {
        // The four wind settings are written into the running configuration after start, and the
        // managers read them when mapping. A null value leaves the setting unset.
        await SetUpCalculationAsync();
        var configuration = Get<IConfiguration>();
        // Traced through the rows: conservative wind cuts 11.491 head to 11, makes the 9.397 tail
        // 10, and cuts the crosswinds to their whole part (−9.642 to −9, −3.42 to −3). A maximum
        // caps the magnitude and keeps the sign (11.491 to 10, −9.642 to −5, a 9.397 tail to 5).
        configuration["Settings:ScapBoeing.UseConservativeWind"] = conservative;
        configuration["Settings:ScapBoeing.MaxHeadWindComponentInKt"] = maxHead;
        configuration["Settings:ScapBoeing.MaxTailWindComponentInKt"] = maxTail;
        configuration["Settings:ScapBoeing.MaxCrossWindComponentInKt"] = maxCross;
        var runway = Runway("36", 3000);

        var scapTo = Assert.Single(await Get<IScapToManager>().MapToScapTosAsync(Input(new ScapToInput(), direction, speed),
            new List<BoeingQfuWithObstacleData> { new() { Qfu = runway, ObstacleData = new ObstacleData() } }));
        var scapLdg = Assert.Single(await Get<IScapLdgManager>().MapToScapLdgsAsync(Input(new ScapLdgInput(), direction, speed),
            new List<BoeingQfuItem> { runway }));

        // Item 2 of XMET holds the head component (negative for tail) and item 3 the cross
        // component (negative from the left).
        var xmet = scapTo.ToScapCase(1).ArrayMap["XMET"].ItemMap;
        Assert.Equal((head, cross), (Convert.ToDouble(xmet[2].Value), Convert.ToDouble(xmet[3].Value)));
        // Landing gets the same head value in XMETL item 2; its crosswind is read from
        // Xmetl.ActualCrossWindComponent.
        Assert.Equal(head, Convert.ToDouble(scapLdg.ToScapCase(1).ArrayMap["XMETL"].ItemMap[2].Value));
        Assert.Equal(cross, scapLdg.Xmetl.ActualCrossWindComponent);
    }
}
