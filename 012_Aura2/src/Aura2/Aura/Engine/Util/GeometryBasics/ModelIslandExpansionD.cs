/*
 * Grows or shrinks a list of island surfaces, offsetting each island's outer boundary and its
 * holes by separate distances. Each island's first path is its outer boundary and the remaining
 * paths are its holes. The outer is offset with mitred corners, the holes are offset separately,
 * and the two are combined with even-odd filling so that holes cut out of the outer. Each island's
 * result is resolved alone before one non-zero merge over all islands fuses overlapping areas.
 */
using Aura2.Geometry;
using System;
using System.Collections.Generic;


namespace Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// Expands closed island surfaces by separate margins for their outer
/// boundaries and their holes.
/// </summary>
public static class ModelIslandExpansionD
{
    /// <summary>
    /// Expands each island's outer boundary by <paramref name="outerExpansionMM"/>
    /// and offsets island-owned holes by <paramref name="holesExpansionMM"/>.
    /// Offsets of 0 retain the original surfaces exactly.
    /// </summary>
    public static IReadOnlyList<SurfaceGeometryD> Expand(
        IReadOnlyList<SurfaceGeometryD> islands,
        double outerExpansionMM,
        double holesExpansionMM)
    {
        ArgumentNullException.ThrowIfNull(islands);
        // NaN or infinite distances are rejected, but negative ones pass and shrink the shape
        // instead.
        if (!double.IsFinite(outerExpansionMM) ||
            !double.IsFinite(holesExpansionMM))
            throw new ArgumentException(
                "Island expansion distances must be finite.");

        // With both distances zero, the caller's own list instance is returned, not a copy.
        if (outerExpansionMM == 0.0 && holesExpansionMM == 0.0)
            return islands;

        PolygonOffset offset = Holder0682.bzsi(
            2.0,
            ConstantProvider.NumericConstants(41),
            0.0);
        var outputPaths = new Clipper2Lib.PathsD();
        double tolerance = ConstantProvider.NumericConstants(81);
        foreach (SurfaceGeometryD island in islands)
        {
            var islandPaths = Holder3502.caoa(island);
            // An island with no paths adds nothing to the output.
            if (islandPaths.Count == 0)
                continue;
            int islandStart = outputPaths.Count;

            // Only path 0 is taken as the outer, which relies on the input listing the outer
            // boundary before its holes.
            var outerPaths = new Clipper2Lib.PathsD { islandPaths[0] };
            SurfaceGeometryD expandedOuter = Holder3522.caoe(outerPaths);
            if (outerExpansionMM != 0.0)
                expandedOuter = Holder3752.capy(
                    expandedOuter,
                    outerExpansionMM,
                    Clipper2Lib.JoinType.Miter,
                    Holder3742.capw(offset),
                    tolerance,
                    false,
                    0.0);

            // When this check on the grown outer is true, the whole island is dropped, holes
            // included.
            if (Holder2392.cafm(expandedOuter))
                continue;

            var holePaths = new Clipper2Lib.PathsD();
            for (int i = 1; i < islandPaths.Count; i++)
                holePaths.Add(islandPaths[i]);

            if (holesExpansionMM != 0.0 && holePaths.Count > 0)
            {
                var expandedHoleInput = Holder3522.caoe(holePaths);
                SurfaceGeometryD expandedHoles = Holder3752.capy(
                    expandedHoleInput,
                    holesExpansionMM,
                    (Clipper2Lib.JoinType)ConstantProvider.GetConstant(8),
                    Holder3742.capw(offset),
                    tolerance,
                    false,
                    Holder3762.caqa(offset) / ConstantProvider.NumericConstants(9));
                // If the check on the offset holes is true, the outer is kept with no holes at
                // all. Otherwise even-odd filling makes hole areas that lie inside the outer into
                // gaps.
                if (!Holder2392.cafm(expandedHoles))
                    expandedOuter = Holder3782.caqe(
                        Holder3772.caqc(
                            expandedOuter,
                            expandedHoles,
                            Clipper2Lib.FillRule.EvenOdd),
                        tolerance,
                        true);

                outputPaths.AddRange(Holder3502.caoa(expandedOuter));
            }
            else
            {
                outputPaths.AddRange(Holder3502.caoa(expandedOuter));
                // Holes are copied through unchanged only when their distance is zero. With a
                // non-zero distance and no holes, only the outer is added.
                if (holesExpansionMM == 0.0)
                    outputPaths.AddRange(holePaths);
            }

            // Each island is resolved on its own with even-odd filling, which yields consistently
            // oriented outers and holes for the merge across islands.
            var islandOutput = new Clipper2Lib.PathsD();
            for (int i = islandStart; i < outputPaths.Count; i++)
                islandOutput.Add(outputPaths[i]);
            outputPaths.RemoveRange(islandStart, outputPaths.Count - islandStart);
            outputPaths.AddRange(Merge(islandOutput, Clipper2Lib.FillRule.EvenOdd));
        }

        // All islands are merged in one non-zero pass, so overlapping expanded islands combine
        // into solid area.
        return Holder3822.caqm(Holder3522.caoe(Merge(outputPaths, Clipper2Lib.FillRule.NonZero)));
    }

    /// <summary>
    /// Runs the clip operation chosen by a constant over the paths under the given fill rule, and
    /// throws instead of returning partial output when the call reports failure.
    /// </summary>
    private static Clipper2Lib.PathsD Merge(Clipper2Lib.PathsD paths, Clipper2Lib.FillRule fillRule)
    {
        var clipper = Holder3792.caqg(ConstantProvider.GetConstant(13));
        Holder3802.caqi(clipper, paths);
        var solution = new Clipper2Lib.PathsD();
        if (!Holder3812.caqk(
            clipper,
            (Clipper2Lib.ClipType)ConstantProvider.GetConstant(5),
            fillRule,
            solution))
            throw new InvalidOperationException("Island expansion failed.");
        return solution;
    }
}
