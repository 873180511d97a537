/*
 * A mutable segment between two ModelPathPointD endpoints that also carries per-segment extrusion
 * data: width and height corrections, speeds, overhang level, ordering flags and source identity.
 * Flip, Split and the distance-based split helpers all start from Clone, a shallow memberwise
 * copy, and then overwrite endpoints, so every resulting piece carries the original's metadata.
 * The distance helpers turn millimetres into a ratio of LengthMM and interpolate with PointAt.
 * Speed and SmoothSpeed can only be changed through SetSpeed and SetSmoothSpeed.
 */
using System;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public sealed class ModelPathSegmentD : ICloneable
    {
        ModelPathPointD speedStartPoint;
        ModelPathPointD speedEndPoint;
        /// <summary>
        /// Defaults to 1.0 and is what EffectivePhysicalLineWidthCorrection returns while no
        /// physical correction is set.
        /// </summary>
        double extrusionWidthCorrection = 1.0;
        double? physicalLineWidthCorrection = null;
        double? nominalLineHeightMM = null;
        int? speed = null;
        double? smoothSpeed = null;
        SegmentOverhangLevel overhangLevel = SegmentOverhangLevel.Supported;
        bool preserveGeneratedPathOrder = false;
        bool preserveGeneratedPathStructure = false;
        bool startsExtrusionPath = false;
        ExtrusionSourceIdentity? sourceIdentity = null;
        bool isFloatingVerticalShell = false;
        bool isFloatingVerticalShellSegment = false;
        bool isFullyUnsupportedOverhang = false;

        public ModelPathPointD StartPoint { get => speedStartPoint; set => speedStartPoint = value; }
        public ModelPathPointD EndPoint { get => speedEndPoint; set => speedEndPoint = value; }
        public double ExtrusionWidthCorrection { get => extrusionWidthCorrection; set => extrusionWidthCorrection = value; }
        public double? PhysicalLineWidthCorrection { get => physicalLineWidthCorrection; set => physicalLineWidthCorrection = value; }
        public double? NominalLineHeightMM { get => nominalLineHeightMM; set => nominalLineHeightMM = value; }
        /// <summary>
        /// Prefers the physical correction when present; with PhysicalLineWidthCorrection null and
        /// ExtrusionWidthCorrection 1.0 this yields 1.0, and with a physical value of 0.9 it yields
        /// 0.9.
        /// </summary>
        public double EffectivePhysicalLineWidthCorrection => PhysicalLineWidthCorrection ?? ExtrusionWidthCorrection;
        /// <summary>
        /// Stays null until SetSpeed is called, since the setter is private.
        /// </summary>
        public int? Speed { get => speed; private set => speed = value; }
        public double? SmoothSpeed { get => smoothSpeed; private set => smoothSpeed = value; }
        public SegmentOverhangLevel OverhangLevel { get => overhangLevel; set => overhangLevel = value; }
        public bool PreserveGeneratedPathOrder { get => preserveGeneratedPathOrder; set => preserveGeneratedPathOrder = value; }
        public bool PreserveGeneratedPathStructure { get => preserveGeneratedPathStructure; set => preserveGeneratedPathStructure = value; }
        public bool StartsExtrusionPath { get => startsExtrusionPath; set => startsExtrusionPath = value; }
        public ExtrusionSourceIdentity? SourceIdentity { get => sourceIdentity; set => sourceIdentity = value; }
        /// <summary>
        /// Filament length this segment extrudes, when it was fixed apart from its geometry.
        /// </summary>
        public double? ExtrusionLengthMM { get; set; }
        public bool IsFloatingVerticalShell { get => isFloatingVerticalShell; set => isFloatingVerticalShell = value; }
        public bool IsFloatingVerticalShellSegment { get => isFloatingVerticalShellSegment; set => isFloatingVerticalShellSegment = value; }

        public bool IsFullyUnsupportedOverhang
        {
            get => isFullyUnsupportedOverhang;
            set => isFullyUnsupportedOverhang = value;
        }
        /// <summary>
        /// Recomputed on every read from the current endpoints, so it follows any later change to
        /// StartPoint, EndPoint or Z.
        /// </summary>
        public double LengthMM => StartPoint.DistanceTo(EndPoint);
        /// <summary>A travel move; every other segment extrudes.</summary>
        public bool IsTravel { get; set; }
        /// <summary>A travel (fly) move: IsTravel under the name the path ordering reads.</summary>
        public bool IsFlyMove => IsTravel;
        public bool IsExtrusion => !IsTravel;

        public ModelPathSegmentD(ModelPathPointD startPoint, ModelPathPointD endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public void SetSpeed(int speed)
        {
            Speed = speed;
        }

        public void SetSmoothSpeed(double speed)
        {
            SmoothSpeed = speed;
        }

        /// <summary>
        /// Replaces each endpoint with a copy whose Z is zMM and whose other coordinates are
        /// unchanged, making the segment flat at that height.
        /// </summary>
        public void SetZMM(double zMM)
        {
            var start = StartPoint;
            start = start with { Z = zMM };
            StartPoint = start;
            var end = EndPoint;
            end = end with { Z = zMM };
            EndPoint = end;
        }

        /// <summary>
        /// Shallow: all fields, metadata and ExtrusionLengthMM included, carry their values into
        /// the copy.
        /// </summary>
        public ModelPathSegmentD Clone() => (ModelPathSegmentD)this.MemberwiseClone();
        object ICloneable.Clone() => Clone();

        /// <summary>Creates a path segment with swapped endpoints.</summary>
        /// <summary>The segment run the other way (Flip).</summary>
        public ModelPathSegmentD Reversed() => Flip();

        /// <summary>
        /// The clone keeps all metadata and only the endpoints are swapped; the original segment is
        /// left unchanged.
        /// </summary>
        public ModelPathSegmentD Flip()
        {
            var flippedPathSegment = Clone();
            flippedPathSegment.StartPoint = EndPoint;
            flippedPathSegment.EndPoint = StartPoint;
            return flippedPathSegment;
        }

        /// <summary>
        /// Linear interpolation: with start (0,0) and end (10,0), ratio 0.25 gives (2.5,0); ratios
        /// outside 0..1 give points on the extended line, because nothing checks the range.
        /// </summary>
        public ModelPathPointD PointAt(double ratio)
        {
            return StartPoint + (EndPoint - StartPoint) * ratio;
        }

        public ModelPathPointD GetPointFromStartByDist(double distanceMM)
        {
            // Expects a segment of nonzero length; with length 10, a distance of 4 gives ratio
            // 0.4, and distances past the length extrapolate.
            double ratio = distanceMM / LengthMM;
            return PointAt(ratio);
        }

        public ModelPathPointD GetPointFromEndByDist(double distanceMM)
        {
            // Measured back from EndPoint: with length 10, a distance of 4 gives ratio 0.6, the
            // point 4 mm before the end.
            double ratio = 1.0 - (distanceMM / LengthMM);
            return PointAt(ratio);
        }

        public (ModelPathSegmentD, ModelPathSegmentD) SplitAt(ModelPathPointD point) => Split(point);

        /// <summary>
        /// The point is not checked to lie on the segment; both halves are clones, so flags such as
        /// StartsExtrusionPath appear on both.
        /// </summary>
        public (ModelPathSegmentD, ModelPathSegmentD) Split(ModelPathPointD point)
        {
            var first = Clone();
            var second = Clone();
            first.EndPoint = point;
            second.StartPoint = point;
            return (first, second);
        }

        public (ModelPathSegmentD left, ModelPathSegmentD right) Split(double ratio)
        {
            // NaN, infinities and values outside 0..1 throw; 0 or 1 are allowed and produce one
            // zero-length piece.
            if (!double.IsFinite(ratio) || ratio < 0 || ratio > 1)
                throw new ArgumentOutOfRangeException(nameof(ratio));

            var point = PointAt(ratio);
            var first = Clone();
            var second = Clone();
            first.EndPoint = point;
            second.StartPoint = point;
            return (first, second);
        }

        public (ModelPathSegmentD, ModelPathSegmentD) SplitFromStart(double distanceMM)
        {
            if (!double.IsFinite(distanceMM) || distanceMM < 0)
                throw new ArgumentOutOfRangeException(nameof(distanceMM));

            // A zero distance returns no first piece, only a copy of the whole segment as the
            // second.
            if (distanceMM == 0)
                return (null, Clone());

            // Distances at or past the length, including any positive distance on a zero-length
            // segment, return the whole copy as the first piece; this also avoids dividing by a
            // zero length below.
            if (distanceMM >= LengthMM)
                return (Clone(), null);

            // With length 10 and distance 3, this calls Split(0.3) and gives pieces of 3 mm and 7
            // mm.
            return Split(distanceMM / LengthMM);
        }

        public (ModelPathSegmentD, ModelPathSegmentD) SplitFromEnd(double distanceMM)
        {
            if (!double.IsFinite(distanceMM) || distanceMM < 0)
                throw new ArgumentOutOfRangeException(nameof(distanceMM));

            // The mirror of SplitFromStart: nothing is cut from the end, so the whole copy is the
            // first piece.
            if (distanceMM == 0)
                return (Clone(), null);

            if (distanceMM >= LengthMM)
                return (null, Clone());

            // With length 10 and distance 3, this calls Split(0.7), so the second piece is the
            // last 3 mm.
            return Split(1.0 - (distanceMM / LengthMM));
        }
    }
}
