/*
 * Implements ICellularInfillProducer with a producer that ignores every argument and returns a new
 * empty list of segment groups on each call, so callers get no paths but never null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

[ExcludeFromCodeCoverage]
public sealed class CellularInfillProducerLightning : ICellularInfillProducer
{
    public List<List<Segment>> GetInfills(List<List<List<ScaledPoint>>> area, BoundingBox partBoundingBox,
        int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter, int layerIndex,
        double infillLayerHeight, long absoluteZUM)
    {
        return new List<List<Segment>>();
    }
}
