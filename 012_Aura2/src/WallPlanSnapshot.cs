/*
 * Bundles a wall plan, its gap-fill result, surface geometry, session settings and an enabled flag
 * into one immutable value.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using g3;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller;

/// <summary>
/// As a positional record it compares all five members for equality; the surface list uses its own
/// Equals, normally reference equality.
/// </summary>
internal sealed record WallPlanSnapshot(ModelClassicWallPlan WallPlan, ModelClassicGapFillResult GapFillResult, IReadOnlyList<SurfaceGeometryD> Surfaces, SessionSet SessionSet, bool IsEnabled);
