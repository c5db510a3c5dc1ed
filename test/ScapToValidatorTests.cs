/*
 * Checks that the takeoff validator accepts only the anti-icing setting that matches the outside
 * air temperature band. The boundaries are 11 °C and 5 °C, tested in both units. A temperature of
 * 11 °C or above means off, below that engine anti-icing, and 5 °C or below both. In Fahrenheit,
 * 51.8 °F is 11 °C, 41.1 °F ≈ 5.06 °C and 41 °F is 5 °C. Each case validates once with the right
 * setting and once with a wrong one.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Scap.Takeoff;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Takeoff;
using IxbeRio.ScapCommon.Scap.Units;
using Xunit;

namespace IxbeRio.ScapBoeing.FluentValidators;

/// <summary>
/// Job 15: the takeoff input's anti-icing setting against the outside air temperature.
/// </summary>
public class ScapToValidatorTests : ScapBoeingTestBase
{
    [Theory]
    [InlineData(TemperatureUnit.Celsius, 11, AntiIcing3.Off)]
    [InlineData(TemperatureUnit.Celsius, 10.9, AntiIcing3.EngineAntiIcingOn)]
    [InlineData(TemperatureUnit.Celsius, 5, AntiIcing3.BothAntiIcingOn)]
    [InlineData(TemperatureUnit.Fahrenheit, 51.8, AntiIcing3.Off)]
    [InlineData(TemperatureUnit.Fahrenheit, 41.1, AntiIcing3.EngineAntiIcingOn)]
    [InlineData(TemperatureUnit.Fahrenheit, 41, AntiIcing3.BothAntiIcingOn)]
    public async Task Each_temperature_band_asks_for_its_anti_icing(TemperatureUnit unit, double temperature, AntiIcing3 expected)
    {
        await Task.Yield();
        // The unit is set on the async-local accessor and also on the input, before validation.
        AsyncLocalScapUnitAccessor.Instance.Unit = new ScapUnit { Temperature = unit };
        var validator = new ScapToValidator();
        ScapTo ScapTo(AntiIcing3 antiIcing) => new(new ScapToCommonTinpa(), new ScapToProgramOptions(),
            new ScapToAircraftConfiguration(SlatFlapChoice.Choice1, null, antiIcing3: antiIcing, antiIcing4: (AntiIcing4)antiIcing),
            new ScapToMeteorologicalConditions(temperature, 0, 0, null, null, null, temperatureUnit: unit),
            new ScapToRunwayData(), new ScapToObstacleData(new List<ScapObstacleItem>()));

        Assert.True(validator.Validate(ScapTo(expected)).IsValid);
        // (n + 1) % 3 picks another of the three values. AntiIcing4 is cast from the same number,
        // so both properties are expected to fail.
        var other = (AntiIcing3)(((int)expected + 1) % 3);
        var result = validator.Validate(ScapTo(other));
        Assert.Equal(new[] { "Conf.AntiIcing3", "Conf.AntiIcing4" }, result.Errors.ConvertAll(x => x.PropertyName));
    }
}
