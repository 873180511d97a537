// Stand-in for Clipper2's Z build (namespace Clipper2ZLib). The geometry is done by the served
// Clipper2 package; this layer adds the Z value each point carries: an output point that is an input
// vertex keeps that vertex's Z, and a new intersection point gets its Z from ZCallback, called with
// the end points of the two input edges that cross there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lib = Clipper2Lib;
using static Clipper2ZLib.EnumMap;

namespace Clipper2ZLib
{
    public enum ClipType { NoClip, Intersection, Union, Difference, Xor }
    public enum PathType { Subject, Clip }
    public enum JoinType { Miter, Square, Bevel, Round }
    public enum EndType { Polygon, Joined, Butt, Square, Round }
    public enum FillRule { EvenOdd, NonZero, Positive, Negative }
    public enum PointInPolygonResult { IsOn = 0, IsInside = 1, IsOutside = 2 }

    public struct PointD
    {
        public double x;
        public double y;
        public long z;

        public PointD(double x, double y, long z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public PointD(PointD pt)
        {
            x = pt.x;
            y = pt.y;
            z = pt.z;
        }

        public override string ToString() => $"{x},{y},{z} ";
    }

    public class PathD : List<PointD>
    {
        public PathD() { }
        public PathD(int capacity) : base(capacity) { }
        public PathD(IEnumerable<PointD> path) : base(path) { }
    }

    public class PathsD : List<PathD>
    {
        public PathsD() { }
        public PathsD(int capacity) : base(capacity) { }
        public PathsD(IEnumerable<PathD> paths) : base(paths) { }
    }

    public struct Point64
    {
        public long X;
        public long Y;
        public long Z;

        public Point64(long x, long y, long z = 0)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public class Path64 : List<Point64>
    {
        public Path64() { }
        public Path64(int capacity) : base(capacity) { }
    }

    public class Paths64 : List<Path64>
    {
        public Paths64() { }
        public Paths64(int capacity) : base(capacity) { }
    }

    /// <summary>
    /// Paths prepared once (in integer units) and added to several clippers.
    /// </summary>
    public class ReuseableDataContainer64
    {
        internal readonly List<(Path64 path, PathType type, bool open)> Paths = new();

        public void AddPaths(Paths64 paths, PathType pt, bool isOpen)
        {
            foreach (var path in paths) Paths.Add((path, pt, isOpen));
        }
    }

    public delegate void ZCallbackD(PointD bot1, PointD top1, PointD bot2, PointD top2, ref PointD intersectPt);

    public class PolyPathD : IEnumerable<PolyPathD>
    {
        private readonly List<PolyPathD> children = new();

        public PolyPathD? Parent { get; }
        public PathD? Polygon { get; internal set; }

        public PolyPathD(PolyPathD? parent = null) => Parent = parent;

        public bool IsHole
        {
            get
            {
                var level = 0;
                for (var p = Parent; p != null; p = p.Parent) level++;
                return level > 0 && level % 2 == 0;
            }
        }

        public int Count => children.Count;

        public PolyPathD this[int index] => children[index];

        internal PolyPathD AddChild(PathD polygon)
        {
            var child = new PolyPathD(this) { Polygon = polygon };
            children.Add(child);
            return child;
        }

        public void Clear() => children.Clear();

        public IEnumerator<PolyPathD> GetEnumerator() => children.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class PolyTreeD : PolyPathD
    {
    }

    public class ClipperD
    {
        private readonly int precision;
        private readonly List<(PathD path, PathType type, bool open)> paths = new();

        public ZCallbackD? ZCallback { get; set; }
        private long? defaultZ;
        public long DefaultZ { get => defaultZ ?? 0; set => defaultZ = value; }
        public bool PreserveCollinear { get; set; } = true;
        public bool ReverseSolution { get; set; }

        public ClipperD(int roundingDecimalPrecision = 2) => precision = roundingDecimalPrecision;

        public void AddPath(PathD path, PathType polytype, bool isOpen = false) => paths.Add((path, polytype, isOpen));

