/*
 * Models an extrusion path whose Z ratio, extrusion ratio and a speed value change from a begin
 * slope to an end slope. Slope stores the three values for one end, and the constructors fill both
 * ends either from start and end ratios or from supplied Slope objects. Interpolate blends the two
 * ends by progress, and ClipEnd shortens Geometry from its end. Neither method touches what the
 * other reads, so clipping leaves the slopes as they were.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.LayersStruct
{
    public class ExtrusionPathSloped : ExtrusionPath
    {
        public class Slope
        {
            // Each slope is defined as a ratio of displacemnet over Z and displacement over e
            // both ratios are defined as a fraction of the total displacement over Z and e
            double _zRatio;
            public double zRatio { get { return _zRatio; } set { _zRatio = value; } }
            double _eRatio;
            public double eRatio { get { return _eRatio; } set { _eRatio = value; } }
            double _speedRecord;
            public double speedRecord { get { return _speedRecord; } set { _speedRecord = value; } }

            public Slope(double zRatio, double eRatio, double speedRecord = 0)
            {
                this.zRatio = zRatio;
                this.eRatio = eRatio;
                this.speedRecord = speedRecord;
            }
        }

        Slope _slopeBegin;
        public Slope SlopeBegin { get { return _slopeBegin; } set { _slopeBegin = value; } }

        Slope _slopeEnd;
        public Slope SlopeEnd { get { return _slopeEnd; } set { _slopeEnd = value; } }

        /// <summary>
        /// The path is created with role UNKNOWN and Misc.EPSILON as its flow per mm.
        /// </summary>
        public ExtrusionPathSloped(float width, float height, float startRatio = 1f, float endRatio = 1f, double startSpeed = 0, double endSpeed = 0, int layerIndex = -1, int macroLayerIndex = -1, long absoluteHeight = 0)
            : base(ExtrusionRole.UNKNOWN, Misc.EPSILON, width, height, layerIndex, macroLayerIndex, absoluteHeight)
        {
            // Each ratio becomes 1 minus itself for both Z and E: startRatio 0.25 gives 0.75, and
            // the default 1 gives 0.
            this.SlopeBegin = new Slope(1 - startRatio, 1 - startRatio, startSpeed);
            this.SlopeEnd = new Slope(1 - endRatio, 1 - endRatio, endSpeed);
        }

        /// <summary>
        /// Only the base-constructor values and Geometry are taken from basePath; its gaps and
        /// flows are not set by this constructor.
        /// </summary>
        public ExtrusionPathSloped(ExtrusionPath basePath, Slope slopeBegin, Slope slopeEnd)
            : base(basePath.Role, basePath.Mm3PerMm, basePath.Width, basePath.Height, basePath.LayerIndex, basePath.MacroLayerIndex, basePath.AbsoluteHeight)
        {
            this.Geometry = basePath.Geometry;
            this.SlopeBegin = slopeBegin;
            this.SlopeEnd = slopeEnd;
        }

        /// <summary>
        /// Interpolate sloped path based on progress.
        /// </summary>
        /// <param name="progress">Number between 0 and 1</param>
        /// <returns></returns>
        public (double x, double y, double z) Interpolate(double progress)
        {
            // Because progress is clamped, 1.5 yields the end slope and -1 yields the begin slope.
            progress = Math.Max(0, Math.Min(1, progress));

            // Each value is a linear blend, and the tuple names x, y and z carry zRatio, eRatio
            // and speedRecord. With zRatio 0.75 at begin, 0 at end and progress 0.5, x is 0.375.
            double x = SlopeBegin.zRatio + (SlopeEnd.zRatio - SlopeBegin.zRatio) * progress;
            double y = SlopeBegin.eRatio + (SlopeEnd.eRatio - SlopeBegin.eRatio) * progress;
            double z = SlopeBegin.speedRecord + (SlopeEnd.speedRecord - SlopeBegin.speedRecord) * progress; 

            return (x, y, z);
        }

        /// <summary>
        /// amountUM is measured along the 3D polyline, with Z included, in the units of the point
        /// coordinates.
        /// </summary>
        public void ClipEnd(double amountUM)
        {
            // A null list or a one-point list is left unchanged.
            if (Geometry == null || Geometry.Count < 2)
                return;

            // Calculate total length
            double totalLength = 0;
            ScaledPoint prev = Geometry[0];

            for (int i = 1; i < Geometry.Count; i++)
            {
                ScaledPoint curr = Geometry[i];
                double dx = prev.X - curr.X;
                double dy = prev.Y - curr.Y;
                double dz = prev.Z - curr.Z;
                totalLength += Math.Sqrt(dx * dx + dy * dy + dz * dz);
                prev = Geometry[i];
            }

            // If amountUM >= totalLength, clip entire path
            if (amountUM >= totalLength)
            {
                // Clipping the whole length or more leaves only the start point.
                Geometry = new List<ScaledPoint> { Geometry.First() };
                return;
            }

            // Clip from end
            double targetLength = totalLength - amountUM;
            double currentLength = 0;
            List<ScaledPoint> newGeometry = new List<ScaledPoint>();
            newGeometry.Add(Geometry.First());
            prev = Geometry[0];

            for (int i = 1; i < Geometry.Count; i++)
            {
                ScaledPoint curr = Geometry[i];
                double dx = prev.X - curr.X;
                double dy = prev.Y - curr.Y;
                double dz = prev.Z - curr.Z;
                double segmentLength = Math.Sqrt(dx * dx + dy * dy + dz * dz);

                // This loop sums segments in the same order as the first loop, so an amount of 0
                // or a negative amount keeps every point. A zero-length segment always passes this
                // test, so t never divides by zero.
                if (currentLength + segmentLength <= targetLength)
                {
                    newGeometry.Add(curr);
                    currentLength += segmentLength;
                }
                else
                {
                    // Interpolate the last segment
                    double remainingLength = targetLength - currentLength;
                    // For points at X 0, 1000 and 2000 clipped by 500, the target is 1500. The
                    // first segment fits, and the second gives t = 0.5, so the new end is X 1500.
                    // The long cast truncates the result.
                    double t = remainingLength / segmentLength;
                    ScaledPoint newPoint = new ScaledPoint(
                        (long)(prev.X + (curr.X - prev.X) * t),
                        (long)(prev.Y + (curr.Y - prev.Y) * t),
                        (long)(prev.Z + (curr.Z - prev.Z) * t)
                    );
                    newGeometry.Add(newPoint);
                    break;
                }

                prev = Geometry[i];
            }

            // Update geometry
            Geometry = newGeometry;
        }
    }
}
