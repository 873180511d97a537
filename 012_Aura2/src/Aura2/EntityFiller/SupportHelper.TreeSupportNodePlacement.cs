/*
 * Selects overhang regions whose grouped or individual measure exceeds a minimum, then places
 * tree-support nodes along or inside region outlines. Node creation always goes through a
 * caller-supplied delegate, so these methods only choose positions and then mark or retype the
 * nodes it returns. CollectOverhangRegionsAboveThreshold keeps its working lists on an
 * OverhangGraph object and a TraversalState object that reads them. Points are placed three ways:
 * at vertices where the path turns sharply, at evenly spaced fractions along each contour and
 * hole, and at given points that lie inside an inward-shrunk outline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.TreeGeometry;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        // 轮廓搜索 + BFS连通域
        private static HashSet<OverhangRegion> CollectOverhangRegionsAboveThreshold(List<OverhangRegion> 悬空区域列表, double 悬空面积最小值, long 悬空面积精度)
        {
            // This method overwrites batm, batk and batl on this object before any read, so the
            // BFS below works only on what this call set.
            OverhangGraph 图 = SingletonHolder4307.cwdo();
            var 结果 = new HashSet<OverhangRegion>();

            // Null or empty input returns an empty set, and the fallback pass at the end is
            // skipped too.
            if (悬空区域列表 == null || 悬空区域列表.Count == 0)
            {
                return 结果;
            }

            // Each kept entry is a pair whose First is the original region, which is what gets
            // added to the result.
            图.batm = 悬空区域列表
                .Where(DelegateCache2.Instance.IsOverhangNotClosed)
                .Select(DelegateCache2.Instance.PairOverhangWithPaths)
                .Where(DelegateCache2.Instance.HasMultiplePaths)
                .ToList();

            // The visited flags, batm and batl all share one index: batl[i] is bato applied to
            // batm[i].
            var 访问 = new bool[图.batm.Count];
            // A negative precision is clamped to zero.
            图.batk = Math.Max(0L, 悬空面积精度);
            图.batl = 图.batm.Select(图.bato).ToList();

            // Each index not yet reached starts a new component. Indexes are marked when enqueued,
            // so none is queued twice.
            for (int 起始 = 0; 起始 < 图.batm.Count; 起始++)
            {
                if (访问[起始]) continue;

                // BFS
                var 连通分量 = new List<int>();
                var 队列 = new Queue<int>();
                访问[起始] = true;
                队列.Enqueue(起始);

                while (队列.Count > 0)
                {
                    var 当前 = 队列.Dequeue();
                    连通分量.Add(当前);

                    // Each candidate index is stored in batp before batr is evaluated. Every
                    // dequeued index scans all batm entries, so the search costs quadratic time in
                    // the number of entries.
                    TraversalState 遍历 = SingletonHolder4317.cwdq();
                    遍历.batq = 图;
                    遍历.batp = 0;
                    while (遍历.batp < 遍历.batq.batm.Count)
                    {
                        if (!访问[遍历.batp] && 遍历.batq.batl[当前].Any(遍历.batr))
                        {
                            访问[遍历.batp] = true;
                            队列.Enqueue(遍历.batp);
                        }
                        遍历.batp += 1;
                    }
                }

                // 计算面积
                if (连通分量.Sum(图.bato) > 悬空面积最小值)
                {
                    foreach (var 索引 in 连通分量)
                    {
                        结果.Add(图.batm[索引].First);
                    }
                }
            }

            // 补充其余区域
            foreach (var A in 悬空区域列表.Where(DelegateCache2.Instance.IsOverhangValid))
            {
                if (SingletonHolder3417.cvws(SingletonHolder3247.cvvk(SingletonHolder2987.cvtk(A))) > 悬空面积最小值)
                {
                    结果.Add(A);
                }
            }

            return 结果;
        }

        private static List<List<ScaledPoint>> GatherRegionPolygons(OverhangRegion 区域)
        {
            var 所有 = new List<List<ScaledPoint>>();
            // A null region gives an empty list. Outer paths and hole paths are each read only
            // when their guard accessor returns non-null, and each uses its own filter.
            if (区域 != null && SingletonHolder3177.cvuw(区域) != null)
            {
                所有.AddRange(SingletonHolder2677.cvra(区域).Where(DelegateCache2.Instance.IsPathShort));
            }
            if (区域 != null && SingletonHolder4327.cwds(区域) != null)
            {
                foreach (var 孔 in SingletonHolder2707.cvrg(区域))
                {
                    if (孔 != null)
                    {
                        所有.AddRange(孔.Where(DelegateCache2.Instance.IsPathTooShort));
                    }
                }
            }
            return 所有;
        }

        private static void AddSupportAlongPaths(OverhangRegion 区域, List<List<ScaledPoint>> 轮廓, Func<ScaledPoint, List<List<ScaledPoint>>, double, bool, bool, SupportNode> 获取支撑节点, double 来自顶层距离, bool 贴底, CancellationToken 取消令牌, double 角度阈值 = 135.0)
        {
            取消令牌.ThrowIfCancellationRequested();
            if (区域 == null || SingletonHolder2677.cvra(区域) == null) return;

            // The cosine threshold is computed once per call from the angle threshold, which
            // defaults to 135, and shared constants.
            double 余弦角度 = Math.Cos((ConstantProvider.NumericConstants(58) - 角度阈值) * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58));

            if (SingletonHolder2677.cvra(区域).Any())
            {
                foreach (var 轮 in SingletonHolder2677.cvra(区域))
                {
                    取消令牌.ThrowIfCancellationRequested();
                    // Contours with fewer points than this constant are skipped.
                    // GenerateTreeSupportNodes and CountPointsAlongBranch apply the same minimum.
                    if (轮 == null || 轮.Count < ConstantProvider.GetConstant(8)) continue;
                    SingletonHolder4337.cwdu(轮, 轮廓, 获取支撑节点, 来自顶层距离, 贴底, 余弦角度, false);
                }
            }
        }

        private static int CountPointsAlongBranch(List<ScaledPoint> 轮, List<List<ScaledPoint>> 轮廓, Func<ScaledPoint, List<List<ScaledPoint>>, double, bool, bool, SupportNode> 获取支撑节点, double 来自顶层距离, bool 贴底, double 余弦角度, bool 随机)
        {
            if (轮 == null || 轮.Count < ConstantProvider.GetConstant(8)) return 0;

            int 候选 = 0;
            int n = 轮.Count;

            // The path is treated as closed: at i = 0 the previous point is the last one, and at
            // the last index the next point is the first.
            for (int i = 0; i < n; i++)
            {
                var curr = 轮[i];
                var prev = 轮[(i - 1 + n) % n];
                var next = 轮[(i + 1) % n];

                double 向量AX = curr.X - prev.X;
                double 向量AY = curr.Y - prev.Y;
                double 距离A = Math.Sqrt(向量AX * 向量AX + 向量AY * 向量AY);
                // Edges shorter than this constant are skipped, so repeated points never lead to a
                // division by a near-zero length.
                if (距离A < ConstantProvider.NumericConstants(48)) continue;
                向量AX /= 距离A;
                向量AY /= 距离A;

                double 向量BX = next.X - curr.X;
                double 向量BY = next.Y - curr.Y;
                double 距离B = Math.Sqrt(向量BX * 向量BX + 向量BY * 向量BY);
                if (距离B < ConstantProvider.NumericConstants(48)) continue;
                向量BX /= 距离B;
                向量BY /= 距离B;

                // The dot product of the two unit directions is the cosine of the turn. A straight
                // run gives 1 and a full reversal gives -1. A vertex is used only when the value
                // is below the threshold, and the negated comparison also rejects NaN.
                double 点积 = 向量AX * 向量BX + 向量AY * 向量BY;
                if (!(点积 < 余弦角度)) continue;

                // A null node from the delegate is not counted. Only nodes marked through cwdw add
                // to the returned total.
                var 节点 = 获取支撑节点(curr, 轮廓, 来自顶层距离, false, 贴底);
                if (节点 == null) continue;
                SingletonHolder4347.cwdw(节点, true);
                候选 += 1;
            }
            return 候选;
        }

        // 按连通域生成支撑
        private static void GenerateTreeSupportNodes(OverhangRegion 区域, List<List<ScaledPoint>> 轮廓, Func<ScaledPoint, List<List<ScaledPoint>>, double, bool, bool, SupportNode> 获取支撑节点, double 来自顶层距离, TreeSupportConfig 树支撑配置, bool 贴底, CancellationToken 取消令牌)
        {
            取消令牌.ThrowIfCancellationRequested();
            if (区域 == null || SingletonHolder2677.cvra(区域) == null) return;

            // Outer contours and hole paths go into one list and are then treated alike, both
            // filtered by the same point-count minimum.
            var 有效轮廓 = new List<List<ScaledPoint>>();
            foreach (var 轮 in SingletonHolder2677.cvra(区域))
            {
                if (轮 != null && 轮.Count >= ConstantProvider.GetConstant(8))
                {
                    有效轮廓.Add(轮);
                }
            }
            if (SingletonHolder2707.cvrg(区域) != null && SingletonHolder2707.cvrg(区域).Any())
            {
                foreach (var 孔 in SingletonHolder2707.cvrg(区域))
                {
                    if (孔 != null && 孔.Any())
                    {
                        foreach (var 孔点 in 孔)
                        {
                            if (孔点 != null && 孔点.Count >= ConstantProvider.GetConstant(8))
                            {
                                有效轮廓.Add(孔点);
                            }
                        }
                    }
                }
            }
            if (有效轮廓.Count == 0) return;

            // The spacing comes from the tree-support configuration.
            long 间距 = SingletonHolder2087.cvmm(SingletonHolder3897.cwak(树支撑配置));

            // 遍历每个连通域
            for (int 序号 = 0; 序号 < 有效轮廓.Count; 序号++)
            {
                取消令牌.ThrowIfCancellationRequested();
                var 连通 = 有效轮廓[序号];

                double 长度 = SingletonHolder4357.cwdy(连通);
                // Contours whose measured length is not above this constant are skipped, which
                // also keeps the step division below from dividing by zero.
                if (长度 <= ConstantProvider.NumericConstants(7)) continue;

                // The step is the spacing as a fraction of the contour length. For example, a
                // spacing of 2000 on a contour 10000 long gives a step of 0.2, so positions
                // advance by one fifth of the contour each time.
                double 步长 = 间距 / 长度;
                double 比例 = ConstantProvider.NumericConstants(7);

                // 沿轮廓等距生成支撑节点
                while (比例 < ConstantProvider.NumericConstants(2))
                {
                    取消令牌.ThrowIfCancellationRequested();
                    // The fraction is turned into a distance along the contour, and the point
                    // found there gets z = 0.
                    double 距离 = SingletonHolder4367.cwea(比例 * 长度);
                    Point2D 位置 = SingletonHolder4377.cwec(连通, 距离);
                    var 点 = new ScaledPoint(位置.X, 位置.Y, 0L);
                    // The node returned here is discarded; only its creation through the delegate
                    // matters.
                    获取支撑节点(点, 轮廓, 来自顶层距离, false, 贴底);
                    比例 += 步长;
                }
            }
        }

        private static void PlaceTreeNodesInsideOutline(OverhangRegion 区域, List<List<ScaledPoint>> 轮廓, List<ScaledPoint> 状态线, Func<ScaledPoint, List<List<ScaledPoint>>, double, bool, bool, SupportNode> 获取支撑节点, double 来自顶层距离, long 收缩距离, bool 贴底, CancellationToken 取消令牌)
        {
            取消令牌.ThrowIfCancellationRequested();

            var 边界 = SingletonHolder4387.cwee(轮廓);
            if (边界 == null) return;
            // The outline's bounding box is shrunk by the shrink distance on every side.
            var 收缩边界 = SingletonHolder4305.bzcy(
                new ScaledPoint(SingletonHolder4265.bzcq(边界).X + 收缩距离, SingletonHolder4265.bzcq(边界).Y + 收缩距离, 0L),
                new ScaledPoint(SingletonHolder4275.bzcs(边界).X - 收缩距离, SingletonHolder4275.bzcs(边界).Y - 收缩距离, 0L));

            // The outline is offset inward by the shrink distance with round joins. If the offset
            // leaves no paths, no nodes are placed.
            PathsD 已偏移区 = SingletonHolder2317.cvog(SingletonHolder2277.cvny(new[] { 轮廓 }), -DeltaConverter.cuig(收缩距离), TreeJoinType.Round, ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(7), ConstantProvider.GetConstant(18));
            if (已偏移区 == null || SingletonHolder2167.cvnc(已偏移区) == 0) return;

            // The box test runs first, and only points that also lie inside the offset area under
            // the non-zero fill rule get a node.
            foreach (var 点 in 状态线)
            {
                取消令牌.ThrowIfCancellationRequested();
                if (!SingletonHolder4397.cweg(收缩边界, 点)) continue;
                if (!SingletonHolder3567.cvxw(已偏移区, SingletonHolder3557.cvxu(点, 0, 0), TreeFillRule.NonZero)) continue;
                var 节点 = 获取支撑节点(点, 轮廓, 来自顶层距离, false, 贴底);
                if (节点 != null)
                {
                    // Each returned node gets the default value of TreeNodeType.
                    SingletonHolder4197.cwcs(节点, default(TreeNodeType));
                }
            }
        }
    }
}
