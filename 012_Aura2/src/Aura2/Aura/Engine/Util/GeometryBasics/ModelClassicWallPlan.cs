/*
 * Collects the result of a wall planning pass: the per-family plans, gap candidate and residual
 * areas, the final wall center area, a generated wall count and a span in micrometers. Areas start
 * as empty geometry, and the count and span start at zero. Every setter is internal, so outside
 * code can only read these values, though the Families list itself can be modified by any caller.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics;

public sealed class ModelClassicWallPlan
{
	private readonly List<ModelClassicWallFamilyPlan> _families = new();
	private SurfaceGeometryD _gapCandidates = SurfaceGeometryD.Empty;
	private SurfaceGeometryD _deferredFillResidual = SurfaceGeometryD.Empty;
	private SurfaceGeometryD _residualAfterWalls = SurfaceGeometryD.Empty;
	private SurfaceGeometryD _finalWallCenterArea = SurfaceGeometryD.Empty;
	private int _generatedWallCount;
	private long _spanStartUM;
	private long _spanEndUM;

	public List<ModelClassicWallFamilyPlan> Families => _families;
	public SurfaceGeometryD GapCandidates { get => _gapCandidates; internal set => _gapCandidates = value; }
	public SurfaceGeometryD DeferredFillResidual { get => _deferredFillResidual; internal set => _deferredFillResidual = value; }
	public SurfaceGeometryD ResidualAfterWalls { get => _residualAfterWalls; internal set => _residualAfterWalls = value; }
	public SurfaceGeometryD FinalWallCenterArea { get => _finalWallCenterArea; internal set => _finalWallCenterArea = value; }
	public int GeneratedWallCount { get => _generatedWallCount; internal set => _generatedWallCount = value; }
	/// <summary>
	/// Unlike the other values, the span bounds are internal to both reading and writing, and
	/// nothing here checks that the start does not come after the end.
	/// </summary>
	internal long SpanStartUM { get => _spanStartUM; set => _spanStartUM = value; }
	internal long SpanEndUM { get => _spanEndUM; set => _spanEndUM = value; }
}
