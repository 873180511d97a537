using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.SettingsDB.Settings;
using Aura2.SlicingEngine;

namespace Aura2.Slicer
{
    /// <summary>
    /// A part as the engine slices it: the part's decoded triangles with shared vertices, its layup
    /// rules, marker data and its masks (each a TriangleMask of its own triangles).
    /// </summary>
    public class TriangleMesh : TriangleModel
    {
        /// <summary>
        /// Slicing depth the session asks for; -1 when none is given.
        /// </summary>
        public int SlicingDepth { get; }

        /// <summary>
        /// True when the session's polygon optimizer is set and not disabled.
        /// </summary>
        public bool UsePolygonOptimizer { get; }

        public TriangleMesh(Part part, int slicingDepth, bool usePolygonOptimizer = false) : base(part.PartName)
        {
            SlicingDepth = slicingDepth;
            UsePolygonOptimizer = usePolygonOptimizer;

            SetTriangles(part.Mesh?.Triangles ?? new List<Triangle>(), part.Mesh?.BoxMin ?? new Aura.Models.Entities.Point3D(), part.Mesh?.BoxMax ?? new Aura.Models.Entities.Point3D());

            LayupRules = part.LayupRules ?? new List<LayupRule>();
            Masks = (part.MaskData ?? new List<MaskPart>()).Select(m => (ITriangleMask)CreateMask(part.PartName, m)).ToList();
            MarkerPartDatas = part.MarkerPartDatas ?? new List<MarkerPartData>();
            EnableLayupData = part.EnableLayupData;
            EnableMaskData = part.EnableMaskData;
            IndependentBoundingBox = part.IndependentBoundingBox;
            PartIndex = part.PartIndex;
        }

        internal static TriangleMask CreateMask(string partName, MaskPart maskPart)
        {
            var mask = new TriangleMask(partName)
            {
                Priority = maskPart.Priority,
                MaskRule = maskPart.MaskRule
            };
            mask.SetTriangles(maskPart.Mesh?.Triangles ?? new List<Triangle>(), maskPart.Mesh?.BoxMin ?? new Aura.Models.Entities.Point3D(), maskPart.Mesh?.BoxMax ?? new Aura.Models.Entities.Point3D());
            return mask;
        }
    }
}
