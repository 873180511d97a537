/*
 * Declares how an entity writes blocks into a collection builder, which GenerateBlocksToCollection
 * receives by ref. Prepare takes the last point by ref, so it may change it, and returns a double.
 * GetClosestStartPoint picks an entry point from the last point, and two methods report fan
 * override.
 */
using System.Threading;

namespace Aura2.LayersStruct
{
    public interface IGenerateBlocks
    {
        void GenerateBlocksToCollection(ref PPBlocksCollection.IPPBlocksCollectionBuilder collectionBuilder,
            double timeCoefficient = 1.0, Aura.Engine.Util.Services.GenerationService generationData = null,
            CancellationToken token = default);

        double Prepare(PPBlocksCollection.IPPBlocksCollectionBuilder collectionBuilder, ref Geometry.ScaledPoint lastPointRef, CancellationToken cancellationToken = default);
        Geometry.ScaledPoint GetClosestStartPoint(Geometry.ScaledPoint lastPoint, CancellationToken token = default);
        bool NeedOverrideFanSpeed();
        int GetFanSpeed();
    }
}
