/*
 * Registers seven hidden settings that control wind handling: maximum head, tail and cross wind
 * components in knots, each paired with a flag that allows calculating when that maximum is
 * exceeded, plus a flag for conservative wind. Display names come from ScapBoeingResource, and
 * none of the settings is visible to clients.
 */
using IxbeRio.ScapBoeing.Localization;
using Volo.Abp.Localization;
using Volo.Abp.Settings;

namespace IxbeRio.ScapBoeing.Settings;

public class ScapBoeingSettingDefinitionProvider : SettingDefinitionProvider
{
    public override void Define(ISettingDefinitionContext context)
    {
        // The three maximum-wind settings get no default value, so they stay null until some
        // setting provider supplies one.
        var maxHeadWind = new SettingDefinition(ScapBoeingSettings.MaxHeadWindComponentValueInKt, isInherited: true, isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "MaxHeadWindComponentValueInKt_DisplayName"));
        // Setting values are strings, so each allow flag defaults to the text "false" and must be
        // parsed as a boolean where it is read.
        var allowSurpassMaxHeadWind = new SettingDefinition(ScapBoeingSettings.AllowCalculateWhenSurpassMaxHeadWind, defaultValue: "false", isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "AllowCalculateWhenSurpassMaxHeadWind_DisplayName"));

        var maxTailWind = new SettingDefinition(ScapBoeingSettings.MaxTailWindComponentValueInKt, isInherited: true, isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "MaxTailWindComponentValueInKt_DisplayName"));
        var allowSurpassMaxTailWind = new SettingDefinition(ScapBoeingSettings.AllowCalculateWhenSurpassMaxTailWind, defaultValue: "false", isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "AllowCalculateWhenSurpassMaxTailWind_DisplayName"));

        var maxCrossWind = new SettingDefinition(ScapBoeingSettings.MaxCrossWindComponentInKt, isInherited: true, isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "MaxCrossWindComponentInKt_DisplayName"));
        var allowSurpassMaxCrossWind = new SettingDefinition(ScapBoeingSettings.AllowCalculateWhenSurpassMaxCrossWind, defaultValue: "false", isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "AllowCalculateWhenSurpassMaxCrossWind_DisplayName"));

        // It defaults to "false" like the allow flags, and it is not tied to any one wind
        // component.
        var useConservativeWind = new SettingDefinition(ScapBoeingSettings.UseConservativeWind, defaultValue: "false", isVisibleToClients: false,
            displayName: new LocalizableString(typeof(ScapBoeingResource), "UseConservativeWind_DisplayName"));

        // Only definitions passed here are registered; a definition built above but left out of
        // this call would be unknown to the setting system.
        context.Add(maxHeadWind, allowSurpassMaxHeadWind, maxTailWind, allowSurpassMaxTailWind, maxCrossWind,
            allowSurpassMaxCrossWind, useConservativeWind);
    }
}
