/*
 * Plain input records for classic wall generation: one request per wall family, giving its name,
 * wall count, extrusion width and line spacing in millimeters, plus one set of options shared by
 * the run. Values are fixed at initialization and are not validated here.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics;

public sealed class ModelClassicWallFamilyRequest
{
	public string Name { get; init; } = string.Empty;
	public int WallCount { get; init; }
	public double ExtrusionWidthMM { get; init; }
	public double LineSpacingMM { get; init; }
}

public sealed class ModelClassicWallOptions
{
	public bool DetectThinWalls { get; init; }
	public bool UsePreciseOuterWallSpacing { get; init; }
	public bool ConstrainSimplificationToSource { get; init; }
	public double ExternalNozzleDiameterMM { get; init; }
	public double SolidInfillSpacingMM { get; init; }
	public double InfillWallOverlapRatio { get; init; }
}
