/*
 * Declares small value types nested in InfillHelperPlastic, plus a plan class that carries the
 * result for one adaptive concentric component. The nested structs only hold public fields, and
 * the enums only name values; no code here reads them. The plan class can be filled only in an
 * object initializer, because each property has an init accessor that writes a readonly field.
 */
using System.Collections.Generic;
using System.Numerics;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        internal struct AdaptiveSegmentState
        {
            public double StartWidth;
            public double EndWidth;
            public double Length;
            public double Angle;
            public double Curvature;
            public double MinWidth;
            public double MaxWidth;
            public PointD Direction;
            public double Offset;
            public double StartOffset;
            public double EndOffset;
        }

        /// <summary>
        /// GridCell, GridCell2, GridCell4 and ClipIndexPair share the same two long fields but are
        /// distinct types, so one cannot be passed where another is expected without copying the
        /// fields.
        /// </summary>
        internal struct GridCell
        {
            public long First;
            public long Second;
        }

        internal struct GridCell2
        {
            public long First;
            public long Second;
        }

        internal struct BitRun
        {
            public long X2;
            public long Y2;
        }

        /// <summary>
        /// An unset field of this enum reads as Zero, the member with value 0; ChainLevel and
        /// CrossingMark likewise default to Level0 and None.
        /// </summary>
        internal enum EdgeDirection
        {
            Zero,
            One,
            Two,
            Three,
            Four,
        }

        internal enum ChainLevel
        {
            Level0,
            Level1,
            Level2,
            Level3,
            Level4,
        }

        internal enum CrossingMark
        {
            None,
            Entry,
            Exit,
        }

        internal struct GridCell3
        {
            public long Column;
            public long Row;
        }

        internal struct GridCell4
        {
            public long First;
            public long Second;
        }

        internal struct ClipIndexPair
        {
            public long First;
            public long Second;
        }

        internal struct InfillCell
        {
            public long Position2;
            public long Value2;
        }
    }
    public sealed class AdaptiveConcentricComponentPlan
    {
        /// <summary>
        /// Starts as an empty list, so Paths is non-null unless an initializer assigns null;
        /// assigning Paths in an initializer replaces this list rather than adding to it.
        /// </summary>
        private readonly System.Collections.Generic.List<System.Collections.Generic.List<Segment>> paths = new System.Collections.Generic.List<System.Collections.Generic.List<Segment>>();
        /// <summary>
        /// No constructor sets this field, so it stays at its default unless Outcome is given in an
        /// initializer.
        /// </summary>
        private readonly AdaptiveConcentricComponentOutcome outcome;
        private readonly int maximumTopologyTrackCount;
        private readonly long maximumLocalThicknessUM;

        public AdaptiveConcentricComponentOutcome Outcome
        {
            get => outcome;
            init => outcome = value;
        }

        public System.Collections.Generic.List<System.Collections.Generic.List<Segment>> Paths
        {
            get => paths;
            init => paths = value;
        }

        public int MaximumTopologyTrackCount
        {
            get => maximumTopologyTrackCount;
            init => maximumTopologyTrackCount = value;
        }

        public long MaximumLocalThicknessUM
        {
            get => maximumLocalThicknessUM;
            init => maximumLocalThicknessUM = value;
        }
    }
}
