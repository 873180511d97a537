/*
 * Data containers for one classic wall plan, with no logic of their own: a ClassicWallPlan holds
 * an ordered list of ClassicWallFamilyPlan results, the areas left for later fill, optional
 * two-stage offset diagnostics and the widths, spacings and wall count recorded with them.
 * ClassicWallOptions carries the init-only settings that decide how such a plan is built.
 * Producers fill the get-only lists in place, and they replace the settable areas wholesale.
 */
using System;
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// Result for one named wall family, holding outer and inner segment collections and the area that
/// remains after this family. Outers and Inners cannot be reassigned, so they are filled in place,
/// while ResidualAfterFamily can be swapped for a new list.
/// </summary>
public sealed class ClassicWallFamilyPlan
{
  public string Name { get => _name; init => _name = value; }
  private readonly string _name = string.Empty;
  public List<List<List<Segment>>> Outers { get => _outers; }
  private readonly List<List<List<Segment>>> _outers = [];
  public List<List<List<Segment>>> Inners { get => _inners; }
  private readonly List<List<List<Segment>>> _inners = [];
  public List<List<List<ScaledPoint>>> ResidualAfterFamily { get => _residualAfterFamily; set => _residualAfterFamily = value; }
  private List<List<List<ScaledPoint>>> _residualAfterFamily = [];
}

/// <summary>
/// Exact outer-wall plan for one offset frame, in the exact order used by the former AreaPrinter loop:
/// outer walls are generated for each loop, then residual normal holes are consolidated, and inner walls
/// are generated for the compacted normal area.  Thin polygons and thin holes are retained separately and
/// are not passed to either normal wall generator.
/// </summary>
public sealed class ClassicWallPlan
{
  /// <summary>
  /// Families, GapCandidates and DeferredFillResidual are created empty with the plan and cannot be
  /// replaced, only appended to or cleared. Families keeps the order in which entries are added.
  /// </summary>
  public List<ClassicWallFamilyPlan> Families { get => _families; }
  private readonly List<ClassicWallFamilyPlan> _families = [];
  public List<List<List<ScaledPoint>>> GapCandidates { get => _gapCandidates; }
  private readonly List<List<List<ScaledPoint>>> _gapCandidates = [];
  public List<List<List<ScaledPoint>>> DeferredFillResidual { get => _deferredFillResidual; }
  private readonly List<List<List<ScaledPoint>>> _deferredFillResidual = [];
  /// <summary>
  /// Created lazily: the field stays null until the property is first read, and any read, even one
  /// only for inspection, allocates an empty list.
  /// </summary>
  public List<ClassicWallOffset2Diagnostic> Offset2Diagnostics => _offset2Diagnostics ??= [];
  private List<ClassicWallOffset2Diagnostic>? _offset2Diagnostics;
  /// <summary>The single authoritative retained area handed from explicit walls to later fill.</summary>
  public List<List<List<ScaledPoint>>> ResidualAfterWalls { get => _residualAfterWalls; set => _residualAfterWalls = value; }
  /// <summary>
  /// Backing field shared with the obsolete PhysicalResidualAfterWalls alias. That alias's setter
  /// turns null into an empty list, whereas ResidualAfterWalls stores whatever value it is given.
  /// </summary>
  private List<List<List<ScaledPoint>>> _residualAfterWalls = [];
  /// <summary>Obsolete compatibility view for old external/sparse-wall diagnostics. There is one fill state only.</summary>
  [Obsolete("ResidualAfterWalls is the single authoritative wall handoff state.")]
  public List<List<List<ScaledPoint>>> PhysicalResidualAfterWalls { get => ResidualAfterWalls; set => ResidualAfterWalls = value ?? []; }
  public List<List<List<ScaledPoint>>> FinalWallCenterArea { get => _finalWallCenterArea; set => _finalWallCenterArea = value; }
  private List<List<List<ScaledPoint>>> _finalWallCenterArea = [];
  /// <summary>
  /// InnermostWidthUM, InnermostSpacingUM and ExternalSpacingUM are plain values that stay 0 until
  /// a producer sets them.
  /// </summary>
  public long InnermostWidthUM { get => _innermostWidthUM; set => _innermostWidthUM = value; }
  private long _innermostWidthUM;
  public long InnermostSpacingUM { get => _innermostSpacingUM; set => _innermostSpacingUM = value; }
  private long _innermostSpacingUM;
  public long ExternalSpacingUM { get => _externalSpacingUM; set => _externalSpacingUM = value; }
  private long _externalSpacingUM;
  public int GeneratedWallCount { get => _generatedWallCount; set => _generatedWallCount = value; }
  private int _generatedWallCount;
}

