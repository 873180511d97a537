/*
 * Holds one printer's extruder settings, each as a committed value paired with a nullable pending
 * value whose name ends in Over. Edits can be staged in the Over properties. FixChanges copies
 * every non-null pending value onto its committed setting and then calls ResetChanges, which nulls
 * all pending values; calling ResetChanges alone drops the staged edits. Create builds a new
 * instance with a fresh Id, the given printer and defaults taken from ExtruderCLimits.
 * OverPropertyNames names the same twelve settings that those two methods handle.
 */
using System;
using System.Collections.Generic;

namespace Aura2.Aura.Models.Entities;

public class ExtruderC : ISetting
{
    /// <summary>
    /// Base names of the twelve settings that each have an Over counterpart. FixChanges and
    /// ResetChanges cover the same twelve, so adding a setting means updating this list and both
    /// methods.
    /// </summary>
    public static readonly List<string> OverPropertyNames =
    [
        nameof(Name),
        nameof(OffsetX),
        nameof(OffsetY),
        nameof(OffsetZ),
        nameof(CutDistance),
        nameof(FiberRestartLength),
        nameof(HeatupSpeed),
        nameof(FanIndex),
        nameof(HasFan),
        nameof(CutCode),
        nameof(NozzleContactRadius),
        nameof(NozzleContactRadiusExtended)
    ];

    /// <summary>
    /// Readonly backing field for Id, so only the constructors can set it.
    /// </summary>
    private readonly Guid _id;

    public virtual Guid Id => _id;
    public Guid PrinterId { get; init; }
    public virtual string Name { get; set; }

    /// <summary>
    /// Pending value for Name, where null means no pending change. Each nullable Over property
    /// below follows the same pattern.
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
    /// Leaves Id and every setting at its type default.
    /// </summary>
    protected ExtruderC()
    {
    }

    /// <summary>
    /// Used only by Create, which fills the settings through an object initializer.
    /// </summary>
    private ExtruderC(Guid id)
    {
        _id = id;
    }

    /// <summary>
    /// Restores a complete instance, including any pending Over values, without applying or
    /// clearing them.
    /// </summary>
    public ExtruderC(Guid id, Guid printerId, string name, string nameOver, double offsetX,
        double? offsetXOver, double offsetY, double? offsetYOver, double offsetZ, double? offsetZOver,
        double cutDistance, double? cutDistanceOver, double fiberRestartLength,
        double? fiberRestartLengthOver, double heatupSpeed, double? heatupSpeedOver, int fanIndex,
        int? fanIndexOver, bool hasFan, bool? hasFanOver, string cutCode, string cutCodeOver,
        double nozzleContactRadius, double? nozzleContactRadiusOver, double nozzleContactRadiusExtended,
        double? nozzleContactRadiusExtendedOver)
    {
        _id = id;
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
    }

    /// <summary>
    /// Commits staged edits. Each non-null Over value replaces its setting, and settings with a
    /// null Over value stay as they are. For example, OffsetXOver = 2.5 with OffsetYOver = null
    /// gives OffsetX = 2.5 and leaves OffsetY unchanged. All pending values are then cleared.
    /// </summary>
    public virtual void FixChanges()
    {
        // Only a null NameOver is skipped, so any non-null string replaces Name.
        if (NameOver != null)
        {
            Name = NameOver; 
        }
        
        if (OffsetXOver.HasValue)
        {
            OffsetX = OffsetXOver.Value; 
        }

        if (OffsetYOver.HasValue)
        {
            OffsetY = OffsetYOver.Value; 
        }

        if (OffsetZOver.HasValue)
        {
            OffsetZ = OffsetZOver.Value; 
        }

        if (CutDistanceOver.HasValue)
        {
            CutDistance = CutDistanceOver.Value; 
        }

        if (FiberRestartLengthOver.HasValue)
        {
            FiberRestartLength = FiberRestartLengthOver.Value; 
        }

        if (HeatupSpeedOver.HasValue)
        {
            HeatupSpeed = HeatupSpeedOver.Value; 
        }

        if (FanIndexOver.HasValue)
        {
            FanIndex = FanIndexOver.Value; 
        }

        if (HasFanOver.HasValue)
        {
            HasFan = HasFanOver.Value; 
        }

        if (CutCodeOver != null)
        {
            CutCode = CutCodeOver; 
        }

        if (NozzleContactRadiusOver.HasValue)
        {
            NozzleContactRadius = NozzleContactRadiusOver.Value; 
        }

        if (NozzleContactRadiusExtendedOver.HasValue)
        {
            NozzleContactRadiusExtended = NozzleContactRadiusExtendedOver.Value; 
        }

        // This call must come after the copies above, because clearing first would discard the
        // pending values before they are applied.
        ResetChanges();
    }

    /// <summary>
    /// Discards all pending values without touching the committed settings.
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
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static ExtruderC Create(Guid printerId)
    {
        // Supplies a default for each committed setting. The Over values stay null, so a new
        // extruder starts with no pending changes.
        var limits = new Limits.ExtruderCLimits();
        // Each call gets a new Guid through the private constructor, because Id has no setter.
        return new ExtruderC(Guid.NewGuid()) {
            PrinterId = printerId,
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
            NozzleContactRadiusExtended = limits.NozzleContactRadiusExtended.DefaultValue
        };
    }
}
