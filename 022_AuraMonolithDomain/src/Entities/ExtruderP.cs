/*
 * Domain version of the P extruder model that adds a company/user/project scope and integer keys.
 * It follows the same pattern as the C extruder: FromAuraModel copies the model's constructor
 * fields plus RetractBeforeWipePercent under a new ScopedId, Create and DeepCopy route through it,
 * and ToAuraModel returns a scope-free model copy.
 */
using Aura.API.Contract;
using Aura.Models.Entities;

namespace Aura.Monolith.Domain.Entities;

public class ExtruderP(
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
    double nozzleDiameter,
    double? nozzleDiameterOver,
    double heatupSpeed,
    double? heatupSpeedOver,
    bool hasFan,
    bool? hasFanOver,
    int fanIndex,
    int? fanIndexOver) : Aura.Models.Entities.ExtruderP(id, printerId, name, nameOver, offsetX, offsetXOver, offsetY,
        offsetYOver, offsetZ, offsetZOver, nozzleDiameter, nozzleDiameterOver, heatupSpeed, heatupSpeedOver, hasFan,
        hasFanOver, fanIndex, fanIndexOver), IScopedEntity
{
    /// <summary>
    /// Left at 0 by the constructor and by every factory here; it must be assigned elsewhere.
    /// </summary>
    public int Key { get; set; }
    public int PrinterKey { get; set; } = printerKey;
    private readonly Guid _companyId = companyId;
    public virtual Guid CompanyId
    {
        get => _companyId;
        init => _companyId = value;
    }

    /// <summary>
    /// Unlike CompanyId and ProjectId, which are init-only, the user can be changed after
    /// construction.
    /// </summary>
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
    /// Copies this extruder under the target scope. The given printer id and key override the
    /// source's values, and Key resets to 0.
    /// </summary>
    public ExtruderP DeepCopy(ScopedId targetId, Guid printerId, int printerKey) => FromAuraModel(targetId, this, printerKey, printerId);

    public static ExtruderP Create(ScopedId targetId, Guid printerId, int printerKey)
    {
        Aura.Models.Entities.ExtruderP ep = Aura.Models.Entities.ExtruderP.Create(printerId);
        return FromAuraModel(targetId, ep, printerKey);
    }

    /// <summary>
    /// printerId defaults to the source model's PrinterId when omitted, which is how Create keeps
    /// the printer chosen by the model factory. RetractBeforeWipePercent travels outside the
    /// constructor, through the object initializer.
    /// </summary>
    public static ExtruderP FromAuraModel(ScopedId targetId, Aura.Models.Entities.ExtruderP ep, int printerKey,
        Guid? printerId = null)
    {
        (Guid id, Guid companyId, Guid? userId, Guid? projectId) = targetId;
        return new ExtruderP(
            id, companyId, userId, projectId,
            printerId ?? ep.PrinterId,
            printerKey,
            ep.Name,
            ep.NameOver,
            ep.OffsetX,
            ep.OffsetXOver,
            ep.OffsetY,
            ep.OffsetYOver,
            ep.OffsetZ,
            ep.OffsetZOver,
            ep.NozzleDiameter,
            ep.NozzleDiameterOver,
            ep.HeatupSpeed,
            ep.HeatupSpeedOver,
            ep.HasFan,
            ep.HasFanOver,
            ep.FanIndex,
            ep.FanIndexOver
        ){RetractBeforeWipePercent = ep.RetractBeforeWipePercent};
    }
    
    /// <summary>
    /// Returns a model copy with the given id that keeps the printer id. The scope and both keys
    /// are not part of the result.
    /// </summary>
    public static Aura.Models.Entities.ExtruderP ToAuraModel(Guid id, Aura.Models.Entities.ExtruderP ep, bool? isAP = null)
    {
        return new Aura.Models.Entities.ExtruderP(
            id,
            ep.PrinterId,
            ep.Name,
            ep.NameOver,
            ep.OffsetX,
            ep.OffsetXOver,
            ep.OffsetY,
            ep.OffsetYOver,
            ep.OffsetZ,
            ep.OffsetZOver,
            ep.NozzleDiameter,
            ep.NozzleDiameterOver,
            ep.HeatupSpeed,
            ep.HeatupSpeedOver,
            ep.HasFan,
            ep.HasFanOver,
            ep.FanIndex,
            ep.FanIndexOver
        ){RetractBeforeWipePercent = ep.RetractBeforeWipePercent};
    }
}
