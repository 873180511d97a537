/*
 * Keeps the below-fiber support area of a micro layer. The static merge widens the two shared path
 * sets into areas, intersects the current region with both, keeps each resulting piece that
 * touches both areas, and passes the kept pieces to a final processing step. The instance methods
 * either clear FiberSupport or grow it by union with new areas.
 */
using Aura2.LayersStruct;
using Aura2.Aura.Engine;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles,ILayerEntity, IExtrusionPathProvider
    {
        #region Indisive Support
        internal static List<List<List<ScaledPoint>>> MergeContourPaths(List<List<List<ScaledPoint>>> current,
             List<List<List<ScaledPoint>>> sharedWithUpper,
             List<List<List<ScaledPoint>>> sharedWithLowerOrOppositeUpper,
             long width, Action<string>? info = null)
        {


            // All three inputs must have content, because the overlap below is an intersection
            // with every one of them; otherwise an empty list is returned after the failure
            // message.
            if (!current.TrueAny()
                ||
                !sharedWithUpper.TrueAny() || !sharedWithLowerOrOppositeUpper.TrueAny())
            {
                info?.Invoke(InternalStringResources.UnionInfo_Failed);
                return new List<List<List<ScaledPoint>>>();
            }

            // The width is clamped to at least constant 11. The upper paths are then widened by
            // that width plus constant 11, while the lower paths are widened by constant 11 alone.
            width = Math.Max(ConstantProvider.GetConstant(11), width);
            var upperArea = Clipper.OffsetPolyLinesMulti(sharedWithUpper, width + ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(2), false);
            var lowerArea = Clipper.OffsetPolyLinesMulti(sharedWithLowerOrOppositeUpper, ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(2), false);

            // The overlap is built as current ∩ upperArea, then that result ∩ lowerArea. Each
            // entry of the result is one region, which is tested on its own below.
            var overlap = Holder1972.IntersectArea(Holder1972.IntersectArea(current, [upperArea]), [lowerArea]);
            var merged = new List<List<List<ScaledPoint>>>();

            for (int index = 0; index < overlap.Count; index++)
            {
                var region = overlap[index];
                if (!region.TrueAny()) continue;

                var regionSet = new List<List<List<ScaledPoint>>> { region };
                // Each region is intersected again with each area separately. A region is kept
                // only when both tests give a non-empty result.
                var touchesUpper = Holder1972.IntersectArea(regionSet, [upperArea]).TrueAny();
                var touchesLower = Holder1972.IntersectArea(regionSet, [lowerArea]).TrueAny();

                info?.Invoke($"{StringTable.GetFormatString(61847)}{index}{StringTable.GetFormatString(61932)}{touchesUpper}{StringTable.GetFormatString(61917)}{touchesLower}{StringTable.GetFormatString(61890)}{regionSet.ToJson()}{StringTable.GetFormatString(61754)}");

                if (touchesUpper && touchesLower)
                {
                    merged.Add(SingletonHolder5336.Apply(region));
                }
            }

            info?.Invoke(StringTable.GetFormatString(61752) + merged.ToJson() + StringTable.GetFormatString(61754));
            // When no region passed both tests, the method returns early, so the final step never
            // receives an empty list.
            if (!merged.TrueAny())
            {
                return new List<List<List<ScaledPoint>>>();
            }
            return SingletonHolder1107.Apply(merged, ConstantProvider.GetConstant(11), false, ConstantProvider.GetConstant(194), ConstantProvider.GetConstant(195));

        }
        public void ClearBelowFiberSolidArea()
        {
            this.FiberSupport.Clear();
            // RebuildRetract runs after the clear, so it sees the emptied support.
            RebuildRetract();
        }
        public void AddBelowFiberSolidArea(List<List<List<ScaledPoint>>> area)
        {
            // An area with no content leaves FiberSupport unchanged.
            if (!area.TrueAny()) return;
            // When support already exists, the new area is merged into it. Only
            // an empty support is seeded from the area.
            if (this.FiberSupport.TrueAny())
            {
                this.FiberSupport = Clipper.UnionPolylinesNoFix(this.FiberSupport.Concat(area).ToList());
                return;
            }

            this.FiberSupport = Clipper.UnionPolylinesNoFix(area);
        }
        #endregion
    }
}
