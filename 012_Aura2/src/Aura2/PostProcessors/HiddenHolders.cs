// Labelled stand-ins for the scrambled helper classes that the post-processor blocks call: their
// member names show nothing of what they compute, so each call throws NotSupportedException naming
// the member (see HiddenMember in src/HiddenValues.cs).

using System.Collections.Generic;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;

internal static class SingletonHolder4304 { public static ArcSegment bxmt() => throw HiddenMember.Of("SingletonHolder4304.bxmt"); }
internal static class SingletonHolder4324 { public static Circle bxmx() => throw HiddenMember.Of("SingletonHolder4324.bxmx"); }
internal static class SingletonHolder4344 { public static bool bxnb(List<ScaledPoint> points, ArcSegment arc, Circle circle, double approximateLength, double maxRadius, double tolerance, double pathTolerancePercent) => throw HiddenMember.Of("SingletonHolder4344.bxnb"); }
internal static class SingletonHolder4354 { public static ArcDirection bxnd(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder4354.bxnd"); }
internal static class SingletonHolder4574 { public static ScaledPoint bxov(Circle circle) => throw HiddenMember.Of("SingletonHolder4574.bxov"); }
internal static class SingletonHolder4584 { public static double bxox(Circle circle) => throw HiddenMember.Of("SingletonHolder4584.bxox"); }
internal static class SingletonHolder4624 { public static void bxpf(ArcSegment arc, ScaledPoint value) => throw HiddenMember.Of("SingletonHolder4624.bxpf"); }
internal static class SingletonHolder4634 { public static void bxph(ArcSegment arc, double value) => throw HiddenMember.Of("SingletonHolder4634.bxph"); }
internal static class SingletonHolder4644 { public static bool bxpj(List<ScaledPoint> points, double maxRadius, double tolerance, Circle circle) => throw HiddenMember.Of("SingletonHolder4644.bxpj"); }
internal static class SingletonHolder4674 { public static ScaledPoint bxpp(Circle circle) => throw HiddenMember.Of("SingletonHolder4674.bxpp"); }
internal static class SingletonHolder4684 { public static double bxpr(Circle circle) => throw HiddenMember.Of("SingletonHolder4684.bxpr"); }
internal static class SingletonHolder4734 { public static double bxqb(Vector3d vector) => throw HiddenMember.Of("SingletonHolder4734.bxqb"); }
internal static class SingletonHolder4744 { public static double bxqd(Vector3d vector) => throw HiddenMember.Of("SingletonHolder4744.bxqd"); }
internal static class SingletonHolder4754 { public static Vector3d bxqf(double x, double y, double z) => throw HiddenMember.Of("SingletonHolder4754.bxqf"); }
internal static class SingletonHolder4774 { public static void bxqj(ArcSegment arc, bool value) => throw HiddenMember.Of("SingletonHolder4774.bxqj"); }
internal static class SingletonHolder4785 { public static void bxql(ArcSegment arc, ArcDirection value) => throw HiddenMember.Of("SingletonHolder4785.bxql"); }
internal static class SingletonHolder4795 { public static void bxqn(ArcSegment arc, ScaledPoint value) => throw HiddenMember.Of("SingletonHolder4795.bxqn"); }
internal static class SingletonHolder4805 { public static void bxqp(ArcSegment arc, ScaledPoint value) => throw HiddenMember.Of("SingletonHolder4805.bxqp"); }
internal static class SingletonHolder4815 { public static bool bxqr(ref ScaledPoint a, ScaledPoint b) => throw HiddenMember.Of("SingletonHolder4815.bxqr"); }
internal static class SingletonHolder4825 { public static void bxqt(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder4825.bxqt"); }
internal static class SingletonHolder4835 { public static bool bxqv(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder4835.bxqv"); }
internal static class SingletonHolder4845 { public static bool bxqx(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder4845.bxqx"); }
internal static class SingletonHolder4855 { public static ScaledPoint bxqz(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder4855.bxqz"); }
internal static class SingletonHolder4865 { public static ScaledPoint bxrb(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder4865.bxrb"); }
internal static class SingletonHolder4875 { public static ArcDirection bxrd(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder4875.bxrd"); }
internal static class SingletonHolder4885 { public static double bxrf(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder4885.bxrf"); }
internal static class SingletonHolder4895 { public static void bxrh(ArcSegment arc, double value) => throw HiddenMember.Of("SingletonHolder4895.bxrh"); }
internal static class SingletonHolder4905 { public static double bxrj(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder4905.bxrj"); }
internal static class SingletonHolder4915 { public static double bxrl(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder4915.bxrl"); }
internal static class SingletonHolder4925 { public static void bxrn(ArcSegment arc, double value) => throw HiddenMember.Of("SingletonHolder4925.bxrn"); }
internal static class SingletonHolder4935 { public static void bxrp(ArcSegment arc, double value) => throw HiddenMember.Of("SingletonHolder4935.bxrp"); }
internal static class SingletonHolder4945 { public static bool bxrr(ArcSegment arc, ScaledPoint point) => throw HiddenMember.Of("SingletonHolder4945.bxrr"); }
internal static class SingletonHolder4955 { public static ScaledPoint bxrt(ArcSegment arc, ScaledPoint point) => throw HiddenMember.Of("SingletonHolder4955.bxrt"); }
internal static class SingletonHolder4965 { public static ArcSegment bxrv(ScaledPoint center, double radius, ScaledPoint start, ScaledPoint end, ArcDirection direction) => throw HiddenMember.Of("SingletonHolder4965.bxrv"); }
internal static class SingletonHolder4975 { public static double bxrx(ArcSegment arc, ScaledPoint point) => throw HiddenMember.Of("SingletonHolder4975.bxrx"); }
internal static class SingletonHolder4985 { public static void bxrz(ArcSegment arc, double value) => throw HiddenMember.Of("SingletonHolder4985.bxrz"); }
internal static class SingletonHolder4995 { public static bool bxsb(Circle circle, ScaledPoint start, ScaledPoint mid, ScaledPoint end, ArcSegment arc, double approximateLength, double pathTolerancePercent) => throw HiddenMember.Of("SingletonHolder4995.bxsb"); }
internal static class SingletonHolder5005 { public static bool bxsd(ArcSegment arc, List<ScaledPoint> points) => throw HiddenMember.Of("SingletonHolder5005.bxsd"); }
internal static class SingletonHolder5015 { public static double bxsf(Circle circle, ScaledPoint point) => throw HiddenMember.Of("SingletonHolder5015.bxsf"); }
internal static class SingletonHolder5025 { public static void bxsh(ArcSegment arc, bool value) => throw HiddenMember.Of("SingletonHolder5025.bxsh"); }
internal static class SingletonHolder5035 { public static void bxsj(ArcSegment arc, ArcDirection value) => throw HiddenMember.Of("SingletonHolder5035.bxsj"); }
internal static class SingletonHolder5045 { public static void bxsl(ArcSegment arc, ScaledPoint value) => throw HiddenMember.Of("SingletonHolder5045.bxsl"); }
internal static class SingletonHolder5055 { public static void bxsn(ArcSegment arc, ScaledPoint value) => throw HiddenMember.Of("SingletonHolder5055.bxsn"); }
internal static class SingletonHolder5065 { public static void bxsp(ArcSegment arc, double value) => throw HiddenMember.Of("SingletonHolder5065.bxsp"); }
internal static class SingletonHolder5075 { public static void bxsr(ArcSegment arc, double value) => throw HiddenMember.Of("SingletonHolder5075.bxsr"); }
internal static class SingletonHolder5085 { public static void bxst(ArcSegment arc, double value) => throw HiddenMember.Of("SingletonHolder5085.bxst"); }
internal static class SingletonHolder5095 { public static void bxsv(ArcSegment arc, double value) => throw HiddenMember.Of("SingletonHolder5095.bxsv"); }
internal static class SingletonHolder5105 { public static double bxsx(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder5105.bxsx"); }
internal static class SingletonHolder5115 { public static ScaledPoint bxsz(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder5115.bxsz"); }
internal static class SingletonHolder5125 { public static ScaledPoint bxtb(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder5125.bxtb"); }
internal static class SingletonHolder5135 { public static double bxtd(ArcSegment arc) => throw HiddenMember.Of("SingletonHolder5135.bxtd"); }
internal static class SingletonHolder5145 { public static bool bxtf(ScaledPoint origin, double dirX, double dirY, ScaledPoint start, ScaledPoint end) => throw HiddenMember.Of("SingletonHolder5145.bxtf"); }
internal static class SingletonHolder5155 { public static Vector3d bxth(Vector3d a, Vector3d b) => throw HiddenMember.Of("SingletonHolder5155.bxth"); }
internal static class SingletonHolder5165 { public static double bxtj(Vector3d vector) => throw HiddenMember.Of("SingletonHolder5165.bxtj"); }
internal static class SingletonHolder5175 { public static double bxtl(Vector3d a, Vector3d b) => throw HiddenMember.Of("SingletonHolder5175.bxtl"); }
internal static class SingletonHolder5185 { public static double bxtn(Vector3d startPos, Vector3d centerPos) => throw HiddenMember.Of("SingletonHolder5185.bxtn"); }
internal static class SingletonHolder5195 { public static double bxtp(Vector3d startPos, Vector3d endPos, Vector3d centerPos, bool isCcw) => throw HiddenMember.Of("SingletonHolder5195.bxtp"); }
