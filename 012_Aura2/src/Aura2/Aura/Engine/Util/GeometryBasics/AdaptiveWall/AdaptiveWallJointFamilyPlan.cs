/*
 * Init-only data records carry a named wall-family request, the plan produced for one family, and
 * a joint plan that groups several family plans with the options and result they share.
 */
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public sealed class AdaptiveWallFamilyRequest
{
    public string Name { get; init; } = string.Empty;

    public long NominalWidthUM { get; init; }

    public int WallCount { get; init; }
}

public sealed class AdaptiveWallFamilyPlan
{
    public string Name { get; init; } = string.Empty;

    public int StartInsetIndex { get; init; }

    public int WallCount { get; init; }

    public AdaptiveWallEntityPaths Paths { get; init; }

    /// <summary>
    /// Point lists nested three levels deep; both collections default to empty rather than null.
    /// </summary>
    public List<List<List<ScaledPoint>>> Coverage { get; init; } = [];

    public List<List<List<ScaledPoint>>> ResidualAfterFamily { get; init; } = [];
}

public sealed class AdaptiveWallJointFamilyPlan
{
    public AdaptiveWallPlannerOptions Options { get; init; }

    public AdaptiveWallGenerationResult Result { get; init; }

    public List<AdaptiveWallFamilyPlan> Families { get; init; } = [];
}
