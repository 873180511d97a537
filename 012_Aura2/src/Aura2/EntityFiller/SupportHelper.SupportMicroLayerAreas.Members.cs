using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// The areas of a support micro layer that the support pieces fill and copy but the class
    /// did not declare, and the outer/inner/offset area sets its cleanup passes read and replace.
    /// AboveArea is another name of AbovePartArea, SelfSupport of SelfSupportedArea and Model of
    /// XyDistanceArea (the layer outline grown by the XY distance).
    /// </summary>
    public partial class SupportMicroLayerAreas
    {
        private List<List<List<ScaledPoint>>> outerAreas = new List<List<List<ScaledPoint>>>();
        private List<List<List<ScaledPoint>>> innerAreas = new List<List<List<ScaledPoint>>>();
        private List<List<List<ScaledPoint>>> offsetAreas = new List<List<List<ScaledPoint>>>();
        private List<List<List<ScaledPoint>>> initialOuterAreas = new List<List<List<ScaledPoint>>>();
        private List<List<List<ScaledPoint>>> initialInnerAreas = new List<List<List<ScaledPoint>>>();
        private List<List<List<ScaledPoint>>> initialAreas = new List<List<List<ScaledPoint>>>();

        public List<List<List<ScaledPoint>>> AboveArea
        {
            get => AbovePartArea;
            set => AbovePartArea = value;
        }

        public List<List<ScaledPoint>> SelfSupport
        {
            get => SelfSupportedArea;
            set => SelfSupportedArea = value;
        }

        public List<List<ScaledPoint>> Model
        {
            get => XyDistanceArea;
            set => XyDistanceArea = value;
        }

        /// <summary>The layer outline grown by the first layer's XY distance.</summary>
        public List<List<ScaledPoint>> FirstLayer { get; set; }

        public List<List<List<ScaledPoint>>> XFrontCounter { get; set; }
        public List<List<List<ScaledPoint>>> XBackCounter { get; set; }
        public List<List<List<ScaledPoint>>> PolygonsGrid { get; set; }
        public List<List<List<ScaledPoint>>> LinesGrid { get; set; }
        public List<List<List<ScaledPoint>>> Lines { get; set; }
        public List<List<List<ScaledPoint>>> LdL1 { get; set; }
        public List<List<List<ScaledPoint>>> LdL2 { get; set; }
        public List<List<List<ScaledPoint>>> XOutline { get; set; }
        public List<List<List<ScaledPoint>>> InnerModelArea { get; set; }
        public List<List<List<ScaledPoint>>> ExteriorWallArea { get; set; }
        public List<List<List<ScaledPoint>>> RegionsSupport { get; set; }
        public List<List<List<ScaledPoint>>> GyroidXOutline { get; set; }
        public List<List<List<ScaledPoint>>> GyroidOlO { get; set; }
        public List<List<List<ScaledPoint>>> GyroidOl2 { get; set; }
        public List<List<List<ScaledPoint>>> GyroidOlI { get; set; }
        public List<List<List<ScaledPoint>>> GyroidOl1 { get; set; }
        public List<List<List<ScaledPoint>>> LinesDataFront { get; set; }
        public List<List<List<ScaledPoint>>> LinesDataBack { get; set; }
        public List<List<List<ScaledPoint>>> LinesData { get; set; }
        public List<List<List<ScaledPoint>>> Guide { get; set; }
        public List<List<List<ScaledPoint>>> GuideS { get; set; }
        public List<List<List<ScaledPoint>>> GuideE { get; set; }
        public List<List<List<ScaledPoint>>> ContourPoints { get; set; }
        public List<List<List<ScaledPoint>>> SoftSupportArea { get; set; }
        public List<List<List<ScaledPoint>>> HardSupportArea { get; set; }
        public List<List<List<ScaledPoint>>> DenseTotalArea { get; set; }
        public List<List<List<ScaledPoint>>> MainSaveContours { get; set; }
        public List<List<List<ScaledPoint>>> LeftSaveContours { get; set; }
        public List<List<List<ScaledPoint>>> RightSaveContours { get; set; }

        public List<List<List<ScaledPoint>>> GetOuterAreas() => outerAreas;

        public List<List<List<ScaledPoint>>> GetInnerAreas() => innerAreas;

        /// <summary>Every area of the layer: the outer areas followed by the inner ones.</summary>
        public List<List<List<ScaledPoint>>> GetAreas() => outerAreas.Concat(innerAreas).ToList();

        public void SetOuterAreas(IEnumerable<List<List<ScaledPoint>>> areas) => outerAreas = areas.ToList();

        public void SetInnerAreas(IEnumerable<List<List<ScaledPoint>>> areas) => innerAreas = areas.ToList();

        /// <summary>Replaces the layer's areas: all of them become outer areas, none inner.</summary>
        public void SetAreas(IEnumerable<List<List<ScaledPoint>>> areas)
        {
            outerAreas = areas.ToList();
            innerAreas = new List<List<List<ScaledPoint>>>();
        }

        public void SetOffsetAreas(IEnumerable<List<List<ScaledPoint>>> areas) => offsetAreas = areas.ToList();

        public void SetInitialOuterAreas(IEnumerable<List<List<ScaledPoint>>> areas) => initialOuterAreas = areas.ToList();

        public void SetInitialInnerAreas(IEnumerable<List<List<ScaledPoint>>> areas) => initialInnerAreas = areas.ToList();

        public void SetInitialAreas(IEnumerable<List<List<ScaledPoint>>> areas) => initialAreas = areas.ToList();

        public void AddMainSaveContours(IEnumerable<List<List<ScaledPoint>>> contours) =>
            (MainSaveContours ??= new List<List<List<ScaledPoint>>>()).AddRange(contours);

        public void AddLeftSaveContours(IEnumerable<List<List<ScaledPoint>>> contours) =>
            (LeftSaveContours ??= new List<List<List<ScaledPoint>>>()).AddRange(contours);
    }
}
