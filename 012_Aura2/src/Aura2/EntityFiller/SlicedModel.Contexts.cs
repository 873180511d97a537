using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public partial class SlicedModel : ISlicedModel
{
    /// <summary>
    /// The per-layer region lists the slice passes share (one entry per macro layer), with the
    /// run's token and owner.
    /// </summary>
    internal struct SliceContext
    {
        public CancellationToken Token;
        public SlicedModel Owner;
        public int LayerCount;
        public bool IsClosed;
        public List<List<List<List<ScaledPoint>>>> Outlines;
        public List<List<List<List<ScaledPoint>>>> Border;
        public List<List<List<List<ScaledPoint>>>> Infill;
        public List<List<List<List<ScaledPoint>>>> Bottoms;
        public List<List<List<List<ScaledPoint>>>> Support;
        public List<List<List<List<ScaledPoint>>>> Merged;
        public List<List<List<List<ScaledPoint>>>> Residuals;
        public List<List<List<List<ScaledPoint>>>> Remaining;
        public List<List<List<List<ScaledPoint>>>> Consumed;
        public List<List<List<List<ScaledPoint>>>> Seeds;
        public List<List<List<List<ScaledPoint>>>> Filled;
    }

    /// <summary>
    /// Slices gathered per layer index; AddSlices appends to a layer already present.
    /// </summary>
    internal struct LayerPointsHolder
    {
        public LayerPointsHolder()
        {
            Points = new Dictionary<int, List<List<List<ScaledPoint>>>>();
        }

        public Dictionary<int, List<List<List<ScaledPoint>>>> Points { get; }
    }

    /// <summary>
    /// One order of the drawing steps that fill a sliced model.
    /// </summary>
    private interface IModelFiller
    {
        Task Draw(SlicedModel model, GenerationService service, CancellationToken cancellationToken,
            Dictionary<int, List<List<List<ScaledPoint>>>> sliceLayers, BoundingBox boundingBox);
    }
}
