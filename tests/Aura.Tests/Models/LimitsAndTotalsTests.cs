using Aura.Models.Entities;
using Aura.Models.Entities.Total;
using Aura.Models.Limits;
using Aura2.Aura.Models.Enums;

namespace Aura.Tests.Models;

/// <summary>
/// The limits that new profiles take their defaults from and that updates are checked against,
/// and the sizes the settings set hands to the engine per entity type.
/// </summary>
public class LimitsAndTotalsTests
{
    [Fact]
    public void New_profile_takes_each_default_from_its_own_limit()
    {
        var limits = new ProfileLimits();
        var profile = Profile.Create();
        var wrong = new List<string>();
        foreach (var limit in typeof(ProfileLimits).GetProperties())
        {
            var info = limit.GetValue(limits);
            var defaultValue = info?.GetType().GetProperty("DefaultValue")?.GetValue(info);
            var target = typeof(Profile).GetProperty(limit.Name);
            if (defaultValue == null || target == null || limit.Name is "Edition" or "IsBelmetoApproved")
                continue;
            var actual = target.GetValue(profile);
            var expected = target.PropertyType.IsEnum || Nullable.GetUnderlyingType(target.PropertyType)?.IsEnum == true
                ? Enum.ToObject(Nullable.GetUnderlyingType(target.PropertyType) ?? target.PropertyType, defaultValue)
                : defaultValue;
            if (!Equals(Convert.ToString(expected), Convert.ToString(actual)))
                wrong.Add($"{limit.Name}: {expected} != {actual}");
        }
        Assert.True(wrong.Count == 0, string.Join("; ", wrong));
    }

    [Fact]
    public void Classic_support_widths_must_leave_positive_line_spacing()
    {
        // 0.1 mm at 0.6 mm: 100 - 600 * (1 - pi/4) < 0.
        var error = Assert.Throws<ArgumentException>(() => ProfileLimits.ValidateClassicSupportFlows(
            true, (int)SupportType.NORMAL, 0.6, 0.1, 0.4, false, 0, false, 0));
        Assert.Equal("SupportEWMM", error.ParamName);
        Assert.Throws<ArgumentException>(() => ProfileLimits.ValidateClassicSupportFlows(
            true, (int)SupportType.NORMAL, 0.6, 0.4, 0.1, true, 2, false, 0));

        // Automatic width, no interface layers, tree support or no support: nothing to check.
        ProfileLimits.ValidateClassicSupportFlows(true, (int)SupportType.NORMAL, 0.6, 0, 0.1, false, 0, false, 0);
        ProfileLimits.ValidateClassicSupportFlows(true, (int)SupportType.TREE, 0.6, 0.1, 0.1, true, 2, true, 2);
        ProfileLimits.ValidateClassicSupportFlows(false, (int)SupportType.NORMAL, 0.6, 0.1, 0.1, true, 2, true, 2);
    }

    [Fact]
    public void Sizes_by_entity_type_come_from_each_entity_own_settings()
    {
        var printer = global::Aura.Models.Entities.Printer.Create();
        var printerTotal = new PrinterTotal(printer);
        var sem = new SEMPlasticTotal(Slot.Create(printer.Id, 0), new ExtruderPTotal(ExtruderP.Create(printer.Id)), new PlasticTotal(Plastic.Create()));
        var profile = Profile.Create();
        profile.GenerateBrim = true;
        profile.GenerateSkirt = true;
        profile.BrimEWCoeff = 1.5;
        profile.MacroLayerHeight = 0.6;
        profile.InsetXPRatioToMacro = 3;
        profile.Inset0RatioToMacro = 2;
        var profileTotal = new ProfileTotal(profile, printerTotal, sem, sem, sem, sem, sem, sem, sem, sem, null, null);
        var set = new SettingsSetTotal(printerTotal, profileTotal, sem, sem, sem, sem, sem, sem, sem, sem, null, null);

        var sizes = set.GetSizesByEntityTypes();

        Assert.NotEqual(profileTotal.BrimEWUM, profileTotal.SkirtEWUM);
        Assert.Equal((profile.FLThickness, profileTotal.BrimEWUM / 1000d), (sizes[EntityType.BRIM].FirstLayerHeight, sizes[EntityType.BRIM].FirstLayerWidth));
        Assert.Equal(profileTotal.SkirtEWUM / 1000d, sizes[EntityType.SKIRT].FirstLayerWidth);
        Assert.Equal(0.2, sizes[EntityType.INSET_XP].Height, 9);
        Assert.Equal(0.3, sizes[EntityType.INSET0].Height, 9);
        Assert.Equal(0, sizes[EntityType.FIBER_PREPARATION].FirstLayerWidth);
    }
}
