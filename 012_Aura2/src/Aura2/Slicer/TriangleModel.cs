/*
 * A named triangle mesh for a part, carrying flags that enable layup and mask data, its layup
 * rules, masks, marker part data, an independent bounding box and a part index. All are plain
 * settable fields with no validation, and the lists stay null until they are assigned.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.SettingsDB.Settings;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Aura2.Slicer
{
    [ExcludeFromCodeCoverage]
    public class TriangleModel : TriangleEntity, ITriangleModel
    {
        private bool _enableLayupData;
        private bool _enableMaskData;
        private List<LayupRule> _layupRules;
        private List<ITriangleMask> _masks;
        private List<MarkerPartData> _markerPartDatas;
        private BoundingBox _independentBoundingBox;
        private int _partIndex;

        private readonly string _modelName;

        public bool EnableLayupData
        {
            get => _enableLayupData;
            set => _enableLayupData = value;
        }

        public bool EnableMaskData
        {
            get => _enableMaskData;
            set => _enableMaskData = value;
        }

        public List<LayupRule> LayupRules
        {
            get => _layupRules;
            set => _layupRules = value;
        }

        public List<ITriangleMask> Masks
        {
            get => _masks;
            set => _masks = value;
        }

        public List<MarkerPartData> MarkerPartDatas
        {
            get => _markerPartDatas;
            set => _markerPartDatas = value;
        }

        public BoundingBox IndependentBoundingBox
        {
            get => _independentBoundingBox;
            set => _independentBoundingBox = value;
        }

        public int PartIndex
        {
            get => _partIndex;
            set => _partIndex = value;
        }

        public string ModelName => _modelName;

        /// <summary>
        /// This is virtual so a derived model type can report a different type code; this class
        /// reports 0.
        /// </summary>
        public virtual int TriangleType => 0;

        /// <summary>
        /// Returns this instance itself, so callers that ask for the mesh get the model object
        /// rather than a copy.
        /// </summary>
        public ITriangleEntity TriangleMesh => this;

        public TriangleModel(string name) : base(name)
        {
        }
    }
}
