/*
 * Holds a smaller set of extruder settings for the printer in PrinterId, using the same pairs of
 * committed value and nullable Over override. FixChanges commits every non-null override and then
 * clears them all through ResetChanges. ResetChanges alone discards the pending values. Create
 * builds a new entity from the ExtruderPLimits defaults with no overrides set.
 */
using System.Collections.Generic;

namespace Aura.Models.Entities;

public class ExtruderP : ISetting
{
    public virtual Guid Id { get; }
    public Guid PrinterId { get; init; }
    public virtual string Name { get; set; }
    /// <summary>
    /// A null Over value means there is no pending change for the property declared before it.
    /// </summary>
    public virtual string NameOver { get; set; }
    public virtual double OffsetX { get; set; }
    public virtual double? OffsetXOver { get; set; }
    public virtual double OffsetY { get; set; }
    public virtual double? OffsetYOver { get; set; }
    public virtual double OffsetZ { get; set; }
    public virtual double? OffsetZOver { get; set; }
    public virtual double NozzleDiameter { get; set; }
    public virtual double? NozzleDiameterOver { get; set; }
    public virtual double HeatupSpeed { get; set; }
    public virtual double? HeatupSpeedOver { get; set; }
    public virtual bool HasFan { get; set; }
    public virtual bool? HasFanOver { get; set; }
    public virtual int FanIndex { get; set; }
    public virtual int? FanIndexOver { get; set; }
    /// <summary>
    /// Not mapped to the database and not set by the full constructor, so it stays 100 unless
    /// Create or a caller assigns it.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public double RetractBeforeWipePercent { get; set; } = 100;

    protected ExtruderP() { }
    private ExtruderP(Guid id) => Id = id;

    public ExtruderP(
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
        , double nozzleDiameter
        , double? nozzleDiameterOver
        , double heatupSpeed
        , double? heatupSpeedOver
        , bool hasFan
        , bool? hasFanOver
        , int fanIndex
        , int? fanIndexOver)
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
        NozzleDiameter = nozzleDiameter;
        NozzleDiameterOver = nozzleDiameterOver;
        HeatupSpeed = heatupSpeed;
        HeatupSpeedOver = heatupSpeedOver;
        HasFan = hasFan;
        HasFanOver = hasFanOver;
        FanIndex = fanIndex;
        FanIndexOver = fanIndexOver;
    }

    /// <summary>
    /// For example, HeatupSpeedOver 2 and FanIndexOver null set HeatupSpeed to 2, keep FanIndex,
    /// and then leave all overrides null. ResetChanges must stay last so that no pending value is
    /// cleared before it is copied.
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
        if (NozzleDiameterOver != null)
            NozzleDiameter = NozzleDiameterOver.Value;
        if (HeatupSpeedOver != null)
            HeatupSpeed = HeatupSpeedOver.Value;
        if (HasFanOver != null)
            HasFan = HasFanOver.Value;
        if (FanIndexOver != null)
            FanIndex = FanIndexOver.Value;
        ResetChanges();
    }

    public virtual void ResetChanges()
    {
        NameOver = null;
        OffsetXOver = null;
        OffsetYOver = null;
        OffsetZOver = null;
        NozzleDiameterOver = null;
        HeatupSpeedOver = null;
        HasFanOver = null;
        FanIndexOver = null;
    }

    /// <summary>
    /// Eight names, one for each override property, kept in step with renames through nameof. A new
    /// override property must also be added to FixChanges and ResetChanges.
    /// </summary>
    public static readonly List<string> OverPropertyNames = new()
    {
        nameof(NameOver)
        , nameof(OffsetXOver)
        , nameof(OffsetYOver)
        , nameof(OffsetZOver)
        , nameof(NozzleDiameterOver)
        , nameof(HeatupSpeedOver)
        , nameof(HasFanOver)
        , nameof(FanIndexOver)
    };

    /// <summary>
    /// Uses a fresh Guid and the DefaultValue of each ExtruderPLimits entry, including
    /// RetractBeforeWipePercent, and leaves every override null.
    /// </summary>
    public static ExtruderP Create(Guid printerId)
    {
        var limits = new Aura.Models.Limits.ExtruderPLimits();
        return new(Guid.NewGuid())
        {
            PrinterId = printerId,
            RetractBeforeWipePercent = limits.RetractBeforeWipePercent.DefaultValue,
            Name = limits.Name.DefaultValue,
            OffsetX = limits.OffsetX.DefaultValue,
            OffsetY = limits.OffsetY.DefaultValue,
            OffsetZ = limits.OffsetZ.DefaultValue,
            NozzleDiameter = limits.NozzleDiameter.DefaultValue,
            HeatupSpeed = limits.HeatupSpeed.DefaultValue,
            HasFan = limits.HasFan.DefaultValue,
            FanIndex = limits.FanIndex.DefaultValue
        };
    }
}
