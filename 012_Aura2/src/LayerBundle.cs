/*
 * Holds the outline and infill paths of one layer together with its index, and reports whether
 * either list has any content.
 */
using Aura2.Aura.Util.Extensions;
using Aura2.Geometry;
using System.Collections.Generic;

internal sealed class LayerBundle {
    internal int LayerIndex { get; init; }
    internal List<List<List<ScaledPoint>>> Outlines { get; set; } = new();
    internal List<List<List<ScaledPoint>>> Infills { get; set; } = new();
    internal bool HasSupportContent => this.Outlines.TrueAny() || this.Infills.TrueAny();
}
