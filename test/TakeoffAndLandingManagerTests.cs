/*
 * Seeds type-level option and configuration records for TestData.Ac and TestData.Engine, then adds
 * overrides for Reg that are valid from a day before Flight through Flight. It then asks the
 * takeoff or landing manager for inputs at a time shifted from Flight by some seconds. Each case
 * states whether the override value should replace the seeded one.
 */
using System;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Takeoff;
using Xunit;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// Jobs 8 and 9: the type's options and configuration, with a registration's overrides in force at
/// departure or arrival. The overrides hold from a day before <see cref="Flight"/> to
/// <see cref="Flight"/> itself, both ends included.
/// </summary>
public class TakeoffAndLandingManagerTests : ScapBoeingTestBase
{
    private const string Reg = "B-1234";

    private static readonly DateTime Flight = new(2024, 6, 1, 12, 0, 0);

    /// <summary>
    /// Offsets 0 and -86400 sit on the two ends of the window and are included, while 1 and -86401
    /// fall one second outside it. A null registration matches no override, even at Flight.
    /// </summary>
    public static TheoryData<string, int, bool> Cases => new()
    {
        { Reg, 0, true },
        { Reg, -86400, true },
        { Reg, 1, false },
        { Reg, -86401, false },
        { null, 0, false },
    };

    [Theory]
    [MemberData(nameof(Cases))]
    public async Task Takeoff_inputs_take_the_overrides_in_force_at_departure(string acReg, int secondsFromFlight, bool overridden)
    {
        await Get<IPoptManager>().CreateFromAsync(TestData.NewPopt(3));
        await Get<IConfManager>().CreateFromAsync(TestData.NewConf(AirConditioning3.EitherStateOn));
        // The test expects POPT position 12 to surface as AlignmentAllowanceForToraToda and CONF
        // position 4 as AirConditioning. So 5 replaces the seeded 3, and Off replaces
        // EitherStateOn.
        await CreateOverrideAsync(AdvancedScapArrayName.Popt, 12, 5);
        await CreateOverrideAsync(AdvancedScapArrayName.Conf, 4, (double)AirConditioning3.Off);

        var manager = Get<ITakeoffManager>();
        var departure = Flight.AddSeconds(secondsFromFlight);
        var options = await manager.GetProgramOptionsAsync(TestData.Ac, TestData.Engine, acReg, departure, null);
        var configuration = await manager.GetAircraftConfigurationAsync(TestData.Ac, TestData.Engine, acReg, departure, null);

        Assert.Equal(overridden ? 5 : 3, options.AlignmentAllowanceForToraToda);
        Assert.Equal(overridden ? AirConditioning3.Off : AirConditioning3.EitherStateOn, configuration.AirConditioning);
    }

    [Theory]
    [MemberData(nameof(Cases))]
    public async Task Landing_inputs_take_the_overrides_in_force_at_arrival(string acReg, int secondsFromFlight, bool overridden)
    {
        await Get<IPoptlManager>().CreateFromAsync(TestData.NewPoptl(20));
        await Get<IConflManager>().CreateFromAsync(TestData.NewConfl(1));
        // POPTL position 31 is expected as AirplaneCenterOfGravity, where 25 replaces the seeded
        // 20. CONFL position 39 is expected as AutoLandContaminatedDistanceFactor, where 1.5
        // replaces 1.
        await CreateOverrideAsync(AdvancedScapArrayName.POPTL, 31, 25);
        await CreateOverrideAsync(AdvancedScapArrayName.CONFL, 39, 1.5);

        var manager = Get<ILandingManager>();
        var arrival = Flight.AddSeconds(secondsFromFlight);
        var options = await manager.GetProgramOptionsAsync(TestData.Ac, TestData.Engine, acReg, arrival, null);
        var configuration = await manager.GetAircraftConfigurationAsync(TestData.Ac, TestData.Engine, acReg, arrival, null);

        Assert.Equal(overridden ? 25d : 20d, options.AirplaneCenterOfGravity);
        Assert.Equal(overridden ? 1.5 : 1, configuration.AutoLandContaminatedDistanceFactor);
    }

    [Fact]
    public async Task Landing_options_with_a_selected_forward_limit_need_a_centre_of_gravity()
    {
        await Get<IPoptlManager>().CreateFromAsync(TestData.NewPoptl(20));
        var options = await Get<ILandingManager>().GetProgramOptionsAsync(TestData.Ac, TestData.Engine, null, Flight, null);

        // The stored centre of gravity of 20 does not satisfy the selected limit. Without an
        // explicit value the call throws, and with 22 the result carries 22.
        Assert.Throws<ArgumentNullException>(() => options.WithForwardCenterOfGravityPositionLimitFlag(
            ForwardCenterOfGravityPositionLimitFlag2.SelectedForwardCenterOfGravityPostionLimit));
        Assert.Equal(22d, options.WithForwardCenterOfGravityPositionLimitFlag(
            ForwardCenterOfGravityPositionLimitFlag2.SelectedForwardCenterOfGravityPostionLimit, 22).AirplaneCenterOfGravity);
    }

    /// <summary>
    /// Every override belongs to Reg and spans Flight minus one day through Flight, the window that
    /// the offsets in Cases probe.
    /// </summary>
    private Task CreateOverrideAsync(AdvancedScapArrayName arrayName, int index, double value)
        => Get<IAdvancedAircraftScapItemManager>().CreateAsync(Reg, arrayName, index, value, "test", Flight.AddDays(-1), Flight);
}
