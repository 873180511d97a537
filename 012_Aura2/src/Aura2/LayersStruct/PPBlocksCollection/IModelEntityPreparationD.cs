/*
 * Prepares model paths through an IModelPathPolygonEmitterD. PrepareModel takes the point by ref
 * and returns a double, and GetClosestModelStartPoint picks a start point from a given point.
 */
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;

namespace Aura2.LayersStruct.PPBlocksCollection
{
    public interface IModelEntityPreparationD
    {
        bool HasModelPaths { get; }

        double PrepareModel(
            IModelPathPolygonEmitterD builder,
            ref ModelPathPointD point,
            CancellationToken cancellationToken);

        ModelPathPointD GetClosestModelStartPoint(
            ModelPathPointD point,
            CancellationToken cancellationToken);
    }
}
