// The scrambled helper classes that the arc blocks (ArcSegment, Circle, Vector3d) call. Each is
// written from what its callers show (the member it reads or sets, the method whose parameters it
// takes); the doc line above each says which.

using System.Collections.Generic;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;

/// <summary>TryCreateArc makes "a fresh pair of objects" for each attempt: a new arc.</summary>
internal static class SingletonHolder4304 { public static ArcSegment bxmt() => new ArcSegment(); }
/// <summary>TryCreateArc makes "a fresh pair of objects" for each attempt: a new circle.</summary>
internal static class SingletonHolder4324 { public static Circle bxmx() => new Circle(); }
/// <summary>TryCreateArc hands its points, arc, circle and tolerances on unchanged: ArcSegment.TryFitArc, whose parameters these are.</summary>
internal static class SingletonHolder4344 { public static bool bxnb(List<ScaledPoint> points, ArcSegment arc, Circle circle, double approximateLength, double maxRadius, double tolerance, double pathTolerancePercent) => ArcSegment.TryFitArc(points, arc, circle, approximateLength, maxRadius, tolerance, pathTolerancePercent); }
/// <summary>CheckPointsOnArc compares it with the direction constants: the arc's Direction.</summary>
internal static class SingletonHolder4354 { public static ArcDirection bxnd(ArcSegment arc) => arc.Direction; }
/// <summary>SplitAt passes it as the center of the new pieces (and the clips refuse a point equal to it): the Center.</summary>
internal static class SingletonHolder4574 { public static ScaledPoint bxov(Circle circle) => circle.Center; }
/// <summary>SplitAt passes it as the radius of the new pieces, UpdateAngles multiplies the sweep by it for the length: the Radius.</summary>
internal static class SingletonHolder4584 { public static double bxox(Circle circle) => circle.Radius; }
/// <summary>TryCreateFromThreePoints stores the fitted circle's center into the arc: sets Center.</summary>
internal static class SingletonHolder4624 { public static void bxpf(ArcSegment arc, ScaledPoint value) => arc.Center = value; }
/// <summary>TryCreateFromThreePoints stores the fitted circle's radius into the arc: sets Radius.</summary>
internal static class SingletonHolder4634 { public static void bxph(ArcSegment arc, double value) => arc.Radius = value; }
/// <summary>TryFitArc first fits a circle to the points within maxRadius and tolerance: Circle.TryFitCircleToPoints, whose parameters these are.</summary>
internal static class SingletonHolder4644 { public static bool bxpj(List<ScaledPoint> points, double maxRadius, double tolerance, Circle circle) => Circle.TryFitCircleToPoints(points, maxRadius, tolerance, circle); }
/// <summary>Its callers copy it into the arc's center and measure the end directions from it: the Center.</summary>
internal static class SingletonHolder4674 { public static ScaledPoint bxpp(Circle circle) => circle.Center; }
/// <summary>Its callers multiply the sweep by it for the arc length and divide offsets by it for unit directions: the Radius.</summary>
internal static class SingletonHolder4684 { public static double bxpr(Circle circle) => circle.Radius; }
/// <summary>The first argument of Vector3d(x, y, z) and the first factor of the planar cross product: X.</summary>
internal static class SingletonHolder4734 { public static double bxqb(Vector3d vector) => vector.X; }
/// <summary>The second argument of Vector3d(x, y, z) and the second factor of the planar cross product: Y.</summary>
internal static class SingletonHolder4744 { public static double bxqd(Vector3d vector) => vector.Y; }
/// <summary>Its callers build the start-to-center and end-to-center vectors from x, y and a fixed z: a new Vector3d.</summary>
internal static class SingletonHolder4754 { public static Vector3d bxqf(double x, double y, double z) => new Vector3d(x, y, z); }
/// <summary>Set false for a degenerate arc and true once its angles are computed: sets IsArc.</summary>
internal static class SingletonHolder4774 { public static void bxqj(ArcSegment arc, bool value) => arc.IsArc = value; }
/// <summary>The constructor stores its dir argument with it and Reverse flips it: sets Direction.</summary>
internal static class SingletonHolder4785 { public static void bxql(ArcSegment arc, ArcDirection value) => arc.Direction = value; }
/// <summary>The constructor stores its start argument with it and Reverse stores the old end: sets StartPoint.</summary>
internal static class SingletonHolder4795 { public static void bxqn(ArcSegment arc, ScaledPoint value) => arc.StartPoint = value; }
/// <summary>The constructor stores its end argument with it and Reverse stores the saved start: sets EndPoint.</summary>
internal static class SingletonHolder4805 { public static void bxqp(ArcSegment arc, ScaledPoint value) => arc.EndPoint = value; }
/// <summary>Its callers refuse an arc whose start, end or center coincide: the two points are equal.</summary>
internal static class SingletonHolder4815 { public static bool bxqr(ref ScaledPoint a, ScaledPoint b) => a.Equals(b); }
/// <summary>"The angles are recomputed after the endpoint moves": ArcSegment.UpdateAngles.</summary>
internal static class SingletonHolder4825 { public static void bxqt(ArcSegment arc) => arc.UpdateAngles(); }
/// <summary>IsValid returns it; it reads the arc's one flag, set once the angles are computed: IsArc.</summary>
internal static class SingletonHolder4835 { public static bool bxqv(ArcSegment arc) => arc.IsArc; }
/// <summary>Reverse, the clips and SplitAt refuse to work unless it holds: the arc's IsArc flag.</summary>
internal static class SingletonHolder4845 { public static bool bxqx(ArcSegment arc) => arc.IsArc; }
/// <summary>Reverse saves it as the start before exchanging the ends; SplitAt starts the first piece at it: StartPoint.</summary>
internal static class SingletonHolder4855 { public static ScaledPoint bxqz(ArcSegment arc) => arc.StartPoint; }
/// <summary>Reverse makes it the new start; SplitAt ends the second piece at it: EndPoint.</summary>
internal static class SingletonHolder4865 { public static ScaledPoint bxrb(ArcSegment arc) => arc.EndPoint; }
/// <summary>Its callers compare it with the direction constants and pass it on as the pieces' direction: Direction.</summary>
internal static class SingletonHolder4875 { public static ArcDirection bxrd(ArcSegment arc) => arc.Direction; }
/// <summary>The sweep that UpdateAngles sets from the theta difference and multiplies by the radius for the length: AngleRadians.</summary>
internal static class SingletonHolder4885 { public static double bxrf(ArcSegment arc) => arc.AngleRadians; }
/// <summary>UpdateAngles stores the end theta less the start theta with it: sets AngleRadians.</summary>
internal static class SingletonHolder4895 { public static void bxrh(ArcSegment arc, double value) => arc.AngleRadians = value; }
/// <summary>"The point's angular offset from the start theta"; Reverse saves it before the thetas are exchanged: PolarStartTheta.</summary>
internal static class SingletonHolder4905 { public static double bxrj(ArcSegment arc) => arc.PolarStartTheta; }
/// <summary>UpdateAngles subtracts the start theta from it for the sweep; Reverse moves it to the start: PolarEndTheta.</summary>
internal static class SingletonHolder4915 { public static double bxrl(ArcSegment arc) => arc.PolarEndTheta; }
/// <summary>UpdateAngles stores the start point's polar angle with it: sets PolarStartTheta.</summary>
internal static class SingletonHolder4925 { public static void bxrn(ArcSegment arc, double value) => arc.PolarStartTheta = value; }
/// <summary>UpdateAngles stores the end point's polar angle with it: sets PolarEndTheta.</summary>
internal static class SingletonHolder4935 { public static void bxrp(ArcSegment arc, double value) => arc.PolarEndTheta = value; }
/// <summary>The clips and SplitAt refuse a point outside the arc's sweep: ArcSegment.IsPointInside.</summary>
internal static class SingletonHolder4945 { public static bool bxrr(ArcSegment arc, ScaledPoint point) => arc.IsPointInside(point); }
/// <summary>The clips move an end, and SplitAt splits, at the point put onto the circle: Circle.GetClosestPoint.</summary>
internal static class SingletonHolder4955 { public static ScaledPoint bxrt(ArcSegment arc, ScaledPoint point) => arc.GetClosestPoint(point); }
/// <summary>SplitAt builds each piece from a center, radius, start, end and direction: the ArcSegment constructor with those parameters.</summary>
internal static class SingletonHolder4965 { public static ArcSegment bxrv(ScaledPoint center, double radius, ScaledPoint start, ScaledPoint end, ArcDirection direction) => new ArcSegment(center, radius, start, end, direction); }
/// <summary>UpdateAngles stores it as a point's theta, IsPointInside subtracts the start theta from it: Circle.GetPolarRadians.</summary>
internal static class SingletonHolder4975 { public static double bxrx(ArcSegment arc, ScaledPoint point) => arc.GetPolarRadians(point); }
/// <summary>"The stored length is the absolute sweep multiplied by" the radius: sets Length.</summary>
internal static class SingletonHolder4985 { public static void bxrz(ArcSegment arc, double value) => arc.Length = value; }
/// <summary>TryFitArc's "three-point construction" from the circle, first, middle and last points: ArcSegment.TryCreateFromThreePoints.</summary>
internal static class SingletonHolder4995 { public static bool bxsb(Circle circle, ScaledPoint start, ScaledPoint mid, ScaledPoint end, ArcSegment arc, double approximateLength, double pathTolerancePercent) => ArcSegment.TryCreateFromThreePoints(circle, start, mid, end, arc, approximateLength, pathTolerancePercent); }
/// <summary>TryFitArc's last step, "every point also passes the on-arc check": ArcSegment.CheckPointsOnArc.</summary>
internal static class SingletonHolder5005 { public static bool bxsd(ArcSegment arc, List<ScaledPoint> points) => ArcSegment.CheckPointsOnArc(arc, points); }
/// <summary>Its callers compare the angles of the start, middle and end points around the circle: Circle.GetPolarRadians.</summary>
internal static class SingletonHolder5015 { public static double bxsf(Circle circle, ScaledPoint point) => circle.GetPolarRadians(point); }
/// <summary>TryCreateFromThreePoints marks the built arc valid: sets IsArc.</summary>
internal static class SingletonHolder5025 { public static void bxsh(ArcSegment arc, bool value) => arc.IsArc = value; }
/// <summary>TryCreateFromThreePoints stores the inferred direction: sets Direction.</summary>
internal static class SingletonHolder5035 { public static void bxsj(ArcSegment arc, ArcDirection value) => arc.Direction = value; }
/// <summary>TryCreateFromThreePoints stores its start point: sets StartPoint.</summary>
internal static class SingletonHolder5045 { public static void bxsl(ArcSegment arc, ScaledPoint value) => arc.StartPoint = value; }
/// <summary>TryCreateFromThreePoints stores its end point: sets EndPoint.</summary>
internal static class SingletonHolder5055 { public static void bxsn(ArcSegment arc, ScaledPoint value) => arc.EndPoint = value; }
/// <summary>TryCreateFromThreePoints stores the radius times the sweep, checked against approximateLength: sets Length.</summary>
internal static class SingletonHolder5065 { public static void bxsp(ArcSegment arc, double value) => arc.Length = value; }
/// <summary>TryCreateFromThreePoints stores the (signed) sweep maxRadians: sets AngleRadians.</summary>
internal static class SingletonHolder5075 { public static void bxsr(ArcSegment arc, double value) => arc.AngleRadians = value; }
/// <summary>TryCreateFromThreePoints stores the start point's polar angle: sets PolarStartTheta.</summary>
internal static class SingletonHolder5085 { public static void bxst(ArcSegment arc, double value) => arc.PolarStartTheta = value; }
/// <summary>TryCreateFromThreePoints stores the end point's polar angle: sets PolarEndTheta.</summary>
internal static class SingletonHolder5095 { public static void bxsv(ArcSegment arc, double value) => arc.PolarEndTheta = value; }
/// <summary>CheckPointsOnArc "starts from the arc's first theta": PolarStartTheta.</summary>
internal static class SingletonHolder5105 { public static double bxsx(ArcSegment arc) => arc.PolarStartTheta; }
/// <summary>CheckPointsOnArc takes the start direction from it less the center: StartPoint.</summary>
internal static class SingletonHolder5115 { public static ScaledPoint bxsz(ArcSegment arc) => arc.StartPoint; }
/// <summary>CheckPointsOnArc takes the end direction from it less the center: EndPoint.</summary>
internal static class SingletonHolder5125 { public static ScaledPoint bxtb(ArcSegment arc) => arc.EndPoint; }
/// <summary>CheckPointsOnArc uses it as "the stored end theta": PolarEndTheta.</summary>
internal static class SingletonHolder5135 { public static double bxtd(ArcSegment arc) => arc.PolarEndTheta; }
/// <summary>CheckPointsOnArc fails when a chord meets a ray from the center along a direction: ArcSegment.RayIntersectsSegment, whose parameters these are.</summary>
internal static class SingletonHolder5145 { public static bool bxtf(ScaledPoint origin, double dirX, double dirY, ScaledPoint start, ScaledPoint end) => ArcSegment.RayIntersectsSegment(origin, dirX, dirY, start, end); }
/// <summary>CalcArcRadian gives a full turn when the result is shorter than a threshold, i.e. when the start and end vectors match: their difference (Vector3d.Subtract, its only vector-from-two-vectors operation).</summary>
internal static class SingletonHolder5155 { public static Vector3d bxth(Vector3d a, Vector3d b) => a.Subtract(b); }
/// <summary>CalcArcRadius returns it of the start-to-center vector: its length, Vector3d.Norm.</summary>
internal static class SingletonHolder5165 { public static double bxtj(Vector3d vector) => vector.Norm(); }
/// <summary>The second argument of atan2(cross, ...), the signed angle between two vectors: their dot product.</summary>
internal static class SingletonHolder5175 { public static double bxtl(Vector3d a, Vector3d b) => a.Dot(b); }
/// <summary>CalcArcLength's "radius-like first factor" of the start and center: ArcSegment.CalcArcRadius.</summary>
internal static class SingletonHolder5185 { public static double bxtn(Vector3d startPos, Vector3d centerPos) => ArcSegment.CalcArcRadius(startPos, centerPos); }
/// <summary>CalcArcLength's "angle from the second call" of start, end, center and direction: ArcSegment.CalcArcRadian.</summary>
internal static class SingletonHolder5195 { public static double bxtp(Vector3d startPos, Vector3d endPos, Vector3d centerPos, bool isCcw) => ArcSegment.CalcArcRadian(startPos, endPos, centerPos, isCcw); }
