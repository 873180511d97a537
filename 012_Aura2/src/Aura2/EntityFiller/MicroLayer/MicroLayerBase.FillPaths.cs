/*
 * Builds the fill regions of a micro layer from per-layer area sources that are looked up by
 * `this`, together with the `bottomSurfaceAreas`, `boundaryPaths`, `infillPaths` and
 * `supportPaths` fields. `GetInfillAreas` hands out one stored area set. `ComputeFillPaths` is the
 * main pipeline. It trims the input surfaces by a start inset and by skin. It intersects them with
 * paths built at an end inset. Then it combines the result with offset base, extra, coverage and
 * support areas. `CollectAllPaths` and `ApplyPathOffsets` do a similar merge and skin subtraction,
 * with role-specific additions. The empty trace methods are `Conditional`, so their calls and
 * argument evaluation vanish unless `SLICING_DIAGNOSTICS` is defined.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>
        /// Picks the source by the slight-gap flag: `bottomSurfaceAreas` when it is set, otherwise
        /// the bridge-under-skin areas. When `TrueAny` finds nothing in the chosen source, a new
        /// empty list is returned, never null.
        /// </summary>
        internal List<List<List<ScaledPoint>>> GetInfillAreas() {
            if (SlightGapFlag.IsSlightGap(this))
            {
                if (!Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(bottomSurfaceAreas)) return new List<List<List<ScaledPoint>>>();
                return SingletonHolder5622.CloneAreas(bottomSurfaceAreas);
            }

            if (!Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(BridgeUnderSkinSource.GetAreas(this))) return new List<List<List<ScaledPoint>>>();
            return SingletonHolder5622.CloneAreas(BridgeUnderSkinSource.GetAreas(this));
        }

        /// <summary>
        /// Tanılama kapısı: yalnızca SLICING_DIAGNOSTICS tanımlıyken çağrılır.
        /// </summary>
        [Conditional("SLICING_DIAGNOSTICS")]
        internal void TraceSliceStart()
        {
        }

        /// <summary>
        /// Tanılama kapısı: yalnızca SLICING_DIAGNOSTICS tanımlıyken çağrılır.
        /// </summary>
        [Conditional("SLICING_DIAGNOSTICS")]
        internal void TraceSliceEnd()
        {
        }

        /// <summary>
        /// Tanılama kapısı: yalnızca SLICING_DIAGNOSTICS tanımlıyken çağrılır.
        /// </summary>
        [Conditional("SLICING_DIAGNOSTICS")]
        private void TraceSegments(List<List<Segment>> a, long b, bool c = false, bool d = false, List<List<List<ScaledPoint>>> e = null, IReadOnlyList<FillSurfaceRole> i = null, long l = 0)
        {
        }

        /// <summary>
        /// Tanılama kapısı: yalnızca SLICING_DIAGNOSTICS tanımlıyken çağrılır.
        /// </summary>
        [Conditional("SLICING_DIAGNOSTICS")]
        private void TraceSurfaceRoles(List<List<Segment>> a, long b, IReadOnlyList<FillSurfaceRole> c)
        {
        }

        internal List<List<List<ScaledPoint>>> FillSurfaces(List<List<List<ScaledPoint>>> a, List<List<List<ScaledPoint>>> b, long c)
        {
            // Delegates to `SurfaceCropper.CropToBoundary`, always with the same role, built from
            // `ConstantProvider.GetConstant(3)`, so callers cannot choose the role here.
            return SurfaceCropper.CropToBoundary(this, a, b, c, new Nullable<FillSurfaceRole>((FillSurfaceRole)ConstantProvider.GetConstant(3)));
        }

        /// <summary>
        /// `a` holds the surfaces, `b` sets the end inset (divided by constant 5 unless `e` is
        /// true), `c` is the start inset, and `d` is the role. The result is empty, not null, when
        /// nothing survives.
        /// </summary>
        internal List<List<List<ScaledPoint>>> ComputeFillPaths(List<List<List<ScaledPoint>>> a, long b, long c, Nullable<FillSurfaceRole> d = null, bool e = false)
        {
            // `BoundsPair` carries `Start` and `End` so that its `InsetByStart` and `InsetByEnd`
            // methods can be passed as `Select` delegates that already know those distances.
            MicroLayerBase.BoundsPair i = new MicroLayerBase.BoundsPair();
            i.Start = c;
            // Empty input, or `b` at or below the constant-3 threshold, ends the pipeline before
            // any geometry work.
            if (!Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(a) || b <= ConstantProvider.GetConstant(3)) return new List<List<List<ScaledPoint>>>();
            if (MacroLayerCheck.IsMacroLayer(LayerRegionSource.GetRegion(this)))
            {
                // On macro layers a null role is rejected with an exception, so callers must
                // pass a role in d there.
                if (!d.HasValue)
                {
                    throw new System.InvalidOperationException("BuildIntersectedPathsFromSurfaceOfset: BuildIntersectedPathFromZone paketi role-tabanlı olduğu için SURFACE_FLOW_SOLIDFILLER_ALLOWED_TYPES icine role parametersi gerekli; "
                        + "eski flat FillZoneType[] signatureı kaldırıldı.");
                }

                // Macro layers skip the rest of the local pipeline. Their paths come from
                // `MacroLayerPathSource` using the converted surfaces, and are then passed through
                // `GeometryKeyBuilder`.
                return GeometryKeyBuilder.Build(MacroLayerPathSource.ComputePaths(this, SurfaceConverter.Convert(a), b, i.Start, d, e));
            }

            // Collects base and extra areas into `l`. `l` is unioned only when something was
            // added.
            List<List<List<ScaledPoint>>> l = new List<List<List<ScaledPoint>>>();
            if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(BaseAreaSource.GetAreas(this)))
            {
                l.AddRange(BaseAreaSource.GetAreas(this));
            }

            if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(ExtraAreaSource.GetAreas(this)))
            {
                l.AddRange(ExtraAreaSource.GetAreas(this));
            }

            if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(l))
            {
                l = Holder4962.Union(l);
            }

            // Without a start inset above the threshold, `o` stays a `CloneAreas` result of the
            // untouched input.
            List<List<List<ScaledPoint>>> o = SingletonHolder5622.CloneAreas(a);
            if (i.Start > ConstantProvider.GetConstant(3))
            {
                // Each surface is inset by `Start`, results with no contour are dropped, and the
                // rest is intersected with `a` after skin subtraction for role `d`.
                o = PathIntersector4.Intersect(a.Select(i.InsetByStart).Where(MicroLayerBase.DelegateCache.DelegateTargets.HasAnyContour).ToList(), SkinSubtractor.Subtract(this, a, d));
            }

            // `End` must be set before the path build below and before the offset and inset steps
            // that read it.
            i.End = e ? ConstantProvider.GetConstant(3) : b / ConstantProvider.GetConstant(5);

            // Restricts `o` to the paths `PathBuilder2` builds from `a` at the `End` distance.
            List<List<List<ScaledPoint>>> p = PathIntersector4.Intersect(o, PathBuilder2.Build(this, a, d, i.End));
            List<List<List<ScaledPoint>>> q = new List<List<List<ScaledPoint>>>();
            if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(l))
            {
                MicroLayerBase.OffsetHolder s = new MicroLayerBase.OffsetHolder();
                // Base and extra areas are moved by the gap between the two insets. For example,
                // `Start` 2 and `End` 5 give an offset of 3.
                s.Offset = i.End - i.Start;
                // Offset groups that lose every contour are filtered out before joining `q`.
                List<List<List<ScaledPoint>>> t = l.Select(s.ApplyOffset).Where(MicroLayerBase.DelegateCache.DelegateTargets.HasAnyContourList).ToList();
                if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(t)) q.AddRange(t);
            }

            // `r` gathers coverage and support areas, which are later unioned and inset by `End`.
            List<List<List<ScaledPoint>>> r = new List<List<List<ScaledPoint>>>();
            if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(CoverageStore.GetAreas(this)))
            {
                r.AddRange(CoverageStore.GetAreas(this));
            }

            if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(SupportAreaSource.GetAreas(this)))
            {
                r.AddRange(SupportAreaSource.GetAreas(this));
            }

            if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(r))
            {
                List<List<List<ScaledPoint>>> w = Holder4962.Union(r).Select(i.InsetByEnd).Where(MicroLayerBase.DelegateCache.DelegateTargets.HasAnyContourCheck).ToList();
                if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(w)) q.AddRange(w);
            }

            if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(q))
            {
                // The collected areas in `q` are unioned once and applied to `p` through
                // `ApplyBooleanArea`, with fixed constant arguments.
                p = Holder1952.ApplyBooleanArea(p, Holder4962.Union(q), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(0) != 0, ConstantProvider.GetConstant(0) != 0);
            }

            // Returns a fresh empty list rather than passing an empty `p` to the final union.
            if (!Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(p)) return new List<List<List<ScaledPoint>>>();
            return Holder4962.Union(p);
        }

        private List<List<List<ScaledPoint>>> CollectAllPaths(
                List<List<List<ScaledPoint>>> a,
                Nullable<FillSurfaceRole> b)
        {
            // Unions the bottom, bottom-most, boundary, base and extra areas with the caller's
            // areas `a` into one region `c`.
            List<List<List<ScaledPoint>>> c = Holder4962.Union(BottomAreaReader.GetAreas(this)
                .Concat(BottomMostAreaReader.GetAreas(this))
                .Concat(boundaryPaths)
                .Concat(BaseAreaSource.GetAreas(this))
                .Concat(ExtraAreaSource.GetAreas(this))
                .Concat(a)
                .ToList());
            // The island restriction applies only when both the islands and `c` are non-empty;
            // otherwise `c` keeps its full extent.
            if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(IslandSourceProvider.GetIslands(this)))
            {
                if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(c))
                {
                    c = PathIntersector4.Intersect(c, IslandSourceProvider.GetIslands(this));
                }
            }

            // `d` gathers coverage, support, bottom-most, infill and support-path areas, which are
            // later applied to `c`.
            List<List<List<ScaledPoint>>> d = CoverageStore.GetAreas(this)
                .Concat(SupportAreaSource.GetAreas(this))
                .Concat(BottomMostAreaSource.GetAreas(this))
                .Concat(infillPaths)
                .Concat(supportPaths)
                .ToList();
            if (SurfaceRoleMapProvider.GetRoleMap(this) != null)
            {
                if (!b.HasValue)
                {
                    // With a role map present but no role given, the method returns the result of
                    // `CloneAreas(a)` directly, discarding `c` and skipping the `d` step.
                    return SingletonHolder5622.CloneAreas(a);
                }

                FillSurfaceRole e = b.GetValueOrDefault();
                d.AddRange(RolePathSelector.SelectPaths(SurfaceRoleMapProvider.GetRoleMap(this), e));
                // Adds the role's selected paths, plus the role's areas clipped to `a`, so
                // role-owned regions are also applied to `c`.
                d.AddRange(SingletonHolder0026.ClipToAreas(Holder3473.GetRoleAreas(SurfaceRoleMapProvider.GetRoleMap(this), e), a));
            }

            if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(d))
            {
                if (Aura2.Aura.Engine.Util.SafeListExtension.TrueAny(c))
                {
                    // Runs only when both `d` and `c` have content; `d` is unioned first.
                    c = Holder1952.ApplyBooleanArea(c, Holder4962.Union(d), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(0) != 0, ConstantProvider.GetConstant(0) != 0);
                }
            }

            return c;
        }

        /// <summary>
        /// Skin subtraction always runs. The length offset runs only when `c` is nonzero, the
        /// slight-gap flag is set and a role is present; any failed condition returns the
        /// subtracted areas unchanged.
        /// </summary>
        private List<List<List<ScaledPoint>>> ApplyPathOffsets(List<List<List<ScaledPoint>>> a, Nullable<FillSurfaceRole> b, long c)
        {
            List<List<List<ScaledPoint>>> e = default;
            // `LengthHolder` carries `c` into `ApplyLength`, which is used as a `Select` delegate.
            MicroLayerBase.LengthHolder d = new MicroLayerBase.LengthHolder();
            d.Length = c;
            e = SkinSubtractor.Subtract(this, a, b);
            if (d.Length == 0L) return e;
            if (!SlightGapFlag.IsSlightGap(this)) return e;
            if (!b.HasValue) return e;
            IEnumerable<List<List<ScaledPoint>>> s = e.Select(d.ApplyLength);
            // `ApplyLength` yields groups per input group, so `FlattenContourGroups` merges them
            // back into a single list of area groups.
            return s.SelectMany(MicroLayerBase.DelegateCache.DelegateTargets.FlattenContourGroups).ToList();
        }
    }
}
