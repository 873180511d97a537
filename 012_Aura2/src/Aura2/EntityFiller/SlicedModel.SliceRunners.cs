/*
 * Two interchangeable IModelFiller strategies drive a SlicedModel through one fixed sequence of
 * steps, each awaited or completed before the next starts, with the same cancellation token passed
 * to every step. Both runners start with the move command, then prepare layers, compute bounds and
 * draw hatches, then assign entities, connect, order and finalize paths, and end with infills. The
 * extended runner adds two drawing passes after hatching and passes true instead of false to
 * drawInfills. The two record structs compare by value, so equal field sets count as the same key.
 */
namespace Aura2.EntityFiller;

public partial class SlicedModel : ISlicedModel
{
    /// <summary>
    /// Two keys with the same base layer, macro layer and slice index compare equal and hash alike,
    /// so they address the same dictionary entry.
    /// </summary>
    internal readonly record struct LayerSliceKey
    (
        MicroLayer.MicroLayerBase BaseLayer,
        MicroLayer.MicroLayerMacro MacroLayer,
        int SliceIndex
    );

    internal readonly record struct LayerEntityInfo
    (
        MicroLayer.MicroLayerBase BaseLayer,
        IReadOnlyList<List<List<Aura2.Geometry.ScaledPoint>>> LayerPaths,
        int FirstIndex,
        int SecondIndex
    );

    /// <summary>
    /// Differs from StandardSliceRunner only in its log text, the two passes after drawHatches, and
    /// the flag given to drawInfills.
    /// </summary>
    private sealed class ExtendedSliceRunner : IModelFiller
    {

        async Task IModelFiller.Draw
        (
            SlicedModel model,
            Aura2.Aura.Engine.Util.Services.GenerationService service,
            CancellationToken cancellationToken,
            Dictionary<int,List<List<List<Aura2.Geometry.ScaledPoint>>>> sliceLayers,
            Aura2.Aura.Engine.Util.GeometryBasics.BoundingBox boundingBox
        )
        {
            await model.drawMoveCommand(service,cancellationToken);
            service.Log("Rect-Over");
            model.prepareLayers(service,cancellationToken);
            model.computeBounds(cancellationToken);
            await model.drawHatches(service,cancellationToken);
            // This pass and the outer-edge pass run only in this runner, after hatching and before
            // entities are assigned.
            await model.drawHatchesAdjacent(service,cancellationToken);
            await model.drawOuterEdges(service,cancellationToken);
            model.assignEntities(cancellationToken,service);
            model.connectPaths(cancellationToken);
            model.orderPaths(cancellationToken);
            model.finalizePaths(cancellationToken);
            await model.drawInfills(sliceLayers,service,boundingBox,true,cancellationToken);
        }
    }

    /// <summary>
    /// Hatches lead straight into entity assignment here, with no adjacent-hatch or outer-edge
    /// pass.
    /// </summary>
    private sealed class StandardSliceRunner : IModelFiller
    {
        async Task IModelFiller.Draw
        (
            SlicedModel model,
            Aura2.Aura.Engine.Util.Services.GenerationService service,
            CancellationToken cancellationToken,
            Dictionary<int,List<List<List<Aura2.Geometry.ScaledPoint>>>> sliceLayers,
            Aura2.Aura.Engine.Util.GeometryBasics.BoundingBox boundingBox
        )
        {
            await model.drawMoveCommand(service,cancellationToken);
            service.Log(StringTable.GetFormatString(43224));
            model.prepareLayers(service,cancellationToken);
            model.computeBounds(cancellationToken);
            await model.drawHatches(service,cancellationToken);
            model.assignEntities(cancellationToken,service);
            model.connectPaths(cancellationToken);
            model.orderPaths(cancellationToken);
            model.finalizePaths(cancellationToken);
            // False here, against true in the extended runner, is the only argument that differs
            // between the two infill calls.
            await model.drawInfills(sliceLayers,service,boundingBox,false,cancellationToken);
        }
    }
}
