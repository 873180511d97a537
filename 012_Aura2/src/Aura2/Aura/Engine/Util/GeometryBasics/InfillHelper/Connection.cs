/*
 * Plain mutable holder that links a source segment and its start flag to a target segment, its
 * start flag and an InfillNode, together with a list of segments; assignments are not checked.
 */
using System.Collections.Generic;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public class Connection
    {
        private (StartFlag start, Segment segment) _from;
        private (StartFlag start, Segment segment, InfillNode node) _to;
        private List<Segment> _subSegments;

        public (StartFlag start, Segment segment) From
        {
            get => _from;
            set => _from = value;
        }

        public (StartFlag start, Segment segment, InfillNode node) To
        {
            get => _to;
            set => _to = value;
        }

        public List<Segment> Segments
        {
            get => _subSegments;
            set => _subSegments = value;
        }
    }
}
