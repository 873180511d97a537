internal abstract partial class GeometryFilterBase
{
	protected readonly long MinLength;
	protected readonly double Scale;
	protected readonly double Threshold;
	protected readonly long MaxCount;
	protected readonly float Weight;

	/// <summary>
	/// Each subclass builds a segment index set for a given position and index.
	/// </summary>
	internal abstract SegmentIndexSet BuildIndices( long position, int index );

	/// <summary>
	/// Each subclass maps a position to an integer rank.
	/// </summary>
	internal abstract int ComputeRank( long position );

	/// <summary>
	/// Keeps the five settings exactly as given, with no checks, and they stay readonly afterward.
	/// </summary>
	protected GeometryFilterBase( long minLength, double scale, double threshold, long maxCount, float weight )
	{
		MinLength = minLength;
		Scale     = scale;
		Threshold = threshold;
		MaxCount  = maxCount;
		Weight    = weight;
	}

	/// <summary>
	/// Copies all five settings of another filter through the main constructor.
	/// </summary>
	protected GeometryFilterBase( GeometryFilterBase other ) : this( other.MinLength, other.Scale, other.Threshold, other.MaxCount, other.Weight )
	{
	}

	internal sealed partial class WeightedFilter : GeometryFilterBase
	{
		private readonly float mFactor;

		internal WeightedFilter( long minLength, double scale, double threshold, long maxCount, float weight, int count ) : base( minLength, scale, threshold, maxCount, weight )
		{
			// With c = FloatConstants(0), the factor is (c / (count - 1)) squared once count
			// reaches GetConstant(5), and c itself below that; e.g. a count of 5 that passes the
			// check gives c*c/16.
			mFactor = count >= ConstantProvider.GetConstant( 5 )
					? ConstantProvider.FloatConstants( 0 ) / ( count - 1 ) * ConstantProvider.FloatConstants( 0 ) / ( count - 1 )
					: ConstantProvider.FloatConstants( 0 );
		}
	}

	internal sealed partial class ThresholdFilter : GeometryFilterBase
	{
		private long mThreshold;

		private GeometryFilterBase mNextSimplify;
	}

	internal sealed partial class RadiusFilter : GeometryFilterBase
	{
		private long mLimit;

		private double mRadius;

		private GeometryFilterBase mNextSimplify;
	}

	internal sealed partial class IntervalFilter : GeometryFilterBase
	{
		private long mLower;

		private long mUpper;

		private GeometryFilterBase mNextSimplify;
	}

	internal sealed partial class CountFilter : GeometryFilterBase
	{
		private int mCount;

		private GeometryFilterBase mNextSimplify;
	}
}