/// <summary>
/// Snapshot of one loop's two-stage offset, giving the input areas, the result after
/// FirstDistanceUM and the output after SecondDistanceUM. All members are init-only, so the record
/// is fixed once constructed.
/// </summary>
public sealed class ClassicWallOffset2Diagnostic
{
  public int LoopIndex { get => _loopIndex; init => _loopIndex = value; }
  private readonly int _loopIndex;
  public long FirstDistanceUM { get => _firstDistanceUM; init => _firstDistanceUM = value; }
  private readonly long _firstDistanceUM;
  public long SecondDistanceUM { get => _secondDistanceUM; init => _secondDistanceUM = value; }
  private readonly long _secondDistanceUM;
  public List<List<List<ScaledPoint>>> InputAreas { get => _inputAreas; init => _inputAreas = value; }
  private readonly List<List<List<ScaledPoint>>> _inputAreas = [];
  public List<List<List<ScaledPoint>>> FirstStageAreas { get => _firstStageAreas; init => _firstStageAreas = value; }
  private readonly List<List<List<ScaledPoint>>> _firstStageAreas = [];
  public List<List<List<ScaledPoint>>> OutputAreas { get => _outputAreas; init => _outputAreas = value; }
  private readonly List<List<List<ScaledPoint>>> _outputAreas = [];
}

/// <summary>
/// All options are init-only and are fixed after the object initializer runs. Boolean flags and
/// DiagnosticLayerIndex default to false and 0.
/// </summary>
public sealed class ClassicWallOptions
{
  public bool DetectThinWalls { get => _detectThinWalls; init => _detectThinWalls = value; }
  private readonly bool _detectThinWalls;
  public bool UsePreciseOuterWallSpacing { get => _usePreciseOuterWallSpacing; init => _usePreciseOuterWallSpacing = value; }
  private readonly bool _usePreciseOuterWallSpacing;
  public long ExternalNozzleDiameterUM { get => _externalNozzleDiameterUM; init => _externalNozzleDiameterUM = value; }
  /// <summary>
  /// When the initializer does not override them, the defaults are read from ConstantProvider at
  /// construction of each instance. Nozzle diameter and solid infill spacing use the same constant
  /// key, so they start out equal.
  /// </summary>
  private readonly long _externalNozzleDiameterUM = ConstantProvider.GetConstant(190);
  public long SolidInfillSpacingUM { get => _solidInfillSpacingUM; init => _solidInfillSpacingUM = value; }
  private readonly long _solidInfillSpacingUM = ConstantProvider.GetConstant(190);
  public double InfillWallOverlapRatio { get => _infillWallOverlapRatio; init => _infillWallOverlapRatio = value; }
  /// <summary>
  /// The default overlap ratio also comes from ConstantProvider, through its separate
  /// NumericConstants lookup for double values.
  /// </summary>
  private readonly double _infillWallOverlapRatio = ConstantProvider.NumericConstants(39);
  public int DiagnosticLayerIndex { get => _diagnosticLayerIndex; init => _diagnosticLayerIndex = value; }
  private readonly int _diagnosticLayerIndex;
  /// <summary>Collect embedded diagnostic SVG views without writing files.</summary>
  public bool CaptureSvgDiagnostics { get => _captureSvgDiagnostics; init => _captureSvgDiagnostics = value; }
  private readonly bool _captureSvgDiagnostics;
}
