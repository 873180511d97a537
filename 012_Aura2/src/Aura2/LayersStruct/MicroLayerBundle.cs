using System;
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.LayersStruct
{
    /// <summary>
    /// The micro layer contours of one macro layer, with the lookup that gives the micro layers
    /// of the boundary a layer id falls in.
    /// </summary>
    public class MicroLayerBundle
    {
        private readonly Func<int, List<MicroLayerContours>> _microLayersById;

        public List<MicroLayerContours> MicroLayerContoursList { get; }

        public MicroLayerBundle(List<MicroLayerContours> microLayerContoursList, Func<int, List<MicroLayerContours>> microLayersById)
        {
            MicroLayerContoursList = microLayerContoursList;
            _microLayersById = microLayersById;
        }

        /// <summary>
        /// The micro layers of the boundary that the (clamped) layer id belongs to.
        /// </summary>
        public List<MicroLayerContours> GetMicroLayers(int layerId) => _microLayersById(layerId);
    }
}
