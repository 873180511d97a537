/*
 * Builds a bounding-box index over a list of point collections. Each box keeps its position in the
 * input, boxes are sorted by left edge, and a running maximum of right edges follows that sorted
 * order. The token is checked on every loop pass.
 */
#pragma warning disable IDE0130
#pragma warning disable CA1416
#pragma warning disable CA2000

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;

internal sealed partial class SortedPointIndex
{
    private readonly List<List<List<ScaledPoint>>> lines;
    private readonly IndexedBox[] boxes;
    private readonly long[] maxRight;

    internal SortedPointIndex(
        List<List<List<ScaledPoint>>> a,
        CancellationToken t)
    {
        ArgumentNullException.ThrowIfNull(a, StringTable.GetFormatString(48624));

        this.lines = a;
        var q = new List<IndexedBox>(a.Count);
        for (var i = 0; i < a.Count; i++)
        {
            t.ThrowIfCancellationRequested();
            // Entries whose bounds can't be found are dropped, so boxes can be shorter than lines,
            // and IsTrivial can be true even for non-empty input.
            if (TryGetBounds(a[i], t, out var e))
            {
                q.Add(new(i, e));
            }
        }

        // OrderBy is stable, so boxes with equal Left keep their input order.
        this.boxes = q.OrderBy(x => x.Box.Left).ToArray();
        this.maxRight = new long[this.boxes.Length];
        long f = long.MinValue;
        for (var i = 0; i < this.boxes.Length; i++)
        {
            t.ThrowIfCancellationRequested();
            // maxRight[i] is the largest Right among boxes 0 to i; for example, Rights 5, 3, 9
            // give 5, 5, 9.
            f = Math.Max(f, this.boxes[i].Box.Right);
            this.maxRight[i] = f;
        }
    }

    internal bool IsTrivial =>
        this.boxes.Length == 0;

    internal readonly record struct BoundingBox2(
        long Left,
        long Top,
        long Right,
        long Bottom);

    internal readonly record struct IndexedBox(
        int Index,
        BoundingBox2 Box);
}
