using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.SettingsDB.Settings;
using System.Collections.Generic;

namespace Aura2.Slicer
{
    /// <summary>
    /// ModelName is the only member without a setter, so holders can read the name but never assign
    /// it.
    /// </summary>
    public interface ITriangleModel : ITriangleEntity
    {
        List<LayupRule> LayupRules { get; set; }
        List<ITriangleMask> Masks { get; set; }
        List<MarkerPartData> MarkerPartDatas { get; set; }
        bool EnableLayupData { get; set; }
        bool EnableMaskData { get; set; }
        BoundingBox IndependentBoundingBox { get; set; }
        int PartIndex { get; set; }

        string ModelName { get; }

        /// <summary>
        /// Kind of model; the engine slices type 0 (a triangle mesh) only.
        /// </summary>
        int TriangleType { get; }

        /// <summary>
        /// The triangles the slicer cuts into layers.
        /// </summary>
        ITriangleEntity TriangleMesh { get; }
    }
}
