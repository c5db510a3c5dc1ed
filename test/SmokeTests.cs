using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Takeoff;
using Xunit;

namespace IxbeRio.ScapBoeing;

public class SmokeTests : ScapBoeingTestBase
{
    [Fact]
    public async Task Starts()
    {
        Assert.Equal(0, await Get<IConfRepository>().GetCountAsync());
    }
}
