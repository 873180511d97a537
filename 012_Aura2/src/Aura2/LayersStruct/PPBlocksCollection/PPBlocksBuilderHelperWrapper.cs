// ReSharper disable InconsistentNaming

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;
using EntityType = Aura2.SettingsDB.EntityType;

namespace Aura2.LayersStruct.PPBlocksCollection
{
    /// <summary>
    /// Each member calls the static PPBlocksBuilderHelper method of the same name and hands back
    /// its result, if any. The class holds no state of its own, so callers can hold the helper
    /// behind IPPBlocksBuilderHelperWrapper instead of calling the static class directly. The
    /// attribute leaves this pass-through class out of code coverage figures.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PPBlocksBuilderHelperWrapper : IPPBlocksBuilderHelperWrapper
    {
        /// <summary>
        /// Returns the helper's two moves as the named tuple (m1, m2). No argument is checked or
        /// changed here, so a bad blockIndex reaches the helper exactly as given.
        /// </summary>
        public (Move m1, Move m2) ConvertMoveIntoTwoFiber(
            int blockIndex,
            int distFromStartUM,
            bool startWithFiber,
            bool endWithFiber,
            IGetAllYouNeedFromBuilder getter)
        {
            return PPBlocksBuilderHelper.ConvertMoveIntoTwoFiber(blockIndex, distFromStartUM, startWithFiber, endWithFiber, getter);
        }

        /// <summary>
        /// Same pattern with three moves. The two distances and the three flags go to the helper in
        /// the order listed, so the compiler will not catch two same-typed arguments swapped at a
        /// call site.
        /// </summary>
        public (Move m1, Move m2, Move m3) ConvertMoveIntoThree(
            int blockIndex,
            int distFirstUM,
            int distThirdUM,
            bool firstWithFiber,
            bool secondWithFiber,
            bool thirdWithFiber,
            IGetAllYouNeedFromBuilder getter)
        {
            return PPBlocksBuilderHelper.ConvertMoveIntoThree(blockIndex, distFirstUM, distThirdUM, firstWithFiber, secondWithFiber, thirdWithFiber, getter);
        }


        /// <summary>
        /// Returns a pair of block indices from the helper. Blocks is the caller's own list, passed
        /// as a reference rather than copied.
        /// </summary>
        public (int block1, int block2) GetMoveBlockBefore(int indexFrom, int distUM, List<PPBlock> blocks)
        {
            return PPBlocksBuilderHelper.GetMoveBlockBefore(indexFrom, distUM, blocks);
        }

        /// <summary>
        /// Returns nothing, so whatever the helper does is seen only through the objects passed in.
        /// Both compensation doubles are passed on unchanged.
        /// </summary>
        public void CreateFiberDelay(
            ISEMPPComposite slotC,
            int indexFrom,
            int indexTo,
            IGetAllYouNeedFromBuilder getter,
            double extrusionPCompensation,
            double extrusionFCompensation)
        {
            PPBlocksBuilderHelper.CreateFiberDelay(slotC, indexFrom, indexTo, getter, extrusionPCompensation, extrusionFCompensation);
        }

        /// <summary>
        /// The index comes entirely from the helper; this wrapper does nothing of its own for an
        /// empty list.
        /// </summary>
        public int GetIndexLastMoveBlock(List<PPBlock> blocks)
        {
            return PPBlocksBuilderHelper.GetIndexLastMoveBlock(blocks);
        }

        public int GetExtruderTemperature(IMaterial material, long ZUM, IGetAllYouNeedFromBuilder getter)
        {
            return PPBlocksBuilderHelper.GetExtruderTemperature(material, ZUM);
        }

        public List<Segment> GetAvoidTravelSegments(ScaledPoint startPoint, ScaledPoint endPoint, MicroLayerContours mlcCurrent)
        {
            return PPBlocksBuilderHelper.GetAvoidTravelSegments(startPoint, endPoint, mlcCurrent);
        }

        /// <summary>
        /// The result is nullable, so callers must handle a null point list as well as an empty
        /// one. The name keeps the spelling used by the helper and the interface.
        /// </summary>
        public List<ScaledPoint>? GetWipePonts(List<PPBlock> blocks, ISEMPPPlastic slotP)
        {
            return PPBlocksBuilderHelper.GetWipePonts(blocks, slotP);
        }

        /// <summary>
        /// The polygon is a plain point list, the same type GetWipePonts yields once null has been
        /// ruled out.
        /// </summary>
        public List<ScaledPoint> GetWipeReturnPoints(ScaledPoint returnPoint, List<ScaledPoint> wipePolygon)
        {
            return PPBlocksBuilderHelper.GetWipeReturnPoints(returnPoint, wipePolygon);
        }

        /// <summary>
        /// Returns a nullable Segment, so a caller must check for null before using it.
        /// </summary>
        public Segment? GetInset0HideEnter(ISEMPPPlastic slotP, MicroLayerContours mlcCurrent, List<Segment> polygon, Segment toNewPolygon)
        {
            return PPBlocksBuilderHelper.GetInset0HideEnter(slotP, mlcCurrent, polygon, toNewPolygon);
        }

        /// <summary>
        /// Returns a nullable ScaledPoint. The previous and current entity types are passed in that
        /// order, and both use the EntityType alias from the using directives.
        /// </summary>
        public ScaledPoint? GetInset0HideExit(
            List<PPBlock> blocks,
            ISEMPPPlastic slotP,
            MicroLayerContours mlcCurrent,
            EntityType prevEntityType,
            EntityType currEntityType)
        {
            return PPBlocksBuilderHelper.GetInset0HideExit(blocks, slotP, mlcCurrent, prevEntityType, currEntityType);
        }

        /// <summary>
        /// Returns nothing; any effect comes from the helper working through the getter and slotP
        /// it receives.
        /// </summary>
        public void DoCoastBeforeRetract(IGetAllYouNeedFromBuilder getter, ISEMPPPlastic slotP)
        {
            PPBlocksBuilderHelper.DoCoastBeforeRetract(getter, slotP);
        }

        /// <summary>
        /// The boolean comes straight from the helper. By their types, firstSegment and
        /// currentLayer may be null, while avoidCrossingPath may not.
        /// </summary>
        public bool GetDoRetract(
            ISEMPPPlastic slotP,
            ScaledPoint lastPoint,
            Segment? firstSegment,
            bool travelSegmentIntersectsBorder,
            MicroLayerContours? currentLayer,
            List<Segment> avoidCrossingPath,
            IGetAllYouNeedFromBuilder getter)
        {
            return PPBlocksBuilderHelper.GetDoRetract(slotP, lastPoint, firstSegment, travelSegmentIntersectsBorder, currentLayer, avoidCrossingPath, getter);
        }

        /// <summary>
        /// Islands is a three-level list ending in ScaledPoint lists. The travel segment and the
        /// islands reach the helper as given.
        /// </summary>
        public bool HasIntersectWithBorders(Segment travelSegment, List<List<List<ScaledPoint>>> islands)
        {
            return PPBlocksBuilderHelper.HasIntersectWithBorders(travelSegment, islands);
        }

        /// <summary>
        /// The two entity lookups return the same three-level list of IGenerateBlocks. They differ
        /// only in the slot type: ISEMPPPlastic here and ISEMPPComposite in the next method.
        /// </summary>
        public List<List<List<IGenerateBlocks>>> GetEntitiesByExtruderP(EntityType entities, ISEMPPPlastic slotP, List<IPrintIsland> islands, SessionSet sessionSet)
        {
            return PPBlocksBuilderHelper.GetEntitiesByExtruderP(entities, slotP, islands, sessionSet);
        }

        public List<List<List<IGenerateBlocks>>> GetEntitiesByExtruderPF(EntityType entities, ISEMPPComposite slotC, List<IPrintIsland> islands, SessionSet sessionSet)
        {
            return PPBlocksBuilderHelper.GetEntitiesByExtruderPF(entities, slotC, islands, sessionSet);
        }

        /// <summary>
        /// Returns the helper's list and a double as an unnamed tuple. Because lastPoint is passed
        /// by ref, any value the helper assigns to it is what the caller sees afterwards. The
        /// default token can never be cancelled.
        /// </summary>
        public (List<IGenerateBlocks>, double) PreparePrintIslands(
            IPPBlocksCollectionBuilder collectionBuilder,
            List<List<List<IGenerateBlocks>>> printIslands,
            ref ScaledPoint lastPoint,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return PPBlocksBuilderHelper.PreparePrintIslands(collectionBuilder, printIslands, ref lastPoint, cancellationToken);
        }

        /// <summary>
        /// Same call for ModelPathPointD positions. Overload resolution picks this one or the
        /// previous one from the type of the ref variable.
        /// </summary>
        public (List<IGenerateBlocks>, double) PreparePrintIslands(
            IPPBlocksCollectionBuilder collectionBuilder,
            List<List<List<IGenerateBlocks>>> printIslands,
            ref ModelPathPointD lastPoint,
            CancellationToken cancellationToken = default)
        {
            return PPBlocksBuilderHelper.PreparePrintIslands(collectionBuilder, printIslands, ref lastPoint, cancellationToken);
        }

        /// <summary>
        /// Adds preserveIslandOrder. A call with a bool fourth argument binds here, while a call
        /// with only three arguments binds to the previous overload.
        /// </summary>
        public (List<IGenerateBlocks>, double) PreparePrintIslands(
            IPPBlocksCollectionBuilder collectionBuilder,
            List<List<List<IGenerateBlocks>>> printIslands,
            ref ModelPathPointD lastPoint,
            bool preserveIslandOrder,
            CancellationToken cancellationToken = default)
        {
            return PPBlocksBuilderHelper.PreparePrintIslands(collectionBuilder, printIslands, ref lastPoint, preserveIslandOrder, cancellationToken);
        }

        /// <summary>
        /// Works on one flat list of entities instead of the three-level island list, with
        /// lastPoint again passed by ref.
        /// </summary>
        public (List<IGenerateBlocks>, double) PrepareEntities(
            IPPBlocksCollectionBuilder collectionBuilder,
            List<IGenerateBlocks> oneTypeEntitiesInIsland,
            ref ScaledPoint lastPoint,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return PPBlocksBuilderHelper.PrepareEntities(collectionBuilder, oneTypeEntitiesInIsland, ref lastPoint, cancellationToken);
        }

        /// <summary>
        /// ModelPathPointD form of the call above, with the same ref behaviour for lastPoint.
        /// </summary>
        public (List<IGenerateBlocks>, double) PrepareEntities(
            IPPBlocksCollectionBuilder collectionBuilder,
            List<IGenerateBlocks> oneTypeEntitiesInIsland,
            ref ModelPathPointD lastPoint,
            CancellationToken cancellationToken = default)
        {
            return PPBlocksBuilderHelper.PrepareEntities(collectionBuilder, oneTypeEntitiesInIsland, ref lastPoint, cancellationToken);
        }

        /// <summary>
        /// The coefficient is computed only by the helper. No range or zero check happens here, so
        /// a zero layerTime is handled only as the helper handles it.
        /// </summary>
        public double GetSlowCoefficient(double timeToSlowing, double layerTime)
        {
            return PPBlocksBuilderHelper.GetSlowCoefficient(timeToSlowing, layerTime);
        }

        /// <summary>
        /// Returns nothing. NewData, builder and block go to the helper together with ZUM and
        /// layerTime.
        /// </summary>
        public void ChangeFanSpeedIfNeed(ISEMPP newData, IPPBlocksCollectionBuilder builder, IGenerateBlocks block, long ZUM, double layerTime)
        {
            PPBlocksBuilderHelper.ChangeFanSpeedIfNeed(newData, builder, block, ZUM, layerTime);
        }

        public void ChangeExtruderIfNeed(ISEMPP newData, IWipeTower wipeTower, IPPBlocksCollectionBuilder builder)
        {
            PPBlocksBuilderHelper.ChangeExtruderIfNeed(newData, wipeTower, builder);
        }

        /// <summary>
        /// This and the following buffer methods take blocks as the caller's own list, so any
        /// splitting the helper performs is visible in that list afterwards.
        /// </summary>
        public void SplitToFillBufferIfNeed(int startIndex, double minDividedBlockLength, List<PPBlock> blocks, int blocksBufferSize)
        {
            PPBlocksBuilderHelper.SplitToFillBufferIfNeed(startIndex, minDividedBlockLength, blocks, blocksBufferSize);
        }

        /// <summary>
        /// Neither startIndex nor minBlockLength is validated before the helper uses them.
        /// </summary>
        public int GetMaxBlockLengthIndex(int startIndex, double minBlockLength, List<PPBlock> blocks)
        {
            return PPBlocksBuilderHelper.GetMaxBlockLengthIndex(startIndex, minBlockLength, blocks);
        }

        /// <summary>
        /// Takes an explicit remainder, where SplitToFillBufferIfNeed takes a buffer size instead.
        /// </summary>
        public void SplitToFillBuffer(int startIndex, int remainder, double minDividedBlockLength, List<PPBlock> blocks)
        {
            PPBlocksBuilderHelper.SplitToFillBuffer(startIndex, remainder, minDividedBlockLength, blocks);
        }

        /// <summary>
        /// Both buffer queries take the same index, list and buffer-size arguments and return an
        /// int from the helper.
        /// </summary>
        public int GetRemainderForBuffer(int index, List<PPBlock> blocks, int bufferSize)
        {
            return PPBlocksBuilderHelper.GetRemainderForBuffer(index, blocks, bufferSize);
        }

        public int GetOffsetIndexByBufferSize(int index, List<PPBlock> blocks, int bufferSize)
        {
            return PPBlocksBuilderHelper.GetOffsetIndexByBufferSize(index, blocks, bufferSize);
        }
    }
}
