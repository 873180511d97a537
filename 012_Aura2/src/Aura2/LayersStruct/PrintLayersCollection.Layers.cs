using System.Threading;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.LayersStruct.PrintLayer;

namespace Aura2.LayersStruct;

public partial class PrintLayersCollection
{
    internal sealed partial class ChunkState
    {
        /// <summary>
        /// Prepares the layers from Start up to End, each from the origin, counting every prepared
        /// layer on the shared cursor.
        /// </summary>
        public void Proc()
        {
            for (int i = Start; i < End; i++)
            {
                Owner.Token.ThrowIfCancellationRequested();
                ScaledPoint lastPoint = default;
                Owner.Layers[i].Prepare(Owner.Builder, ref lastPoint, Owner.Token);
                lock (Owner.Lock)
                {
                    Owner.Cursor++;
                    Owner.Generation?.IncrementLayerProgress("PrepareTime", Owner.Cursor, Owner.Layers.Count);
                }
            }
        }
    }
}

/// <summary>
/// Turns one print layer into blocks on the builder.
/// </summary>
internal static class LayersDataHelper
{
    /// <summary>
    /// Orders the layer from where the builder stands, then emits it under the given layer number
    /// with tagSuffix as the pause code of the layer.
    /// </summary>
    public static void ProcessLayerPPBlocks(
        IPrintLayer layer,
        ref IPPBlocksCollectionBuilder collectionBuilder,
        bool isPrimary,
        object? progressToken,
        CancellationToken cancellationToken,
        int pauseTag,
        string? tagSuffix)
    {
        ScaledPoint lastPoint = collectionBuilder.LastPoint;
        layer.Prepare(collectionBuilder, ref lastPoint, cancellationToken);
        layer.GenerateBlocksToCollection(ref collectionBuilder, token: cancellationToken, outputLayerNumber: pauseTag, pauseGCode: tagSuffix);
    }
}
