using Aura2.Aura.Models.Entities;
using Aura2.Geometry;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

internal static class SlicerUtilities
{
    /// <summary>
    /// As a record struct, equality and hashing compare X, Y and Z by value, so two keys with the
    /// same coordinates match in a dictionary or set.
    /// </summary>
    internal readonly record struct Point3DKey
    {
        private readonly long _x;
        private readonly long _y;
        private readonly long _z;

        public long X { get => _x; init => _x = value; }

        public long Y { get => _y; init => _y = value; }

        public long Z { get => _z; init => _z = value; }

        public Point3DKey(long x, long y, long z)
        {
            this._x = x;
            this._y = y;
            this._z = z;
        }

        internal Point3DKey(Point3D point3D) : this((long)point3D.X, (long)point3D.Y, (long)point3D.Z)
        {
        }
    }
}

namespace Aura2.Slicer
{
public class RibInt : ICloneable
    {
        private ScaledPoint _pStart;
        private ScaledPoint _pFinish;
        private double _lengthSquared;

        [ExcludeFromCodeCoverage]
        public ScaledPoint PStart { get => _pStart; set { _pStart = value; LengthSquared = LengthMMSquared(this); } }
        public ScaledPoint PFinish { get => _pFinish; set { _pFinish = value; LengthSquared = LengthMMSquared(this); } }
        public double LengthSquared { get => _lengthSquared; private set => _lengthSquared = value; }

        /// <summary>
        /// The result stays squared and in scaled units, which avoids a square root. Compare it
        /// against squared thresholds. For example, (0,0,0) to (3,4,0) gives 25.
        /// </summary>
        private static double LengthMMSquared(RibInt rib)
        {
            double deltaX = Math.Pow((double)(rib.PStart.X - rib.PFinish.X), 2);
            double deltaY = Math.Pow((double)(rib.PStart.Y - rib.PFinish.Y), 2);
            double deltaZ = Math.Pow((double)(rib.PStart.Z - rib.PFinish.Z), 2);

            return deltaX + deltaY + deltaZ;
        }

        private readonly string _pStartName;
        private readonly string _pFinishName;

        public RibInt(ScaledPoint pStart, ScaledPoint pFinish, string? psName = default, string? pfName = default)
        {
            this._pStart = pStart;
            this._pFinish = pFinish;
            // The fields are assigned directly, so the length is computed once, after both
            // endpoints are set.
            this.LengthSquared = LengthMMSquared(this);
            this._pStartName = psName;
            this._pFinishName = pfName;
        }

        [ExcludeFromCodeCoverage]
        public override string ToString()
        {
            // Names are shown only when both are non-empty; otherwise both points are printed.
            if (!string.IsNullOrEmpty(_pStartName) && !string.IsNullOrEmpty(_pFinishName))
            {
                return $"({_pStartName}-{_pFinishName})";
            }
            return $"({_pStart}-{_pFinish})";
        }

        [ExcludeFromCodeCoverage]
        public RibInt(RibInt rib)
        {
            // This builds new ScaledPoint instances, while Clone below copies the fields as they
            // stand.
            this._pStart = new ScaledPoint(rib._pStart);
            this._pFinish = new ScaledPoint(rib._pFinish);
            this.LengthSquared = LengthMMSquared(this);
            this._pFinishName = rib._pFinishName;
            this._pStartName = rib._pStartName;
        }

        [ExcludeFromCodeCoverage]
        public object Clone()
        {
            return (RibInt)this.MemberwiseClone();
        }
    }

public struct LayerData
    {
        public LayerEntity LayerEntity { get; set; }

        public Aura2.SettingsDB.Models.SessionSet SessionSet { get; set; }

        public int? Inset0LayerHeightUM { get; set; }
        public int? InsetXPLayerHeightUM { get; set; }
        public int? InfillPLayerHeightUM { get; set; }

        /// <summary>
        /// Gets or sets the MM from Model origin to the bottom of this slice
        /// - For V1 physical slicing, this is equivalent to the current Z stage position, if the Z=0 plane is on the
        /// build plate.
        /// - For V1 digital slicing, this is the distance of this slice above the Puck-top. Value of 0.1mm for the
        /// first slice above Puck-Top, or 0.1mm on UpSkin
        /// - For V2, this is the distance to the bottom of the slice.
        /// </summary>
        private double _absoluteZMM;
        /// <summary>
        /// Setting the millimetre value also refreshes AbsoluteZUM, so the two always agree.
        /// Convert.ToInt32 rounds to the nearest integer, with ties going to the even value. For
        /// example, 0.1 mm becomes 100 µm, even though 0.1 * 1000 is not exactly 100 in floating
        /// point. Values beyond the int range throw.
        /// </summary>
        public double AbsoluteZMM { get => _absoluteZMM; set { _absoluteZMM = value; AbsoluteZUM = Convert.ToInt32(_absoluteZMM * 1000D); } }

        /// <summary>
        /// Gets the UMeter from Model origin to the bottom of this slice.
        /// - For V1 physical slicing, this is jsut the integer value of the AbsoluteZMM
        /// - For V2, this is the distance to the bottom of the slice.
        /// </summary>
        public int AbsoluteZUM { readonly get; private set; }

        [ExcludeFromCodeCoverage]
        public override readonly string ToString()
        {
            // Only the micrometre height is printed.
            return $"{AbsoluteZUM}";
        }
    }

}