        public void AddPaths(PathsD paths, PathType polytype, bool isOpen = false)
        {
            foreach (var path in paths) AddPath(path, polytype, isOpen);
        }

        public void AddSubject(PathD path) => AddPath(path, PathType.Subject);
        public void AddSubject(PathsD paths) => AddPaths(paths, PathType.Subject);
        public void AddOpenSubject(PathsD paths) => AddPaths(paths, PathType.Subject, true);
        public void AddClip(PathsD paths) => AddPaths(paths, PathType.Clip);

        /// <summary>
        /// Adds the container's paths, scaled back from integer units by this clipper's precision.
        /// </summary>
        public void AddReuseableData(ReuseableDataContainer64 reuseableData)
        {
            double scale = Math.Pow(10, precision);
            foreach (var (path, type, open) in reuseableData.Paths)
                AddPath(new PathD(path.Select(p => new PointD(p.X / scale, p.Y / scale, p.Z))), type, open);
        }

        public void Clear() => paths.Clear();

        public bool Execute(ClipType clipType, FillRule fillRule, PathsD solutionClosed) =>
            Execute(clipType, fillRule, solutionClosed, new PathsD());

        public bool Execute(ClipType clipType, FillRule fillRule, PathsD solutionClosed, PathsD solutionOpen)
        {
            solutionClosed.Clear();
            solutionOpen.Clear();
            var closed = new Lib.PathsD();
            var open = new Lib.PathsD();
            if (!Build().Execute(ByName<Lib.ClipType>(clipType), ByName<Lib.FillRule>(fillRule), closed, open)) return false;
            var z = new ZAssigner(paths.Select(p => p.path), ZCallback, precision, defaultZ);
            solutionClosed.AddRange(closed.Select(z.FromLib));
            solutionOpen.AddRange(open.Select(z.FromLib));
            return true;
        }

        public bool Execute(ClipType clipType, FillRule fillRule, PolyTreeD polytree) =>
            Execute(clipType, fillRule, polytree, new PathsD());

        public bool Execute(ClipType clipType, FillRule fillRule, PolyTreeD polytree, PathsD openPaths)
        {
            polytree.Clear();
            openPaths.Clear();
            var tree = new Lib.PolyTreeD();
            var open = new Lib.PathsD();
            if (!Build().Execute(ByName<Lib.ClipType>(clipType), ByName<Lib.FillRule>(fillRule), tree, open)) return false;
            var z = new ZAssigner(paths.Select(p => p.path), ZCallback, precision, defaultZ);
            CopyTree(tree, polytree, z);
            openPaths.AddRange(open.Select(z.FromLib));
            return true;
        }

        private static void CopyTree(Lib.PolyPathD from, PolyPathD to, ZAssigner z)
        {
            for (var i = 0; i < from.Count; i++)
            {
                var child = from[i];
                CopyTree(child, to.AddChild(z.FromLib(child.Polygon ?? new Lib.PathD())), z);
            }
        }

        private Lib.ClipperD Build()
        {
            var clipper = new Lib.ClipperD(precision)
            {
                PreserveCollinear = PreserveCollinear,
                ReverseSolution = ReverseSolution,
            };
            foreach (var (path, type, open) in paths)
                clipper.AddPath(ToLib(path), ByName<Lib.PathType>(type), open);
            return clipper;
        }

        internal static Lib.PathD ToLib(PathD path) => new(path.Select(p => new Lib.PointD(p.x, p.y)));

        internal static Lib.PathsD ToLib(PathsD paths) => new(paths.Select(ToLib));
    }

    internal static class EnumMap
    {
        public static T ByName<T>(Enum value) where T : struct, Enum => Enum.Parse<T>(value.ToString());
    }

