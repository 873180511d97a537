/*
 * Holds one material's settings, copied once from a memento in the constructor. Every setter is
 * private, and in this class values are assigned only there, so an instance does not change after
 * it is built. Some properties give micrometre versions of millimetre values. Equals and
 * GetHashCode cover the same fifteen stored values: three distances are compared with a tolerance
 * and all other values exactly.
 */
#region using

using System;
using System.Diagnostics.CodeAnalysis;
using Aura2.Settings.Memento;

#endregion

namespace Aura2.Settings.Material;

public sealed class MaterialF : IMaterialF
{
  public string Name

  {
    get
    {
      return this.name;
    }
    private set
    {
      this.name = value;
    }
  }

  private string name;

  public string FiberType

  {
    get
    {
      return this.fiberType;
    }
    private set
    {
      this.fiberType = value;
    }
  }

  private string fiberType;

  public double FiberDiameter

  {
    get
    {
      return this.fiberDiameter;
    }
    private set
    {
      this.fiberDiameter = value;
    }
  }

  private double fiberDiameter;

  /// <summary>
  /// The int cast truncates toward zero rather than rounding, so a diameter of 1.7509 mm gives
  /// 1750.9, which becomes 1750.
  /// </summary>
  public int FiberDiameterUM => (int)(this.FiberDiameter * 1000.0);

  public int ExtraSpeedF

  {
    get
    {
      return this.extraSpeedF;
    }
    private set
    {
      this.extraSpeedF = value;
    }
  }

  private int extraSpeedF;

  public double ZHopF

  {
    get
    {
      return this.zHopF;
    }
    private set
    {
      this.zHopF = value;
    }
  }

  private double zHopF;

  /// <summary>
  /// This truncates in the same way as FiberDiameterUM: 0.4006 mm gives 400.6, which becomes 400.
  /// </summary>
  public int ZHopFUM => (int)(this.ZHopF * 1000.0);

  public double ZHopFPauseAdhesion

  {
    get
    {
      return this.zHopFPauseAdhesion;
    }
    private set
    {
      this.zHopFPauseAdhesion = value;
    }
  }

  private double zHopFPauseAdhesion;

  public double EndPolygonEmptyDistanceMM

  {
    get
    {
      return this.endPolygonEmptyDistanceMM;
    }
    private set
    {
      this.endPolygonEmptyDistanceMM = value;
    }
  }

  private double endPolygonEmptyDistanceMM;

  /// <summary>
  /// Unlike the casts above, Convert.ToInt32 rounds to the nearest integer, with ties going to the
  /// even value: 2.5 becomes 2 and 3.5 becomes 4. It throws OverflowException when the result falls
  /// outside the int range.
  /// </summary>
  public int EndPolygonEmptyDistanceUM
  {
    get => Convert.ToInt32(this.EndPolygonEmptyDistanceMM * 1000.0);
  }

  public bool DoPlasticRetract => this.doPlasticRetract;

  /// <summary>
  /// This field is readonly, unlike the others, so only the constructor can assign it.
  /// </summary>
  private readonly bool doPlasticRetract;

  public int FanSpeed => this.fanSpeed;

  private readonly int fanSpeed;

  public double LinearDensity

  {
    get
    {
      return this.linearDensity;
    }
    private set
    {
      this.linearDensity = value;
    }
  }

  private double linearDensity;

  public double CostPerSpool

  {
    get
    {
      return this.costPerSpool;
    }
    private set
    {
      this.costPerSpool = value;
    }
  }

  private double costPerSpool;

  public double LengthPerSpool

  {
    get
    {
      return this.lengthPerSpool;
    }
    private set
    {
      this.lengthPerSpool = value;
    }
  }

  private double lengthPerSpool;

  public string Description

  {
    get
    {
      return this.description;
    }
    private set
    {
      this.description = value;
    }
  }

  private string description;

  public int Version

  {
    get
    {
      return this.version;
    }
    private set
    {
      this.version = value;
    }
  }

  private int version;

  public bool IsBelmetoApproved

  {
    get
    {
      return this.isBelmetoApproved;
    }
    private set
    {
      this.isBelmetoApproved = value;
    }
  }

  private bool isBelmetoApproved;

