using System;
using Clipper2Lib;

internal static partial class HexTilingMath
{
	/// <summary>Drops points closer than tolerance to the line of their neighbours.</summary>
	private static Path64 SimplifyPath(Path64 path, double tolerance) =>
		Clipper.SimplifyPath(path, tolerance, false);

	/// <summary>Rotates every point about origin by angle degrees, counter-clockwise.</summary>
	private static Path64 RotatePath(Path64 path, double angle, Point64 origin)
	{
		double radians = angle * Math.PI / 180.0;
		double cos = Math.Cos(radians), sin = Math.Sin(radians);
		var result = new Path64(path.Count);
		foreach (var p in path)
		{
			double dx = p.X - origin.X, dy = p.Y - origin.Y;
			result.Add(new Point64(
				origin.X + (long)Math.Round(dx * cos - dy * sin),
				origin.Y + (long)Math.Round(dx * sin + dy * cos)));
		}
		return result;
	}
}
