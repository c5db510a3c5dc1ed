using IxbeRio.ScapBoeing.Localization;
using Volo.Abp.Localization;
using Volo.Abp.Settings;

namespace IxbeRio.ScapBoeing.Settings;

public class ScapBoeingSettingDefinitionProvider : SettingDefinitionProvider
{
    public override void Define(ISettingDefinitionContext context)
    {
        // Wind limits come in pairs: a max component in knots and a flag allowing calculation past
        // it. The max values set no default and are inherited from higher setting levels.
        var m1 = new SettingDefinition("ScapBoeing.MaxHeadWindComponentInKt", isInherited: true, isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "MaxHeadWindComponentValueInKt_DisplayName"));
        // Defaults to "false" when unset, so exceeding the head wind limit is not allowed unless
        // configured.
        var m2 = new SettingDefinition("ScapBoeing.AllowCalculateWhenSurpassMaxHeadWind", defaultValue: "false", isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "AllowCalculateWhenSurpassMaxHeadWind_DisplayName"));

        var m3 = new SettingDefinition("ScapBoeing.MaxTailWindComponentInKt", isInherited: true, isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "MaxTailWindComponentValueInKt_DisplayName"));
        var m4 = new SettingDefinition("ScapBoeing.AllowCalculateWhenSurpassMaxTailWind", defaultValue: "false", isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "AllowCalculateWhenSurpassMaxTailWind_DisplayName"));

        var m5 = new SettingDefinition("ScapBoeing.MaxCrossWindComponentInKt", isInherited: true, isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "MaxCrossWindComponentInKt_DisplayName"));
        var m6 = new SettingDefinition("ScapBoeing.AllowCalculateWhenSurpassMaxCrossWind", defaultValue: "false", isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "AllowCalculateWhenSurpassMaxCrossWind_DisplayName"));

        // Defaults to "false". None of these settings are exposed to clients.
        var m7 = new SettingDefinition("ScapBoeing.UseConservativeWind", defaultValue: "false", isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "UseConservativeWind_DisplayName"));

        // All seven definitions are registered together; a new wind setting must be added here to
        // be known.
        context.Add(m1, m2, m3, m4, m5, m6, m7);
    }
}
