/*
 * Start and end indices plus left and right index lists, each list created once per instance and
 * never replaced.
 */
using System.Collections.Generic;

internal sealed class SegmentIndexSet
{
	internal long StartIndex;
	internal long EndIndex;

	internal List<long> LeftIndices
	{
		get
		{
			return _leftIndices;
		}
	}

	internal List<long> RightIndices
	{
		get
		{
			return _rightIndices;
		}
	}

	readonly
	List<long> _leftIndices = new List<long>();

	readonly
	List<long> _rightIndices = new List<long>();
}
