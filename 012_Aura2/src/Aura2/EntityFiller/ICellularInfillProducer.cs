/*
 * Defines the contract that every cellular infill producer shares. GetInfills turns area polygons
 * into groups of segments, and GetPreBoundedInfills is a default method built on it.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public interface ICellularInfillProducer
{
    List<List<Segment>> GetInfills(List<List<List<ScaledPoint>>> area, BoundingBox partBoundingBox,
        int ewUM, int infillPercent, double startingAngle, int extendIntoPerimeter, int layerIndex,
        double infillLayerHeight, long absoluteZUM);

    /// <summary>
    /// As a default interface member, this is reachable only through an ICellularInfillProducer
    /// reference; it calls GetInfills with extendIntoPerimeter forced to 0.
    /// </summary>
    public List<List<Segment>> GetPreBoundedInfills(List<List<List<ScaledPoint>>> centerlineSurface,
        BoundingBox partBoundingBox,
        int ewUM, int infillPercent, double startingAngle, int layerIndex, double infillLayerHeight,
        long infillLayerHeightUM, long absoluteZUM, long nozzleDiameterUM)
    {
        const int extendIntoPerimeter = 0;
        var infill = GetInfills(centerlineSurface, partBoundingBox, ewUM,
            infillPercent, startingAngle, extendIntoPerimeter, layerIndex, infillLayerHeight, absoluteZUM);

        return infill;
    }
}
