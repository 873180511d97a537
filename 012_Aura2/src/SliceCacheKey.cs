/*
 * Record key combining a slice source, layer contours, an index range, thickness and tuning
 * values.
 */
using System.Collections.Generic;
using Aura2.Geometry;

internal sealed record SliceCacheKey(object Source, List<List<List<ScaledPoint>>> Layers, long FirstIndex, long LastIndex, double Thickness, long Id, double Margin, double Scale, double Tolerance);
