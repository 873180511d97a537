/*
 * Holds a named group of profiles and materials owned by a company, with an optional user and
 * project, and makes copies of it under a new scope. DeepCopy passes the current instance to
 * FromAuraModel. FromAuraModel splits the target ScopedId into id, company, user and project, then
 * carries over the group's descriptive fields.
 */
using Aura.API.Contract;

namespace Aura.Monolith.Domain.Entities;

public class ProfileGroup : IScopedEntity
{
    public int Key { get; set; }

    public Guid Id { get; init; }
    /// <summary>
    /// Company and project can only be set during construction or object initialisation, while
    /// UserId can still be changed later.
    /// </summary>
    private readonly Guid _companyId;
    public virtual Guid CompanyId
    {
        get => _companyId;
        init => _companyId = value;
    }

    private Guid? _userId;
    public virtual Guid? UserId
    {
        get => _userId;
        set => _userId = value;
    }

    private readonly Guid? _projectId;
    public virtual Guid? ProjectId
    {
        get => _projectId;
        init => _projectId = value;
    }

    public string Name { get; set; } = string.Empty;
    public int PrinterType { get; set; }
    public bool IsBelmetoApproved { get; set; }
    public IEnumerable<Profile> Profiles { get; set; } = new List<Profile>();
    public IEnumerable<ProfileMaterial> ProfileMaterials { get; set; } = new List<ProfileMaterial>();
    public ProfileGroupSourceType SourceType { get; set; } = ProfileGroupSourceType.ManualCreate;
    public Guid? SourceProjectId { get; set; }
    public Guid? OriginalApTemplateId { get; set; }
    
    /// <summary>
    /// Because this constructor is protected, only derived types can build an instance without
    /// arguments; every member then keeps its default value.
    /// </summary>
    protected ProfileGroup() {}

    public ProfileGroup(Guid id, Guid companyId, Guid? userId, Guid? projectId, string name, int printerType, bool isBelmetoApproved, 
        ProfileGroupSourceType sourceType = ProfileGroupSourceType.ManualCreate, Guid? sourceProjectId = null, Guid? originalApTemplateId = null)
    {
        Id = id;
        _companyId = companyId;
        _userId = userId;
        _projectId = projectId;
        Name = name;
        PrinterType = printerType;
        IsBelmetoApproved = isBelmetoApproved;
        SourceType = sourceType;
        SourceProjectId = sourceProjectId;
        OriginalApTemplateId = originalApTemplateId;
    }

    public ProfileGroup DeepCopy(ScopedId targetId, bool? isAP = null)
    {
        return FromAuraModel(targetId, this, isAP);
    }

    /// <summary>
    /// Key, Profiles and ProfileMaterials are not carried over, so the copy starts with Key 0 and
    /// two empty collections.
    /// </summary>
    public static ProfileGroup FromAuraModel(ScopedId targetId, ProfileGroup profileGroup, bool? isAP = null)
    {
        var (id, companyId, userId, projectId) = targetId;
        // A non-null isAP overrides the approval flag. For example, copying a source whose
        // IsBelmetoApproved is true with isAP false gives false, while isAP null keeps true.
        return new ProfileGroup(id, companyId, userId, projectId, profileGroup.Name, profileGroup.PrinterType, isAP ?? profileGroup.IsBelmetoApproved, 
            profileGroup.SourceType, profileGroup.SourceProjectId, profileGroup.OriginalApTemplateId);
    }
}
