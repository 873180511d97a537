/*
 * Keeps a list of IGenerateBlocks with a flag fixed at construction. The nested node type wraps
 * one block, its paths in one of two forms (model-path segments or plain segments) and its child
 * nodes. A node reads its first point from its own first segment. Its last point comes from its
 * last child, recursively, or from its own final segment when it has no children. Both points come
 * out as Clipper2 Point64 values.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.LayersStruct;
using Clipper2Lib;

internal sealed class GenerateBlockList : List<IGenerateBlocks>
{
    private bool _flag;

    public GenerateBlockList(IEnumerable<IGenerateBlocks> blocks, bool flag) : base(blocks)
    {
        _flag = flag;
    }

    internal sealed class BlockNode
    {
        private readonly IGenerateBlocks _block;
        private readonly List<List<ModelPathSegmentD>> _modelPaths;
        private readonly List<List<Segment>> _segments;
        private readonly List<BlockNode> _children;
        private bool _isFlagged;

        internal IGenerateBlocks Block => _block;

        internal List<BlockNode> Children => _children;

        /// <summary>
        /// Chooses the form the same way as the point getters: the plain segments count only when
        /// _modelPaths is null.
        /// </summary>
        internal bool HasTripleSegments =>
            _modelPaths == null ? _segments.Count == 0 : _modelPaths.Count == 0;

        internal bool IsFlagged
        {
            get => _isFlagged;
            private set => _isFlagged = value;
        }

        /// <summary>
        /// Indexes [0][0] on the chosen form, so an empty outer or inner list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal Point64 FirstPoint =>
            _modelPaths == null
                ? ClipperConverters.Point(SegmentStartPoint.GetStart(_segments[0][0]))
                : PointConverter3.ToPoint64(SingletonHolder0545.GetStart(_modelPaths[0][0]));

        internal Point64 LastPoint
        {
            get
            {
                if (Children.Count <= 0)
                {
                    if (_modelPaths == null)
                    {
                        var lastSegments = _segments[_segments.Count - 1];
                        return ClipperConverters.Point(ScaledPointConverter2.CreateScaledPoint(lastSegments[lastSegments.Count - 1]));
                    }

                    var lastPath = _modelPaths[_modelPaths.Count - 1];
                    return PointConverter3.ToPoint64(SingletonHolder1244.GetEnd(lastPath[lastPath.Count - 1]));
                }

                // Descends to the deepest last child, so a nested tree yields the end point of its
                // last leaf.
                return Children[Children.Count - 1].LastPoint;
            }
        }
    }
}
