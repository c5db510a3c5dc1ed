/*
 * Checks a takeoff request's two anti-icing settings, AntiIcing3 and AntiIcing4, against the
 * outside temperature from Xmet. The thresholds follow the request's temperature unit. Each
 * setting is checked on its own, so a request can fail on either or both. Within one unit the
 * three temperature bands do not overlap and together cover every value, so exactly one rule
 * applies per setting. A unit other than Celsius or Fahrenheit gets no checks.
 */
using FluentValidation;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapBoeing.Scap.Takeoff;

namespace IxbeRio.ScapBoeing.FluentValidators
{
    public class ConfComplexValidator : AbstractValidator<ScapTo>
    {
        public ConfComplexValidator()
        {
            // Celsius bands: 11 and above must be Off, above 5 and below 11 engine-only, 5 and
            // below both engine and wing. For example, 8 falls in the middle band and requires
            // EngineAntiIcingOn.
            this.When(x=>x.Unit.Temperature==TemperatureUnit.Celsius, () => 
            {

                RuleFor(x => x.Conf.AntiIcing3).Equal(AntiIcing3.Off).When(x => x.Xmet.Temperature >= 11).WithMessage("当道面污染状态为湿 & 外界温度大于等于11℃时, 防冰设置应为[关]");
                RuleFor(x => x.Conf.AntiIcing3).Equal(AntiIcing3.EngineAntiIcingOn).When(x =>
                {
                    var xmetTemperature = x.Xmet.Temperature;
                    // Both bounds are exclusive because 11 belongs to the Off rule and 5 to the
                    // both-on rule.
                    return xmetTemperature > 5 && xmetTemperature < 11;
                }).WithMessage("当道面污染状态为湿 & 外界温度大于5℃并且小于11℃时, 防冰设置应为[仅引擎防冰开]");
                RuleFor(x => x.Conf.AntiIcing3).Equal(AntiIcing3.BothAntiIcingOn).When(x =>
                {
                    return x.Xmet.Temperature <= 5;
                }).WithMessage("当道面污染状态为湿 & 外界温度小于等于5℃时, 防冰设置应为[引擎和机翼防冰开]");

            });
            // These thresholds are the Celsius ones converted: 11 × 1.8 + 32 = 51.8 and 5 × 1.8 +
            // 32 = 41. The same physical temperature therefore requires the same setting in either
            // unit.
            this.When(x => x.Unit.Temperature == TemperatureUnit.Fahrenheit, () =>
            {
                RuleFor(x => x.Conf.AntiIcing3).Equal(AntiIcing3.Off).When(x => x.Xmet.Temperature >= 51.8).WithMessage("当道面污染状态为湿 & 外界温度大于等于51.8℉时, 防冰设置应为[关]");
                RuleFor(x => x.Conf.AntiIcing3).Equal(AntiIcing3.EngineAntiIcingOn).When(x =>
                {
                    var xmetTemperature = x.Xmet.Temperature;
                    return xmetTemperature > 41 && xmetTemperature < 51.8;
                }).WithMessage("当道面污染状态为湿 & 外界温度大于41℉并且小于51.8℉时, 防冰设置应为[仅引擎防冰开]");
                RuleFor(x => x.Conf.AntiIcing3).Equal(AntiIcing3.BothAntiIcingOn).When(x =>
                {
                    return x.Xmet.Temperature <= 41;
                }).WithMessage("当道面污染状态为湿 & 外界温度小于等于41℉时, 防冰设置应为[引擎和机翼防冰开]");
            });
            // Repeats the Celsius bands for AntiIcing4, which has its own enum and is validated
            // separately from AntiIcing3.
            this.When(x => x.Unit.Temperature == TemperatureUnit.Celsius, () =>
            {
                RuleFor(x => x.Conf.AntiIcing4).Equal(AntiIcing4.Off).When(x => x.Xmet.Temperature >= 11).WithMessage("当道面污染状态为湿 & 外界温度大于等于11℃时, 防冰设置应为[关]");
                RuleFor(x => x.Conf.AntiIcing4).Equal(AntiIcing4.EngineAntiIcingOn).When(x =>
                {
                    var xmetTemperature = x.Xmet.Temperature;
                    return xmetTemperature > 5 && xmetTemperature < 11;
                }).WithMessage("当道面污染状态为湿 & 外界温度大于5℃并且小于11℃时, 防冰设置应为[仅引擎防冰开]");
                // Must with == acts like the Equal checks above: it fails with the message below
                // when the value differs.
                RuleFor(x => x.Conf.AntiIcing4).Must(x=>x== AntiIcing4.BothAntiIcingOn).When(x =>
                {
                    return x.Xmet.Temperature <= 5;
                }).WithMessage("当道面污染状态为湿 & 外界温度小于等于5℃时, 防冰设置应为[引擎和机翼防冰开]");
            });
            this.When(x => x.Unit.Temperature == TemperatureUnit.Fahrenheit, () =>
            {
                RuleFor(x => x.Conf.AntiIcing4).Equal(AntiIcing4.Off).When(x => x.Xmet.Temperature >= 51.8).WithMessage("当道面污染状态为湿 & 外界温度大于等于51.8℉时, 防冰设置应为[关]");
                RuleFor(x => x.Conf.AntiIcing4).Equal(AntiIcing4.EngineAntiIcingOn).When(x =>
                {
                    var xmetTemperature = x.Xmet.Temperature;
                    return xmetTemperature > 41 && xmetTemperature < 51.8;
                }).WithMessage("当道面污染状态为湿 & 外界温度大于41℉并且小于51.8℉时, 防冰设置应为[仅引擎防冰开]");
                RuleFor(x => x.Conf.AntiIcing4).Must(x => x == AntiIcing4.BothAntiIcingOn).When(x =>
                {
                    return x.Xmet.Temperature <= 41;
                }).WithMessage("当道面污染状态为湿 & 外界温度小于等于41℉时, 防冰设置应为[引擎和机翼防冰开]");
            });

        }
    }
}
