using System.Collections.Generic;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// The layer data the support pieces read and write on a SupportLayerData but that the class
    /// did not declare: the overhang classes, the grid and infill areas of a micro layer, the
    /// contours kept for diagnostics and the layer's counters. Z, ZScaled and ElevationMicrons
    /// are other names of AbsoluteZUM, LayerThicknessUM of LayerHeightUM.
    /// </summary>
    public partial class SupportLayerData
    {
        public int Z
        {
            get => AbsoluteZUM;
            set => AbsoluteZUM = value;
        }

        public int ZScaled
        {
            get => AbsoluteZUM;
            set => AbsoluteZUM = value;
        }

        public int ElevationMicrons
        {
            get => AbsoluteZUM;
            set => AbsoluteZUM = value;
        }

        public int LayerThicknessUM
        {
            get => LayerHeightUM;
            set => LayerHeightUM = value;
        }

        public List<List<List<ScaledPoint>>> OverhangArea { get; set; }
        public List<List<List<ScaledPoint>>> SupportArea { get; set; }
        public List<List<List<ScaledPoint>>> BridgeArea { get; set; }
        public List<List<List<ScaledPoint>>> IslandArea { get; set; }
        public List<List<List<ScaledPoint>>> ExteriorWallBaseArea { get; set; }
        public List<List<List<ScaledPoint>>> ExteriorWallBridgeArea { get; set; }
        public List<List<List<ScaledPoint>>> ExteriorWallOverhangArea { get; set; }
        public List<List<List<ScaledPoint>>> ExteriorWallSupportArea { get; set; }
        public List<List<List<ScaledPoint>>> InnerModelBaseArea { get; set; }
        public List<List<List<ScaledPoint>>> InnerModelBridgeArea { get; set; }
        public List<List<List<ScaledPoint>>> InnerModelOverhangArea { get; set; }
        public List<List<List<ScaledPoint>>> InnerModelSupportArea { get; set; }
        public List<List<List<ScaledPoint>>> FinalExtras { get; set; }
        public List<List<List<ScaledPoint>>> PillarBridges { get; set; }
        public List<List<List<ScaledPoint>>> RootedLines { get; set; } = new List<List<List<ScaledPoint>>>();
        public List<List<List<ScaledPoint>>> OverhangSimplified { get; set; }
        public List<List<List<ScaledPoint>>> SliceContourD { get; set; }
        public List<List<List<ScaledPoint>>> OutOfArea { get; set; }
        public List<List<List<ScaledPoint>>> OutOfAreaOutside { get; set; }
        public List<List<List<ScaledPoint>>> LdL1 { get; set; }
        public List<List<List<ScaledPoint>>> LdL2 { get; set; }
        public List<List<List<ScaledPoint>>> GyroidOl1 { get; set; }
        public List<List<List<ScaledPoint>>> GyroidOl2 { get; set; }
        public List<List<List<ScaledPoint>>> GyroidOlI { get; set; }
        public List<List<List<ScaledPoint>>> HatchGrid { get; set; }
        public List<List<List<ScaledPoint>>> HatchGridL { get; set; }
        public List<List<List<ScaledPoint>>> LinesData { get; set; }
        public List<List<List<ScaledPoint>>> LinesGrid { get; set; }
        public List<List<List<ScaledPoint>>> PolygonsGrid { get; set; }
        public List<List<List<ScaledPoint>>> XOutline { get; set; }
        public List<List<List<ScaledPoint>>> XFrontCounter { get; set; }
        public List<List<List<ScaledPoint>>> XBackCounter { get; set; }
        public List<List<List<ScaledPoint>>> Overhang2D { get; set; }
        public List<List<List<ScaledPoint>>> Overhang2DSmall { get; set; }
        public List<List<List<ScaledPoint>>> OverhangTup { get; set; }
        public List<List<List<ScaledPoint>>> OverhangZ { get; set; }
        public List<List<List<ScaledPoint>>> RegionsInside { get; set; }
        public List<List<List<ScaledPoint>>> RegionsOutside { get; set; }
        public List<List<List<ScaledPoint>>> MaskContours { get; set; }
        public List<List<List<ScaledPoint>>> ModelContours { get; set; }
        public List<List<List<ScaledPoint>>> SliceZProcessedContours { get; set; }
        public List<List<List<ScaledPoint>>> StepZLayerContours { get; set; }
        public List<List<List<ScaledPoint>>> RedContours { get; set; } = new List<List<List<ScaledPoint>>>();
        public List<List<List<ScaledPoint>>> SmallRedContours { get; set; } = new List<List<List<ScaledPoint>>>();
        public List<List<List<ScaledPoint>>> YellowContours { get; set; } = new List<List<List<ScaledPoint>>>();
        public List<List<List<ScaledPoint>>> ModelContour { get; set; }
        public List<OverhangRegion> BoxInfill { get; set; }
        public List<OverhangRegion> BoxOutline { get; set; }
        public List<OverhangRegion> ConnectorBoxInfill { get; set; }
        public List<OverhangRegion> ConnectorBoxOutline { get; set; }
        public List<OverhangRegion> OverhangAreas { get; set; } = new List<OverhangRegion>();
        public List<OverhangRegion> ContactAreas { get; set; } = new List<OverhangRegion>();
        public List<OverhangRegion> SupportOverhangAreas { get; set; } = new List<OverhangRegion>();
        public List<OverhangRegion> BridgeAreas { get; set; } = new List<OverhangRegion>();
        public List<OverhangRegion> Overhangs { get; set; } = new List<OverhangRegion>();
        internal List<PathLayout> SupportEntityDataList { get; set; }
        internal List<PathLayout> CachedAreas { get; set; }
        public int Id { get; set; }
        public int LayerId { get; set; }
        public int MicroLayerNum { get; set; }
        public int MaterialZProgContourSize { get; set; }
        public int MaterialZProgInfillSize { get; set; }
        public int MaterialCounterOffset { get; set; }
        public int MaxInnerSurfaces { get; set; }
        public int AffectedLayer { get; set; }
        public int RelativeAffectedLayer { get; set; }
        public int ProcessingIndex { get; set; }
        public int LayerIndexOneOffset { get; set; }
        public int LayerOffset { get; set; }
        public int SupportIndex { get; set; }
        public int TotalThickness { get; set; }
        public double Contribution { get; set; }
        public double SelfSupportBonusUpper { get; set; }
        public double HorizontalExpansion { get; set; }
        public double SupportHeightCompensation { get; set; }
        public double OverhangHeightMM { get; set; }
        public double ZSurface { get; set; }
        public double Thickness { get; set; }
        public long LayerTopZ { get; set; }
        public double LayerPrintZ { get; set; }
        public long TickStart { get; set; }
        public double LowestPoint { get; set; }

        /// <summary>
        /// The support outlines of each layer of a layer group, when the layer carries its group's
        /// outlines (AvoidanceCache works per group then), with the group's layer heights in mm.
        /// </summary>
        public IReadOnlyList<List<List<List<ScaledPoint>>>> SupportPointsPerOutline { get; set; }
        public IReadOnlyList<double> LayerHeights { get; set; }
        public bool IsBridgeLayer { get; set; }
        public bool IsModifierZLevel { get; set; }

        /// <summary>The highest Z in microns the support of this layer reaches: the layer's own Z.</summary>
        public int GetMaxSupportElevationMicrons() => AbsoluteZUM;

        /// <summary>Sets the micro layer kind of this layer's entities.</summary>
        public void SetMicroLayerType(int microLayerType) => MicroLayerNum = microLayerType;
    }
}
