/*
 * Pairs nested lists of ScaledPoint paths with a tolerance value.
 */
using Aura2.Geometry;

internal sealed record ScaledPathSet(List<List<List<ScaledPoint>>> Paths, double Tolerance);
