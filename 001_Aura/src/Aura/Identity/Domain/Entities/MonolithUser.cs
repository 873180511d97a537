/*
 * User record tied to a company by id, holding email, names, tokens, an external cloud user id and
 * an integer role level.
 */
namespace Aura.Identity.Domain.Entities;

public class MonolithUser
{
    public MonolithUser(Guid id,
                        Guid companyId,
                        string email)
    {
        _id = id;
        _companyId = companyId;
        _email = email;
    }

    /// <summary>
    /// These fields are not readonly, but from outside the class Id and CompanyId can still be set
    /// only by the constructor or an initializer.
    /// </summary>
    private Guid _id;
    private Guid _companyId;
    private string _email;
    private int _roleLevel;

    public virtual Guid Id { get => _id; init => _id = value; }
    
    public virtual Guid CompanyId { get => _companyId; init => _companyId = value; }
    
    public virtual MonolithCompany MonolithCompany { get; set; }
    
    public virtual string Email { get => _email; set => _email = value; }
    
    public virtual string FirstName { get; set; }
    
    public virtual string SecondName { get; set; }

    public virtual string Token { get; set; }
    
    public virtual string RefreshToken { get; set; }
    
    public virtual string CloudUserId { get; set; }

    public virtual int RoleLevel { get => _roleLevel; set => _roleLevel = value; }
}
