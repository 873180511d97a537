/*
 * Pairs an integer index with a width point in a readonly struct; the constructor sets both once
 * and the properties only read them back.
 */
using System;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

internal readonly struct IndexedWidthPoint
{
    private readonly int index;

    private readonly AdaptiveWallVariableWidthPoint point;

    public IndexedWidthPoint(int index, AdaptiveWallVariableWidthPoint point)
    {
        this.index = index;
        this.point = point;
    }

    public int Index
    {
        get
        {
            return index;
        }
    }

    public AdaptiveWallVariableWidthPoint Point
    {
        get
        {
            return point;
        }
    }
}
