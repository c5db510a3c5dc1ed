/*
 * Cache key pairing AcReg with ArrayName. ToString gives AcReg, an underscore, and then the enum
 * name of ArrayName.
 */
namespace IxbeRio.ScapBoeing.Scap.Caching;

public class AdvancedAircraftScapItemCacheKey
{
    public string AcReg { get; set; }
    
    public AdvancedScapArrayName ArrayName { get; set; }
    public AdvancedAircraftScapItemCacheKey(string acReg, AdvancedScapArrayName arrayName)
    {
        AcReg = acReg;
        ArrayName = arrayName;
    }

    public override string ToString()
    {
        return $"{AcReg}_{ArrayName}";
    }
}
