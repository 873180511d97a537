/*
 * Extends the block emitter with model-path polygon output for inset-0, other insets and general
 * paths, plus a time estimate. Each add method takes the current position by ref, so consecutive
 * calls continue from where the previous one ended. Its signatures parallel
 * IPPBlocksCollectionBuilder, using ModelPathSegmentD lists in place of Segment lists.
 */
using System.Collections.Generic;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer
{
    public interface IModelPathPolygonEmitterD : IModelPathBlockEmitterD
    {
        int CurrentLayer { get; }
        List<MarkerPartData> MarkerPartDatas { get; }
        void SetExtrusionPathProvider(IExtrusionPathProvider provider);
        /// <summary>
        /// The model-path counterpart of the builder's GetTimeForSegments, taking read-only lists
        /// of ModelPathSegmentD instead of Segment lists.
        /// </summary>
        double GetModelTimeForSegments(IReadOnlyList<List<ModelPathSegmentD>> paths, int moveSpeed);
        /// <summary>
        /// Roles come as a separate read-only list beside the paths, as in the builder's
        /// AddMovePolygonsForInset0Plastic.
        /// </summary>
        void AddModelMovePolygonsForInset0Plastic(
            ISEMPPPlastic slot,
            IReadOnlyList<List<ModelPathSegmentD>> paths,
            IReadOnlyList<PolygonRoleType> roles,
            double filamentPerMM,
            int speed,
            double nominalLineHeightMM,
            ref ModelPathPointD currentPosition,
            CancellationToken cancellationToken);
        void AddModelMovePolygonsForInsetXPlastic(
            ISEMPPPlastic slot,
            IReadOnlyList<List<ModelPathSegmentD>> paths,
            IReadOnlyList<PolygonRoleType> roles,
            double filamentPerMM,
            int speed,
            double nominalLineHeightMM,
            ref ModelPathPointD currentPosition,
            CancellationToken cancellationToken);
        /// <summary>
        /// Unlike the inset methods, this takes a nominal line width as well as a height.
        /// </summary>
        void AddModelMovePolygons(
            ISEMPPPlastic slot,
            IReadOnlyList<List<ModelPathSegmentD>> paths,
            double filamentPerMM,
            int moveSpeed,
            ref ModelPathPointD currentPosition,
            double nominalLineWidthMM,
            double nominalLineHeightMM,
            CancellationToken cancellationToken);
    }
}
