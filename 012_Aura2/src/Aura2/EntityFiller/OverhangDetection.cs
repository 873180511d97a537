using System;
using System.Collections.Generic;
using ScaledPoint = Aura2.Geometry.ScaledPoint;

namespace Aura2.EntityFiller;

using static SupportHelper;

/// <summary>
/// 表面悬垂区域（用于支撑生成）
/// </summary>
public class OverhangRegion
{
    /// <summary>
    /// Layer index where this overhang exists.
    /// </summary>
    public int LayerIndex { get; set; }

    /// <summary>
    /// Boundary polygon of the overhang.
    /// ScaledPoint值单位是千分之一 mm. (精度为0.001mm)
    /// </summary>
    public List<List<ScaledPoint>> Shape { get; set; }

    /// <summary>
    /// Support holes inside the region.
    /// </summary>
    public List<List<List<ScaledPoint>>> Holes { get; set; } = new();

    // Metadata
    public BoundingBox2D Bounds { get; set; }
    /// <summary>
    /// Type is a set of flags; use IsType and SetType so other flags already set are kept.
    /// </summary>
    public OverhangType Type { get; set; } = OverhangType.Normal;
    public double AreaMM2 { get; set; }       // Area in mm²
    public double PerimeterMM { get; set; }   // Length in mm

    // 距离：从模型边缘到悬垂边的最大距离 (最大支撑长度)
    public double MaxDistanceMM { get; set; }

    /// <summary>
    /// Raises the severity score only above 30 degrees, in steps at 40 and 60.
    /// </summary>
    public double OverhangAngleDegree { get; set; }  // 悬垂角度 (单位: 度)
    public double? BridgeLengthMM { get; set; }      // 桥接长度

    // Constructor
    public OverhangRegion()
    {
        // The parameterless constructor leaves Shape null and Bounds and AreaMM2 at their
        // defaults; only the other constructor computes them.
        Properties = new Dictionary<string, object>();
    }

    public OverhangRegion(int layerIndex,
        List<List<ScaledPoint>> shape,
        List<List<List<ScaledPoint>>>? holes,
        OverhangType type = OverhangType.Normal)
    {
        // Shape is required because bounds and area are derived from it, while a null holes list
        // is replaced by an empty one.
        if (shape == null)
            throw new ArgumentNullException(nameof(shape), "Overhang region shape is null.");
        LayerIndex = layerIndex;
        Shape = shape;
        Holes = holes ?? new List<List<List<ScaledPoint>>>();
        Type = type;
        // Bounds and area are computed once here; changing Shape or Holes later does not update
        // them.
        Bounds = SingletonHolder2847.ComputeBounds(Shape);
        AreaMM2 = SingletonHolder3367.ComputeArea(Shape, Holes);
    }

    // Type utility methods
    public bool IsType(OverhangType typeFlag) => (Type & typeFlag) != 0;

    /// <summary>
    /// Setting adds the flag with OR and clearing removes only that flag with AND NOT, leaving the
    /// rest of Type unchanged.
    /// </summary>
    public void SetType(OverhangType typeFlag, bool enable)
    {
        if (enable)
            Type |= typeFlag;
        else
            Type &= ~typeFlag;
    }

    // 悬垂特征

    public bool RequiresSupport { get; set; } = false;     // Needs support?
    public bool IsSmallOverhang => IsType(OverhangType.Small);
    public bool IsCantilever => IsType(OverhangType.Cantilever);
    public bool IsSharpTail => IsType(OverhangType.SharpTail);
    public bool IsCritical { get; set; } = false;          // Is critical (requires priority processing)

    // 悬垂轮廓线
    public List<Point2D> ContourPoints { get; set; } = new();  // Overhang contour
    public List<Point2D> SuggestedSupportPoints { get; set; } = new();  // Suggested support points

    /// <summary>
    /// Initialized here and again in the parameterless constructor, so it is never null after
    /// construction unless assigned null.
    /// </summary>
    public Dictionary<string, object> Properties { get; set; } = new();

    /// <summary>
    /// Calculates the support-need score (higher value indicates more critical need).
    /// Score range: 1-10
    /// </summary>
    public int SeverityScore
    {
        get
        {
            // Base score of 1; each factor counts only once, at its highest band, because the
            // thresholds sit in else-if chains.
            int score = 1;

            // Area contributes to the score
            if (AreaMM2 > 50) score += 3;
            else if (AreaMM2 > 20) score += 2;
            else if (AreaMM2 > 5) score += 1;

            // Angle contributes
            if (OverhangAngleDegree > 60) score += 3;
            else if (OverhangAngleDegree > 40) score += 2;
            else if (OverhangAngleDegree > 30) score += 1;

            // Distance factor
            if (MaxDistanceMM > 20) score += 2;
            else if (MaxDistanceMM > 10) score += 1;

            // Type-based penalties
            if (IsCantilever) score += 2;
            // RequiresSupport does not change the score; only area, angle, distance and the three
            // type flags do.
            if (IsCritical) score += 1;
            if (IsSharpTail) score += 2;

            // The raw sum can reach 15 (1+3+3+2+2+1+2); the cap keeps it within 1 to 10, so heavy
            // regions can tie at 10.
            return Math.Min(score, 10);  // Full point is 10
        }
    }

    /// <summary>
    /// Meant for logging; Holes.Count throws if Holes has been set to null.
    /// </summary>
    public override string ToString()
    {
        return $"Score:{SeverityScore}, 类型:{Type}, Area={AreaMM2:F2}mm², " +
               $"Angle={OverhangAngleDegree:F1}°, Max Distance={MaxDistanceMM:F2}mm, RequiresSupport={RequiresSupport}, Holes={Holes.Count}, ";
    }
}

/// <summary>
/// Sharp tail cluster data
/// </summary>
public class SharpTailRegion
{
    public List<List<ScaledPoint>> Shape { get; set; }
    public double AccumulatedHeightMM { get; set; }
    public bool IsLowest { get; set; }
}
