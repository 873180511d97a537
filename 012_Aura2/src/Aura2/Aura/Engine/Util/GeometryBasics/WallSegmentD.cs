/*
 * Stores one wall segment with double-precision endpoints plus the per-segment print settings of a
 * Segment: width corrections, line height, speeds, overhang level and path flags. FromSegment
 * divides the endpoint coordinates by SCALING_FACTOR and copies each setting. ToSegment multiplies
 * back and rounds to ScaledPoint, so a WallPathD can hold segments in double form and hand them
 * back as Segment objects.
 */
using System;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    using Geometry = Clipper2Lib;
    public sealed class WallSegmentD
    {
        private readonly Geometry.PointD start;
        private readonly Geometry.PointD end;
        /// <summary>
        /// The 2.0 default applies only to instances built without FromSegment, which always
        /// overwrites it with the segment's own value.
        /// </summary>
        private readonly double extrusionWidthCorrection = 2.0;
        private readonly double? physicalLineWidthCorrection;
        private readonly double? nominalLineHeightMM;
        private readonly int? speed;
        private readonly double? smoothSpeed;
        private readonly SegmentOverhangLevel overhangLevel;
        private readonly bool preserveGeneratedPathOrder;
        private readonly bool preserveGeneratedPathStructure;
        private readonly bool isFullyUnsupportedOverhang;

        public Geometry.PointD Start
        {
            get { return start; }
            init { start = value; }
        }

        public Geometry.PointD End
        {
            get { return end; }
            init { end = value; }
        }

        public double ExtrusionWidthCorrection
        {
            get { return extrusionWidthCorrection; }
            init { extrusionWidthCorrection = value; }
        }

        public double? PhysicalLineWidthCorrection
        {
            get { return physicalLineWidthCorrection; }
            init { physicalLineWidthCorrection = value; }
        }

        public double? NominalLineHeightMM
        {
            get { return nominalLineHeightMM; }
            init { nominalLineHeightMM = value; }
        }

        public int? Speed
        {
            get { return speed; }
            init { speed = value; }
        }

        public double? SmoothSpeed
        {
            get { return smoothSpeed; }
            init { smoothSpeed = value; }
        }

        public SegmentOverhangLevel OverhangLevel
        {
            get { return overhangLevel; }
            init { overhangLevel = value; }
        }

        public bool PreserveGeneratedPathOrder
        {
            get { return preserveGeneratedPathOrder; }
            init { preserveGeneratedPathOrder = value; }
        }

        public bool PreserveGeneratedPathStructure
        {
            get { return preserveGeneratedPathStructure; }
            init { preserveGeneratedPathStructure = value; }
        }

        public bool IsFullyUnsupportedOverhang
        {
            get { return isFullyUnsupportedOverhang; }
            init { isFullyUnsupportedOverhang = value; }
        }

        internal static WallSegmentD FromSegment(Segment segment)
        {
            // Endpoints come from the segment's from and to points divided by SCALING_FACTOR;
            // every other setting listed here is copied without change.
            return new WallSegmentD
            {
                Start = new Geometry.PointD(segment.from.X / ExPolygon.SCALING_FACTOR, segment.from.Y / ExPolygon.SCALING_FACTOR),
                End = new Geometry.PointD(segment.to.X / ExPolygon.SCALING_FACTOR, segment.to.Y / ExPolygon.SCALING_FACTOR),
                ExtrusionWidthCorrection = segment.ExtrusionWidthCorrection,
                PhysicalLineWidthCorrection = segment.PhysicalLineWidthCorrection,
                NominalLineHeightMM = segment.NominalLineHeightMM,
                Speed = segment.Speed,
                SmoothSpeed = segment.SmoothSpeed,
                OverhangLevel = segment.OverhangLevel,
                PreserveGeneratedPathOrder = segment.PreserveGeneratedPathOrder,
                PreserveGeneratedPathStructure = segment.PreserveGeneratedPathStructure,
                IsFullyUnsupportedOverhang = segment.IsFullyUnsupportedOverhang,
            };
        }

        internal Segment ToSegment()
        {
            // The constructor takes the endpoints and five settings by position, and the three
            // path flags are set afterwards through the initializer.
            var result = new Segment(
                ToScaledPoint(Start),
                ToScaledPoint(End),
                ExtrusionWidthCorrection,
                NominalLineHeightMM,
                Speed,
                SmoothSpeed,
                OverhangLevel)
            {
                PreserveGeneratedPathOrder = PreserveGeneratedPathOrder,
                PreserveGeneratedPathStructure = PreserveGeneratedPathStructure,
                IsFullyUnsupportedOverhang = IsFullyUnsupportedOverhang,
            };
            // PhysicalLineWidthCorrection is assigned only when it has a value, so a null leaves
            // the Segment with whatever its constructor set.
            if (PhysicalLineWidthCorrection.HasValue)
            {
                result.PhysicalLineWidthCorrection = PhysicalLineWidthCorrection.Value;
            }
            return result;
        }

        /// <summary>
        /// Scales back by SCALING_FACTOR and rounds away from zero before the cast, so a scaled 7.5
        /// becomes 8 and −7.5 becomes −8, where a plain cast would truncate to 7 and −7. The third
        /// argument is the same ConstantProvider.GetConstant(3) value that WallGeometryDAdapter
        /// uses for its points.
        /// </summary>
        private static Aura2.Geometry.ScaledPoint ToScaledPoint(Geometry.PointD point)
        {
            return new Aura2.Geometry.ScaledPoint(
                (long)Math.Round(point.x * ExPolygon.SCALING_FACTOR, MidpointRounding.AwayFromZero),
                (long)Math.Round(point.y * ExPolygon.SCALING_FACTOR, MidpointRounding.AwayFromZero),
                ConstantProvider.GetConstant(3));
        }
    }
}
