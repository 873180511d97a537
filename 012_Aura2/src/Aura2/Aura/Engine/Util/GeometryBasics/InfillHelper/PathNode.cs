/*
 * Pairs an infill node with the segment and start flag used to enter and to leave it.
 */
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public struct PathNode
    {
        public InfillNode InfillNode { get; set; }
        public (StartFlag flag, Segment node) Enter { get; set; }
        public (StartFlag flag, Segment node) Exit { get; set; }
        public bool IsIndifferent { get; set; }
    }
}
