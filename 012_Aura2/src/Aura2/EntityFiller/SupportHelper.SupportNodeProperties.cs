/*
 * Holds the data passed through support generation. SmoothNodesResult carries an average movement
 * and a timing. DrawCirclesResult maps each SupportLayerData to its support polygons and open
 * lines, with totals. SupportNode is one node of the support tree at a given layer. Every
 * SupportNode constructor first sets the same defaults and takes a new Id from a static counter
 * shared across threads, then overwrites only the fields its arguments cover. CalculateRadius
 * widens a node with its distance below the top, and CalculateMaxMoveDistance computes the
 * per-layer horizontal step once and then reuses it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Polygons = System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>;
using Anylines = System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>;

// CS1591: disable missing XML comment warnings if any
#pragma warning disable CS1591

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        #region 数据结构定义

        /// <summary>
        /// 平滑优化结果
        /// </summary>
        public partial class SmoothNodesResult
        {
            /// <summary>
            /// 平均移动距离(微米)
            /// </summary>
            public double AverageMovementDistanceUM
            {
                // Plain pass-through with no validation or unit conversion, so the value stays in
                // whatever micrometre figure the caller stored.
                get { return averageMovementDistanceUM; }
                set { averageMovementDistanceUM = value; }
            }

            /// <summary>
            /// 处理耗时
            /// </summary>
            public TimeSpan ProcessingTime
            {
                // Stored as given; nothing here measures the time itself, so the producer of the
                // result must fill it in.
                get { return processingTime; }
                set { processingTime = value; }
            }
        }

        /// <summary>
        /// 支撑生成结果
        /// </summary>
        public class DrawCirclesResult
        {
            /// <summary>
            /// 是否成功生成支撑
            /// </summary>
            public bool Success { get; set; }

            /// <summary>
            /// 错误信息（如果失败）
            /// </summary>
            public string ErrorMessage { get; set; }

            /// <summary>
            /// 支撑区域 (按层组织的轮廓点)
            /// </summary>
            public Dictionary<SupportLayerData, (List<Polygons> SupportAreas, List<Anylines> AnyLines)> SupportAreas { get; set; }

            /// <summary>
            /// 总层数
            /// </summary>
            public int TotalLayers { get; set; }

            /// <summary>
            /// 总支撑面积(平方微米)
            /// </summary>
            public double TotalSupportAreaUM2 { get; set; }

            /// <summary>
            /// 界面支撑面积(平方微米)
            /// </summary>
            public double TotalInterfaceAreaUM2 { get; set; }

            /// <summary>
            /// 处理耗时
            /// </summary>
            public TimeSpan ProcessingTime { get; set; }
        }

        /// <summary>
        /// 支撑节点数据结构
        /// </summary>
        public partial class SupportNode : ICloneable, IEquatable<SupportNode>
        {
            private bool isUnsupportedLeaf;
            /// <summary>
            /// Static, so one value is shared by every node and every thread; it starts at 0 unless
            /// assigned.
            /// </summary>
            private static double diameterAngleScaleCoefficient;

            public static readonly SupportNode NoParent;

            /// <summary>
            /// Static counter behind GetNextId; it starts at 0, so the first Id handed out is 1.
            /// </summary>
            private static int InitialCount;
            private int id;
            /// <summary>
            /// Micrometre coordinates, while radius, heights and distances below are in
            /// millimetres; mixing them needs an explicit conversion.
            /// </summary>
            private Point2D positionUM;
            /// <summary>
            /// Set to the same argument as positionUM by the constructors that take a position, and
            /// not changed when PositionUM is later reassigned.
            /// </summary>
            private Point2D originalPositionUM;
            private Point2D movementUM;
            private Point2D mergePositionUM;
            private Point2D skinDirection;
            /// <summary>
            /// Stays 0 unless a constructor receives a radius or a caller assigns one;
            /// CalculateRadius returns its value without storing it here.
            /// </summary>
            private double radiusMM;
            /// <summary>
            /// A value of 0 or less means not yet computed; CalculateMaxMoveDistance fills it once
            /// and returns it afterwards.
            /// </summary>
            private double maxMoveDistanceMM;
            private int layerIndex;
            private int objectLayerIndex;
            private int distanceToTopLayerCount;
            private double distanceToTopMM;
            private double printZMM;
            private double heightMM;
            private int distance;
            private int supportRoofLayerCountBelow;
            private bool toBuildplate;
            private TreeNodeType type;
            private ExPolygon supportArea;
            private Polygons overhang;
            private double originAreaMM2;
            private bool valid;
            private bool fading;
            private bool isProcessed;
            private bool isCorner;
            private bool needExtraWall;
            private bool isSharpTail;
            private NodeStatus status;
            private bool visited;
            private SupportNode parent;
            /// <summary>
            /// Kept apart from the single parent field; each constructor starts it as an empty
            /// list, not null.
            /// </summary>
            private List<SupportNode> parents;
            private SupportNode child;
            private List<SupportNode> mergedNeighbors;
            /// <summary>
            /// Every constructor sets this to 2.0, so a node never starts at the type default of 0.
            /// </summary>
            private double weight;
            private int priority;
            private string tag;
            private Dictionary<string, object> customData;
            private double? optionalRadiusMM;

            public bool IsUnsupportedLeaf
            {
                get { return isUnsupportedLeaf; }
                set { isUnsupportedLeaf = value; }
            }

            /// <summary>
            /// Project-wide factor used to calculate the node radius
            /// </summary>
            public static double DiameterAngleScaleCoefficient
            {
                // Changing this affects later CalculateRadius calls on all nodes at once,
                // including nodes already built.
                get { return diameterAngleScaleCoefficient; }
                set { diameterAngleScaleCoefficient = value; }
            }

            /// <summary>
            /// get next support id
            /// 获取下一个支撑ID
            /// </summary>
            /// <returns></returns>
            public static int GetNextId()
            {
                // 线程安全地递增ID
                return Interlocked.Increment(ref InitialCount);
            }

            /// <summary>
            /// reset Support ID counter
            /// 重置支撑ID计数器
            /// </summary>
            public static void ResetIdCounter()
            {
                // Plain assignment; nodes created after a reset can get Ids that nodes created
                // before it already hold.
                InitialCount = 0;
            }

            /// <summary>
            /// Id:get Support ID
            /// </summary>
            public int Id
            {
                // The setter is public, so a caller can replace the counter-issued Id, and
                // uniqueness then depends on that caller.
                get { return id; }
                set { id = value; }
            }

            /// <summary>
            /// Position to current node ;PositionUM:currentX, currentY (the X/Y position of the current node)
            /// </summary>
            public Point2D PositionUM
            {
                // Only the stored value changes; OriginalPositionUM and MovementUM are not updated
                // to match.
                get { return positionUM; }
                set { positionUM = value; }
            }

            /// <summary>
            /// OriginalPositionUM: the original X/Y position of the node
            /// </summary>
            public Point2D OriginalPositionUM
            {
                get { return originalPositionUM; }
                set { originalPositionUM = value; }
            }

            /// <summary>
            /// MovementUM:movementX, movementY (X/Y direction movement)
            /// </summary>
            public Point2D MovementUM
            {
                get { return movementUM; }
                set { movementUM = value; }
            }

            /// <summary>
            /// Position for merge geo;MergePositionUM:mergeX, mergeY
            /// </summary>
            public Point2D MergePositionUM
            {
                get { return mergePositionUM; }
                set { mergePositionUM = value; }
            }

            /// <summary>
            /// Face direction normal
            /// </summary>
            public Point2D SkinDirection
            {
                get { return skinDirection; }
                set { skinDirection = value; }
            }

            /// <summary>
            /// get radius mm
            /// </summary>
            public double RadiusMM
            {
                get { return radiusMM; }
                set { radiusMM = value; }
            }

            /// <summary>
            /// The maximum distance the node can move horizontally
            /// </summary>
            public double MaxMoveDistanceMM
            {
                // Assigning 0 here makes the next CalculateMaxMoveDistance call recompute the
                // value from its arguments.
                get { return maxMoveDistanceMM; }
                set { maxMoveDistanceMM = value; }
            }

            /// <summary>
            /// get Z index about supportMaterial
            /// </summary>
            public int LayerIndex
            {
                // Constructors given a layer set both this and ObjectLayerIndex to it; the default
                // constructor and the copy constructor with a null source leave both at 0.
                get { return layerIndex; }
                set { layerIndex = value; }
            }

            /// <summary>
            /// get Z index about object
            /// </summary>
            public int ObjectLayerIndex
            {
                get { return objectLayerIndex; }
                set { objectLayerIndex = value; }
            }

            /// <summary>
            /// distance to top (logical): integer layer count
            /// </summary>
            public int DistanceToTopLayerCount
            {
                // A count of layers, kept separately from DistanceToTopMM; CalculateRadius reads
                // only the millimetre value.
                get { return distanceToTopLayerCount; }
                set { distanceToTopLayerCount = value; }
            }

            /// <summary>
            /// actual distance to top in MM (Z height)
            /// </summary>
            public double DistanceToTopMM
            {
                get { return distanceToTopMM; }
                set { distanceToTopMM = value; }
            }

            /// <summary>
            /// actual printing Z (MM)
            /// </summary>
            public double PrintZMM
            {
                get { return printZMM; }
                set { printZMM = value; }
            }

            /// <summary>
            /// physical height in MM
            /// </summary>
            public double HeightMM
            {
                get { return heightMM; }
                set { heightMM = value; }
            }

            /// <summary>
            /// get distance 
            /// </summary>
            public int Distance
            {
                get { return distance; }
                set { distance = value; }
            }

            /// <summary>
            /// get SupportRoof Layer Count
            /// </summary>
            public int SupportRoofLayerCountBelow
            {
                get { return supportRoofLayerCountBelow; }
                set { supportRoofLayerCountBelow = value; }
            }

            /// <summary>
            /// get node is to Buildplate
            /// </summary>
            public bool ToBuildplate
            {
                get { return toBuildplate; }
                set { toBuildplate = value; }
            }

            /// <summary>
            /// get node Type
            /// </summary>
            public TreeNodeType Type
            {
                get { return type; }
                set { type = value; }
            }

            /// <summary> 
            /// (sub-)area that must be supported 
            /// 当前节点必须要支撑的区域 
            /// </summary> 
            public ExPolygon SupportArea
            {
                get { return supportArea; }
                set { supportArea = value; }
            }

            /// <summary> 
            /// the overhang affecting this node
            /// 影响此节点的悬垂区域
            /// </summary> 
            public Polygons Overhang
            {
                get { return overhang; }
                set { overhang = value; }
            }

            /// <summary>
            /// the Origin Area
            /// </summary>
            public double OriginAreaMM2
            {
                get { return originAreaMM2; }
                set { originAreaMM2 = value; }
            }

            /// <summary>
            /// Support area MM2
            /// 支撑区域面积
            /// </summary> 
            public double SupportAreaMM2
            {
                // Recomputed from SupportArea on every read rather than cached, so it follows any
                // later change to the area.
                get
                {
                    // The property pattern also fails when Contour is null, so a missing area, a
                    // null contour and an empty contour all give 0.
                    if (SupportArea == null || !(SupportArea.Contour is { Count: > 0 }))
                        return 0.0;

                    try
                    {
                        // The value from Area() is returned as it comes, with no unit scaling;
                        // negative values are not clamped.
                        return (double)SupportArea.Area();
                    }
                    catch
                    {
                        // Any exception from Area() is swallowed and reported as zero area, so a
                        // bad polygon looks the same as an empty one.
                        return 0.0;
                    }
                }
            }

            /// <summary>
            /// 验证支撑节点
            /// </summary>
            public bool Valid
            {
                get { return valid; }
                set { valid = value; }
            }

            public bool Fading
            {
                get { return fading; }
                set { fading = value; }
            }

            /// <summary>
            /// Has this node been processed?
            /// 此节点是否已经被处理过
            /// </summary>
            public bool IsProcessed
            {
                get { return isProcessed; }
                set { isProcessed = value; }
            }

            /// <summary>
            /// 节点是否为角部
            /// </summary>
            public bool IsCorner
            {
                get { return isCorner; }
                set { isCorner = value; }
            }

            /// <summary>
            /// 节点是否需要额外的支撑墙
            /// </summary>
            public bool NeedExtraWall
            {
                get { return needExtraWall; }
                set { needExtraWall = value; }
            }

            /// <summary>
            /// sharpTail When the tip merge bends sharply
            /// </summary>
            public bool IsSharpTail
            {
                get { return isSharpTail; }
                set { isSharpTail = value; }
            }

            /// <summary>
            /// Node status 节点状态
            /// </summary>
            public NodeStatus Status
            {
                get { return status; }
                set { status = value; }
            }

            /// <summary>
            /// 节点是否被访问过
            /// </summary>
            public bool Visited
            {
                get { return visited; }
                set { visited = value; }
            }

            /// <summary> 
            /// the parent node 当前节点的父节点
            /// </summary> 
            public SupportNode Parent
            {
                // Independent of Parents: setting this does not add to or clear the list, so the
                // two can disagree.
                get { return parent; }
                set { parent = value; }
            }

            /// <summary>
            /// 合并时的多父指针
            /// </summary>
            public List<SupportNode> Parents
            {
                // Each constructor starts this as an empty list, but the setter accepts null,
                // after which reads of it return null.
                get { return parents; }
                set { parents = value; }
            }

            /// <summary>
            /// Child node 指向子节点指针
            /// </summary>
            public SupportNode Child
            {
                get { return child; }
                set { child = value; }
            }

            /// <summary>
            /// 新生成的临近节点数组
            /// </summary>
            public List<SupportNode> MergedNeighbors
            {
                get { return mergedNeighbors; }
                set { mergedNeighbors = value; }
            }

            /// <summary>
            /// 节点权重
            /// </summary>
            public double Weight
            {
                get { return weight; }
                set { weight = value; }
            }

            /// <summary>
            /// 节点优先级
            /// </summary>
            public int Priority
            {
                get { return priority; }
                set { priority = value; }
            }

            /// <summary>
            /// string tag for debugging / markers
            /// </summary>
            public string Tag
            {
                get { return tag; }
                set { tag = value; }
            }

            /// <summary>
            /// store additional data
            /// </summary>
            public Dictionary<string, object> CustomData
            {
                // Each node gets its own dictionary, so entries added to one node are not seen by
                // another.
                get { return customData; }
                set { customData = value; }
            }

            /// <summary>
            /// 默认构造函数
            /// </summary>
            public SupportNode()
            {
                // The same block of defaults is repeated in every constructor; a new default has
                // to be added to each of them.
                PositionUM = new Point2D();
                OriginalPositionUM = new Point2D();
                MovementUM = new Point2D();
                SkinDirection = new Point2D();

                ToBuildplate = false;
                Valid = false;
                Parents = new List<SupportNode>();
                MergedNeighbors = new List<SupportNode>();
                Weight = 2.0;

                Tag = string.Empty;
                CustomData = new Dictionary<string, object>();
                // Each construction uses up exactly one counter value.
                Id = GetNextId();
            }

            /// <summary>
            /// 从位置和层索引构建节点
            /// </summary>
            /// <param name="positionUM">当前节点的位置</param>
            /// <param name="layerIndex">当前支撑层数索引</param>
            public SupportNode(Point2D positionUM, int layerIndex = 0)
            {
                // These placeholders are replaced further down by positionUM; they only matter if
                // a later step in this constructor fails.
                PositionUM = new Point2D();
                OriginalPositionUM = new Point2D();
                MovementUM = new Point2D();
                SkinDirection = new Point2D();

                ToBuildplate = false;
                Valid = false;
                Parents = new List<SupportNode>();
                MergedNeighbors = new List<SupportNode>();
                Weight = 2.0;
                Tag = string.Empty;
                CustomData = new Dictionary<string, object>();
                Id = GetNextId();

                // With layerIndex omitted, both layer fields become 0.
                PositionUM = positionUM;
                OriginalPositionUM = positionUM;
                LayerIndex = layerIndex;
                ObjectLayerIndex = layerIndex;
            }

            /// <summary>
            /// 增加半径参数的有参构造
            /// </summary>
            /// <param name="positionUM">当前节点的位置</param>
            /// <param name="layerIndex">当前支撑层数索引</param>
            /// <param name="radiusMM">节点半径</param>
            public SupportNode(Point2D positionUM, int layerIndex, double radiusMM)
            {
                PositionUM = new Point2D();
                OriginalPositionUM = new Point2D();
                MovementUM = new Point2D();
                SkinDirection = new Point2D();

                ToBuildplate = false;
                Valid = false;
                Parents = new List<SupportNode>();
                MergedNeighbors = new List<SupportNode>();
                Weight = 2.0;

                Tag = string.Empty;
                CustomData = new Dictionary<string, object>();
                Id = GetNextId();

                LayerIndex = layerIndex;     // ← 先设层号
                ObjectLayerIndex = layerIndex;
                RadiusMM = radiusMM;
                PositionUM = positionUM;
                OriginalPositionUM = positionUM;
                // Matches the field's default value; set explicitly only in this overload.
                Fading = false;
            }

            /// <summary>
            /// 含distanceToTop等参数的构造函数
            /// </summary>
            public SupportNode(
                Point2D positionUM,
                int distanceToTop,
                int layerIndex,
                int supportRoofLayersBelow,
                bool toBuildplate,
                SupportNode parent,
                double printZMM,
                double heightMM,
                double distanceToTopMM = 0.0,
                double radiusMM = 0.0)
            {
                PositionUM = new Point2D();
                OriginalPositionUM = new Point2D();
                MovementUM = new Point2D();
                SkinDirection = new Point2D();

                // Reset here, then overwritten by the toBuildplate argument further down.
                ToBuildplate = false;
                Valid = false;
                Parents = new List<SupportNode>();
                MergedNeighbors = new List<SupportNode>();
                Weight = 2.0;
                Tag = string.Empty;
                CustomData = new Dictionary<string, object>();
                Id = GetNextId();

                LayerIndex = layerIndex;
                ObjectLayerIndex = layerIndex;
                DistanceToTopLayerCount = distanceToTop;
                SupportRoofLayerCountBelow = supportRoofLayersBelow;
                DistanceToTopMM = distanceToTopMM;
                RadiusMM = radiusMM;
                PositionUM = positionUM;
                OriginalPositionUM = positionUM;
                PrintZMM = printZMM;
                ToBuildplate = toBuildplate;
                HeightMM = heightMM;
                // A null parent skips AddParent, so Parents stays empty; null is passed as
                // AddParent's second argument.
                if (parent != null)
                    AddParent(parent, null);
            }

            /// <summary>
            /// 带支撑区域的构造函数
            /// </summary>
            /// <param name="positionUM"></param>
            /// <param name="distanceToTop"></param>
            /// <param name="layerIndex"></param>
            /// <param name="supportRoofLayersBelow"></param>
            /// <param name="toBuildplate"></param>
            /// <param name="parent"></param>
            /// <param name="printZMM"></param>
            /// <param name="heightMM"></param>
            /// <param name="distanceToTopMM"></param>
            /// <param name="radiusMM"></param>
            /// <param name="supportArea"></param>
            public SupportNode(
                Point2D positionUM,
                int distanceToTop,
                int layerIndex,
                int supportRoofLayersBelow,
                bool toBuildplate,
                SupportNode parent,
                double printZMM,
                double heightMM,
                double distanceToTopMM = 0.0,
                double radiusMM = 0.0,
                ExPolygon supportArea = null)
            {
                // Required parameters match the overload above, so a call with exactly ten
                // arguments binds there; supplying supportArea, positionally or by name, selects
                // this one.
                PositionUM = new Point2D();
                OriginalPositionUM = new Point2D();
                MovementUM = new Point2D();
                SkinDirection = new Point2D();

                ToBuildplate = false;
                Valid = false;
                Parents = new List<SupportNode>();
                MergedNeighbors = new List<SupportNode>();
                Weight = 2.0;
                Tag = string.Empty;
                CustomData = new Dictionary<string, object>();
                Id = GetNextId();

                LayerIndex = layerIndex;
                // SupportAreaMM2 is derived from this on each read; passing null makes it report
                // 0.
                SupportArea = supportArea;
                DistanceToTopLayerCount = distanceToTop;
                RadiusMM = radiusMM;
                PositionUM = positionUM;
                HeightMM = heightMM;
                ToBuildplate = toBuildplate;
                ObjectLayerIndex = layerIndex;
                PrintZMM = printZMM;
                OriginalPositionUM = positionUM;
                DistanceToTopMM = distanceToTopMM;
                SupportRoofLayerCountBelow = supportRoofLayersBelow;
                if (parent != null)
                    AddParent(parent, null);
            }

            /// <summary>
            /// 从另一个SupportNode构建
            /// </summary>
            /// <param name="source"></param>
            public SupportNode(SupportNode source)
            {
                // Defaults are set before the null check, so a null source still yields a fully
                // initialised node.
                PositionUM = new Point2D();
                OriginalPositionUM = new Point2D();
                MovementUM = new Point2D();
                SkinDirection = new Point2D();

                ToBuildplate = false;
                Valid = false;

                // Collection expressions here create new empty lists, equivalent to the explicit
                // constructors used by the other overloads.
                Parents = [];
                MergedNeighbors = [];
                Weight = 2.0;
                Tag = string.Empty;
                CustomData = new Dictionary<string, object>();

                // With a null source the node keeps every default and takes a fresh Id, leaving
                // both layer fields at 0.
                if (source == null)
                {
                    Id = SupportNode.GetNextId();
                    return;
                }

                // Both branches take a new Id, so building a copy uses up a counter value just as
                // a plain construction does.
                Id = SupportNode.GetNextId();

                // Runs after the defaults and the Id are set, so whatever CopyFrom assigns takes
                // precedence over them.
                CopyFrom(source);
            }

            /// <summary>
            /// 给出支撑球直径，通过角度计算半径
            /// </summary>
            /// <param name="tipRadiusMM"></param>
            /// <param name="baseRadiusMM"></param>
            /// <param name="branchAngleDegree"></param>
            /// <returns></returns>
            public double CalculateRadius(double tipRadiusMM, double baseRadiusMM, double branchAngleDegree)
            {
                // A node at or above the top gets the tip radius directly, without reading the
                // angle or the coefficient.
                if (DistanceToTopMM <= 0.0)
                    return tipRadiusMM;

                // Degrees to radians, because Math.Tan takes radians.
                double branchAngleRadians = branchAngleDegree * Math.PI / 180.0;
                double tangent = Math.Tan(branchAngleRadians);

                // Example: tip 0.5, angle 45 degrees (tangent about 1), DistanceToTopMM 3,
                // coefficient 0.2 gives about 0.5 + 3 × 1 × 0.2 = 1.1. While the coefficient is 0
                // this equals the tip radius.
                double calculatedRadius =
                    tipRadiusMM
                    + DistanceToTopMM * tangent * DiameterAngleScaleCoefficient;

                // Clamps to [tipRadiusMM, baseRadiusMM]. In the example above with DistanceToTopMM
                // 10, the raw 2.5 becomes 2.0 when baseRadiusMM is 2.0. If baseRadiusMM is below
                // tipRadiusMM, the outer Min makes baseRadiusMM win.
                return Math.Min(
                    baseRadiusMM,
                    Math.Max(tipRadiusMM, calculatedRadius));
            }

            /// <summary>
            /// 给出节点层高，节点角度，节点直径计算水平位移
            /// </summary>
            /// <param name="layerHeightMM"></param>
            /// <param name="branchAngleDegree"></param>
            /// <param name="supportWidthMM"></param>
            /// <returns></returns>
            public double CalculateMaxMoveDistance(double layerHeightMM, double branchAngleDegree, double supportWidthMM)
            {
                // Once a positive value is stored, later calls ignore all three arguments, so a
                // changed layer height or angle has no effect until the field is reset.
                if (MaxMoveDistanceMM > 0.0)
                    return this.MaxMoveDistanceMM;

                // Degrees to radians for Math.Tan; an angle of 0 gives a tangent of 0.
                double radians = branchAngleDegree * Math.PI / 180.0;
                double tangent = Math.Tan(radians);

                // Example: layer height 0.2 at 45 degrees gives about 0.2, and at 60 degrees about
                // 0.346; supportWidthMM 0.3 caps the latter to 0.3. A result of 0 or less is
                // stored but not treated as cached, so it is recomputed on the next call.
                MaxMoveDistanceMM = Math.Min(tangent * layerHeightMM, supportWidthMM);
                return this.MaxMoveDistanceMM;
            }
        }
        #endregion
    }
}
