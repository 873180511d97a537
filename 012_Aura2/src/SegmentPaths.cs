/*
 * Pairs an infill segment with a Clipper2 path set, and the constructor rejects null for either.
 * The index list starts empty, and both references can be replaced later.
 */
using System;
using System.Collections.Generic;
using Clipper2Lib;

internal sealed class SegmentPaths
{
    public SegmentPaths(InfillSegment segment, Paths64 paths)
    {
        Segment = segment ?? throw new ArgumentNullException(StringTable.GetFormatString(53046));
        Paths = paths ?? throw new ArgumentNullException(StringTable.GetFormatString(53032));
    }

    public InfillSegment Segment { get; set; }

    public List<int> Indices { get; } = new List<int>(ConstantProvider.GetConstant(12));

    public Paths64 Paths { get; set; }
}
