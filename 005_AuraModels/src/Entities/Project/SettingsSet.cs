/*
 * Holds a settings set's id and nullable links to a printer, profile, profile group and entries
 * named for insets, infill, support, brim and skirt. Every property is get-only and set once by
 * the constructor, so changing a value means building a new instance.
 */
using System.Text.Json.Serialization;

namespace Aura.Models.Entities.Project;

public class SettingsSet
{
    /// <summary>
    /// System.Text.Json binds JSON properties to these parameters by name; an absent one gets its
    /// default, null for the optional ids and Guid.Empty for Id.
    /// </summary>
    [JsonConstructor]
    public SettingsSet(Guid id, Guid? printerId, Guid? profileId, Guid? profileGroupId, Guid? inset0SemId,
        Guid? insetXpSemId, Guid? infillPSemId, Guid? infillPCellularSemId, Guid? supportSemId,
        Guid? supportInterfaceSemId, Guid? brimSemId, Guid? skirtSemId, Guid? insetXfSemId, Guid? infillFSemId)
    {
        Id = id;
        PrinterId = printerId;
        ProfileId = profileId;
        ProfileGroupId = profileGroupId;
        Inset0SemId = inset0SemId;
        InsetXpSemId = insetXpSemId;
        InfillPSemId = infillPSemId;
        InfillPCellularSemId = infillPCellularSemId;
        SupportSemId = supportSemId;
        SupportInterfaceSemId = supportInterfaceSemId;
        BrimSemId = brimSemId;
        SkirtSemId = skirtSemId;
        InsetXfSemId = insetXfSemId;
        InfillFSemId = infillFSemId;
    }

    public Guid Id { get; }
    public Guid? PrinterId { get; }
    public Guid? ProfileId { get; }
    public Guid? ProfileGroupId { get; }
    public Guid? Inset0SemId { get; }
    public Guid? InsetXpSemId { get; }
    public Guid? InfillPSemId { get; }
    public Guid? InfillPCellularSemId { get; }
    public Guid? SupportSemId { get; }
    public Guid? SupportInterfaceSemId { get; }
    public Guid? BrimSemId { get; }
    public Guid? SkirtSemId { get; }
    public Guid? InsetXfSemId { get; }
    public Guid? InfillFSemId { get; }
}
