using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Shared state of FindAllSupportChamberForHeatingUpSlow: the layer groups, the micro layer
    /// areas, the token and the two heating flags read from the session.
    /// </summary>
    internal sealed class MacroLayerBuilder
    {
        public List<List<SupportLayerData>> Groups;
        public Dictionary<SupportLayerData, SupportMicroLayerAreas> LayerMap;
        public CancellationToken Token;
        public bool IsFirstSettingActive;
        public bool IsSecondSettingActive;
    }

    /// <summary>
    /// One layer group's work item of FindAllSupportChamberForHeatingUpSlow. Build is the body of
    /// the task each group runs; it is not in this repository, so it throws through the labelled
    /// hidden-value stand-in.
    /// </summary>
    internal sealed class MacroLayerItem
    {
        public MacroLayerBuilder Parent;
        public int Index;

        public (List<SupportLayerData> LayerDataGroup, SupportMacroLayerAreas MacroLayerAreas) Build() =>
            throw HiddenMember.Of("SupportHelper.MacroLayerItem.Build");
    }

    internal static class MacroLayerBuilderFactory
    {
        public static MacroLayerBuilder Create() => new MacroLayerBuilder();
    }

    internal static class MacroLayerItemFactory
    {
        public static MacroLayerItem Create() => new MacroLayerItem();
    }

    internal sealed partial class DelegateCache2
    {
        /// <summary>Sort key of a macro layer result: the index of the last layer of its group.</summary>
        public int GetLastLayerDepth((List<SupportLayerData> LayerDataGroup, SupportMacroLayerAreas MacroLayerAreas) item) =>
            item.LayerDataGroup.Count == 0 ? -1 : item.LayerDataGroup[item.LayerDataGroup.Count - 1].LayerIndex;
    }
}

/// <summary>
/// The fill and finish passes that SupportHelper.EnumsAndStructs runs over the support layers; their bodies
/// are not in this repository, so each throws through the labelled hidden-value stand-in.
/// </summary>
internal static class SupportLayerFiller
{
    public static Task FillAsync(List<(SupportLayerData LayerData, SupportHelper.SupportMicroLayerAreas MicroLayerAreas)> layers, IReadOnlyList<(SupportLayerData LayerData, SupportHelper.SupportMicroLayerAreas MicroLayerAreas)> sortedList, CancellationToken token, long first, long second) =>
        throw HiddenMember.Of("SupportLayerFiller.FillAsync");
}

internal static class SupportLayerFinisher
{
    public static void Finish(List<(SupportLayerData LayerData, SupportHelper.SupportMicroLayerAreas MicroLayerAreas)> layers, IReadOnlyList<(SupportLayerData LayerData, SupportHelper.SupportMicroLayerAreas MicroLayerAreas)> sortedList, long first, long second, CancellationToken token) =>
        throw HiddenMember.Of("SupportLayerFinisher.Finish");
}

internal static class SessionLayerFiller
{
    public static Task FillAsync(List<(SupportLayerData LayerData, SupportHelper.SupportMicroLayerAreas MicroLayerAreas)> layers, CancellationToken token, long offset, long scale) =>
        throw HiddenMember.Of("SessionLayerFiller.FillAsync");
}

/// <summary>Rounding the support pieces apply to setting values.</summary>
internal static class DoubleRounder
{
    /// <summary>Rounds to the nearest whole number, halves to even as Math.Round does.</summary>
    public static double Round(double value) => Math.Round(value);

    public static dynamic citj(params object[] args) => throw HiddenMember.Of("DoubleRounder.citj");

    public static double Apply(double value) => throw HiddenMember.Of("DoubleRounder.Apply");
}