    public static class Clipper
    {
        /// <summary>
        /// Multiplies x and y by scale and rounds them to integers; z is kept.
        /// </summary>
        public static Paths64 ScalePaths64(PathsD paths, double scale)
        {
            var result = new Paths64(paths.Count);
            foreach (var path in paths)
            {
                var scaled = new Path64(path.Count);
                foreach (var p in path)
                    scaled.Add(new Point64((long)Math.Round(p.x * scale, MidpointRounding.AwayFromZero), (long)Math.Round(p.y * scale, MidpointRounding.AwayFromZero), p.z));
                result.Add(scaled);
            }
            return result;
        }

        public static double Area(PathD path) => Lib.Clipper.Area(ClipperD.ToLib(path));

        public static PointInPolygonResult PointInPolygon(PointD pt, PathD polygon, int precision = 2) =>
            Enum.Parse<PointInPolygonResult>(Lib.Clipper.PointInPolygon(new Lib.PointD(pt.x, pt.y), ClipperD.ToLib(polygon), precision).ToString());

        public static PathsD InflatePaths(PathsD paths, double delta, JoinType joinType, EndType endType,
            double miterLimit = 2.0, int precision = 2, double arcTolerance = 0.0)
        {
            var result = Lib.Clipper.InflatePaths(ClipperD.ToLib(paths), delta, ByName<Lib.JoinType>(joinType),
                ByName<Lib.EndType>(endType), miterLimit, precision, arcTolerance);
            var z = new ZAssigner(paths, null, precision);
            return new PathsD(result.Select(z.FromLib));
        }
    }

    /// <summary>
    /// Gives output points their Z: the Z of the input vertex at the same place, else the Z the
    /// callback sets for the crossing of the two input edges through the point, else the Z of the
    /// nearest input vertex.
    /// </summary>
    internal sealed class ZAssigner
    {
        private readonly List<(PointD a, PointD b)> edges = new();
        private readonly Dictionary<(long, long), long> vertices = new();
        private readonly ZCallbackD? callback;
        private readonly double scale;
        private readonly long? defaultZ;

        public ZAssigner(IEnumerable<PathD> inputs, ZCallbackD? callback, int precision, long? defaultZ = null)
        {
            this.callback = callback;
            this.defaultZ = defaultZ;
            scale = Math.Pow(10, precision);
            foreach (var path in inputs)
            {
                for (var i = 0; i < path.Count; i++)
                {
                    vertices.TryAdd(Key(path[i].x, path[i].y), path[i].z);
                    if (path.Count > 1) edges.Add((path[i], path[(i + 1) % path.Count]));
                }
            }
        }

        private (long, long) Key(double x, double y) => ((long)Math.Round(x * scale), (long)Math.Round(y * scale));

        public PathD FromLib(Lib.PathD path) => new(path.Select(p => WithZ(p.x, p.y)));

        private PointD WithZ(double x, double y)
        {
            var pt = new PointD(x, y);
            if (vertices.TryGetValue(Key(x, y), out var z))
            {
                pt.z = z;
                return pt;
            }
            var tolerance = 2.0 / scale;
            var crossing = edges.Where(e => DistanceToSegment(x, y, e.a, e.b) <= tolerance).Take(2).ToList();
            if (crossing.Count == 2 && (callback != null || defaultZ.HasValue))
            {
                pt.z = defaultZ ?? 0;
                callback?.Invoke(crossing[0].a, crossing[0].b, crossing[1].a, crossing[1].b, ref pt);
                return pt;
            }
            var nearest = edges.Count == 0 ? default : edges
                .SelectMany(e => new[] { e.a, e.b })
                .OrderBy(v => (v.x - x) * (v.x - x) + (v.y - y) * (v.y - y)).First();
            pt.z = nearest.z;
            return pt;
        }

        private static double DistanceToSegment(double x, double y, PointD a, PointD b)
        {
            double dx = b.x - a.x, dy = b.y - a.y;
            var lengthSquared = dx * dx + dy * dy;
            var t = lengthSquared == 0 ? 0 : Math.Clamp(((x - a.x) * dx + (y - a.y) * dy) / lengthSquared, 0, 1);
            double px = a.x + t * dx - x, py = a.y + t * dy - y;
            return Math.Sqrt(px * px + py * py);
        }
    }
}
