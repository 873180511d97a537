using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
	internal readonly partial struct CellRange : IEquatable<CellRange>
	{
		public static bool operator !=(CellRange left, CellRange right)
		{
			return !left.Equals(right);
		}
		public static bool operator ==(CellRange left, CellRange right)
		{
			return left.Equals(right);
		}
		public override int GetHashCode()
		{
			// The hash combines the four fields in a fixed order with the same multiplier,
			// matching the fieldwise Equals below, so equal ranges always hash equally.
			return ((EqualityComparer<long>.Default.GetHashCode(aysd) * ConstantProvider.GetConstant(56) + EqualityComparer<long>.Default.GetHashCode(ayse)) * ConstantProvider.GetConstant(56) + EqualityComparer<long>.Default.GetHashCode(aysf)) * ConstantProvider.GetConstant(56) + EqualityComparer<long>.Default.GetHashCode(aysg);
		}
		public override bool Equals(object? obj)
		{
			return obj is CellRange other && Equals(other);
		}
		public bool Equals(CellRange other)
		{
			return EqualityComparer<long>.Default.Equals(aysd, other.aysd) && EqualityComparer<long>.Default.Equals(ayse, other.ayse) && EqualityComparer<long>.Default.Equals(aysf, other.aysf) && EqualityComparer<long>.Default.Equals(aysg, other.aysg);
		}
	}

	internal sealed class PathSet
	{
		private Paths64 subjectPaths = new();

		private Paths64 clipPaths = new();

		private Paths64 solutionPaths = new();

		private Paths64 openPaths = new();

		internal Paths64 SubjectPaths
		{
			get
			{
				return subjectPaths;
			}
			set
			{
				subjectPaths = value;
			}
		}

		internal Paths64 ClipPaths
		{
			get
			{
				return clipPaths;
			}
			set
			{
				clipPaths = value;
			}
		}

		internal Paths64 SolutionPaths
		{
			get
			{
				return solutionPaths;
			}
			set
			{
				solutionPaths = value;
			}
		}

		internal Paths64 OpenPaths
		{
			get
			{
				return openPaths;
			}
			set
			{
				openPaths = value;
			}
		}
	}

	internal sealed class LayerCache
	{
		private readonly Dictionary<int, List<List<List<ScaledPoint>>>> layers = new();

		private List<List<List<ScaledPoint>>> layerList = new();

		private int minIndex = ConstantProvider.GetConstant(85);

		private int maxIndex = ConstantProvider.GetConstant(188);

		private bool isDirty;

		public LayerCache()
		{}

		internal Dictionary<int, List<List<List<ScaledPoint>>>> Layers
		{
			get
			{
				return layers;
			}
		}

		private List<List<List<ScaledPoint>>> LayerList
		{
			get
			{
				return layerList;
			}
			set
			{
				layerList = value;
			}
		}

		private int MinIndex
		{
			get
			{
				return minIndex;
			}
			set
			{
				minIndex = value;
			}
		}

		private int MaxIndex
		{
			get
			{
				return maxIndex;
			}
			set
			{
				maxIndex = value;
			}
		}

		internal bool IsDirty
		{
			get
			{
				return isDirty;
			}
			set
			{
				isDirty = value;
			}
		}

		private bool IsBuilt
		{
			get
			{
				return isBuilt;
			}
			set
			{
				isBuilt = value;
			}
		}
		private bool isBuilt;
	}

	/// <summary>
	/// Operates on a single Clipper2Lib.Path64 (one sub-path).
	/// </summary>
	internal sealed class ArcPathBuilder
	{
		private readonly List<LinkNode> nodes = new();

		private int headIndex;

		private int tailIndex;

		internal ArcPathBuilder(Path64 path)
		{
			if (path != null)
			{
				// Each node links to its neighbours by index, wrapping at both ends, so the first
				// node's PrevIndex is the last index and the last node's NextIndex is 0. A
				// single-point path links to itself.
				for (int i = 0; i < path.Count; i += 1)
				{
					LinkNode item = new()
					{
						Point = path[i],
						PrevIndex = ((i == 0) ? (path.Count - 1) : (i - 1)),
						NextIndex = ((i + 1 != path.Count) ? (i + 1) : 0)
					};
					nodes.Add(item);
				}
				// Tail holds the node count, not the index of the last node. Head is -1 for an
				// empty or null path, which ArcCursor treats as having no nodes.
				tailIndex = nodes.Count;
				Head = ((tailIndex != 0) ? 0 : (-1));
			}
		}

		internal int Head
		{
			get
			{
				return headIndex;
			}
			private set
			{
				headIndex = value;
			}
		}

		internal int Tail
		{
			get
			{
				return tailIndex;
			}
			private set
			{
				tailIndex = value;
			}
		}

		internal Point64 this[int index] 
		{
			get
			{
				return nodes[index].Point;
			}
			set
			{
				nodes[index].Point = value;
			}
		} 

		internal sealed class LinkNode
		{
			internal Point64 Point;

			internal int PrevIndex;

			internal int NextIndex;
		}

		internal sealed class ArcCursor
		{
			private readonly ArcPathBuilder owner;

			private int firstIndex;

			private int lastIndex;

			internal ArcCursor(ArcPathBuilder builder)
			{
				owner = builder;
				firstIndex = builder.Head;
				// An empty builder (Tail 0) has no last node, so -1 is used instead of looking one
				// up from an invalid Head.
				lastIndex = ((builder.Tail == 0) ? (-1) : ArcIndexLookup.cure(builder, builder.Head));
			}

			internal ArcPathBuilder Owner
			{
				get
				{
					return owner;
				}
			}

			internal bool IsValid2
			{
				get
				{
					// This is true only when the cursor started on an empty builder, whose Head is
					// -1.
					return firstIndex < 0;
				}
			}
		}
	}

	/// <summary>
	/// Immutable 2D point with integer micron coordinates.
	/// </summary>
	public readonly partial struct Point2D : IEquatable<Point2D>
	{
		/// <summary>X coordinate in microns (1/1000 mm, integer for exact arithmetic)</summary>
		public readonly long X;

		/// <summary>Y coordinate in microns (1/1000 mm, integer for exact arithmetic)</summary>
		public readonly long Y;

		private const double MicronsPerMM = 1000d;

		/// <summary>Zero point (origin)</summary>
		public static Point2D Zero => new Point2D(0L, 0L);

		/// <summary>Unit vector for X axis</summary>
		public static Point2D UnitX => new Point2D((long)ConstantProvider.GetConstant(9), 0L);

		public double XMM => UMToMM(X);

		/// <summary>Y in millimeters</summary>
		public double YMM => UMToMM(Y);

		/// <summary>Unit vector for Y axis</summary>
		public static Point2D UnitY => new Point2D(0L, (long)ConstantProvider.GetConstant(9));

		/// <summary>Invalid/null point</summary>
		public static Point2D Invalid => new Point2D(ConstantProvider.evqn(0), ConstantProvider.evqn(0));

		/// <summary>
		/// Convert millimeters to microns (micron scale)
		/// </summary>
		/// <param name="valueMM">Value in millimeters</param>
		/// <returns>Value in microns</returns>
		public static long MMToUM(double valueMM)
		{
			return (long)SingletonHolder2147.cvmy(valueMM);
		}

		/// <summary>
		/// Convert microns to millimeters
		/// </summary>
		public static double UMToMM(long valueUM)
		{
			return DeltaConverter.cuig(valueUM);
		}

		/// <summary>
		/// Initialize from millimeter coordinates
		/// </summary>
		/// <param name="x">X in millimeters</param>
		/// <param name="y">Y in millimeters</param>
		public Point2D(double x, double y)
		{
			// Millimetre input is converted to whole microns here, so sub-micron detail is lost at
			// construction.
			X = MMToUM(x);
			Y = MMToUM(y);
		}

		/// <summary>
		/// Initialize from micron coordinates
		/// </summary>
		public Point2D(long xMicrons, long yMicrons)
		{
			X = xMicrons;
			Y = yMicrons;
		}

		/// <summary>
		/// Initialize from existing ScaledPoint
		/// </summary>
		public Point2D(ScaledPoint point)
		{
			X = point.X;
			Y = point.Y;
		}

		public Point2D Add(Point2D other)
		{
			return new Point2D(X + other.X, Y + other.Y);
		}

		/// <summary>
		/// Subtract two points
		/// </summary>
		public Point2D Subtract(Point2D other)
		{
			return new Point2D(X - other.X, Y - other.Y);
		}

		/// <summary>
		/// Scale by a factor
		/// </summary>
		public Point2D Scale(double factor)
		{
			// Rounding applies per component. Scaling by a fraction and back does not always
			// restore the original point.
			return new Point2D(
				(long)Math.Round(X * factor),
				(long)Math.Round(Y * factor)
			);
		}

		/// <summary>Distance to another point in millimeters</summary>
		public double DistanceToMM(Point2D other)
		{
			double deltaX = UMToMM(X - other.X);
			double deltaY = UMToMM(Y - other.Y);
			return Math.Sqrt((deltaX * deltaX) + (deltaY * deltaY));
		}

		/// <summary>Distance to another point in microns</summary>
		public long DistanceToMicrons(Point2D other)
		{
			long deltaX = X - other.X;
			long deltaY = Y - other.Y;
			// The squares are summed in long before converting to double, so coordinate
			// differences beyond about 3e9 microns overflow before the square root.
			double distanceSquared = (double)((deltaX * deltaX) + (deltaY * deltaY));
			return (long)Math.Round(Math.Sqrt(distanceSquared));
		}

		/// <summary>Distance squared (avoids sqrt for performance)</summary>
		public long DistanceSquaredMicrons(Point2D other)
		{
			long deltaX = X - other.X;
			long deltaY = Y - other.Y;
			return (deltaX * deltaX) + (deltaY * deltaY);
		}

		/// <summary>
		/// Length/magnitude of this vector in millimeters
		/// </summary>
		public double LengthMM
		{
			get
			{
				return Math.Sqrt(XMM * XMM + YMM * YMM);
			}
		}

		/// <summary>Length in microns</summary>
		public long LengthMicrons
		{
			get
			{
				// Same long-overflow limit as DistanceToMicrons, since X*X + Y*Y is computed in
				// long.
				return (long)Math.Round(Math.Sqrt((double)((X * X) + (Y * Y))));
			}
		}

		/// <summary>Length squared (avoids sqrt for performance)</summary>
		public long LengthSquaredMicrons => (X * X) + (Y * Y);

		/// <summary>
		/// Normalized (unit) vector - same direction, length = 1.0
		/// </summary>
		/// <returns>Unit vector in same direction</returns>
		public Point2D Normalized()
		{
			long len = LengthMicrons;
			// Scales each component by the same factor and divides by the rounded length, so the
			// result has length near that factor in microns. Integer division truncates toward
			// zero, so (3000, 4000) with length 5000 gives (3*f/5, 4*f/5) rounded toward zero. A
			// zero vector returns Zero instead of dividing by zero.
			return (len != 0) ? new Point2D((X * ConstantProvider.GetConstant(9)) / len, (Y * ConstantProvider.GetConstant(9)) / len) : Point2D.Zero;
		}

		/// <summary>
		/// Normalized vector with specified length
		/// </summary>
		/// <param name="lengthMM">Desired length in millimeters</param>
		/// <returns>Vector in same direction with specified length</returns>
		public Point2D Normalized(double lengthMM)
		{
			long currentLen = LengthMicrons;
			if (currentLen == 0)
				return Point2D.Zero;

			// The target length is converted to integer microns first, so all scaling below stays
			// in long arithmetic. The products X * targetLenScaled can overflow long for large
			// coordinates combined with a large target length.
			long targetLenScaled = GridSnapper.cxoc(lengthMM);
			return new Point2D(
				(X * targetLenScaled) / currentLen,
				(Y * targetLenScaled) / currentLen
			);
		}

		/// <summary>Dot product (scaled units squared)</summary>
		public long Dot(Point2D other)
		{
			return (X * other.X) + (Y * other.Y);
		}

		/// <summary>
		/// Dot product in millimeters squared
		/// </summary>
		public double DotMM(Point2D other)
		{
			return AreaCalculator3.cxoe((X * other.X) + (Y * other.Y));
		}

		/// <summary>
		/// Cross product / 2D perpendicular dot product (scaled units squared)
		/// Result is z-component of 3D cross product
		/// </summary>
		public long Cross(Point2D other)
		{
			return (X * other.Y) - (Y * other.X);
		}

		/// <summary>
		/// Cross product / 2D perpendicular dot product in millimeters
		/// </summary>
		public double CrossMM(Point2D other)
		{
			return AreaCalculator3.cxoe((X * other.Y) - (Y * other.X));
		}

		/// <summary>
		/// Perpendicular vector (rotated 90° counter-clockwise)
		/// Useful for computing collision offsets
		/// </summary>
		public Point2D Perpendicular()
		{
			return new Point2D(-Y, X);
		}

		/// <summary>
		/// Perpendicular vector (rotated 90° clockwise)
		/// Alternative perpendicular direction
		/// </summary>
		public Point2D PerpendicularCW()
		{
			return new Point2D(Y, -X);
		}

		/// <summary>
		/// Rotate this vector by angle in radians
		/// Positive angle = counter-clockwise rotation
		/// </summary>
		public Point2D Rotate(double angleRadians)
		{
			double cos = Math.Cos(angleRadians);
			double sin = Math.Sin(angleRadians);
			// Both outputs use the original X and Y, so neither line may be changed to reuse newX.
			// Rounding to whole microns means repeated small rotations drift.
			long newX = (long)Math.Round((X * cos) - (Y * sin));
			long newY = (long)Math.Round((X * sin) + (Y * cos));
			return new Point2D(newX, newY);
		}

		/// <summary>
		/// Linear interpolation between this point and target
		/// </summary>
		/// <param name="target">Target point</param>
		/// <param name="t">Parameter 0.0 to 1.0 (0=this, 1=target)</param>
		public Point2D Lerp(Point2D target, double t)
		{
			// Values of t outside [0, 1] are clamped to the endpoints, so this never extrapolates.
			if (t <= 0.0) return this;
			if (t >= 1.0) return target;

			long lerpX = (long)Math.Round(X + (target.X - X) * t);
			long lerpY = (long)Math.Round(Y + (target.Y - Y) * t);
			return new Point2D(lerpX, lerpY);
		}

		/// <summary>
		/// Clamp this vector to maximum length
		/// </summary>
		/// <param name="maxLengthMM">Maximum allowed length in millimeters</param>
		public Point2D ClampLength(double maxLengthMM)
		{
			double currentLength = LengthMM;
			if (currentLength <= maxLengthMM)
				return this;

			// Only vectors longer than the limit are rescaled, so a vector at or under maxLengthMM
			// keeps its exact integer components.
			return Normalized(maxLengthMM);
		}

		/// <summary>
		/// Midpoint between this and other point
		/// </summary>
		public Point2D Midpoint(Point2D other)
		{
			// Integer division truncates toward zero, so odd sums lose half a micron, and negative
			// and positive sums round in opposite directions.
			return new Point2D((X + other.X) / 2, (Y + other.Y) / 2);
		}

		/// <summary>
		/// Closest point on line segment to this point
		/// Returns point on segment [lineStart, lineEnd] closest to this point
		/// </summary>
		public Point2D ClosestPointOnSegment(Point2D lineStart, Point2D lineEnd)
		{
			Point2D lineVec = lineEnd - lineStart;
			long lineLenSq = lineVec.LengthSquaredMicrons;

			if (lineLenSq == 0)
				return lineStart; // Degenerate segment (zero length)

			Point2D pointVec = this - lineStart;
			// Project onto line and clamp to [0, 1]
			double projection = (double)pointVec.Dot(lineVec) / lineLenSq;
			projection = Math.Max(0.0, Math.Min(1.0, projection));

			return lineStart + lineVec * projection;
		}

		/// <summary>
		/// Closest point on infinite line (not clamped to segment endpoints)
		/// </summary>
		public Point2D ClosestPointOnLine(Point2D lineStart, Point2D lineEnd)
		{
			Point2D lineVec = lineEnd - lineStart;
			long lineLenSq = lineVec.LengthSquaredMicrons;

			if (lineLenSq == 0)
				return lineStart;

			Point2D pointVec = this - lineStart;
			double projection = (double)pointVec.Dot(lineVec) / lineLenSq;

			// Without clamping, a projection outside [0, 1] returns a point past either end of the
			// segment.
			return lineStart + lineVec * projection;
		}

		/// <summary>
		/// Distance from this point to line segment
		/// </summary>
		public double DistanceToSegmentMM(Point2D lineStart, Point2D lineEnd)
		{
			// This measures to the clamped segment, so a point beyond an endpoint reports its
			// distance to that endpoint.
			Point2D closest = ClosestPointOnSegment(lineStart, lineEnd);
			return DistanceToMM(closest);
		}

		/// <summary>
		/// Check if this point is collinear with two other points
		/// Useful for contour smoothing
		/// </summary>
		/// <param name="p1">First line point</param>
		/// <param name="p2">Second line point</param>
		/// <param name="p3">Test point</param>
		/// <param name="toleranceMicrons">Maximum deviation from line</param>
		/// <returns>True if p3 is within tolerance of line p1-p2</returns>
		public static bool AreCollinear(Point2D p1, Point2D p2, Point2D p3, long toleranceMicrons = 10)
		{
			// Collinearity check: cross product ≈ 0
			Point2D v1 = p2 - p1;
			Point2D v2 = p3 - p1;

			long cross = v1.Cross(v2);
			// The cross product equals the parallelogram area, |v1|·|v2|·sin. Dividing by the
			// longer length gives a perpendicular deviation, so comparing cross against tolerance
			// × length avoids a division. Two coincident points make both lengths zero, and only
			// an exactly zero cross then passes.
			return Math.Abs(cross) <= toleranceMicrons * Math.Max(
				v1.LengthMicrons,
				v2.LengthMicrons);
		}

		/// <summary>
		/// Vector addition operator
		/// </summary>
		public static Point2D operator +(Point2D a, Point2D b) => a.Add(b);

		/// <summary>
		/// Vector subtraction operator
		/// </summary>
		public static Point2D operator -(Point2D a, Point2D b) => a.Subtract(b);

		/// <summary>Negation operator (unary minus)</summary>
		public static Point2D operator -(Point2D a) => new Point2D(-a.X, -a.Y);

		/// <summary>Scalar multiplication operator (vector * scalar)</summary>
		public static Point2D operator *(Point2D a, double factor) => a.Scale(factor);

		/// <summary>Scalar multiplication operator (scalar * vector)</summary>
		public static Point2D operator *(double factor, Point2D a) => a.Scale(factor);

		/// <summary>Scalar division operator (vector / scalar)</summary>
		public static Point2D operator /(Point2D a, double divisor)
		{
			// Divisors at or below the threshold return Zero rather than blowing up to huge or
			// infinite components.
			return (Math.Abs(divisor) > ConstantProvider.NumericConstants(64)) ? a.Scale(1.0 / divisor) : Point2D.Zero;
		}

		/// <summary>Equality comparison operator</summary>
		public static bool operator ==(Point2D a, Point2D b)
		{
			return a.X == b.X && a.Y == b.Y;
		}

		/// <summary>Inequality comparison operator</summary>
		public static bool operator !=(Point2D a, Point2D b)
		{
			return a.X != b.X || a.Y != b.Y;
		}

		/// <summary>Convert to ScaledPoint (same scale, preserves all values)</summary>
		public ScaledPoint ToScaledPoint()
		{
			// The Z coordinate is always 0, and X and Y pass through unchanged with no unit
			// conversion.
			return new ScaledPoint(X, Y, 0L);
		}

		/// <summary>Convert to ScaledPoint (same scale, preserves all values)</summary>
		public ScaledPoint ToClipperPoint()
		{
			return this.ToScaledPoint();
		}

		/// <summary>
		/// Convert array of ScaledPoints to Point2D array
		/// </summary>
		public static Point2D[] FromScaledPoints(ScaledPoint[] points)
		{
			var result = new Point2D[points.Length];
			for (int i = 0; i < points.Length; ++i)
				result[i] = new Point2D(points[i]);
			return result;
		}

		/// <summary>
		/// Convert array of Point2D to ScaledPoints
		/// </summary>
		public static ScaledPoint[] ToScaledPoints(Point2D[] points)
		{
			var result = new ScaledPoint[points.Length];
			for (int i = 0; i < points.Length; ++i)
				result[i] = points[i].ToScaledPoint();
			return result;
		}

		/// <summary>Create point from millimeter values</summary>
		public static Point2D FromMM(double xMM, double yMM)
		{
			return new Point2D(xMM, yMM);
		}

		/// <summary>Create point from micron values</summary>
		public static Point2D FromMicrons(long xMicrons, long yMicrons)
		{
			return new Point2D(xMicrons, yMicrons);
		}

		/// <summary>Create point from polar coordinates (radius, angle in radians)</summary>
		public static Point2D FromPolar(double radiusMM, double angleRadians)
		{
			double xMM = radiusMM * Math.Cos(angleRadians);
			double yMM = radiusMM * Math.Sin(angleRadians);
			return new Point2D(xMM, yMM);
		}

		/// <summary>Check if this represents zero point</summary>
		public bool IsZero => X == 0L && Y == 0L;

		/// <summary>Check if point is valid (not null sentinel)</summary>
		public bool IsValid
		{
			get
			{
				// Both coordinates must differ from the sentinel, so a point matching it on just
				// one axis also counts as invalid.
				return X != Invalid.X && Y != Invalid.Y;
			}
		}

		/// <summary>Check if point is within bounds</summary>
		public bool IsWithinBounds(Point2D minBound, Point2D maxBound)
		{
			return X >= minBound.X 
						&& X <= maxBound.X 
						&& Y >= minBound.Y 
						&& Y <= maxBound.Y;
		}

		/// <summary>
		/// Check approximate equality with tolerance
		/// </summary>
		/// <param name="other">Other point to compare</param>
		/// <param name="toleranceMicrons">Tolerance in microns</param>
		public bool IsNear(Point2D other, long toleranceMicrons = 10)
		{
			long deltaX = Math.Abs(X - other.X);
			long deltaY = Math.Abs(Y - other.Y);
			// This compares each axis separately, a square box, so a diagonal offset up to
			// tolerance·√2 still counts as near.
			return deltaX <= toleranceMicrons && deltaY <= toleranceMicrons;
		}

		public override bool Equals(object? obj)
		{
			return obj is Point2D other && this == other;
		}

		public bool Equals(Point2D other)
		{
			return X == other.X && Y == other.Y;
		}

		public override int GetHashCode()
		{
			// This uses the same X and Y that Equals compares, so equal points always share a
			// hash.
			return X.GetHashCode() * ConstantProvider.GetConstant(193) ^ Y.GetHashCode();
		}

		public override string ToString()
		{
			return StringTable.GetFormatString(40211)
				+ XMM.ToString(StringTable.GetFormatString(40222))
				+ StringTable.GetFormatString(40219)
				+ YMM.ToString(StringTable.GetFormatString(40222))
				+ StringTable.GetFormatString(40209);
		}

		/// <summary>
		/// String representation in microns
		/// </summary>
		public string ToStringMicrons()
		{
			return StringTable.GetFormatString(40194)
				+ X
				+ StringTable.GetFormatString(40213)
				+ Y
				+ StringTable.GetFormatString(40207);
		}
	}
}
