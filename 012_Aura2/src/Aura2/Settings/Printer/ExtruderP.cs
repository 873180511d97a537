/*
 * Holds one extruder's printer settings, copied from a memento at construction and paired with a
 * material, plus running counters of extruded plastic. Offsets, nozzle, fan and temperature values
 * come from the memento. ExtrusionAmountPlastic accumulates deltas, ResetExtrusionPlastic folds it
 * into the total before zeroing it, and ResetExtrusionPlasticFull zeroes both. Equality and
 * hashing cover index, material, offsets, nozzle, fan settings and temperature, but not the
 * counters, heatup speed or memento. A nested comparer applies the same test over the interface,
 * without temperature.
 */
using System.Diagnostics.CodeAnalysis;
using Aura2.Settings.Material;
using Aura2.Settings.Memento;

namespace Aura2.Settings.Printer;

public class ExtruderP : IExtruderP, IExtruder
{
    public int ExtruderIndex
    {
        get => _extruderIndex;
        set => _extruderIndex = value;
    }

    public double OffsetX { get; private set; }
    public double OffsetY { get; private set; }
    public double OffsetZ { get; private set; }
    [ExcludeFromCodeCoverage]
    public double NozzleDiameter { get; set; }
    /// <summary>
    /// Scales by 1000 and truncates toward zero, so a diameter of 0.5 gives 500.
    /// </summary>
    public int NozzleDiameterUM => (int) (NozzleDiameter * 1_000);

    public double ExtrusionAmountPlastic { get; private set; }
    public double TotalExtrusionAmountPlastic { get; private set; }
    public IMaterialP Material => _materialP;

    public bool HasFan { get; private set; }

    public int FanIndex => _fanIndex;

    public int Temperature { get; set; }
    public double HeatupSpeed { get; set; }

    public IExtruderPMemento ExtruderPMemento => _extruderPMemento;

    /// <summary>
    /// Chains to the private constructor first so both counters start at zero. ExtruderIndex is not
    /// taken from the memento and stays 0 until assigned. The memento is kept so ExtruderPMemento
    /// returns the same source object.
    /// </summary>
    public ExtruderP(IMaterialP materialP, IExtruderPMemento extruder) : this()
    {
        NozzleDiameter = extruder.NozzleDiameter;
        _materialP = materialP;
        OffsetX = extruder.OffsetX;
        OffsetY = extruder.OffsetY;
        OffsetZ = extruder.OffsetZ;
        HasFan = extruder.HasFan;
        Temperature = extruder.Temperature;
        HeatupSpeed = extruder.HeatupSpeed;
        _fanIndex = extruder.FanIndex;
        _extruderPMemento = extruder;
    }

    private ExtruderP()
    {
        ExtrusionAmountPlastic = 0;
        TotalExtrusionAmountPlastic = 0;
    }

    [ExcludeFromCodeCoverage]
    public void UpdateExtrusionAmountPlastic(double deltaExtrusionAmountMm)
    {
        // Deltas are added as given, so a negative delta lowers the current amount.
        ExtrusionAmountPlastic += deltaExtrusionAmountMm;
    }

    [ExcludeFromCodeCoverage]
    public void ResetExtrusionPlastic()
    {
        // The current amount must be added to the total before it is zeroed, or that segment's
        // plastic would be lost.
        TotalExtrusionAmountPlastic += ExtrusionAmountPlastic;
        ExtrusionAmountPlastic = 0;
    }

    [ExcludeFromCodeCoverage]
    public void ResetExtrusionPlasticFull()
    {
        ExtrusionAmountPlastic = 0;
        TotalExtrusionAmountPlastic = 0;
    }

    [ExcludeFromCodeCoverage]
    protected bool Equals(ExtruderP other)
    {
        return _extruderIndex == other._extruderIndex && _materialP.Equals(other._materialP) &&
               OffsetX.Equals(other.OffsetX) && OffsetY.Equals(other.OffsetY) && OffsetZ.Equals(other.OffsetZ) &&
               NozzleDiameter.Equals(other.NozzleDiameter) && Equals(_fanIndex, other._fanIndex) &&
               HasFan == other.HasFan && Temperature == other.Temperature;
    }

    [ExcludeFromCodeCoverage]
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Comparing exact runtime types means a subclass instance never equals an ExtruderP, even
        // with identical values.
        if (obj.GetType() != GetType()) return false;
        return Equals((ExtruderP) obj);
    }
    
    [ExcludeFromCodeCoverage]
    public override int GetHashCode()
    {
        // Folds each compared field in by multiplying by 397 and XOR-ing, so instances that are
        // equal under Equals produce the same hash.
        return (((((((((((((_extruderIndex * 397) ^ _materialP.GetHashCode()) * 397) ^ OffsetX.GetHashCode()) * 397) ^
                   OffsetY.GetHashCode()) * 397) ^ NozzleDiameter.GetHashCode()) * 397) ^ OffsetZ.GetHashCode()) *
                 397) ^ (_fanIndex != null ? _fanIndex.GetHashCode() : 0)) * 397 ^ HasFan.GetHashCode()) * 397 ^
               Temperature;
    }

    /// <summary>
    /// A shared instance for hashed collections or lookups keyed on IExtruderP.
    /// </summary>
    public static ExtruderPEqualityComparer ExtruderComparer = new();

    [ExcludeFromCodeCoverage]
    public class ExtruderPEqualityComparer : IEqualityComparer<IExtruderP>
    {
        #region IEqualityComparer<IExtruderP> Members

        public bool Equals(IExtruderP? x, IExtruderP? y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (ReferenceEquals(x, null)) return false;
            if (ReferenceEquals(y, null)) return false;
            // Two different implementations of IExtruderP with identical values still compare
            // unequal.
            if (x.GetType() != y.GetType()) return false;
            return x.ExtruderIndex == y.ExtruderIndex && x.Material.Equals(y.Material) &&
                   x.OffsetX.Equals(y.OffsetX) && x.OffsetY.Equals(y.OffsetY) && x.OffsetZ.Equals(y.OffsetZ) &&
                   x.NozzleDiameter.Equals(y.NozzleDiameter) && x.FanIndex.Equals(y.FanIndex) &&
                   x.HasFan == y.HasFan;
        }

        public int GetHashCode(IExtruderP obj)
        {
            // Lets the repeated multiply by 397 wrap around on overflow instead of throwing when
            // the build has overflow checking on.
            unchecked
            {
                var hashCode = obj.ExtruderIndex;
                hashCode = (hashCode * 397) ^ obj.Material.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.OffsetX.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.OffsetY.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.OffsetZ.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.HasFan.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.FanIndex.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.NozzleDiameter.GetHashCode();
                return hashCode;
            }
        }

        #endregion
    }

    /// <summary>
    /// Mutable and part of equality and hashing, so changing it changes how the instance compares
    /// and hashes.
    /// </summary>
    private int _extruderIndex;

    private readonly IMaterialP _materialP;
    private readonly int _fanIndex;
    
    private readonly IExtruderPMemento _extruderPMemento;
}
