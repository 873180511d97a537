/*
 * Holds one printer extruder's settings, copied from an extruder memento plus the plastic and
 * fiber materials, together with running plastic and fiber extrusion counters. Callers add deltas
 * to the current amounts through the Update methods; a Reset then folds the current amount into
 * the total, while a Full reset clears both. Replacing the extruder index or a material zeroes the
 * counters tied to it. Equality comes in two forms: the instance Equals, and the static comparer,
 * which also checks the cut code and offsets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Geometry;
using Aura2.Settings.Material;
using Aura2.Settings.Memento;

namespace Aura2.Settings.Printer;

public class ExtruderPF : IExtruderPF, IExtruder
{
    #region Public properties
    /// <summary>
    /// Assigning an index starts plastic accounting over: both plastic counters go to zero, while
    /// the fiber counters are left as they were.
    /// </summary>
    public int ExtruderIndex
    {
        get => _extruderIndex;
        set
        {
            _extruderIndex = value;
            TotalExtrusionAmountPlastic = 0.0;
            ExtrusionAmountPlastic = 0.0;
        }
    }
    public double OffsetX { get; private set; }
    public double OffsetY { get; private set; }
    public double OffsetZ { get; private set; }
    [ExcludeFromCodeCoverage]
    public double CutDistance { get; set; }
    /// <summary>
    /// Scales by 1000 and truncates toward zero, so 1.25 gives 1250 and 0.0019 gives 1.
    /// </summary>
    public int CutDistanceUM => (int)(CutDistance * 1000.0);
    public double ExtraLengthF { get; private set; }
    [ExcludeFromCodeCoverage]
    public double FiberDelay { get; set; }
    public int FiberDelayUM => (int)(FiberDelay * 1000);
    public double HeatupSpeed { get; set; }
    public string CutCode { get; private set; }
    public double NozzleContactRadius => _nozzleContactRadius;
    public int NozzleContactRadiusUM => (int)(NozzleContactRadius * 1000.0);
    public double NozzleContactRadiusExtended => _nozzleContactRadiusExtended;
    public int NozzleContactRadiusExtendedUM => (int)(NozzleContactRadiusExtended * 1000.0);
    public double ExtrusionAmountPlastic { get; private set; }
    public double ExtrusionAmountFiber { get; private set; }
    public double TotalExtrusionAmountPlastic { get; private set; }
    /// <summary>
    /// Nullable, though the private constructor, the MaterialF setter and ResetExtrusionFiberFull
    /// all set it to 0.0.
    /// </summary>
    public double? TotalExtrusionAmountFiber { get; private set; }
    public bool HasFan { get; private set; }
    public int FanIndex => _fanIndex;
    [ExcludeFromCodeCoverage]
    public int Temperature { get ; set; }
    /// <summary>
    /// Swapping the plastic material zeroes both plastic counters, so amounts from the old material
    /// are not carried over.
    /// </summary>
    public IMaterialP MaterialP
    {
        get => _materialP;
        set
        {
            _materialP = value;
            ExtrusionAmountPlastic = 0.0;
            TotalExtrusionAmountPlastic = 0.0;
        }
    }
    public IMaterialF MaterialF
    {
        get => _materialF;
        set
        {
            _materialF = value;
            ExtrusionAmountFiber = 0.0;
            TotalExtrusionAmountFiber = 0.0;
        }
    }
    #endregion
    private int _extruderIndex;
    private readonly double _nozzleContactRadius;
    private readonly double _nozzleContactRadiusExtended;
    private readonly int _fanIndex;
    private IMaterialP _materialP;
    private IMaterialF _materialF;

    /// <summary>
    /// Chains to the private constructor first, then copies the memento fields. The ExtruderIndex,
    /// MaterialP and MaterialF setters zero the counters again, so a new instance always starts
    /// with all four extrusion counters at zero.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public ExtruderPF(IMaterialP materialP, IMaterialF materialF, IExtruderPFMemento extruder) : this()
    {
        ExtruderIndex = extruder.ExtruderIndex;
        MaterialP = materialP;
        MaterialF = materialF;
        OffsetX = extruder.OffsetX;
        OffsetY = extruder.OffsetY;
        OffsetZ = extruder.OffsetZ;
        CutDistance = extruder.CutDistance;
        FiberDelay = extruder.FiberDelay;
        HeatupSpeed = extruder.HeatupSpeed;
        CutCode = extruder.CutCode;
        HasFan = extruder.HasFan;
        _nozzleContactRadius = extruder.NozzleContactRadius;
        _nozzleContactRadiusExtended = extruder.NozzleContactRadiusExtended;
        ExtraLengthF = extruder.ExtraLengthF;
        _fanIndex = extruder.FanIndex;
    }
    private ExtruderPF()
    {
        ExtrusionAmountPlastic = 0.0;
        ExtrusionAmountFiber = 0.0;
        TotalExtrusionAmountPlastic = 0.0;
        TotalExtrusionAmountFiber = 0.0;
    }

    /// <summary>
    /// Adds a signed delta to the current plastic amount only; the total changes only when a reset
    /// runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public void UpdateExtrusionAmountPlastic(double deltaExtrusionAmount) => ExtrusionAmountPlastic += deltaExtrusionAmount;
    [ExcludeFromCodeCoverage]
    public void UpdateExtrusionAmountFiber(double deltaExtrusionAmountMm) => ExtrusionAmountFiber += deltaExtrusionAmountMm;
    /// <summary>
    /// Closes the current plastic segment: with 5 current and 10 total, the total becomes 15 and
    /// the current amount 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public void ResetExtrusionPlastic()
    {
        TotalExtrusionAmountPlastic += ExtrusionAmountPlastic; 
        ExtrusionAmountPlastic = 0.0;
    }
    [ExcludeFromCodeCoverage]
    public void ResetExtrusionFiber()
    {
        TotalExtrusionAmountFiber = TotalExtrusionAmountFiber + ExtrusionAmountFiber;
        ExtrusionAmountFiber = 0.0;
    }
    /// <summary>
    /// Discards both the current and the total plastic amounts instead of folding one into the
    /// other.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public void ResetExtrusionPlasticFull()
    {
        ExtrusionAmountPlastic = 0.0;
        TotalExtrusionAmountPlastic = 0.0;
    }
    [ExcludeFromCodeCoverage]
    public void ResetExtrusionFiberFull()
    {
        ExtrusionAmountFiber = 0.0;
        TotalExtrusionAmountFiber = 0.0;
    }

    #region Equality
    /// <summary>
    /// Compares index, both materials, nozzle radii, ExtraLengthF, HeatupSpeed, CutDistance,
    /// FiberDelay, fan index and HasFan; CutCode, offsets, Temperature and the extrusion counters
    /// play no part. The radii must match exactly and also lie within 0.0001 of each other.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected bool Equals(ExtruderPF other)
    {
        return _extruderIndex == other._extruderIndex &&
               Equals(_materialP, other._materialP) &&
               Equals(_materialF, other._materialF) && Equals(NozzleContactRadius, other.NozzleContactRadius) &&
               Equals(NozzleContactRadiusExtended, other.NozzleContactRadiusExtended) &&
               Equals(ExtraLengthF, other.ExtraLengthF) &&
               Equals(HeatupSpeed, other.HeatupSpeed) && Equals(CutDistance, other.CutDistance) &&
               Equals(FiberDelay, other.FiberDelay) && _fanIndex == other._fanIndex && Math.Abs(NozzleContactRadius - other.NozzleContactRadius) < 0.0001 && Math.Abs(NozzleContactRadiusExtended - other.NozzleContactRadiusExtended) < 0.0001 && HasFan == other.HasFan;
    }

    [ExcludeFromCodeCoverage]
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Requires an exact runtime type match, so this method treats an instance of a derived
        // type as unequal to a plain ExtruderPF.
        if (obj.GetType() != GetType()) return false;
        return Equals((ExtruderPF)obj);
    }

    [ExcludeFromCodeCoverage]
    public override int GetHashCode()
    {
        // Folds each field compared in Equals by multiplying the running value by 397 and XOR-ing
        // in the next hash. Int overflow wraps in the default unchecked context, and a null
        // material contributes 0.
        return (((((((((((((((((((_extruderIndex * 397) ^ (_materialP != null ? _materialP.GetHashCode() : 0)) * 397) ^ (_materialF != null ? _materialF.GetHashCode() : 0)) * 397) ^ NozzleContactRadius.GetHashCode()) * 397) ^ NozzleContactRadiusExtended.GetHashCode()) * 397) ^ ExtraLengthF.GetHashCode()) * 397) ^ HeatupSpeed.GetHashCode()) * 397) ^ CutDistance.GetHashCode()) * 397) ^ FiberDelay.GetHashCode()) * 397) ^ HasFan.GetHashCode()) * 397) ^ _fanIndex;
    }

    /// <summary>
    /// A single shared instance of the comparer below, typed against the interface so any
    /// IExtruderPF can be compared.
    /// </summary>
    public static IEqualityComparer<IExtruderPF> ExtruderPFComparer { get; } = new ExtruderPFEqualityComparer();

    [ExcludeFromCodeCoverage]
    internal sealed class ExtruderPFEqualityComparer : IEqualityComparer<IExtruderPF>
    {
        public bool Equals(IExtruderPF a, IExtruderPF b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a == null) return false;
            if (b == null) return false;
            if (a.GetType() != b.GetType()) return false;
            // Unlike the instance Equals, this also requires an equal CutCode (ordinal string
            // comparison) and equal OffsetX, OffsetY and OffsetZ. It compares the radii exactly,
            // with no tolerance.
            return a.ExtruderIndex == b.ExtruderIndex &&
                   Equals(a.MaterialP, b.MaterialP) &&
                   Equals(a.MaterialF, b.MaterialF) &&
                   Equals(a.NozzleContactRadius, b.NozzleContactRadius) &&
                   Equals(a.NozzleContactRadiusExtended, b.NozzleContactRadiusExtended) && Equals(a.ExtraLengthF, b.ExtraLengthF) &&
                   Equals(a.HeatupSpeed, b.HeatupSpeed) && Equals(a.CutDistance, b.CutDistance) && Equals(a.FiberDelay, b.FiberDelay) && string.Equals(a.CutCode, b.CutCode) && Equals(a.OffsetX, b.OffsetX) && Equals(a.OffsetY, b.OffsetY) &&
                   Equals(a.OffsetZ, b.OffsetZ) && a.FanIndex == b.FanIndex && a.HasFan == b.HasFan;
        }

        public int GetHashCode(IExtruderPF a)
        {
            // Uses the same 397 multiply-and-XOR folding over every field the comparer checks; a
            // null CutCode adds 0.
            return (((((((((((((((((((((((((((a.ExtruderIndex * 397) ^ a.MaterialP.GetHashCode()) * 397) ^ a.MaterialF.GetHashCode()) * 397) ^ a.NozzleContactRadius.GetHashCode()) * 397) ^ a.NozzleContactRadiusExtended.GetHashCode()) * 397) ^ a.ExtraLengthF.GetHashCode()) * 397) ^ a.HeatupSpeed.GetHashCode()) * 397) ^ a.CutDistance.GetHashCode()) * 397) ^ a.FiberDelay.GetHashCode()) * 397) ^ (a.CutCode != null ? a.CutCode.GetHashCode() : 0)) * 397) ^ a.OffsetX.GetHashCode()) * 397) ^ a.OffsetY.GetHashCode()) * 397) ^ a.OffsetZ.GetHashCode()) * 397) ^ a.HasFan.GetHashCode()) * 397) ^ a.FanIndex;
        }
    }
    #endregion

}
