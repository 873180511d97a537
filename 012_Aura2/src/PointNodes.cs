/*
 * Node for a linked structure of ScaledPoint values with left and right links and a mark flag,
 * plus a factory whose two methods each build a new node from a point.
 */
using System;
using Aura2.Geometry;

internal static class PointNodes
{
	internal sealed class PointNode
	{
		internal readonly ScaledPoint Point;

		internal PointNode Left;

		internal PointNode Right;

		/// <summary>
		/// Starts false; nothing here sets it.
		/// </summary>
		internal bool IsMarked;

		public PointNode(ScaledPoint a)
		{
			Point = a;
		}
	}

	[Serializable]
	internal sealed class PointNodeFactory
	{
		public static Func<ScaledPoint, PointNode> CreateNodeDelegate;

		public static Func<ScaledPoint, PointNode> CreateNodeCopyDelegate;

		public static readonly PointNodeFactory Instance = new PointNodeFactory();

		public PointNodeFactory()
		{
		}

		internal PointNode CreateNode(ScaledPoint a)
		{
			return new PointNode(a);
		}

		internal PointNode CreateNodeCopy(ScaledPoint a)
		{
			return new PointNode(a);
		}
	}
}
