using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Memento;

public interface ILayupRule
{
    ILayupRule Clone();

    bool? GetValue_UseLayupRules();
    bool? GetValue_GenerateFiberPerimeters();
    bool? GetValue_GenerateFiberInfill();
    int? GetValue_Inset0Count();
    int? GetValue_InsetXPOnlyCount();
    int? GetValue_OuterPlasticWhenFiberCount();
    int? GetValue_InnerPlasticWhenFiberCount();
    int? GetValue_InsetFOuterCount();
    int? GetValue_InsetFInnerCount();
    int? GetValue_InfillCPercent();
    FiberInfillType? GetValue_FiberInfillType();
    string GetValue_AngleList();
    int? GetValue_RombicGridFirstRibAngle();
    int? GetValue_RombicGridSecondRibAngle();
    int? GetValue_RombicGridDensity();
    int? GetValue_IsogridOrientation();
    int? GetValue_IsogridDensity();
    int? GetValue_AnisogridOrientation();
    int? GetValue_AnisogridAngleBetweenMainRibs();
    int? GetValue_AnisogridDensity();
}

/// <summary>
/// The layup rule of a region that has none: a single shared instance, its own clone. It holds no
/// values, so a rule copied from it takes every default.
/// </summary>
public sealed class LayupsNull : ILayupRule
{
    public static LayupsNull Instance { get; } = new();

    private LayupsNull()
    {
    }

    public ILayupRule Clone() => this;

    public bool? GetValue_UseLayupRules() => null;
    public bool? GetValue_GenerateFiberPerimeters() => null;
    public bool? GetValue_GenerateFiberInfill() => null;
    public int? GetValue_Inset0Count() => null;
    public int? GetValue_InsetXPOnlyCount() => null;
    public int? GetValue_OuterPlasticWhenFiberCount() => null;
    public int? GetValue_InnerPlasticWhenFiberCount() => null;
    public int? GetValue_InsetFOuterCount() => null;
    public int? GetValue_InsetFInnerCount() => null;
    public int? GetValue_InfillCPercent() => null;
    public FiberInfillType? GetValue_FiberInfillType() => null;
    public string GetValue_AngleList() => null;
    public int? GetValue_RombicGridFirstRibAngle() => null;
    public int? GetValue_RombicGridSecondRibAngle() => null;
    public int? GetValue_RombicGridDensity() => null;
    public int? GetValue_IsogridOrientation() => null;
    public int? GetValue_IsogridDensity() => null;
    public int? GetValue_AnisogridOrientation() => null;
    public int? GetValue_AnisogridAngleBetweenMainRibs() => null;
    public int? GetValue_AnisogridDensity() => null;
}
