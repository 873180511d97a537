/*
 * Bundles what is known about one part to be sliced: its name, mesh, layup rules, mask parts,
 * marker data, a bounding box and an index. Two flags sit beside the rule and mask lists but are
 * stored separately, so setting a list does not turn its flag on and clearing a flag does not
 * empty the list. The properties are plain field accessors, and the lists are held by reference,
 * so changes a caller makes to a list after assigning it show up through the part.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Slicer;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace Aura2.SlicingEngine
{
    public class Part
    {
        private string partName;

        private Aura2.Slicer.Mesh mesh;

        /// <summary>
        /// Starts as null because nothing here creates an empty list, so readers must handle null.
        /// </summary>
        private System.Collections.Generic.List<Aura2.SettingsDB.Settings.LayupRule> layupRules;

        private System.Collections.Generic.List<MaskPart> maskData;

        private System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.MarkerPartData> markerPartDatas;

        /// <summary>
        /// Nothing here ties this flag to LayupRules being non-empty.
        /// </summary>
        private bool enableLayupData;

        private bool enableMaskData;

        /// <summary>
        /// Set from outside rather than computed from the mesh, so it stays stale if Mesh is
        /// replaced without updating it.
        /// </summary>
        private Aura2.Aura.Engine.Util.GeometryBasics.BoundingBox independentBoundingBox;

        /// <summary>
        /// Defaults to 0 until assigned, which cannot be told apart from a real first index.
        /// </summary>
        private int partIndex;

        public string PartName
        {
            get
            {
                return partName;
            }
            set
            {
                partName = value;
            }
        }

        public Aura2.Slicer.Mesh Mesh
        {
            get
            {
                return mesh;
            }
            set
            {
                mesh = value;
            }
        }

        public System.Collections.Generic.List<Aura2.SettingsDB.Settings.LayupRule> LayupRules
        {
            get
            {
                return layupRules;
            }
            set
            {
                layupRules = value;
            }
        }

        public System.Collections.Generic.List<MaskPart> MaskData
        {
            get
            {
                return maskData;
            }
            set
            {
                maskData = value;
            }
        }

        public System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.MarkerPartData> MarkerPartDatas
        {
            get
            {
                return markerPartDatas;
            }
            set
            {
                markerPartDatas = value;
            }
        }

        public bool EnableLayupData
        {
            get
            {
                return enableLayupData;
            }
            set
            {
                enableLayupData = value;
            }
        }

        public bool EnableMaskData
        {
            get
            {
                return enableMaskData;
            }
            set
            {
                enableMaskData = value;
            }
        }

        public Aura2.Aura.Engine.Util.GeometryBasics.BoundingBox IndependentBoundingBox
        {
            get
            {
                return independentBoundingBox;
            }
            set
            {
                independentBoundingBox = value;
            }
        }

        public int PartIndex
        {
            get
            {
                return partIndex;
            }
            set
            {
                partIndex = value;
            }
        }
    }
}
