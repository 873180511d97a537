/*
 * Builds post-processor blocks for the builder: it turns fiber polygons into move blocks, smooths
 * extruded segments, and creates extrude and move blocks through the builder's block factory.
 * BuilderView lets other code reach the builder's block list, factory, session settings and
 * per-extruder values through IGetAllYouNeedFromBuilder. MovePredicates gathers conversion and
 * null-check helpers for segments and blocks, with static delegate fields for caching delegates.
 * The small holder classes and BlockContext carry mutable values and per-call settings between
 * steps. ComputeSolvedValue is a standalone formula whose result is clamped from below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.BlockFactory;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PPBlocksCollection;

public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD, IModelPathPolygonEmitterD
{
    /// <summary>
    /// Every member reads the owning builder at call time, and Blocks and LastExtrudeP return the
    /// builder's own List and Dictionary references, so changes made through the view change the
    /// builder itself.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal sealed class BuilderView : IGetAllYouNeedFromBuilder
    {
        private readonly PPBlocksCollectionBuilder builder;

        public BuilderView(PPBlocksCollectionBuilder owner)
        {
            builder = owner;
        }

        public List<PPBlock> Blocks => builder.blocks;

        public IBlockFactory BlockFactory => builder.blockFactory;

        public SessionSet SessionSet => builder.sessionSet;

        /// <summary>
        /// Exposes the builder's extruderValues dictionary, keyed by an int, under a different
        /// name.
        /// </summary>
        public Dictionary<int, double> LastExtrudeP => builder.extruderValues;

        /// <summary>
        /// The builder computes the context on every call; the view does not cache it.
        /// </summary>
        public TravelRetractionContextD GetTravelRetractionContext()
        {
            return builder.CreateTravelRetractionContext();
        }
    }

    /// <summary>
    /// Holds instance helpers plus static Func fields that cache delegates bound to SharedInstance,
    /// so repeated LINQ projections need not allocate a new delegate each time.
    /// </summary>
    [Serializable]
    internal sealed class MovePredicates
    {
        public static readonly MovePredicates SharedInstance = new();

        public static Func<ModelPathSegmentD, double> SegmentLengthSelector;

        public static Func<ModelPathSegmentD, ModelPathPointD> SegmentPointSelector;

        public static Func<ModelPathSegmentD, ModelPathPointD> SecondSegmentPointSelector;

        public static Func<ModelPathSegmentD, ModelPathSegmentD> SegmentCopySelector;

        public static Func<ModelPathSegmentD, ModelPathPointD> SegmentAnchorSelector;

        public static Func<IModelPrintLayer, int> LayerIndexSelector;

        public static Func<IModelPrintLayer, IEnumerable<IPrintIsland>> PrintIslandsSelector;

        public static Func<IPrintIsland, SurfaceGeometryD> IslandSurfaceSelector;

        public static Func<IEnumerable<IGenerateBlocks>, bool> HasGeneratorsPredicate;

        public static Func<IEnumerable<IGenerateBlocks>, IEnumerable<IGenerateBlocks>> GeneratorsPassThrough;

        public static Func<Segment, ModelPathSegmentD> SegmentToModelSelector;

        public static Func<List<Segment>, List<ModelPathSegmentD>> SegmentListConverter;

        public static Func<PPBlock, bool> BlockPresentPredicate;

        public static Func<Segment, ModelPathPointD> SegmentStartPointSelector;

        public static Func<Segment, ModelPathPointD> SegmentEndPointSelector;

        public static Func<Segment, ScaledPoint> SegmentScaledSelector;

        public static Func<Segment, bool> SegmentOptionalPredicate;

        public static Func<Segment, ModelPathSegmentD> SegmentAnnotator;

        public static Func<Segment, ScaledPoint> SegmentScaledStartSelector;

        public static Func<Segment, ModelPathSegmentD> SegmentMetadataSelector;

        public static Func<Segment, double> SegmentBendSelector;

        public static Func<Segment, ScaledPoint> SegmentScaledEndSelector;

        public static Func<Segment, ScaledPoint> SegmentCenterSelector;

        public static Func<PPBlock, bool> BlockValidPredicate;

        public static Func<PPBlock, bool> BlockSetPredicate;

        public static Func<PPBlock, bool> BlockAvailablePredicate;

        internal double GetSegmentLength(ModelPathSegmentD segment)
        {
            return SingletonHolder0525.GetLength(segment);
        }

        /// <summary>
        /// GetSegmentPoint, GetSegmentAnchor and GetSegmentEnd all return
        /// SingletonHolder1244.GetPoint(segment), so for a given segment they give the same point.
        /// </summary>
        internal ModelPathPointD GetSegmentPoint(ModelPathSegmentD segment)
        {
            return SingletonHolder1244.GetPoint(segment);
        }

        internal ModelPathPointD GetSegmentAnchor(ModelPathSegmentD segment)
        {
            return SingletonHolder1244.GetPoint(segment);
        }

        internal ModelPathSegmentD CopySegment(ModelPathSegmentD segment)
        {
            return SingletonHolder0475.Copy(segment);
        }

        internal ModelPathPointD GetSegmentEnd(ModelPathSegmentD segment)
        {
            return SingletonHolder1244.GetPoint(segment);
        }

        internal int GetLayerIndex(IModelPrintLayer layer)
        {
            return layer.GetLayerIndex();
        }

        internal IEnumerable<IPrintIsland> GetPrintIslands(IModelPrintLayer layer)
        {
            return PrintLayerCollection.GetIslands(layer);
        }

        internal SurfaceGeometryD GetIslandSurface(IPrintIsland island)
        {
            return island.GetSurface();
        }

        /// <summary>
        /// True for any non-null sequence, including an empty one, so callers must still handle
        /// having no generators.
        /// </summary>
        internal bool HasBlockGenerators(IEnumerable<IGenerateBlocks> generators)
        {
            return generators != null;
        }

        internal IEnumerable<IGenerateBlocks> PassThroughGenerators(IEnumerable<IGenerateBlocks> generators)
        {
            return generators;
        }

        internal List<ModelPathSegmentD> ToModelPathSegments(List<Segment> segments)
        {
            // On the first call, SegmentToModelSelector is null, so a delegate bound to
            // SharedInstance.ToModelPathSegment is created and stored in the static field; later
            // calls reuse it. The result is a new list and the input is left unchanged. A null
            // segments list makes Select throw ArgumentNullException.
            var mapp = segments;
            var mapp2 = SegmentToModelSelector;
            if (mapp2 == null) SegmentToModelSelector = mapp2 = new Func<Segment, ModelPathSegmentD>(SharedInstance.ToModelPathSegment);
            return mapp.Select(mapp2).ToList();
        }

        internal ModelPathSegmentD ToModelPathSegment(Segment segment)
        {
            // The new segment runs from the segment's start point to the point from
            // ScaledPointConverter2, with both converted to PointD.
            return SingletonHolder0625.Create(SegmentStartPoint.GetStart(segment).ToPointD(), ScaledPointConverter2.CreateScaledPoint(segment).ToPointD());
        }

        internal bool IsBlockPresent(PPBlock block)
        {
            return block != null;
        }

        internal ModelPathPointD ToScaledPathPoint(Segment segment)
        {
            // Each coordinate is read through a ref parameter from a freshly created scaled point,
            // so any change a converter makes to tapp cannot affect the next coordinate read.
            var tapp = ScaledPointConverter2.CreateScaledPoint(segment);
            var tapp2 = ScaledPointXConverter.GetX(ref tapp);
            tapp = ScaledPointConverter2.CreateScaledPoint(segment);
            var tapp3 = ScaledPointYConverter.GetY(ref tapp);
            tapp = ScaledPointConverter2.CreateScaledPoint(segment);
            var tapp4 = ScaledPointZConverter.GetZ(ref tapp);
            return new(tapp2, tapp3, tapp4);
        }

        internal ModelPathPointD ToPathPoint(Segment segment)
        {
            // Gives the same three coordinates as ToScaledPathPoint, but reads them as properties
            // of three separately created points instead of through the ref converters.
            return new(ScaledPointConverter2.CreateScaledPoint(segment).X, ScaledPointConverter2.CreateScaledPoint(segment).Y, ScaledPointConverter2.CreateScaledPoint(segment).Z);
        }

        internal ScaledPoint ToScaledPoint(Segment segment)
        {
            return ScaledPointConverter2.CreateScaledPoint(segment);
        }

        internal bool HasOptionalValue(Segment segment)
        {
            return Holder2802.GetOptionalValue(segment).HasValue;
        }

        internal ModelPathSegmentD ToSegmentWithMetadata(Segment segment)
        {
            // The metadata is applied to the new segment in place, and that same instance is
            // returned. ToAnnotatedSegment follows the same steps.
            var mapp = SingletonHolder0625.Create(SegmentStartPoint.GetStart(segment).ToPointD(), ScaledPointConverter2.CreateScaledPoint(segment).ToPointD());
            SingletonHolder2305.Apply(mapp, SingletonHolder2735.GetMetadata(segment));
            return mapp;
        }

        internal ScaledPoint ToStartScaledPoint(Segment segment)
        {
            return ScaledPointConverter2.CreateScaledPoint(segment);
        }

        internal ModelPathSegmentD ToAnnotatedSegment(Segment segment)
        {
            var mapp = SingletonHolder0625.Create(SegmentStartPoint.GetStart(segment).ToPointD(), ScaledPointConverter2.CreateScaledPoint(segment).ToPointD());
            SingletonHolder2305.Apply(mapp, SingletonHolder2735.GetMetadata(segment));
            return mapp;
        }

        /// <summary>
        /// The value comes from SingletonHolder0715.ComputeLength on the segment.
        /// </summary>
        internal double GetSegmentBend(Segment segment)
        {
            return SingletonHolder0715.ComputeLength(segment);
        }

        internal ScaledPoint ToEndScaledPoint(Segment segment)
        {
            return ScaledPointConverter2.CreateScaledPoint(segment);
        }

        internal ScaledPoint ToCenterScaledPoint(Segment segment)
        {
            return ScaledPointConverter2.CreateScaledPoint(segment);
        }

        /// <summary>
        /// IsBlockSet, IsBlockValid, IsBlockAvailable and IsBlockPresent are all plain null checks.
        /// </summary>
        internal bool IsBlockSet(PPBlock block)
        {
            return block != null;
        }

        internal bool IsBlockValid(PPBlock block)
        {
            return block != null;
        }

        internal bool IsBlockAvailable(PPBlock block)
        {
            return block != null;
        }
    }

    /// <summary>
    /// The holder classes wrap one or two values in a reference type, so several places or closures
    /// can share and update the same value.
    /// </summary>
    internal sealed class IndexHolder
    {
        public int Index;
    }

    internal sealed class SegmentHolder
    {
        public ModelPathSegmentD Segment;
    }

    internal sealed class MinMaxHolder
    {
        public double Min;
        public double Max;
    }

    internal sealed class LongPairHolder
    {
        public long First;
        public long Second;
    }

    internal sealed class RangeHolder
    {
        public double Start;
        public double End;
    }

    internal sealed class OptionalHolder
    {
        /// <summary>
        /// Null in either field means the value has not been set.
        /// </summary>
        public int? Index;
        public double? Value;
    }

    /// <summary>
    /// A null or empty list returns without doing anything. Polygons with no segments are skipped;
    /// each remaining polygon passes its segments and outer segments to AddPolygonMoves.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public void AddMovePolygons(ISEMPPComposite slotC, List<PolygonFiber> polygons, double filamentPerMM, double fiberPerMM, double speedCoeff)
    {
        if (polygons is null || !polygons.Any()) return;
        foreach (var porT in polygons)
        {
            if (SingletonHolder2585.GetSegments(porT).Any())
            {
                AddPolygonMoves(slotC, SingletonHolder2585.GetSegments(porT), OuterSegmentsAccess.GetOuterSegments(porT), filamentPerMM, fiberPerMM, speedCoeff);
            }
        }
    }

    /// <summary>
    /// Works like AddMovePolygons, but forwards each polygon to AddPerimeterPolygonMoves instead.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public void AddMovePolygonsForPerimeter(ISEMPPComposite slotC, List<PolygonFiber> polygons, double filamentPerMM, double fiberPerMM, double speedCoeff)
    {
        if (polygons is null || !polygons.Any()) return;
        foreach (var porT in polygons)
        {
            if (SingletonHolder2585.GetSegments(porT).Any())
            {
                AddPerimeterPolygonMoves(slotC, SingletonHolder2585.GetSegments(porT), OuterSegmentsAccess.GetOuterSegments(porT), filamentPerMM, fiberPerMM, speedCoeff);
            }
        }
    }

    internal sealed partial class ExtrusionSettings
    {
        /// <summary>
        /// AddSegmentBlocks fills these fields and hands the instance's GetSegmentValue method to
        /// the emitter as a callback, so the callback sees the extruder, amount and plastic given
        /// for that call.
        /// </summary>
        public int Extruder;
        public double Amount;
        public ISEMPPPlastic Plastic;
    }

    internal sealed class PlasticExtrusionSettings
    {
        public int Extruder;
        public double Amount;
        public ISEMPPPlastic Plastic;
    }

    /// <summary>
    /// Auto layout lets the runtime order the fields. Callers pass the struct by ref, so it is not
    /// copied on each block creation.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct BlockContext
    {
        /// <summary>
        /// When true, OverrideValue replaces the caller's value as the block's z argument in
        /// CreateExtrudeBlock.
        /// </summary>
        public bool HasOverride;
        public double OverrideValue;
        public double Factor;
        public PPBlocksCollectionBuilder Builder;
    }

    private void AddSegmentBlocks(List<Segment> segments, int extruder, ISEMPPPlastic plastic, double amount)
    {
        var tbpb = new ExtrusionSettings();
        tbpb.Extruder = extruder;
        tbpb.Amount = amount;
        tbpb.Plastic = plastic;
        // Smoothing runs only when the settings list has items, the smoothing flag is enabled and
        // the island flag is clear; otherwise the method returns and nothing is emitted.
        if (!ListEmptinessChecker.HasItems(SingletonHolder2975.GetSettings(sessionSet))
            || !SmoothingFlagReader.IsEnabled(SingletonHolder2975.GetSettings(sessionSet))
            || IslandFlags.IsSet(SingletonHolder2975.GetSettings(sessionSet))) return;
        EntityType bptC = (EntityType)SingletonHolder1134.GetValue(GetEntityTypeValue());
        // Only the two entity types matching constants 0 and 12 continue on to smoothing.
        if ((int)bptC != ConstantProvider.GetConstant(0) && (int)bptC != ConstantProvider.GetConstant(12)) return;
        // The smoothing flag and value are read again from the current session settings, and the
        // emitter receives the extruder plus the settings object's GetSegmentValue callback.
        emitter.SmoothSegments(segments, tbpb.Extruder, SmoothingFlagReader.IsEnabled(SingletonHolder2975.GetSettings(sessionSet)), SmoothingValueReader.GetValue(SingletonHolder2975.GetSettings(sessionSet)), tbpb.GetSegmentValue);
    }

    /// <summary>
    /// If Factor equals NumericConstants(7), a simple block is created. Otherwise cnsB grows
    /// linearly with the distance from from to to: doubling the segment length doubles cnsB.
    /// </summary>
    private PPBlock CreateExtrudeBlock(ScaledPoint from, ScaledPoint to, double value, ref BlockContext context)
    {
        // The override, when set, wins over the value argument.
        var z = context.HasOverride ? context.OverrideValue : value;
        if (context.Factor == ConstantProvider.NumericConstants(7))
        {
            return blockFactory.CreateSimpleBlock(from, to, z);
        }

        var cnsB = context.Factor * SingletonHolder1385.GetLength(SingletonHolder1375.Subtract(to, from)) / ConstantProvider.NumericConstants(83);
        return blockFactory.CreateBlock(from, to,
            ConstantProvider.NumericConstants(7), cnsB,
            z, ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(2),
            ConstantProvider.NumericConstants(7),
            ConstantProvider.NumericConstants(7));
    }

    /// <summary>
    /// Both values scale a per-move quantity to this sub-segment. Each reader value is divided by
    /// the move's length, multiplied by the from-to distance, then divided by NumericConstants(9).
    /// A sub-segment covering half the move therefore gets half of each read value before that
    /// division.
    /// </summary>
    private PPBlock CreateMoveBlock(ScaledPoint from, ScaledPoint to, Move move, ref BlockContext context)
    {
        var mlkt = move.GetLength();
        var cns = ArcMoveSecondaryReader.Read(move) / mlkt * SingletonHolder1385.GetLength(SingletonHolder1375.Subtract(to, from)) / ConstantProvider.NumericConstants(9);
        var cns2 = ArcMoveLengthReader.Read(move) / mlkt * SingletonHolder1385.GetLength(SingletonHolder1375.Subtract(to, from)) / ConstantProvider.NumericConstants(9);
        return blockFactory.CreateBlock(from, to,
            cns2, cns,
            MoveHeightProvider.GetHeight(move), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(2),
            MoveFlagReader.Read(move),
            MoveExtraReader.Read(move));
    }

    /// <summary>
    /// Computes scaled = coefficient * (numerator / denominator - c) and result = numerator /
    /// (scaled * weight + c), where c is NumericConstants(2).
    /// </summary>
    internal static double ComputeSolvedValue(double weight, double numerator, double denominator, double coefficient, double minimum)
    {
        var scaled = coefficient * (numerator / denominator - ConstantProvider.NumericConstants(2));
        var result = numerator / (scaled * weight + ConstantProvider.NumericConstants(2));
        // Any result below minimum is raised to minimum. A NaN result fails the comparison and is
        // returned as it is.
        if (result < minimum)
        {
            result = minimum;
        }
        return result;
    }
}
