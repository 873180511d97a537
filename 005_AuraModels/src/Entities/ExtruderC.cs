/*
 * Holds one set of extruder settings for the printer in PrinterId. Each setting is a pair: a
 * committed value and a nullable pending override whose name ends in Over. A caller either calls
 * FixChanges to copy every non-null override into its committed value and then clear all
 * overrides, or calls ResetChanges to drop the overrides and keep the committed values. Create
 * builds a new entity whose committed values are the ExtruderCLimits defaults and whose overrides
 * are all null. OverPropertyNames lets other code address the overrides by name.
 */
using System.Collections.Generic;

namespace Aura.Models.Entities;

public class ExtruderC : ISetting
{
    /// <summary>
    /// Id has no setter, so only the constructors assign it. The protected parameterless
    /// constructor leaves it at its default value.
    /// </summary>
    public virtual Guid Id { get; }
    public Guid PrinterId { get; init; }
    public virtual string Name { get; set; }
    /// <summary>
    /// Each Over property is the pending value for the property declared just before it. Null means
    /// there is no pending change.
    /// </summary>
    public virtual string NameOver { get; set; }
    public virtual double OffsetX { get; set; }
    public virtual double? OffsetXOver { get; set; }
    public virtual double OffsetY { get; set; }
    public virtual double? OffsetYOver { get; set; }
    public virtual double OffsetZ { get; set; }
    public virtual double? OffsetZOver { get; set; }
    public virtual double CutDistance { get; set; }
    public virtual double? CutDistanceOver { get; set; }
    public virtual double FiberRestartLength { get; set; }
    public virtual double? FiberRestartLengthOver { get; set; }
    public virtual double HeatupSpeed { get; set; }
    public virtual double? HeatupSpeedOver { get; set; }
    public virtual int FanIndex { get; set; }
    public virtual int? FanIndexOver { get; set; }
    public virtual bool HasFan { get; set; }
    public virtual bool? HasFanOver { get; set; }
    public virtual string CutCode { get; set; }
    public virtual string CutCodeOver { get; set; }
    public virtual double NozzleContactRadius { get; set; }
    public virtual double? NozzleContactRadiusOver { get; set; }
    public virtual double NozzleContactRadiusExtended { get; set; }
    public virtual double? NozzleContactRadiusExtendedOver { get; set; }
    /// <summary>
    /// Unlike the other committed values, NozzleCDiameter is itself nullable, so it can be
    /// committed as null. FixChanges replaces it only when NozzleCDiameterOver is non-null.
    /// </summary>
    public virtual double? NozzleCDiameter { get; set; }
    public virtual double? NozzleCDiameterOver { get; set; }
    /// <summary>
    /// Excluded from the database mapping, has no override partner and is not a parameter of the
    /// full constructor. An entity built that way keeps 100, while Create sets the limits default.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public double RetractBeforeWipePercent { get; set; } = 100;

    /// <summary>
    /// Sets nothing, so every property keeps its type default.
    /// </summary>
    protected ExtruderC() { }

    private ExtruderC(Guid id) => Id = id;

    /// <summary>
    /// Copies every argument onto its property unchanged, with no range checks, so an entity can be
    /// rebuilt with pending overrides already in place.
    /// </summary>
    public ExtruderC(
        Guid id
        , Guid printerId
        , string name
        , string nameOver
        , double offsetX
        , double? offsetXOver
        , double offsetY
        , double? offsetYOver
        , double offsetZ
        , double? offsetZOver
        , double cutDistance
        , double? cutDistanceOver
        , double fiberRestartLength
        , double? fiberRestartLengthOver
        , double heatupSpeed
        , double? heatupSpeedOver
        , int fanIndex
        , int? fanIndexOver
        , bool hasFan
        , bool? hasFanOver
        , string cutCode
        , string cutCodeOver
        , double nozzleContactRadius
        , double? nozzleContactRadiusOver
        , double nozzleContactRadiusExtended
        , double? nozzleContactRadiusExtendedOver
        , double? nozzleCDiameter
        , double? nozzleCDiameterOver)
    {
        Id = id;
        PrinterId = printerId;
        Name = name;
        NameOver = nameOver;
        OffsetX = offsetX;
        OffsetXOver = offsetXOver;
        OffsetY = offsetY;
        OffsetYOver = offsetYOver;
        OffsetZ = offsetZ;
        OffsetZOver = offsetZOver;
        CutDistance = cutDistance;
        CutDistanceOver = cutDistanceOver;
        FiberRestartLength = fiberRestartLength;
        FiberRestartLengthOver = fiberRestartLengthOver;
        HeatupSpeed = heatupSpeed;
        HeatupSpeedOver = heatupSpeedOver;
        FanIndex = fanIndex;
        FanIndexOver = fanIndexOver;
        HasFan = hasFan;
        HasFanOver = hasFanOver;
        CutCode = cutCode;
        CutCodeOver = cutCodeOver;
        NozzleContactRadius = nozzleContactRadius;
        NozzleContactRadiusOver = nozzleContactRadiusOver;
        NozzleContactRadiusExtended = nozzleContactRadiusExtended;
        NozzleContactRadiusExtendedOver = nozzleContactRadiusExtendedOver;
        NozzleCDiameter = nozzleCDiameter;
        NozzleCDiameterOver = nozzleCDiameterOver;
    }

