/*
 * Builds a slicing plan from the macro layers' surfaces and drives each micro layer through
 * partitioning, voxel generation, entity filling and macro operations, with cancellation checked
 * once per layer. ComputeSlices gathers one surface per macro layer and passes them to
 * BuildSliceResult. It hands each micro layer its frame by matching layer Index, then stores the
 * plan in fillerState. FillEntityGeometry and ApplySurfaceWaves read fillerState and throw if
 * ComputeSlices has not completed first. The static helpers at the end merge, copy and reorder
 * nested contour groups keyed by layer index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller;

public partial class SlicedModel : ISlicedModel
{
    // ReSharper disable IdentifierTypo
    private void ComputeSlices(CancellationToken tk)
    {
        // Position i here pairs with macroLayers[i], and BuildSliceResult relies on that pairing
        // when it reads both lists with the same index.
        var wSurfaceList = new SurfaceGeometryD[macroLayers.Count];

        for (var i = 0; i < wSurfaceList.Length; i++)
        {
            tk.ThrowIfCancellationRequested();

            var l = macroLayers[i];

            // A single unparsed layer aborts the whole computation before any plan is built.
            if (!l.IsParsed)
                throw new InvalidOperationException("GetPartition: Layer not parsed");

            wSurfaceList[i] = l.GetSurface();
        }

        var plan = this.BuildSliceResult(wSurfaceList, tk);

        // Keys are the inputs' layer Index values, not array positions, and each maps to the frame
        // at the same position in plan.Frames. ToDictionary throws if two inputs share an Index.
        var dict = plan.Inputs.Select((w, index) => (index: w.Index, frame: plan.Frames[index]))
                       .ToDictionary(m => m.index, m => m.frame);

        foreach (var l in this.MicroLayers)
        {
            tk.ThrowIfCancellationRequested();

            // A micro layer with no matching input throws, and micro layers earlier in the loop
            // have already had GetVoxel called on them.
            if (!dict.TryGetValue(l.Index, out var partition))
                throw new InvalidOperationException("GetPartition: Layer Not Found");
            l.GetVoxel(
                               partition.Depth,
                               partition.Top,
                               partition.Bottom,
                               partition.Left,
                               partition.Right);
        }

        // The plan is stored only after every micro layer got its voxels, so a cancellation or
        // missing layer leaves the previous fillerState unchanged.
        this.fillerState = plan;
    }

    private void ApplyBaseLayerSettings(CancellationToken tk)
    {
        foreach (var l in this.MicroLayers)
        {
            tk.ThrowIfCancellationRequested();

            // Each layer is partitioned only by its own Suggestion, so the order of layers does
            // not matter here.
            l.GetPartition(l.Suggestion);
        }
    }

    private void FillEntityGeometry(CancellationToken tk)
    {
        var plan = this.fillerState ?? throw new InvalidOperationException("Plan is null. This must be assigned first.");

        // Each entry is keyed by Item1, the layer Index, and holds the input Surface as Item2 and
        // the matching frame as Item3.
        var dict = plan.Inputs.Select((w, index) => (w.Index, w.Surface, plan.Frames[index]))
                       .ToDictionary(m => m.Item1);

        foreach (var l in this.MicroLayers)
        {
            tk.ThrowIfCancellationRequested();

            if (!dict.TryGetValue(l.Index, out var entry))
                throw new InvalidOperationException("FillEntityGeometry: Layer Not Found");

            var frame  = entry.Item3;
            // Top, Bottom, Left and Right all go into the shell union.
            var shells = new SurfaceGeometryD[4];
            shells[0] = frame.Top;
            shells[1] = frame.Bottom;
            shells[2] = frame.Left;
            shells[3] = frame.Right;
            var shell = SurfaceGeometryD.Union(shells);

            // The layer receives the frame interior, the original input surface, the merged
            // four-sided shell and the whole frame.
            l.FillEntity(frame.Interior, entry.Item2, shell, frame);
        }
    }

    private void ApplyMacroOperations(CancellationToken tk)
    {
        foreach (var l in this.MicroLayers)
        {
            tk.ThrowIfCancellationRequested();

            // Stripe and pillar share CheckIfDotMatrixStripe, told apart by the boolean flag.
            // ResolveOverlap runs last, after every check for that layer.
            l.CheckIfFineChanged(SurfaceConverter.Convert(l.Fine), SurfaceConverter.Convert(l.Debug));
            l.CheckIfDotMatrixStripe(SurfaceConverter.Convert(l.Stripe), false);
            l.CheckIfDotMatrixStripe(SurfaceConverter.Convert(l.Pillar), true);
            l.CheckIfDotMatrixChanged(SurfaceConverter.Convert(l.DotMatrix), ProfilePPFactory.DotMatrixDefault());
            l.CheckIfChamberChanged(SurfaceConverter.Convert(l.Chamber));
            l.ResolveOverlap();
        }
    }

    /// <summary>
    /// Returns (wave, sectorial, speed) for ApplySurfaceWaves. Speed never depends on the boundary
    /// count, and the other two take a constant-only path when there are no boundary layers.
    /// </summary>
    private (double, double, double) ComputeLayerMetrics(MicroLayerMacro l)
    {
        var profile = this.sessionSet.Value;
        // Negative counts are clamped to zero, so boundary below is never negative.
        var top     = Math.Max(0, profile.FirstLayerCount);
        var bot = l.MacroMl.HasBoundary(this.sessionSet) ?
                      Math.Max(0, l.MacroMl.GetBoundaryCount(this.sessionSet)) : 0;

        var step  = this.GetStepDuration(l.RepMacroMl, profile.DefaultLift);
        var speed = ConstantProvider.NumericConstants(226)
                    * ComputeTruncatedRatio(profile.GetLiftDuration(l.RepMacroMl), step);

        var boundary = top + bot;

        // With no boundary layers, neither exposure value is read.
        if (boundary == 0)
        {
            var dwellTime = ConstantProvider.NumericConstants(76);
            return (dwellTime * Math.Sqrt(ConstantProvider.NumericConstants(3)),
                    dwellTime,
                    speed);
        }

        var firstExposure = profile.GetFirstLayerExposure(l.RepMacroMl);
        var exposure      = profile.GetLayerExposure(l.RepMacroMl);
        var hasTop        = top > 0;
        var hasBottom     = bot > 0;

        // Example: with top 2 and bot 0, both sides use firstExposure and FirstLayerLift. With top
        // 0 and bot 3, both use exposure and LayerLift. With top 2 and bot 3, the upper side uses
        // first-layer values and the lower side uses regular ones.
        var upperExposure = hasTop ? firstExposure : exposure;
        var lowerExposure = hasBottom ? exposure : firstExposure;

        var upperStep = this.GetStepDuration(l.RepMacroMl, hasTop ? profile.FirstLayerLift : profile.LayerLift);
        var lowerStep = this.GetStepDuration(l.RepMacroMl, hasBottom ? profile.LayerLift : profile.FirstLayerLift);

        var boundaryUpper = ComputeTruncatedRatio(upperExposure, upperStep);
        var boundaryForce = ComputeTruncatedRatio(lowerExposure, lowerStep);
        // boundaryForce is added once for each boundary layer after the first. With top 2 and bot
        // 3, boundary is 5 and it is counted 4 times.
        var firstLayerTimes =
            ConstantProvider.NumericConstants(16) * upperExposure + boundaryUpper + boundaryForce * (boundary - 1);

        // The first element gets the same square-root factor as the zero-boundary path, and the
        // second is the per-layer boundaryForce.
        return (firstLayerTimes * Math.Sqrt(ConstantProvider.NumericConstants(3)), boundaryForce, speed);
    }

    /// <summary>
    /// Both arguments are divided by NumericConstants(9) before conversion. Truncation then drops
    /// the fractional part in units of NumericConstants(1), and the result is rescaled by the same
    /// two constants. Callers pass the exposure or lift duration as step and the step duration as
    /// firstX.
    /// </summary>
    private static double ComputeTruncatedRatio(long step, long firstX) =>
        Math.Truncate(ProfilePPFactory.AsDegreePerSecond(step / ConstantProvider.NumericConstants(9),
                                                         firstX / ConstantProvider.NumericConstants(9))
                      / ConstantProvider.NumericConstants(1))
        * ConstantProvider.NumericConstants(1) * ConstantProvider.NumericConstants(9);

    /// <summary>
    /// Every field except Iteration is divided by NumericConstants(9), and Iteration passes through
    /// unchanged.
    /// </summary>
    private static SurfacePartitionD.WaveParameters ToWaveParameters(TopBottomSurfaceWaveExpansion.Parameters p)
    {
        return new SurfacePartitionD.WaveParameters(
                                  p.TopPartitions / ConstantProvider.NumericConstants(9),
                                  p.BottomPartitions / ConstantProvider.NumericConstants(9),
                                  p.InitialAngle / ConstantProvider.NumericConstants(9),
                                  p.Iteration,
                                  p.QuietCycleAtStart / ConstantProvider.NumericConstants(9),
                                  p.QuietCycleAtEnd / ConstantProvider.NumericConstants(9));
    }

    private void ApplySurfaceWaves(CancellationToken tk)
    {
        // fillerState is set only by ComputeSlices, so that method must run first.
        if (this.fillerState is not { } info)
            throw new InvalidOperationException("TopBottomP is null. This must be assigned first.");

        var surfaces = new SurfaceGeometryD[this.macroLayers.Count];
        SurfacePartitionD.WaveParameters[] waves = new SurfacePartitionD.WaveParameters[surfaces.Length], sectorials = new SurfacePartitionD.WaveParameters[surfaces.Length];
        var finalMSpeeds = new double[surfaces.Length];

        // surfaces.Count() equals the macroLayers.Count that was read when the arrays were
        // created.
        for (var i = 0; i < surfaces.Count(); i++)
        {
            tk.ThrowIfCancellationRequested();

            var l = macroLayers[i];

            if (!l.IsParsed)
                throw new InvalidOperationException("GetPartition: Layer not parsed");

            surfaces[i] = l.GetSurface();
            var param = this.ComputeLayerMetrics(l);
            // The wave and sectorial metrics are clamped to the same range before MakeWave. The
            // speed is only divided by NumericConstants(9).
            waves[i] = MakeWave(param.Item1.ClampFloating(ConstantProvider.NumericConstants(27), ConstantProvider.GetConstant(13)));
            sectorials[i] = MakeWave(param.Item2.ClampFloating(ConstantProvider.NumericConstants(27), ConstantProvider.GetConstant(13)));
            finalMSpeeds[i] = param.Item3 / ConstantProvider.NumericConstants(9);
        }

        // The four arrays are parallel, each indexed by macro layer position.
        var parameters = info.GetParameters(surfaces,
                                            waves,
                                            sectorials,
                                            finalMSpeeds,
                                            tk);

        // Results are assigned by position, so parameters[i] goes to macroLayers[i].
        // SetChamberPartition runs only after every wave is assigned.
        for (var i = 0; i < parameters.Count; i++)
        {
            tk.ThrowIfCancellationRequested();

            this.macroLayers[i].ChamberWave = parameters[i];
        }

        this.macroLayers.SetChamberPartition();
    }

    /// <summary>
    /// Produces one PropagationInput and one ShellParameters per macro layer, in macroLayers order,
    /// and combines them with the profile's resolution, radius and wave flag.
    /// </summary>
    private ShellPlan BuildSliceResult(
        IReadOnlyList<SurfaceGeometryD> surfaces,
        CancellationToken               tk)
    {
        ArgumentNullException.ThrowIfNull(surfaces);

        // The count check guarantees that surfaces[i] always pairs with macroLayers[i] in the loop
        // below.
        if (surfaces.Count != this.macroLayers.Count)
            throw new ArgumentException("test error", nameof(surfaces));

        var inputs  = new ShellPlan.PropagationInput[surfaces.Count];
        var derivs  = new ShellPlan.ShellParameters[surfaces.Count];
        var profile = this.sessionSet.Value;

        for (var i = 0; i < inputs.Length; i += 1)
        {
            tk.ThrowIfCancellationRequested();
            var layer = macroLayers[i];

            var firstExposure = profile.GetFirstLayerExposure(layer.RepMacroMl);
            // When FirstLayerCount is positive, every layer uses its first-layer exposure, not
            // only the first layers.
            var exposure = profile.FirstLayerCount > 0
                               ? firstExposure
                               : profile.GetLayerExposure(layer.RepMacroMl);

            // A negative dwell time is clamped to zero before the division.
            var time = Math.Max(0L, (long)profile.BottomDwellTime.FromMicroSecond())
                       / ConstantProvider.NumericConstants(9);
            // The exposure is divided by GetConstant(2) and floored at 1 before the final
            // division.
            var exposureTime = Math.Max(1L, (long)exposure / ConstantProvider.GetConstant(2))
                               / ConstantProvider.NumericConstants(9);
            // WaveCycles > 0 decides this value and also the flag passed to
            // ShellPlan.GetParameters.
            var firstExposureTime = profile.WaveCycles > 0
                                        ? firstExposure * ConstantProvider.NumericConstants(16) / ConstantProvider.NumericConstants(9)
                                        : ConstantProvider.NumericConstants(7);
            var lifting = profile.GetLiftDuration(layer.RepMacroMl) / ConstantProvider.NumericConstants(9);

            inputs[i] = new ShellPlan.PropagationInput(
                                                       layer.Index,
                                                       layer.Surface,
                                                       surfaces[i],
                                                       time,
                                                       exposureTime,
                                                       firstExposureTime,
                                                       lifting,
                                                       layer.Surface.GetIslands().Where(s => s.IsClosed).ToArray());

            derivs[i] = this.GetShellParameters(layer);
        }

        return ShellPlan.GetParameters(
                                       inputs,
                                       derivs,
                                       profile.ProjectorResolution,
                                       profile.Radius,
                                       profile.WaveCycles > 0,
                                       tk);
    }

    /// <summary>
    /// An empty group, where TrueAny is false, is ignored. For an index already present, the
    /// existing and new contours are concatenated and then merged. A new index stores a deep copy,
    /// so the caller's lists are not held.
    /// </summary>
    internal static void AddLayerGroup(
        int                                             index,
        List<List<List<ScaledPoint>>>                   group,
        Dictionary<int, List<List<List<ScaledPoint>>>> groups)
    {
        if (!group.TrueAny())
            return;

        if (groups.TryGetValue(index, out var existing))
        {
            groups[index] = existing.Concat(group).ToList().MergeContours();
            return;
        }

        groups[index] = group.DeepCopy();
    }

    internal static void AppendGroupIfPresent(
        IReadOnlyDictionary<int, List<List<List<ScaledPoint>>>> groups,
        int                                                      index,
        List<List<List<ScaledPoint>>>                            target)
    {
        // A missing index or an empty group leaves target unchanged. Otherwise a deep copy is
        // appended, so target never shares lists with groups.
        if (groups.TryGetValue(index, out var group) && group.TrueAny())
            target.AddRange(group.DeepCopy());
    }

    /// <summary>
    /// The dictionary is new, but its values are the same list instances, so changes to the inner
    /// lists show through both dictionaries.
    /// </summary>
    internal static Dictionary<int, List<List<List<ScaledPoint>>>> CopyLayerGroups(
        IReadOnlyDictionary<int, List<List<List<ScaledPoint>>>> groups) =>
        groups.ToDictionary(kv => kv.Key, kv => kv.Value);

    /// <summary>
    /// Each of the four slots gets its own list of count independent empty groups.
    /// </summary>
    internal static GeometryQuad CreateQuad(int count) =>
        new GeometryQuad(CreateGroupList(count), CreateGroupList(count), CreateGroupList(count), CreateGroupList(count));

    /// <summary>
    /// Reorders while converting: Second moves to the first slot, Third to the second, First to the
    /// third, and Fourth stays fourth.
    /// </summary>
    internal static GeometryQuad ConvertQuad(GeometryQuad quad) =>
        new GeometryQuad(ConvertGroups(quad.Second),
                         ConvertGroups(quad.Third),
                         ConvertGroups(quad.First),
                         ConvertGroups(quad.Fourth));

    /// <summary>
    /// Each element is a new, separate empty list, so no two indices share storage.
    /// </summary>
    internal static List<List<List<List<ScaledPoint>>>> CreateGroupList(int count) =>
        Enumerable.Range(0, count).Select(_ => new List<List<List<ScaledPoint>>>()).ToList();
}
