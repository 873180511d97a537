// The filter halves that are not in this repository. The chained filters take the next filter of
// the chain (whose tuning values they copy) and their own fields; how each filter builds its
// indices and ranks a position is shown nowhere, so those calls are labelled stand-ins (see
// HiddenMember in src/HiddenValues.cs) that throw NotSupportedException naming them.
internal abstract partial class GeometryFilterBase
{
	internal sealed partial class WeightedFilter
	{
		internal override SegmentIndexSet BuildIndices( long position, int index ) => throw HiddenMember.Of( "GeometryFilterBase.WeightedFilter.BuildIndices" );

		internal override int ComputeRank( long position ) => throw HiddenMember.Of( "GeometryFilterBase.WeightedFilter.ComputeRank" );
	}

	internal sealed partial class ThresholdFilter
	{
		internal ThresholdFilter( GeometryFilterBase next, long threshold ) : base( next )
		{
			mNextSimplify = next;
			mThreshold = threshold;
		}

		internal override SegmentIndexSet BuildIndices( long position, int index ) => throw HiddenMember.Of( "GeometryFilterBase.ThresholdFilter.BuildIndices" );

		internal override int ComputeRank( long position ) => throw HiddenMember.Of( "GeometryFilterBase.ThresholdFilter.ComputeRank" );
	}

	internal sealed partial class RadiusFilter
	{
		internal RadiusFilter( GeometryFilterBase next, long limit, double radius ) : base( next )
		{
			mNextSimplify = next;
			mLimit = limit;
			mRadius = radius;
		}

		internal override SegmentIndexSet BuildIndices( long position, int index ) => throw HiddenMember.Of( "GeometryFilterBase.RadiusFilter.BuildIndices" );

		internal override int ComputeRank( long position ) => throw HiddenMember.Of( "GeometryFilterBase.RadiusFilter.ComputeRank" );
	}

	internal sealed partial class IntervalFilter
	{
		internal IntervalFilter( GeometryFilterBase next, long lower, long upper ) : base( next )
		{
			mNextSimplify = next;
			mLower = lower;
			mUpper = upper;
		}

		internal override SegmentIndexSet BuildIndices( long position, int index ) => throw HiddenMember.Of( "GeometryFilterBase.IntervalFilter.BuildIndices" );

		internal override int ComputeRank( long position ) => throw HiddenMember.Of( "GeometryFilterBase.IntervalFilter.ComputeRank" );
	}

	internal sealed partial class CountFilter
	{
		internal CountFilter( GeometryFilterBase next, int count ) : base( next )
		{
			mNextSimplify = next;
			mCount = count;
		}

		internal override SegmentIndexSet BuildIndices( long position, int index ) => throw HiddenMember.Of( "GeometryFilterBase.CountFilter.BuildIndices" );

		internal override int ComputeRank( long position ) => throw HiddenMember.Of( "GeometryFilterBase.CountFilter.ComputeRank" );
	}
}
