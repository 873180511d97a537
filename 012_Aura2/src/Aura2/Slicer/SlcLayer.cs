/*
 * Holds one SLC layer: a Z value and its contours, each contour a list of 2D points.
 */
using System.Collections.Generic;

namespace Aura2.Slicer
{
    public class SlcLayer
    {
        private double _zLevel;
        private List<List<SlcPoint2D>> _contours = new List<List<SlcPoint2D>>();

        public double ZLevel
        {
            get => _zLevel;
            set => _zLevel = value;
        }

        public List<List<SlcPoint2D>> Contours
        {
            get => _contours;
            set => _contours = value;
        }

        // TriangleEntity's SLC writer names the same two values by their SLC file fields.
        public double CuringTimeInSeconds
        {
            // This uses the same backing value as ZLevel, so setting either name changes both.
            get => ZLevel;
            set => ZLevel = value;
        }

        public List<List<SlcPoint2D>> Polygons
        {
            // Polygons holds the same list reference as Contours, so replacing either replaces
            // both.
            get => Contours;
            set => Contours = value;
        }
    }
}
