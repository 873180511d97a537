namespace Aura2.Aura.Models.Entities.Total;

// Labelled stand-ins for the extruder and composite default readers the totals fall back on when a stored setting is
// null (the "...ReflectionXGetter" and "...Fallback" helpers). Their defaults come from the limit
// tables, whose values are hidden (ConstantProvider / StringTable) or not in this repository, so
// each call throws NotSupportedException naming the helper.

internal sealed class ExtruderPReflectionNameGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("ExtruderPReflectionNameGetter.Invoke");
}

internal sealed class ExtruderCReflectionNameGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionNameGetter.Invoke");
}

internal sealed class ExtruderCReflectionCutCodeGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("ExtruderCReflectionCutCodeGetter.Invoke");
}

internal sealed class CompositeReflectionNameGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("CompositeReflectionNameGetter.Invoke");
}

internal sealed class FiberReflectionNameGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("FiberReflectionNameGetter.Invoke");
}

internal sealed class FiberReflectionTypeGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("FiberReflectionTypeGetter.Invoke");
}

internal sealed class FiberReflectionManufacturerGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("FiberReflectionManufacturerGetter.Invoke");
}

internal sealed class PlasticReflectionNameGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("PlasticReflectionNameGetter.Invoke");
}

internal sealed class PlasticReflectionTypeGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("PlasticReflectionTypeGetter.Invoke");
}

internal sealed class PlasticReflectionManufacturerGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("PlasticReflectionManufacturerGetter.Invoke");
}

internal sealed class PlasticReflectionColorGetter
{
    public string Invoke(object source) => throw HiddenMember.Of("PlasticReflectionColorGetter.Invoke");
}

// The plastic's fallbacks are the defaults a new plastic gets (PlasticLimits, whose values are in
// this repository).

internal static class PlasticNameFallback
{
    public static string Get(Plastic plastic) => Aura2.Aura.Models.Limits.PlasticLimits.GetLimits().NameLimits.DefaultValue;
}

internal static class PlasticTypeFallback
{
    public static string Get(Plastic plastic) => Aura2.Aura.Models.Limits.PlasticLimits.GetLimits().PlasticTypeLimits.DefaultValue;
}

internal static class PlasticManufacturerFallback
{
    public static string Get(Plastic plastic) => Aura2.Aura.Models.Limits.PlasticLimits.GetLimits().ManufacturerLimits.DefaultValue;
}

internal static class PlasticColorFallback
{
    public static string Get(Plastic plastic) => Aura2.Aura.Models.Limits.PlasticLimits.GetLimits().ColorLimits.DefaultValue;
}

internal static class PlasticRetractBeforeWipePercentFallback
{
    public static double? Get(Plastic plastic) => Aura2.Aura.Models.Limits.PlasticLimits.GetLimits().RetractBeforeWipePercentLimits.DefaultValue;
}
