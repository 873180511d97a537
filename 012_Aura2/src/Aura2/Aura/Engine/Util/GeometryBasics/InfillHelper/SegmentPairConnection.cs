/*
 * Value type that names a link from one segment end to another, each side given as a segment with
 * a start flag.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public struct SegmentPairConnection
    {
        public (Segment node, StartFlag flag) From { get; set; }
        public (Segment node, StartFlag flag) To { get; set; }

        /// <summary>
        /// Compares both sides field by field, using each segment's own equality.
        /// </summary>
        public bool Equals(SegmentPairConnection other)
        {
            return Equals(From.node, other.From.node) &&
                   Equals(From.flag, other.From.flag) &&
                   Equals(To.node, other.To.node) &&
                   Equals(To.flag, other.To.flag);
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (obj is SegmentPairConnection other)
            {
                return Equals(other);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Multiplying the two hashes gives a connection and its From/To swap the same hash,
            // but Equals still tells them apart.
            return From.GetHashCode() * To.GetHashCode();
        }

        public bool IsEmpty()
        {
            // Empty when either side lacks a segment, as in a default instance.
            if (From.node is null || To.node is null)
            {
                return true;
            }
            return false;
        }
    }
}
