/*
 * Lazily builds zig-zag polylines across a rectangle, one path per MoveNext call.
 * HexTilePathEnumerator takes spacing from a HexTileCell, steps across Bounds in x and lays points
 * down each column in y. It passes each path through RotatePath and SimplifyPath before yielding
 * it. Inputs are set on its public fields and copied into private state by GetEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Clipper2Lib;

internal static partial class HexTilingMath
{
	/// <summary>
	/// MoveNext reads Start and Offset for column x positions, Step, End and Min for row y offsets,
	/// and Origin as the point passed to RotatePath.
	/// </summary>
	internal readonly record struct HexTileCell
	{
		private readonly long start;
		private readonly long end;
		private readonly long step;
		private readonly long offset;
		private readonly long min;
		private readonly long max;
		private readonly long depth;
		private readonly Point64 origin;

		public HexTileCell(long start, long end, long step, long offset, long min, long max, long depth, Point64 origin)
		{
			this.start = start;
			this.end = end;
			this.step = step;
			this.offset = offset;
			this.min = min;
			this.max = max;
			this.depth = depth;
			this.origin = origin;
		}

		public long Start
		{
			get
			{
				return start;
			}
			init
			{
				start = value;
			}
		}

		public long End
		{
			get
			{
				return end;
			}
			init
			{
				end = value;
			}
		}

		public long Step
		{
			get
			{
				return step;
			}
			init
			{
				step = value;
			}
		}

		public long Offset
		{
			get
			{
				return offset;
			}
			init
			{
				offset = value;
			}
		}

		public long Min
		{
			get
			{
				return min;
			}
			init
			{
				min = value;
			}
		}

		public long Max
		{
			get
			{
				return max;
			}
			init
			{
				max = value;
			}
		}

		public long Depth
		{
			get
			{
				return depth;
			}
			init
			{
				depth = value;
			}
		}

		public Point64 Origin
		{
			get
			{
				return origin;
			}
			init
			{
				origin = value;
			}
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("OffsetSliceComputationCacheKey { ");
			if (PrintMembers(stringBuilder))
			{
				stringBuilder.Append(' ');
			}
			stringBuilder.Append('}');
			return stringBuilder.ToString();
		}
	}

	internal readonly record struct HexTilePath
	{
		private readonly Path64 path;
		private readonly double scale;

		public HexTilePath(Path64 path, double scale)
		{
			this.path = path;
			this.scale = scale;
		}

		public Path64 Path
		{
			get
			{
				return path;
			}
			init
			{
				path = value;
			}
		}

		public double Scale
		{
			get
			{
				return scale;
			}
			init
			{
				scale = value;
			}
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("OffsetHexagonComputationCacheKey { ");
			if (PrintMembers(stringBuilder))
			{
				stringBuilder.Append(' ');
			}
			stringBuilder.Append('}');
			return stringBuilder.ToString();
		}
	}

	private const double Sqrt3Half = 0.8660254037844386;

	private const double InverseSqrt3 = 0.5773502691896258;

	private const double RightAngle = 90.0;

	private const long UnitScale = 1000L;

	private const double UnitScaleDouble = 1000.0;

	[Serializable]
	internal sealed class HexTileConverters
	{
		public static Func<HexTilePath, double> MeasureFunc;

		public static Func<HexTilePath, List<Point64>> PointsFunc;

		public static readonly HexTileConverters Instance = new HexTileConverters();

		/// <summary>
		/// Measure returns Scale unchanged; ToPoints copies the path into a new List, so editing
		/// that list leaves the path alone.
		/// </summary>
		internal double Measure(HexTilePath a)
		{
			return a.Scale;
		}

		internal List<Point64> ToPoints(HexTilePath a)
		{
			return a.Path.ToList();
		}
	}

	/// <summary>
	/// Hand-written iterator state machine. GetEnumerator reuses this object only in state -2; 0
	/// starts a sweep, 1 resumes after a yielded path, and -1 means running or done, so later
	/// MoveNext calls return false.
	/// </summary>
	internal sealed class HexTilePathEnumerator : IEnumerable<Path64>, IEnumerable, IEnumerator<Path64>, IEnumerator, IDisposable
	{
		private int state;

		private Path64 current;

		private int initialThreadId;

		private Rect64 bounds;

		public Rect64 Bounds;

		private HexTileCell cell;

		public HexTileCell Cell;

		private CancellationToken cancelToken;

		public CancellationToken CancelToken;

		private double angle;

		public double Angle;

		private double tolerance;

		public double Tolerance;

		/// <summary>
		/// Kept across MoveNext calls so a resumed call continues at the next column instead of
		/// restarting at bounds.left.
		/// </summary>
		private long columnX;

		private long stepY;

		Path64 IEnumerator<Path64>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		object? IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		public HexTilePathEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
			case 0:
				state = -1;
				columnX = bounds.left;
				// One row period spans two Step plus two End, e.g. Step 5 and End 3 give 16.
				// Checked arithmetic here and below throws OverflowException rather than wrapping.
				stepY = checked(cell.Step * 2 + cell.End * 2);
				break;
			case 1:
				state = -1;
				break;
			default:
				return false;
			}
			while (columnX <= bounds.right)
			{
				cancelToken.ThrowIfCancellationRequested();
				Path64 path = new Path64();
				long nearX = checked(columnX + cell.Offset);
				long farX = checked(columnX + cell.Start - cell.Offset);
				for (int i = 0; i < 2; i++)
				{
					cancelToken.ThrowIfCancellationRequested();
					if (i == 1)
					{
						// Reversing the first column before adding the second joins the two
						// columns at the top.
						path.Reverse();
					}
					for (long y = bounds.top; y <= bounds.bottom; y = checked(y + stepY))
					{
						cancelToken.ThrowIfCancellationRequested();
						path.Add(new Point64(farX, checked(y + cell.Min)));
						path.Add(new Point64(nearX, checked(y + cell.Step - cell.Min)));
						path.Add(new Point64(nearX, checked(y + cell.Step + cell.End + cell.Min)));
						path.Add(new Point64(farX, checked(y + cell.Step + cell.End + cell.Step - cell.Min)));
						path.Add(new Point64(farX, checked(y + cell.Step + cell.End + cell.Step + cell.End + cell.Min)));
						// Stops at the last row within bounds, so y + stepY is never computed past
						// bottom.
						if (y > bounds.bottom - stepY)
						{
							break;
						}
					}
					// Start must be positive, since columnX moves only here. Example: columnX 0,
					// Start 10, Offset 2 give nearX 2 and farX 8 on the first pass, then nearX 8
					// and farX 22 on the second.
					nearX = checked(nearX + cell.Start);
					columnX = checked(columnX + cell.Start);
					long swap = farX;
					farX = nearX;
					nearX = swap;
					farX = checked(farX + cell.Start);
				}
				// columnX has already advanced, so skipping never repeats a column.
				if (path.Count < 2)
				{
					continue;
				}
				// Rotates by the negated Angle; a path that SimplifyPath cuts below two points is
				// dropped too.
				Path64 result = SimplifyPath(RotatePath(path, -angle, cell.Origin), tolerance);
				if (result.Count < 2)
				{
					continue;
				}
				current = result;
				state = 1;
				return true;
			}
			return false;
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		IEnumerator<Path64> IEnumerable<Path64>.GetEnumerator()
		{
			HexTilePathEnumerator enumerator;
			// Only the first call on the creating thread reuses this object; others get a fresh
			// instance, so parallel enumerations never share columnX.
			if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
			{
				state = 0;
				enumerator = this;
			}
			else
			{
				enumerator = new HexTilePathEnumerator(0);
			}
			// Later changes to the public fields do not affect an enumeration already under way.
			enumerator.bounds = Bounds;
			enumerator.cell = Cell;
			enumerator.cancelToken = CancelToken;
			enumerator.angle = Angle;
			enumerator.tolerance = Tolerance;
			return enumerator;
		}

		[DebuggerHidden]
		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable<Path64>)this).GetEnumerator();
		}
	}
}
