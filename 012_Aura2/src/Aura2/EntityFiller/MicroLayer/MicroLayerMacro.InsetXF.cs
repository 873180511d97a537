/*
 * Builds inset (inward-offset) contours for a micro-layer macro and applies them. GenerateInsetXF
 * drives the work: it refreshes inset layers, collects offset actions from the macro's support
 * areas and then from each mask, slices each action through an inset context, and passes the
 * gathered insets to InsetResultApplier. BuildInsetRegions shrinks polygons by the inset distance
 * and keeps only the part inside the no-support regions. MergeInsetLayers and ExtractInsetPaths
 * choose which layer contours feed the combination step. The cancellation token is checked before
 * the work starts, once per mask, and once more before the result is applied.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Aura2.EntityFiller.MicroLayer
{
  public partial class MicroLayerMacro : MicroLayerBase
  {
    /// <summary>
    /// Removes invalid contours and offsets big enough ones to obtain inset contours.
    /// Returns contours.
    /// </summary>
    internal static List<List<List<ScaledPoint>>> BuildInsetRegions(List<PolygonFiber> polygons, long insetDistance, List<List<ScaledPoint>> noSupportRegions)
    {
      // An inset distance of zero or less gives an empty result, as does a polygon list or
      // no-support list for which TrueAny is false.
      if (polygons.TrueAny() is false || insetDistance <= 0 || noSupportRegions.TrueAny() is false) return new List<List<List<ScaledPoint>>>();

      // Fewer than three points cannot enclose an area, so such polygons are dropped before
      // offsetting.
      var validPolygons = polygons.Where(p => p.Count >= 3).ToList();
      if (validPolygons.TrueAny() is false) return new List<List<List<ScaledPoint>>>();

      // Each big polygon is offset on its own by the negated distance, which shrinks it, and the
      // resulting path groups are flattened into one list.
      var bigPolygons = validPolygons.Where(p => p.IsBig)
                                     .SelectMany(p => PolyTreeHelpers.OffsetMultipath(new List<List<ScaledPoint>> { p }, false, -insetDistance)).ToList();

      var smallPolygons = validPolygons.Where(p => !p.IsBig).ToList();
      // Separate offsets can overlap, so they are merged with a union.
      bigPolygons = bigPolygons.TrueAny() ? ClipperHelper.UnionMultipath(bigPolygons) : new List<List<List<ScaledPoint>>>();
      List<List<List<ScaledPoint>>> smallOffsetRes;
      if (smallPolygons.TrueAny())
      {
        // Small polygons are offset together in a single call, not one at a time.
        smallOffsetRes = ClipperHelper.OffsetOnce(smallPolygons, false, -insetDistance);
        // With no big results, the small offset results are used as they are.
        bigPolygons = bigPolygons.TrueAny() ? ClipperHelper.UnionMultipath(bigPolygons.Concat(smallOffsetRes).ToList()) : smallOffsetRes;
      }
      // Shrinking can remove every polygon completely, so there may be nothing left to intersect.
      if (bigPolygons.TrueAny() is false) return new List<List<List<ScaledPoint>>>();

      var supportArea = bigPolygons;
      // The no-support regions are wrapped as a single entry, so the inset area is clipped against
      // them as one group.
      return Holder1972.IntersectArea(supportArea, new List<List<List<ScaledPoint>>> { noSupportRegions });
    }

    internal static List<List<List<ScaledPoint>>> MergeInsetLayers(List<List<List<ScaledPoint>>> layerExternalContours,
                                                        List<List<List<ScaledPoint>>> noSupportRegions, List<List<List<ScaledPoint>>> noSupportRegions2,
                                                        bool supportOnP1)
    {
      var layerContours = SingletonHolder5622.ToIslands(layerExternalContours);
      // Without supportOnP1, the second no-support regions are cut out of the contours here; with
      // it, they are passed to Combine instead, so they are used in exactly one of the two places.
      if (!supportOnP1)
      {
        if (noSupportRegions2.TrueAny())
        {
          layerContours = layerContours.LayersRemover(noSupportRegions2, true);
        }
      }
      // We need Obj2 as the last parameter in this function if supportOn is enabled
      var allNoSupportRegions = (supportOnP1 ? noSupportRegions2 : new List<List<List<ScaledPoint>>>());
      return LayerCombiner.Combine(layerContours, noSupportRegions, allNoSupportRegions);
    }

    private static bool IsValidRing(List<ScaledPoint> points)
    {
      // Without points the ring is invalid; otherwise it is valid unless its measured value equals
      // the numeric constant.
      return Holder5192.HasPoints(points) ? SingletonHolder4235.Measure(points) != ConstantProvider.NumericConstants(7) : false;
    }

    private List<List<List<ScaledPoint>>> ExtractInsetPaths(LayerContext context)
    {
      // When both sources have entries, the selected layers are removed from the source layers.
      // When only one has entries, it is converted to islands. When neither has any, the clip
      // region becomes a single path group.
      if (LayerSource2.GetLayers(context).TrueAny() && LayerSelector.GetSelectedLayers(context).TrueAny())
      {
        return LayerSource2.GetLayers(context).LayersRemover(LayerSelector.GetSelectedLayers(context), false);
      }
      if (LayerSource2.GetLayers(context).TrueAny()) return SingletonHolder5622.ToIslands(LayerSource2.GetLayers(context));
      if (LayerSelector.GetSelectedLayers(context).TrueAny()) return SingletonHolder5622.ToIslands(LayerSelector.GetSelectedLayers(context));

      var res = new List<List<List<ScaledPoint>>> { SingletonHolder5336.ToPaths(ContextClipRule.GetClipRegion(context)) };
      return res;
    }

    public void GenerateInsetXF(CancellationToken cancellationToken = default)
    {
      var insetContext = ContextFactory2.CreateInsetContext();
      insetContext.Owner = this;
      insetContext.CancellationToken = cancellationToken;
      // Cancellation is checked before the refresh and slicing begin.
      insetContext.CancellationToken.ThrowIfCancellationRequested();
      InsetLayerRefresher.Refresh(this);
      var supportAreas = LayerMaskCounter.GetSupportAreas(this);
      // Each tuple holds contours, a session set and two more contour lists; layerInsets collects
      // the final inset contours.
      System.Collections.Generic.List<System.ValueTuple<System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>, Aura2.SettingsDB.Models.SessionSet, System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>, System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>>> offsetActions = new System.Collections.Generic.List<System.ValueTuple<System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>, Aura2.SettingsDB.Models.SessionSet, System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>, System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>>>();
      System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> layerInsets = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>();
      // The macro's own support areas are added first, with its inset distance and micro-layer
      // flag.
      InsetLayerGenerator.AddOffsetActions(this, supportAreas, LayerContextProvider.GetInsetDistance(this), LayerEntityAccessor.GetLayerEntity(this).HasFlag(Aura2.Slicer.LayerEntity.MicroLayer), offsetActions, layerInsets);

      foreach (var sessionSet in EntityEnumerable.GetMasks(this))
      {
        insetContext.CancellationToken.ThrowIfCancellationRequested();
        // Each mask adds actions with its own contours, its own inset distance and its own
        // micro-layer flag.
        InsetLayerGenerator.AddOffsetActions(this, EntityAreaProvider.GetExternalContours(sessionSet), Holder4833.GetInsetDistance(sessionSet), EntityPropertyReader.GetLayerEntity(sessionSet).HasFlag(Aura2.Slicer.LayerEntity.MicroLayer), offsetActions, layerInsets);
      }

      // Select is deferred, so SliceOffsetAction actually runs while AddRange enumerates below;
      // actions with no insets are skipped.
      var scopedInsets = offsetActions.Select(insetContext.SliceOffsetAction)
                                      .Where(insets => insets.TrueAny());
      layerInsets.AddRange(scopedInsets.SelectMany(insets => insets));

      // A cancellation during slicing is caught here, before any insets are applied.
      insetContext.CancellationToken.ThrowIfCancellationRequested();
      InsetResultApplier.SetInsets(this, layerInsets);
    }
  }
}
