/*
 * Checks that the fixed configuration lists the engine types of B737F and B777F in order and
 * throws ArgumentOutOfRangeException for EFR.
 */
using System;
using IxbeRio.ScapBoeing.Basis;
using Xunit;

namespace IxbeRio.ScapBoeing.Scap;

/// <summary>
/// Job 18: the engines of an aircraft type.
/// </summary>
public class BoeingScapFixedConfigTests : ScapBoeingTestBase
{
    [Fact]
    public void Known_types_give_their_engines_and_an_unknown_type_throws()
    {
        var config = Get<BoeingScapFixedConfig>();

        Assert.Equal(new[] { EngineType.CFM56_3C1, EngineType.V2500 }, config.GetEngineTypes(AcType.B737F));
        Assert.Equal(new[] { EngineType.PW4090 }, config.GetEngineTypes(AcType.B777F));
        Assert.Throws<ArgumentOutOfRangeException>(() => config.GetEngineTypes(AcType.EFR));
    }
}
