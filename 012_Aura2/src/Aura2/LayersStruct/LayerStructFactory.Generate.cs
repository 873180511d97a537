using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller;
using Aura2.Geometry;

namespace Aura2.LayersStruct
{
    public partial class LayerStructFactory
    {
        private readonly LayerStructFactoryParams _params;

        public LayerStructFactory()
        {
        }

        public LayerStructFactory(LayerStructFactoryParams factoryParams)
        {
            _params = factoryParams;
        }

        /// <summary>
        /// The layer structure, or the exception that stopped its generation.
        /// </summary>
        public sealed record LayerStructResult(List<LayerStruct> Model, Exception Exception);

        /// <summary>
        /// Builds the print layers of the sliced models (walls, infill, supports, first-layer
        /// extras) inside the box of all their contours, and gives their macro layers. A failure is
        /// handed back in the result, not thrown.
        /// </summary>
        public LayerStructResult GenerateLayerStruct(SlicedModelsCollection slicedModels, CancellationToken token = default)
        {
            try
            {
                var generationData = _params?.GenerationServiceData.GenerationData;
                var printLayers = slicedModels.GeneratePrintLayersAsync(generationData, GlobalBoundingBox(slicedModels), token)
                    .GetAwaiter().GetResult();
                return new LayerStructResult(printLayers.PrintLayersMacros, null);
            }
            catch (Exception e)
            {
                return new LayerStructResult(null, e);
            }
        }

        /// <summary>
        /// The box around every contour point of every micro layer of the models, Z included.
        /// </summary>
        private static BoundingBox GlobalBoundingBox(SlicedModelsCollection slicedModels)
        {
            long minX = long.MaxValue, minY = long.MaxValue, minZ = long.MaxValue;
            long maxX = long.MinValue, maxY = long.MinValue, maxZ = long.MinValue;
            foreach (var point in slicedModels.Models
                         .SelectMany(m => m.MicroLayers)
                         .SelectMany(l => l.Contours)
                         .SelectMany(c => c)
                         .SelectMany(p => p))
            {
                minX = Math.Min(minX, point.X); maxX = Math.Max(maxX, point.X);
                minY = Math.Min(minY, point.Y); maxY = Math.Max(maxY, point.Y);
                minZ = Math.Min(minZ, point.Z); maxZ = Math.Max(maxZ, point.Z);
            }
            return minX > maxX
                ? new BoundingBox(default, default)
                : new BoundingBox(new ScaledPoint(minX, minY, minZ), new ScaledPoint(maxX, maxY, maxZ));
        }
    }
}