    /// <summary>
    /// For each pair, a non-null override replaces the committed value and a null one leaves it
    /// alone. For example, OffsetX 0 with OffsetXOver 1.5 and OffsetYOver null gives OffsetX 1.5
    /// and leaves OffsetY unchanged. A non-null empty string in NameOver or CutCodeOver is still
    /// copied.
    /// </summary>
    public virtual void FixChanges()
    {
        if (NameOver != null)
            Name = NameOver;
        if (OffsetXOver != null)
            OffsetX = OffsetXOver.Value;
        if (OffsetYOver != null)
            OffsetY = OffsetYOver.Value;
        if (OffsetZOver != null)
            OffsetZ = OffsetZOver.Value;
        if (CutDistanceOver != null)
            CutDistance = CutDistanceOver.Value;
        if (FiberRestartLengthOver != null)
            FiberRestartLength = FiberRestartLengthOver.Value;
        if (HeatupSpeedOver != null)
            HeatupSpeed = HeatupSpeedOver.Value;
        if (FanIndexOver != null)
            FanIndex = FanIndexOver.Value;
        if (HasFanOver != null)
            HasFan = HasFanOver.Value;
        if (CutCodeOver != null)
            CutCode = CutCodeOver;
        if (NozzleContactRadiusOver != null)
            NozzleContactRadius = NozzleContactRadiusOver.Value;
        if (NozzleContactRadiusExtendedOver != null)
            NozzleContactRadiusExtended = NozzleContactRadiusExtendedOver.Value;
        if (NozzleCDiameterOver != null)
            NozzleCDiameter = NozzleCDiameterOver.Value;
        // Must run after the copies above, because clearing the overrides first would lose every
        // pending value.
        ResetChanges();
    }

    /// <summary>
    /// Nulls every override and leaves the committed values as they were.
    /// </summary>
    public virtual void ResetChanges()
    {
        NameOver = null;
        OffsetXOver = null;
        OffsetYOver = null;
        OffsetZOver = null;
        CutDistanceOver = null;
        FiberRestartLengthOver = null;
        HeatupSpeedOver = null;
        FanIndexOver = null;
        HasFanOver = null;
        CutCodeOver = null;
        NozzleContactRadiusOver = null;
        NozzleContactRadiusExtendedOver = null;
        NozzleCDiameterOver = null;
    }

    /// <summary>
    /// nameof ties these 13 names to the properties through renames. A new override property must
    /// be added here as well as to FixChanges and ResetChanges.
    /// </summary>
    public static readonly List<string> OverPropertyNames = new()
    {
        nameof(NameOver)
        , nameof(OffsetXOver)
        , nameof(OffsetYOver)
        , nameof(OffsetZOver)
        , nameof(CutDistanceOver)
        , nameof(FiberRestartLengthOver)
        , nameof(HeatupSpeedOver)
        , nameof(FanIndexOver)
        , nameof(HasFanOver)
        , nameof(CutCodeOver)
        , nameof(NozzleContactRadiusOver)
        , nameof(NozzleContactRadiusExtendedOver)
        , nameof(NozzleCDiameterOver)
    };

    /// <summary>
    /// Gives the new entity a fresh Guid and takes each committed value, and
    /// RetractBeforeWipePercent, from the DefaultValue of the matching ExtruderCLimits entry.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static ExtruderC Create(Guid printerId)
    {
        var limits = new Aura.Models.Limits.ExtruderCLimits();
        return new(Guid.NewGuid())
        {
            PrinterId = printerId,
            RetractBeforeWipePercent = limits.RetractBeforeWipePercent.DefaultValue,
            Name = limits.Name.DefaultValue,
            OffsetX = limits.OffsetX.DefaultValue,
            OffsetY = limits.OffsetY.DefaultValue,
            OffsetZ = limits.OffsetZ.DefaultValue,
            CutDistance = limits.CutDistance.DefaultValue,
            FiberRestartLength = limits.FiberRestartLength.DefaultValue,
            HeatupSpeed = limits.HeatupSpeed.DefaultValue,
            FanIndex = limits.FanIndex.DefaultValue,
            HasFan = limits.HasFan.DefaultValue,
            CutCode = limits.CutCode.DefaultValue,
            NozzleContactRadius = limits.NozzleContactRadius.DefaultValue,
            NozzleContactRadiusExtended = limits.NozzleContactRadiusExtended.DefaultValue,
            NozzleCDiameter = limits.NozzleCDiameter.DefaultValue
        };
    }
}
