/*
 * Holds a read-only list of items, each pairing an active flag with two indices. Instances can
 * only be built inside the class, through the private constructor.
 */
using System.Collections.Generic;

internal sealed class SegmentGroup
{
    private readonly IReadOnlyList<GroupItem> items;

    private SegmentGroup(IReadOnlyList<GroupItem> items)
    {
        this.items = items;
    }

    /// <summary>
    /// Immutable value type; all three values are fixed when the item is constructed.
    /// </summary>
    internal readonly struct GroupItem
    {
        private readonly bool isActive;
        public bool IsActive => isActive;

        private readonly int firstIndex;
        public int FirstIndex => firstIndex;

        private readonly int secondIndex;
        public int SecondIndex => secondIndex;

        public GroupItem(bool isActive, int firstIndex, int secondIndex)
        {
            this.isActive = isActive;
            this.firstIndex = firstIndex;
            this.secondIndex = secondIndex;
        }
    }
}