  /// <summary>
  /// Copies each memento value in turn. A null memento throws on the first access, before any field
  /// is set. The strings are stored as the references the memento returns.
  /// </summary>
  public MaterialF(IMaterialFMemento material)
  {
    this.Name = material.Name;
    this.FiberType = material.FiberType;
    this.FiberDiameter = material.FiberDiameter;
    this.ExtraSpeedF = material.ExtraSpeedF;
    this.ZHopF = material.ZHopF;
    this.ZHopFPauseAdhesion = material.ZHopFPauseAdhesion;
    this.EndPolygonEmptyDistanceMM = material.EndPolygonEmptyDistanceMM;
    this.doPlasticRetract = material.DoPlasticRetract;
    this.fanSpeed = material.FanSpeed;
    this.LinearDensity = material.LinearDensity;
    this.CostPerSpool = material.CostPerSpool;
    this.LengthPerSpool = material.LengthPerSpool;
    this.Description = material.Description;
    this.Version = material.Version;
    this.IsBelmetoApproved = material.IsBelmetoApproved;
  }

  /// <summary>
  /// The check returns at the first difference it finds. ZHopF, EndPolygonEmptyDistanceMM and
  /// ZHopFPauseAdhesion count as equal when they differ by less than 1E-10. The other doubles use
  /// double.Equals, which needs an exact match. Static string.Equals treats two null strings as
  /// equal.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private bool IsEqualTo(MaterialF that)
  {
    if (!string.Equals(this.Name, that.Name) || !string.Equals(this.FiberType, that.FiberType) || !this.FiberDiameter.Equals(that.FiberDiameter) || this.ExtraSpeedF != that.ExtraSpeedF || Math.Abs(this.ZHopF - that.ZHopF) >= 1E-10)
      return false;
    if (this.FanSpeed != that.FanSpeed)
      return false;
    if (Math.Abs(this.EndPolygonEmptyDistanceMM - that.EndPolygonEmptyDistanceMM) >= 1E-10)
      return false;
    if (Math.Abs(this.ZHopFPauseAdhesion - that.ZHopFPauseAdhesion) >= 1E-10)
      return false;
    if (this.DoPlasticRetract != that.DoPlasticRetract)
      return false;
    return this.LinearDensity.Equals(that.LinearDensity)
      && this.CostPerSpool.Equals(that.CostPerSpool)
      && this.LengthPerSpool.Equals(that.LengthPerSpool)
      && string.Equals(this.Description, that.Description)
      && this.Version == that.Version
      && this.IsBelmetoApproved == that.IsBelmetoApproved;
  }

  /// <summary>
  /// A null argument gives false and the same reference gives true. Any other object must be a
  /// MaterialF before IsEqualTo compares its values.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public override bool Equals(object obj)
  {
    if ((obj == null ? 0 : 1) == 0)
      return false;
    if ((object) this == obj)
      return true;
    return obj is MaterialF && this.IsEqualTo((MaterialF) obj);
  }

  /// <summary>
  /// The hash starts from the Name hash, using 0 when Name is null. For each later value it
  /// multiplies the running hash by 193, which binds tighter than ^, and then XORs in that value.
  /// For example, a running hash of 5 followed by an ExtraSpeedF of 3 gives 965 ^ 3 = 966.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public override int GetHashCode()
  {
    return ((((((((((((((this.Name == null ? 0 : this.Name.GetHashCode()) * 193 ^ (this.FiberType == null ? 0 : this.FiberType.GetHashCode())) * 193 ^ this.FiberDiameter.GetHashCode()) * 193 ^ this.ExtraSpeedF) * 193 ^ this.ZHopF.GetHashCode()) * 193 ^ this.ZHopFPauseAdhesion.GetHashCode()) * 193 ^ this.EndPolygonEmptyDistanceMM.GetHashCode()) * 193 ^ this.DoPlasticRetract.GetHashCode()) * 193 ^ this.FanSpeed) * 193 ^ this.LinearDensity.GetHashCode()) * 193 ^ this.CostPerSpool.GetHashCode()) * 193 ^ this.LengthPerSpool.GetHashCode()) * 193 ^ (this.Description == null ? 0 : this.Description.GetHashCode())) * 193 ^ this.Version) * 193 ^ this.IsBelmetoApproved.GetHashCode();
  }
}
