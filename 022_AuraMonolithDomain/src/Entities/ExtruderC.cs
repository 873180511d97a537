/*
 * Domain version of the C extruder model that adds an ownership scope (company, optional user,
 * optional project) and integer keys, so it can be stored and queried per scope. FromAuraModel
 * builds instances by copying every model constructor field plus RetractBeforeWipePercent, then
 * taking id and scope from a ScopedId; Create and DeepCopy both funnel through it. ToAuraModel
 * goes the other way, producing a bare model that keeps no scope or keys.
 */
using Aura.API.Contract;
using Aura.Models.Entities;

namespace Aura.Monolith.Domain.Entities;

/// <summary>
/// Only the scope and printer-key parameters are stored here; the rest go straight to the model
/// base constructor.
/// </summary>
public class ExtruderC(
    Guid id,
    Guid companyId,
    Guid? userId,
    Guid? projectId,
    Guid printerId,
    int printerKey,
    string name,
    string? nameOver,
    double offsetX,
    double? offsetXOver,
    double offsetY,
    double? offsetYOver,
    double offsetZ,
    double? offsetZOver,
    double cutDistance,
    double? cutDistanceOver,
    double fiberRestartLength,
    double? fiberRestartLengthOver,
    double heatupSpeed,
    double? heatupSpeedOver,
    int fanIndex,
    int? fanIndexOver,
    bool hasFan,
    bool? hasFanOver,
    string cutCode,
    string? cutCodeOver,
    double nozzleContactRadius,
    double? nozzleContactRadiusOver,
    double nozzleContactRadiusExtended,
    double? nozzleContactRadiusExtendedOver,
    double? nozzleCDiameter,
    double? nozzleCDiameterOver) : Aura.Models.Entities.ExtruderC(id, printerId, name, nameOver, offsetX,
        offsetXOver, offsetY, offsetYOver, offsetZ, offsetZOver, cutDistance, cutDistanceOver, fiberRestartLength,
        fiberRestartLengthOver, heatupSpeed, heatupSpeedOver, fanIndex, fanIndexOver, hasFan, hasFanOver, cutCode,
        cutCodeOver, nozzleContactRadius, nozzleContactRadiusOver, nozzleContactRadiusExtended,
        nozzleContactRadiusExtendedOver, nozzleCDiameter, nozzleCDiameterOver), IScopedEntity
{
    /// <summary>
    /// Key is set neither by the constructor nor by FromAuraModel, so new instances and copies
    /// start at 0 until something assigns it.
    /// </summary>
    public int Key { get; set; }
    public int PrinterKey { get; set; } = printerKey;
    private readonly Guid _companyId = companyId;
    /// <summary>
    /// CompanyId and ProjectId are init-only while UserId has a setter. After construction the
    /// entity can move to another user but not to another company or project.
    /// </summary>
    public virtual Guid CompanyId
    {
        get => _companyId;
        init => _companyId = value;
    }

    private Guid? _userId = userId;
    public virtual Guid? UserId
    {
        get => _userId;
        set => _userId = value;
    }

    private readonly Guid? _projectId = projectId;
    public virtual Guid? ProjectId
    {
        get => _projectId;
        init => _projectId = value;
    }
    /// <summary>
    /// Passes this entity as the model source, while the new id, scope, printer and printer key
    /// replace its own. Because printerId is non-null here, it overrides the source's PrinterId.
    /// Key is not carried over.
    /// </summary>
    public ExtruderC DeepCopy(ScopedId targetId, Guid printerId, int printerKey) => FromAuraModel(targetId, this, printerKey, printerId);

    /// <summary>
    /// Starts from the model's defaults for the printer, then wraps them. No printer override is
    /// passed, so PrinterId comes from the model that was just created.
    /// </summary>
    public static ExtruderC Create(ScopedId targetId, Guid printerId, int printerKey)
    {
        Aura.Models.Entities.ExtruderC ec = Aura.Models.Entities.ExtruderC.Create(printerId);
        return FromAuraModel(targetId, ec, printerKey);
    }

    /// <summary>
    /// The ScopedId is deconstructed into id and scope. printerId falls back to ec.PrinterId when
    /// null. For example, DeepCopy(target, P2, 7) on an extruder of printer P1 yields PrinterId P2
    /// and PrinterKey 7. RetractBeforeWipePercent is not a constructor parameter, so it is copied
    /// in the object initializer; a new model field needs adding in both places.
    /// </summary>
    public static ExtruderC FromAuraModel(ScopedId targetId, Aura.Models.Entities.ExtruderC ec, int printerKey, Guid? printerId = null)
    {
        (Guid id, Guid companyId, Guid? userId, Guid? projectId) = targetId;
        return new ExtruderC(
            id, companyId, userId, projectId,
            printerId ?? ec.PrinterId,
            printerKey,
            ec.Name,
            ec.NameOver,
            ec.OffsetX,
            ec.OffsetXOver,
            ec.OffsetY,
            ec.OffsetYOver,
            ec.OffsetZ,
            ec.OffsetZOver,
            ec.CutDistance,
            ec.CutDistanceOver,
            ec.FiberRestartLength,
            ec.FiberRestartLengthOver,
            ec.HeatupSpeed,
            ec.HeatupSpeedOver,
            ec.FanIndex,
            ec.FanIndexOver,
            ec.HasFan,
            ec.HasFanOver,
            ec.CutCode,
            ec.CutCodeOver,
            ec.NozzleContactRadius,
            ec.NozzleContactRadiusOver,
            ec.NozzleContactRadiusExtended,
            ec.NozzleContactRadiusExtendedOver,
            ec.NozzleCDiameter,
            ec.NozzleCDiameterOver
        ){RetractBeforeWipePercent = ec.RetractBeforeWipePercent};
    }
    
    /// <summary>
    /// Builds a plain model copy under a new id with the same printer. CompanyId, UserId,
    /// ProjectId, Key and PrinterKey are dropped, so a round trip through FromAuraModel needs them
    /// supplied again.
    /// </summary>
    public static Aura.Models.Entities.ExtruderC ToAuraModel(Guid id, Aura.Models.Entities.ExtruderC ec, bool? isAP = null)
    {
        return new Aura.Models.Entities.ExtruderC(
            id,
            ec.PrinterId,
            ec.Name,
            ec.NameOver,
            ec.OffsetX,
            ec.OffsetXOver,
            ec.OffsetY,
            ec.OffsetYOver,
            ec.OffsetZ,
            ec.OffsetZOver,
            ec.CutDistance,
            ec.CutDistanceOver,
            ec.FiberRestartLength,
            ec.FiberRestartLengthOver,
            ec.HeatupSpeed,
            ec.HeatupSpeedOver,
            ec.FanIndex,
            ec.FanIndexOver,
            ec.HasFan,
            ec.HasFanOver,
            ec.CutCode,
            ec.CutCodeOver,
            ec.NozzleContactRadius,
            ec.NozzleContactRadiusOver,
            ec.NozzleContactRadiusExtended,
            ec.NozzleContactRadiusExtendedOver,
            ec.NozzleCDiameter,
            ec.NozzleCDiameterOver
        ){RetractBeforeWipePercent = ec.RetractBeforeWipePercent};
    }
    
}
