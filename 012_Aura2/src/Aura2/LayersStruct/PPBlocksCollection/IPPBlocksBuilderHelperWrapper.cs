using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.Geometry;
using Aura2.SettingsDB.Settings.PrintSettings;
using System.Collections.Generic;
using System.Threading;

namespace Aura2.LayersStruct.PPBlocksCollection
{
    /// <summary>
    /// Helper operations used while building a layer's block list: splitting moves at fiber start
    /// and stop points, travel, retraction, wipe and inset-0 seam hiding, extruder and fan changes,
    /// and per-island entity ordering.
    /// </summary>
    public interface IPPBlocksBuilderHelperWrapper
    {
        (Move m1, Move m2) ConvertMoveIntoTwoFiber(
            int blockIndex,
            int distFromStartUM,
            bool startWithFiber,
            bool endWithFiber,
            IGetAllYouNeedFromBuilder getter);
        (Move m1, Move m2, Move m3) ConvertMoveIntoThree(
           int blockIndex,
           int distFirstUM,
           int distThirdUM,
           bool firstWithFiber,
           bool secondWithFiber,
           bool thirdWithFiber,
            IGetAllYouNeedFromBuilder getter);
        (int block1, int block2) GetMoveBlockBefore(
            int indexFrom,
            int distUM,
            List<PPBlock> blocks);
        /// <summary>
        /// Делает движение стека с индексом <paramref name="indexFrom"/> задержку в ядре для фибры.
        /// Отличие от <see cref="ConvertMoveIntoTwoFiber"/> в том, что этот метод просто создает фибровый блок перед пластиковым с задержкой,
        /// а <see cref="ConvertMoveIntoTwoFiber"/> он создает еще движения.
        /// P1 (F0)
        /// Задержка (F1)
        /// P2 (F1,2)
        /// P3 (F2)
        /// </summary>
        void CreateFiberDelay(
            ISEMPPComposite slotC,
            int indexFrom,
            int indexTo,
            IGetAllYouNeedFromBuilder getter,
            double extrusionPCompensation,
            double extrusionFCompensation);
        /// <summary>
        /// Returns an index into blocks; callers should expect that the list may hold no move block
        /// at all.
        /// </summary>
        int GetIndexLastMoveBlock(List<PPBlock> blocks);
        /// <summary>
        /// The temperature depends on the Z height as well as the material, so the same material
        /// can get different temperatures on different layers.
        /// </summary>
        int GetExtruderTemperature(
            SettingsDB.Settings.IMaterial material,
            long ZUM,
            IGetAllYouNeedFromBuilder getter);
        /// <summary>
        /// Segments are built against the contours of the current micro layer only, so travel
        /// avoidance looks at one layer at a time.
        /// </summary>
        List<Segment> GetAvoidTravelSegments(ScaledPoint startPoint, ScaledPoint endPoint, MicroLayerContours mlcCurrent);
        /// <summary>
        /// Points are taken from the blocks already emitted, so call this after the last extrusion
        /// of the path the wipe should follow.
        /// </summary>
        List<ScaledPoint> GetWipePonts(
            List<PPBlock> blocks,
            ISEMPPPlastic slotP);
        /// <summary>
        /// Takes the wipe polygon from GetWipePonts and the point the head must come back to after
        /// wiping.
        /// </summary>
        List<ScaledPoint> GetWipeReturnPoints(
            ScaledPoint returnPoint,
            List<ScaledPoint> wipePolygon);
        /// <summary>
        /// toNewPolygon is the approach segment into the polygon; the returned segment replaces it
        /// so the entry seam on the outer inset is hidden.
        /// </summary>
        Segment GetInset0HideEnter(
            ISEMPPPlastic slotP,
            MicroLayerContours mlcCurrent,
            List<Segment> polygon,
            Segment toNewPolygon);
        /// <summary>
        /// Nullable: a null result means no hidden exit move is added for this change from
        /// prevEntityType to currEntityType.
        /// </summary>
        ScaledPoint? GetInset0HideExit(
            List<PPBlock> blocks,
            ISEMPPPlastic slotP,
            MicroLayerContours mlcCurrent,
            SettingsDB.EntityType prevEntityType,
            SettingsDB.EntityType currEntityType);
        /// <summary>
        /// Coasting has to come before the retract it precedes, because it changes how much
        /// pressure is left for the retract to release.
        /// </summary>
        void DoCoastBeforeRetract(
            IGetAllYouNeedFromBuilder getter,
            ISEMPPPlastic slotP);
        /// <summary>
        /// travelSegmentIntersectsBorder and avoidCrossingPath are computed by the caller, so they
        /// must describe the same travel that starts at lastPoint and ends at firstSegment.
        /// </summary>
        bool GetDoRetract(
            ISEMPPPlastic slotP,
            ScaledPoint lastPoint,
            Segment firstSegment,
            bool travelSegmentIntersectsBorder,
            MicroLayerContours currentLayer,
            List<Segment> avoidCrossingPath,
            IGetAllYouNeedFromBuilder getter);
        /// <summary>
        /// Islands are nested as island, then contour, then points.
        /// </summary>
        bool HasIntersectWithBorders(
            Segment travelSegment,
            List<List<List<ScaledPoint>>> islands);
        /// <summary>
        /// Gives the factor used to slow printing so a layer lasts at least the minimum time;
        /// timeToSlowing and layerTime are in the same unit.
        /// </summary>
        double GetSlowCoefficient(double timeToSlowing, double layerTime);
        /// <summary>
        /// Adds an extruder change only when newData differs from the active slot; wipeTower may be
        /// null.
        /// </summary>
        void ChangeExtruderIfNeed(
            ISEMPP newData,
            PrintLayer.IWipeTower wipeTower,
            IPPBlocksCollectionBuilder builder);
        /// <summary>
        /// The fan speed depends on Z and on layerTime, so short layers can get a different speed
        /// than long ones.
        /// </summary>
        void ChangeFanSpeedIfNeed(
            ISEMPP newData,
            IPPBlocksCollectionBuilder builder,
            IGenerateBlocks block,
            long ZUM,
            double layerTime);

