/*
 * Builds a tetragrid fiber infill for one island of a layer by running four splicing passes in
 * turn and collecting their fibers and construction segments. Two island lists are passed back and
 * forth: each pass walks one list and appends the next islands it returns to the other, so later
 * passes also see what earlier passes produced. Spacing, offset and deviation are derived once
 * from the infill settings and fed to every pass. A cancellation token is checked before each
 * island.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperFiber
    {
        /// <summary>
        /// Being readonly, it can only be set at construction; it is checked at entry and before
        /// every island, so a long infill can stop between islands.
        /// </summary>
        private readonly CancellationToken _ct;

        public (List<PolygonFiber> PolygonFibers, List<Segment> ConstructionLayouts) GetTetragridInfill(
            List<List<ScaledPoint>> island, BoundingBox partBoundingBox,
            in TetragridFiberInfillData tetragridFiberInfillData, long currentHeight,
            List<List<List<ScaledPoint>>> plasticCenterlineSurface = null)
        {
            _ct.ThrowIfCancellationRequested();

            var listPolygonFibers = new List<PolygonFiber>();
            // AngleRotation is converted from degrees to radians and divided by three; for 90 this
            // gives pi/6, so sin(angle) is 0.5.
            var angle = tetragridFiberInfillData.AngleRotation * Math.PI / 180.0 / 3;
            // Spacing grows with sin(angle) and shrinks as FillDensity rises; e.g. LineSpacing 4,
            // sin 0.5 and FillDensity 0.5 give round(4*2.5/0.5*10) = 200.
            var space = (int)Math.Round(tetragridFiberInfillData.LineSpacing * (2 + Math.Sin(angle)) /
                                        tetragridFiberInfillData.FillDensity * 10);
            // With ExtrusionWidth 4 and sin 0.5 this is round(20/1.5) = 13; the second pass
            // receives it negated.
            var offset = (int)Math.Round(5 * tetragridFiberInfillData.ExtrusionWidth / (3 * Math.Sin(angle)));

            // Starts with the island offset by half the extrusion width; the second and fourth
            // passes append to it.
            List<List<List<ScaledPoint>>> clipperedPCSurface =
                new List<List<List<ScaledPoint>>>()
                {
                    island.GetClipper(tetragridFiberInfillData.ExtrusionWidth / 2)
                };

            var constructionLayous = new List<Segment>();

            // By operator precedence this is ExtrusionWidth + 2/sin(angle) + 2, so 4 + 4 + 2 = 10
            // in the example; the fourth pass adds 2/sin(angle) + 2 again, giving 16.
            var deviation = tetragridFiberInfillData.ExtrusionWidth + 2 / Math.Sin(angle) + 2;
            var overhangLayerOffset = 0;

            var listNext = new List<List<List<ScaledPoint>>>();

            // Seeded with the island offset by the negative line spacing, so the second pass
            // handles it as well as what the first pass adds.
            listNext.Add(island.GetClipper(-tetragridFiberInfillData.LineSpacing));

            // Only the half-width offset is tested; when it is null or empty, both results come
            // back as null rather than empty lists.
            if (clipperedPCSurface.First() == null || clipperedPCSurface.First().Count == 0)
            {
                return (null,null);
            }

            // Each pass reads one list and appends to the other; appending to the list being
            // enumerated would make foreach throw, so this alternation must be kept.
            foreach (var firstSplicingIs in clipperedPCSurface)
            {
                _ct.ThrowIfCancellationRequested();
                // The tuple holds fibers, construction segments and next islands, in that order;
                // null or empty parts are skipped.
                var tuple = GetFirstSplicingIslandRetInfill(firstSplicingIs, partBoundingBox,
                    tetragridFiberInfillData, offset, 0,currentHeight, space, plasticCenterlineSurface);
                var polygonFiberFirts = tuple.Item1;
                var slashSegmentsFirts = tuple.Item2;
                var nextSplicingIslands = tuple.Item3;
                if (polygonFiberFirts != null && polygonFiberFirts.Any())
                {
                    listPolygonFibers.AddRange(polygonFiberFirts);
                }

                if (slashSegmentsFirts != null && slashSegmentsFirts.Any())
                {
                    constructionLayous.AddRange(slashSegmentsFirts);
                }

                if (nextSplicingIslands != null && nextSplicingIslands.Any())
                {
                    listNext.AddRange(nextSplicingIslands);
                }
            }

            // Covers the seeded negative-offset island plus the first pass's results.
            foreach (var secondSplicingIs in listNext)
            {
                _ct.ThrowIfCancellationRequested();
                var tuple = GetSecondSplicingIslandRetInfill(secondSplicingIs, partBoundingBox, tetragridFiberInfillData,
                    deviation, 0, -offset, space, plasticCenterlineSurface);
                var polygonFiberFirts = tuple.Item1;
                var slashSegmentsFirts = tuple.Item2;
                var nextSplicingIslands = tuple.Item3;
                if (polygonFiberFirts != null && polygonFiberFirts.Any())
                {
                    listPolygonFibers.AddRange(polygonFiberFirts);
                }

                if (slashSegmentsFirts != null && slashSegmentsFirts.Any())
                {
                    constructionLayous.AddRange(slashSegmentsFirts);
                }

                if (nextSplicingIslands != null && nextSplicingIslands.Any())
                {
                    clipperedPCSurface.AddRange(nextSplicingIslands);
                }
            }

            // Revisits the original half-width island along with everything the second pass
            // appended.
            foreach (var thirdSplicingIs in clipperedPCSurface)
            {
                _ct.ThrowIfCancellationRequested();
                var tuple = GetThirdSplicingIslandRetInfill(thirdSplicingIs, partBoundingBox,tetragridFiberInfillData,
                    overhangLayerOffset, 0, deviation, space, plasticCenterlineSurface);
                var polygonFiberFirts = tuple.Item1;
                var slashSegmentsFirts = tuple.Item2;
                var nextSplicingIslands = tuple.Item3;
                if (polygonFiberFirts != null && polygonFiberFirts.Any())
                {
                    listPolygonFibers.AddRange(polygonFiberFirts);
                }

                if (slashSegmentsFirts != null && slashSegmentsFirts.Any())
                {
                    constructionLayous.AddRange(slashSegmentsFirts);
                }

                if (nextSplicingIslands != null && nextSplicingIslands.Any())
                {
                    listNext.AddRange(nextSplicingIslands);
                }
            }

            // listNext now holds the seed, the first-pass islands and the third-pass islands, all
            // processed with the widened deviation.
            foreach (var fourthSplicingIs in listNext)
            {
                _ct.ThrowIfCancellationRequested();
                var tuple = GetFourthSplicingIslandRetInfill(fourthSplicingIs, partBoundingBox,tetragridFiberInfillData,
                    overhangLayerOffset, 0, deviation + 2 / Math.Sin(angle) + 2, space,
                    plasticCenterlineSurface);
                var polygonFiberFirts = tuple.Item1;
                var slashSegmentsFirts = tuple.Item2;
                var nextSplicingIslands = tuple.Item3;
                if (polygonFiberFirts != null && polygonFiberFirts.Any())
                {
                    listPolygonFibers.AddRange(polygonFiberFirts);
                }

                if (slashSegmentsFirts != null && slashSegmentsFirts.Any())
                {
                    constructionLayous.AddRange(slashSegmentsFirts);
                }

                if (nextSplicingIslands != null && nextSplicingIslands.Any())
                {
                    clipperedPCSurface.AddRange(nextSplicingIslands);
                }
            }

            return (listPolygonFibers, constructionLayous);
        }

        /// <summary>
        /// Derives a rise per revolution and returns how much of height is left in its last rise,
        /// converted to a horizontal distance through the tangent of lineSpacing taken as degrees,
        /// truncated to int.
        /// </summary>
        private int GetYieldPerRevolution(int lineSpacing, int radius, double angle, long height,
            int edgeOffset)
        {
            var s = radius / Math.Cos(angle);
            var angleSin = 90 * 60 - angle;
            var onceRise = (s * Math.Cos(angleSin) * Math.Tan(angleSin / 3) - edgeOffset) *
                           Math.Tan(lineSpacing * Math.PI / 180.0);
            // Counts the whole rises in height, truncated; e.g. onceRise 3 and height 10 give n =
            // 3.
            var n = (int) (height / onceRise);
            double r;
            // A multiple of ten uses the remainder itself, otherwise its complement to a full
            // rise, so the example gives 3 - (10 - 9) = 2.
            if (n % 10 == 0)
            {
                r = height - n * onceRise;
            }
            else
            {
                r = onceRise - (height - n * onceRise);
            }

            return (int) (r / Math.Tan(lineSpacing * Math.PI / 180.0));
        }
    }
}
