/*
 * An interior mask that also prepares infill for its region. At construction it reads the profile
 * and micro layer to build a cellular infill producer, and a fiber producer when the profile
 * enables fiber infill. It keeps AreaRes, a separate working copy of the mask area that later
 * steps can narrow, and it stores the infill angles set from outside.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;

namespace Aura2.EntityFiller.Mask;

public class InternalMask : BaseMask, IInfillAngles, ILayerEntity
{
    public List<List<List<ScaledPoint>>> AreaRes { get; protected set; }
    public ICellularInfillProducer CellularInfillProducer { get; }
    public IFiberInfillProducer FiberInfillProducer { get; }
    public long CellularGeometryLayerHeightUM { get; }

    public double MicroInfillAngle { get; private set; }
    public double CellularInfillAngle { get; private set; }


    public InternalMask(
        int priority,
        List<List<List<ScaledPoint>>> allArea,
        SessionSet sessionSet,
        LayerEntity layerEntity,
        MicroLayerBase microLayer,
        IEntityFillerFactory eff,
        UtilHelpers helpers,
        ILayerStructFactory layerStructFactory) : base( priority, allArea, sessionSet, layerEntity)
    {
        // The cellular layer height comes from the micro layer for this session and is fixed when
        // the mask is built.
        CellularGeometryLayerHeightUM = microLayer.GetCellularGeometryLayerHeightUM(sessionSet);
        CellularInfillProducer = eff.CreateCellularInfillProducer(
            helpers.InfillHelperPlastic,
            sessionSet.Profile.InfillPCellularFillType,
            sessionSet.Profile.InfillPLateralGridAngle1Degree,
            sessionSet.Profile.InfillPLateralGridAngle2Degree,
            sessionSet.Profile.InfillPLateralTrianglesSideAngleDegree,
            sessionSet.Profile.InfillPLateralHoneycombOverhangAngleDegree,
            sessionSet.Profile.InfillPOctahedralCellsSideAngleDegree,
            sessionSet.Profile.InfillPOctahedralCellsMinLayerOverlapPercent,
            sessionSet.Profile.InfillPCuboidalCellsHeightRatio,
            sessionSet.Profile.InfillPCellularMultiLineCount,
            sessionSet.Profile.InfillPCellularAnchorLengthMM,
            sessionSet.Profile.InfillPCellularAnchorMaximumLengthMM);

        // When fiber infill is off, FiberInfillProducer stays null, so callers must check it
        // before use.
        if (sessionSet.Profile.GenerateFiberInfill)
        {
            FiberInfillProducer = eff.CreateFiberInfillProducer(
                sessionSet,
                eff,
                layerStructFactory,
                helpers,
                microLayer.AbsoluteZUM,
                microLayer.LayerIndex);
        }

        // A deep clone lets later narrowing of AreaRes leave AllArea unchanged.
        AreaRes = Deep.Clone(AllArea);
    }

    public void CorrectAreaRes(List<List<List<ScaledPoint>>> areaForIntersect)
    {
        // Only AreaRes is intersected, so repeated calls compound while AllArea stays as trimmed.
        AreaRes = Deep.Clone(AreaRes.IntersectLayerRegions(areaForIntersect));
    }

    public override void TrimByOtherMask(BaseMask otherMask)
    {
        base.TrimByOtherMask(otherMask);
        // AreaRes is rebuilt from the trimmed AllArea, which drops any earlier CorrectAreaRes
        // narrowing. Trims against other masks should therefore run before corrections.
        AreaRes = Deep.Clone(AllArea);
    }

    public void SetInfillAngles(double solidInfillAngle, double microInfillAngle, double cellularInfillAngle)
    {
        MicroInfillAngle = microInfillAngle;
        CellularInfillAngle = cellularInfillAngle;
    }
}
