using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Holds the point nodes and edges of a path graph in linked lists.
/// </summary>
internal sealed class PathGraphStore
{
    internal LinkedList<PointNode> Entries { get; } = new LinkedList<PointNode>();
    internal LinkedList<Edge2> Links { get; } = new LinkedList<Edge2>();

    /// <summary>
    /// With Auto layout the runtime may reorder these fields, so this struct must not be passed to
    /// native code.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct ListNodeCursor
    {
        public LinkedListNode<Edge2> Node;
        public PathGraphStore Owner;
        public long Ticks;
    }
}
