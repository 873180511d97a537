/*
 * Extends the shared ProfileMaterial model with an integer key, a profile group key and company,
 * user and project scope. It can build an instance from a ScopedId and convert back to the plain
 * model.
 */
using Aura.API.Contract;

namespace Aura.Monolith.Domain.Entities;

public class ProfileMaterial : Models.Entities.ProfileMaterial, IScopedEntity
{
    public int Key { get; set; }
    public int ProfileGroupKey { get; set; }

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

    /// <summary>
    /// profileId becomes the base constructor's second argument; the scope fields and
    /// ProfileGroupKey are set here.
    /// </summary>
    public ProfileMaterial(Guid id, Guid companyId, Guid? userId, Guid? projectId, Guid profileId, 
        int profileGroupKey, Guid? compositeId, Guid? plasticId) 
            : base(id, profileId, compositeId, plasticId)
    {
        _companyId = companyId;
        _userId = userId;
        _projectId = projectId;
        ProfileGroupKey = profileGroupKey;
    }

    public static ProfileMaterial Create(ScopedId targetId, Guid profileGroupId, Guid? plasticId, Guid? compositeId, int profileGroupKey)
    {
        var (id, companyId, userId, projectId) = targetId;
        // Create receives plastic before composite, but the model constructor takes composite
        // first, so the order is swapped here. The value passed as profileGroupId is then read
        // back through ProfileGroupId and handed on as profileId.
        var apm = new Models.Entities.ProfileMaterial(id, profileGroupId, compositeId, plasticId);
        return new ProfileMaterial(id, companyId, userId, projectId, apm.ProfileGroupId, profileGroupKey, apm.CompositeId, apm.PlasticId);
    }
    
    /// <summary>
    /// Scope and both keys are dropped, and the id argument replaces pm's own id.
    /// </summary>
    public static Models.Entities.ProfileMaterial ToAuraModel(Guid id, ProfileMaterial pm)
        => new (id, pm.ProfileGroupId, pm.CompositeId, pm.PlasticId);
}
