/*
 * Wraps an infill segment with integer indices and a ClipperPaths holder. The constructor rejects
 * a null segment or index sequence and appends the given indices to a list that starts empty.
 */
using System;
using System.Collections.Generic;

internal sealed partial class IndexedSegment
{
    private Rect642 key;
    private bool hasKey;

    public IndexedSegment(InfillSegment segment, IEnumerable<int> indices)
    {
        Segment = segment ?? throw new ArgumentNullException(StringTable.GetFormatString(53109));
        Indices.AddRange(indices ?? throw new ArgumentNullException(StringTable.GetFormatString(53082)));
    }

    public InfillSegment Segment { get; set; }

    public List<int> Indices { get; } = new List<int>(ConstantProvider.GetConstant(12));

    public ClipperPaths Paths { get; } = new ClipperPaths();

    public Rect642 Key
    {
        get
        {
            if (!hasKey)
                ComputeKey();

            // If ComputeKey leaves hasKey false, every read of Key throws.
            if (!hasKey)
                throw new InvalidOperationException(StringTable.GetFormatString(53071));

            return key;
        }
    }
}
