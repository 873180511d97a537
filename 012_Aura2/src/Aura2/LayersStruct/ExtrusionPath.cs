/*
 * Holds one open extrusion path: an ordered list of scaled points plus the parameters that say how
 * it is printed, such as role, flow per millimetre, width, height, layer indices and overhang and
 * curve degrees. Parameters are set through the constructors, the properties or the clamping
 * setters. Clone and the copying constructor build new instances that each get their own copy of
 * the point list. End points, Length, TotalVolume and AsPolyline read the list without changing
 * it, while Reverse and ClipEnd edit it in place. CanMerge tests whether two non-empty paths share
 * every print parameter within set tolerances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.LayersStruct
{
    /// <summary>
    /// Acts as a single path that is neither a collection nor a loop. CanReverse reports
    /// _canReverse, which every constructor here starts as false unless it copies the flag from
    /// another path.
    /// </summary>
    public class ExtrusionPath : ExtrusionEntity
    {
        private List<ScaledPoint> polyline;
        /// <summary>
        /// Set by SetReverse or copied by Clone and the copying constructor; it also gates
        /// IsClosed.
        /// </summary>
        protected bool _canReverse;
        /// <summary>
        /// Stored as a double, but SetOverhangDegree clamps integer input into 0..100 and
        /// GetOverhangDegree truncates it back to an int.
        /// </summary>
        private double overhangDegree;
        private int curveDegree;
        protected ExtrusionRole _role;
        private double mm3PerMm;
        private float width;
        private float height;
        protected bool _noExtrusion;

        private double smoothSpeed;

        /// <summary>
        /// -1 marks a path not yet assigned to a layer; the constructors that take no index set it
        /// to -1 again.
        /// </summary>
        private int layerIndex = -1;
        private int macroLayerIndex = -1;

        /// <summary>
        /// Among the constructors without a source path, only the one taking layer indices sets
        /// this; the others leave it at 0.
        /// </summary>
        private long absoluteHeight;

        public List<ScaledPoint> Polyline
        {
            get
            {
                return polyline;
            }
            set
            {
                polyline = value;
            }
        }

        /// <summary>
        /// The name the derived paths use for Polyline.
        /// </summary>
        public List<ScaledPoint> Geometry
        {
            get => Polyline;
            set => Polyline = value;
        }

        /// <summary>
        /// Gaps left open and flows at the two ends of the path.
        /// </summary>
        public double StartGap { get; set; }
        public double EndGap { get; set; }
        public double StartFlow { get; set; }
        public double EndFlow { get; set; }
        public double OverhangDegree
        {
            get
            {
                return overhangDegree;
            }
            set
            {
                overhangDegree = value;
            }
        }
        public int CurveDegree
        {
            get
            {
                return curveDegree;
            }
            set
            {
                curveDegree = value;
            }
        }
        public double Mm3PerMm // Vertical cross-section of extrusion
        {
            get
            {
                return mm3PerMm;
            }
            set
            {
                mm3PerMm = value;
            }
        }
        public float Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
        public float Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
        public double SmoothSpeed
        {
            get
            {
                return smoothSpeed;
            }
            set
            {
                smoothSpeed = value;
            }
        }
        public int LayerIndex { get => layerIndex;set => layerIndex = value; }
        public int MacroLayerIndex { get => macroLayerIndex; set => macroLayerIndex = value; }
        public long AbsoluteHeight { get => absoluteHeight; set => absoluteHeight = value; }

        /// <summary>
        /// Uses the default flow, width and height, and leaves the role at the enum's default
        /// value.
        /// </summary>
        public ExtrusionPath()
        {
            polyline = new List<ScaledPoint>();
            mm3PerMm = 5.4;
            width = 1.4f;
            height = 1.4f;
            layerIndex = -1;
            macroLayerIndex = -1;
            _canReverse = false;
        }
        public ExtrusionPath(ExtrusionRole role)
        {
            polyline = new List<ScaledPoint>();
            _role = role;
            mm3PerMm = 5.4;
            width = 1.4f;
            height = 1.4f;
            layerIndex = -1;
            macroLayerIndex = -1;

            _canReverse = false;
        }
        public ExtrusionPath(ExtrusionRole role, double mm3PerMm, float width, float height, int layerIndex, int macroLayerIndex, long absoluteHeight, bool noExtrusion=false)
        {
            polyline = new List<ScaledPoint>();
            _canReverse = false;
            _role = role;
            this.mm3PerMm = mm3PerMm;
            this.width = width;
            this.height = height;
            this.layerIndex = layerIndex;
            this.macroLayerIndex = macroLayerIndex;
            this.absoluteHeight = absoluteHeight;
            _noExtrusion = noExtrusion;
        }
        /// <summary>
        /// Overhang and curve degrees are stored as given, so here nothing clamps them to 0..100
        /// and the Skirt/Brim exception of SetOverhangDegree is not applied.
        /// </summary>
        public ExtrusionPath(double overhangDegree, int curveDegree, ExtrusionRole role, double mm3PerMm, float width, float height)
        {
            this.polyline = new List<ScaledPoint>();
            this.overhangDegree = overhangDegree;
            this.curveDegree = curveDegree;
            this._role = role;
            this.mm3PerMm = mm3PerMm;
            this.width = width;
            this.height = height;
            this._canReverse = false;
            layerIndex = -1;
            macroLayerIndex = -1;
        }

        /// <summary>
        /// Replaces the polyline with the provided points, while copying all parameters from the specified ExtrusionPath.
        /// </summary>
        /// <param name="polyline">The new polyline</param>
        /// <param name="rhs">The ExtrusionPath from which to copy parameters</param>
        public ExtrusionPath(List<ScaledPoint> polyline, ExtrusionPath rhs)
        {
            // The points are copied into a new list, so later edits to the caller's list do not
            // reach this path. StartGap, EndGap, StartFlow and EndFlow are not copied and start at
            // 0.
            this.polyline = new List<ScaledPoint>(polyline);
            this.macroLayerIndex = rhs.macroLayerIndex;
            this.overhangDegree = rhs.overhangDegree;
            this.curveDegree = rhs.curveDegree;
            this._role = rhs._role;
            this.mm3PerMm = rhs.mm3PerMm;
            this.width = rhs.width;
            this._noExtrusion = rhs._noExtrusion;
            this.height = rhs.height;
            this.smoothSpeed = rhs.smoothSpeed;
            this._canReverse = rhs._canReverse;
            this._customizeFlag = rhs._customizeFlag;
            this._coolingNode = rhs._coolingNode;
            this.curveDegree = rhs.curveDegree;
            this.layerIndex = rhs.layerIndex;
            this.absoluteHeight = rhs.absoluteHeight;
        }
        public override ExtrusionRole Role
        {
            get { return _role; }
        }
        public override bool IsCollection { get { return false; } }
        public override bool IsLoop { get { return false; } }
        public override bool CanReverse { get { return _canReverse; } }
        /// <summary>
        /// An empty path reports the origin instead of throwing, so this property alone cannot tell
        /// an empty path from one starting at (0,0,0); check IsEmpty for that.
        /// </summary>
        public override ScaledPoint FirstPoint
        {
            get
            {
                if (polyline.Count <= 0)
                {
                    return new ScaledPoint(0, 0, 0);
                }
                return polyline[0];
            }
        }
        public override ScaledPoint LastPoint
        {
            get
            {
                if (polyline.Count <= 0)
                {
                    return new ScaledPoint(0, 0, 0);
                }
                return polyline[polyline.Count - 1];
            }
        }

        public bool IsForceNoExtrusion
        {
            get
            {
                return _noExtrusion;
            }
        }

        public override ExtrusionEntity Clone()
        {
            // Starts from the parameterless constructor and then overwrites each field it copies;
            // the point list is a new list holding the same points. The gap and flow properties
            // are not copied.
            ExtrusionPath path = new ExtrusionPath();
            path.polyline = new List<ScaledPoint>(this.polyline);
            path.MacroLayerIndex = this.MacroLayerIndex;
            path.overhangDegree = OverhangDegree;
            path.curveDegree = CurveDegree;
            path.Mm3PerMm = Mm3PerMm;
            path.Width = Width;
            path.Height = Height;
            path.SmoothSpeed = SmoothSpeed;
            path._canReverse = _canReverse;
            path._role = _role;
            path._noExtrusion = _noExtrusion;
            path._customizeFlag = _customizeFlag;
            path._coolingNode = _coolingNode;
            path.LayerIndex = this.LayerIndex;
            path.AbsoluteHeight = absoluteHeight;
            return path;
        }

        /// <summary>
        /// Reverses the points in place without checking CanReverse, so the caller decides whether
        /// reversal is allowed.
        /// </summary>
        public override void Reverse()
        {
            polyline.Reverse();
        }

        public override void SetReverse()
        {
            _canReverse = true;
        }

        public int Size { get { return polyline.Count; } }

        public bool IsEmpty { get { return polyline.Count == 0; } }

        /// <summary>
        /// A path counts as closed only when reversal is allowed and its first and last points are
        /// equal; with _canReverse false it reports false whatever its points.
        /// </summary>
        public bool IsClosed()
        {
            if (!_canReverse)
                return false;
            return polyline[0].Equals(polyline[polyline.Count - 1]);
        }

        /// <summary>
        /// Sums the straight XY distance between each pair of consecutive points in scaled units; Z
        /// is ignored. For points (0,0), (3,4), (3,10) the segments are 5 and 6, so Length is 11.
        /// Fewer than two points give 0.
        /// </summary>
        public override double Length
        {
            get
            {
                double distance, lengthSum = 0.0;
                long xdist, ydist;
                if (polyline.Count < 2)
                {
                    return 0.0;
                }
                lengthSum = 0.0;
                for (int i = 0; i < polyline.Count - 1; i++)
                {
                    xdist = polyline[i + 1].X - polyline[i].X;
                    ydist = polyline[i + 1].Y - polyline[i].Y;
                    lengthSum += Math.Sqrt(xdist * xdist + ydist * ydist);
                }
                return lengthSum;
            }
        }

        /// <summary>
        /// A single path has one flow value, so its minimum is that value.
        /// </summary>
        public override double MinMm3PerMm { get { return Mm3PerMm; } }

        /// <summary>
        /// Converts Length from scaled units to millimetres with Misc.SCALED_TO_MM and multiplies
        /// by the per-millimetre cross-section, giving the volume of the whole path.
        /// </summary>
        public override double TotalVolume { get { return Mm3PerMm * (Length * Misc.SCALED_TO_MM); } }

        /// <summary>
        /// Returns a copy, so callers can change the list without touching this path.
        /// </summary>
        public override List<ScaledPoint> AsPolyline()
        {
            return new List<ScaledPoint>(polyline);
        }

        /// <summary>
        /// An empty path yields an empty outer list rather than a list holding one empty polyline.
        /// </summary>
        public override List<List<ScaledPoint>> AsPolylines()
        {
            if (polyline.Count > 0)
                return new List<List<ScaledPoint>>() { new List<ScaledPoint>(polyline) };
            return new List<List<ScaledPoint>>();
        }

        /// <summary>
        /// Clamps to 0..100, so 150 stores 100 and -5 stores 0. For Skirt and Brim roles the call
        /// is ignored and the old value stays.
        /// </summary>
        public void SetOverhangDegree(int overhang)
        {
            if (_role != ExtrusionRole.Skirt && _role != ExtrusionRole.Brim)
                overhangDegree = Math.Max(0, Math.Min(100, overhang));
        }
        /// <summary>
        /// Skirt and Brim read as 0 even if the field holds another value, for example one set
        /// through a constructor or the OverhangDegree property; other roles get the stored double
        /// truncated toward zero.
        /// </summary>
        public int GetOverhangDegree()
        {
            if (_role != ExtrusionRole.Skirt && _role != ExtrusionRole.Brim)
                return (int)overhangDegree;
            return 0;
        }
        /// <summary>
        /// Applies the same 0..100 clamp as SetOverhangDegree, but for every role.
        /// </summary>
        public void SetCurveDegree(int curve)
        {
            curveDegree = Math.Max(0, Math.Min(100, curve));
        }
        public int GetCurveDegree()
        {
            return curveDegree;
        }
        public void SetForceNoExtrusion(bool noExtrusion)
        {
            _noExtrusion = noExtrusion;
        }
        public void SetExtrusionRole(ExtrusionRole extrusionRole)
        {
            _role = extrusionRole;
        }
        /// <summary>
        /// Overhang, curve degree and smooth speed must match exactly. Flow must agree within
        /// Misc.EPSILON, and width and height within a tenth of Misc.CLIPPING_EPSILON. The reversal
        /// flag, role and no-extrusion flag must match, and both paths need at least one point.
        /// Layer indices, absolute height and point positions are not compared.
        /// </summary>
        public bool CanMerge(ExtrusionPath other)
        {
            return overhangDegree == other.overhangDegree &&
                   curveDegree == other.curveDegree &&
                    Math.Abs(mm3PerMm - other.mm3PerMm) < Misc.EPSILON &&
                    Math.Abs(width - other.width) < Misc.CLIPPING_EPSILON / 10.0 &&
                    _canReverse == other._canReverse &&
                    Math.Abs(height - other.height) < Misc.CLIPPING_EPSILON / 10.0 &&
                    _role == other._role &&
                    _noExtrusion == other._noExtrusion &&
                    smoothSpeed == other.smoothSpeed &&
                    Size > 0 && other.Size > 0;
        }
        /// <summary>
        /// Removes whole segments from the end while each fits in the remaining distance; a segment
        /// longer than what is left stops the loop, so no segment is cut partway. With points
        /// (0,0), (10,0), (30,0) and distance 25, the last segment (20 long) is removed, leaving 5;
        /// the next segment is 10 long, which exceeds 5, so the result is (0,0), (10,0). Distance
        /// uses the same scaled units as Length.
        /// </summary>
        public void ClipEnd(double distance)
        {
            double dist;
            if (polyline.Count < 2)
            {
                return;
            }

            double distRemaining = distance;
            // Count > 1 keeps the first point even when the distance exceeds the whole length of
            // the path.
            while (polyline.Count > 1 && distRemaining > 0.0)
            {
                int lastPointIndex = polyline.Count - 1;
                ScaledPoint currentLast = polyline[lastPointIndex - 1];
                long xdist = polyline[lastPointIndex].X - currentLast.X;
                long ydist = polyline[lastPointIndex].Y - currentLast.Y;
                dist = Math.Sqrt(xdist * xdist + ydist * ydist);
                if (dist <= distRemaining)
                {
                    polyline.RemoveAt(lastPointIndex);
                    distRemaining -= dist;
                    continue;
                }
                break;
            }
        }
    }
}