        /// <summary>
        /// Select entities for one extruder 
        /// </summary>
        /// <param name="entities">Entities</param>
        /// <param name="slotP">Print settings</param>
        /// <param name="islands">Islands</param>
        /// <param name="sessionSet">Session</param>
        /// <returns>List of islands contains list of lists for every entity</returns>
        List<List<List<IGenerateBlocks>>> GetEntitiesByExtruderP(
            SettingsDB.EntityType entities,
            ISEMPPPlastic slotP,
            List<IPrintIsland> islands,
            SettingsDB.Models.SessionSet sessionSet);

        /// <summary>
        /// Select entities for two extruders 
        /// </summary>
        /// <param name="entities">Entities</param>
        /// <param name="slotC">Print settings</param>
        /// <param name="islands">Islands</param>
        /// <param name="sessionSet">Session</param>
        /// <returns>List of islands contains list of lists for every entity</returns> 
        List<List<List<IGenerateBlocks>>> GetEntitiesByExtruderPF(
            SettingsDB.EntityType entities,
            ISEMPPComposite slotC,
            List<IPrintIsland> islands,
            SettingsDB.Models.SessionSet sessionSet);
        (List<IGenerateBlocks>, double) PreparePrintIslands(
            IPPBlocksCollectionBuilder collectionBuilder,
            List<List<List<IGenerateBlocks>>> printIslands,
            ref ScaledPoint lastPoint,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Prepare polygons of type <see cref="EntityType"/> to print with extruder <see cref="ISEMPP"/>
        /// </summary>
        /// <param name="collectionBuilder">Builder</param>
        /// <param name="printIslands">List islands contains lists of entities</param>
        /// <returns>List of list blocks, every list of blocks is one island </returns>
        (List<IGenerateBlocks>, double) PreparePrintIslands(
            IPPBlocksCollectionBuilder collectionBuilder,
            List<List<List<IGenerateBlocks>>> printIslands,
            ref ModelPathPointD lastPoint,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Model-path overload that allows preserving the original island order when requested.
        /// </summary>
        (List<IGenerateBlocks>, double) PreparePrintIslands(
            IPPBlocksCollectionBuilder collectionBuilder,
            List<List<List<IGenerateBlocks>>> printIslands,
            ref ModelPathPointD lastPoint,
            bool preserveIslandOrder,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Prepare moves of one type for one island
        /// </summary>
        /// <param name="collectionBuilder">Builder</param>
        /// <param name="oneTypeEntitiesInIsland">Lists of polygons or fibers for one type and one islands</param>
        /// <returns>List of blocks with properties time</returns>
        (List<IGenerateBlocks>, double) PrepareEntities(
            IPPBlocksCollectionBuilder collectionBuilder,
            List<IGenerateBlocks> oneTypeEntitiesInIsland,
            ref ScaledPoint lastPoint,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Model-path overload of <see cref="PrepareEntities(IPPBlocksCollectionBuilder, List{IGenerateBlocks})"/>.
        /// </summary>
        (List<IGenerateBlocks>, double) PrepareEntities(
            IPPBlocksCollectionBuilder collectionBuilder,
            List<IGenerateBlocks> oneTypeEntitiesInIsland,
            ref ModelPathPointD lastPoint,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Searches from startIndex for the longest block that is at least minBlockLength long.
        /// </summary>
        int GetMaxBlockLengthIndex(int startIndex, double minBlockLength, List<PPBlock> blocks);

        /// <summary>
        /// Splits blocks only when fewer than blocksBufferSize blocks follow startIndex, so the
        /// firmware move buffer stays full.
        /// </summary>
        void SplitToFillBufferIfNeed(
            int startIndex,
            double minDividedBlockLength,
            List<PPBlock> blocks,
            int blocksBufferSize);
        /// <summary>
        /// remainder is the number of extra blocks to create by splitting; no piece may be shorter
        /// than minDividedBlockLength.
        /// </summary>
        void SplitToFillBuffer(
            int startIndex,
            int remainder,
            double minDividedBlockLength,
            List<PPBlock> blocks);
        /// <summary>
        /// Gives how many blocks are still missing to fill bufferSize after index.
        /// </summary>
        int GetRemainderForBuffer(int index, List<PPBlock> blocks, int bufferSize);
        int GetOffsetIndexByBufferSize(int index, List<PPBlock> blocks, int bufferSize);
    }
}
