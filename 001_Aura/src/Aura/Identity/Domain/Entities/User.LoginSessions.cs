/*
 * Identity user extended with a company link, names, an integer role level, password-reset state,
 * login sessions and role links; the collections are kept in private lists and handed out as
 * read-only views.
 */
using Microsoft.AspNetCore.Identity;

namespace Aura.Identity.Domain.Entities;

public class User : IdentityUser<Guid>
{
    public User()
    {
        // Don't use constructor we have to give a parameterless constructor to Entity Framework when doing migrations
    }

    private Guid _companyId;
    private string _forgotPasswordCode;
    private DateTime _forgotPasswordAskTime;
    private int _forgotPasswordAttemptCount;
    
    private readonly List<LoginSession> _loginSessions = new();
    
    private string _firstName;
    private string _secondName;

    private int _roleLevel;

    private List<UserRole> _userRoles = new();

    /// <summary>
    /// Init-only, so the company id can be given in an object initializer but not changed later.
    /// </summary>
    public virtual Guid CompanyId { get => _companyId; init => _companyId = value; }
    
    public virtual Company Company { get; set; }
    
    public virtual string ForgotPasswordCode { get => _forgotPasswordCode; set => _forgotPasswordCode = value; }
    
    public virtual DateTime ForgotPasswordAskTime { get => _forgotPasswordAskTime; set => _forgotPasswordAskTime = value; }
    
    public virtual int ForgotPasswordAttemptCount { get => _forgotPasswordAttemptCount; set => _forgotPasswordAttemptCount = value; }

    public virtual IReadOnlyCollection<LoginSession> LoginSessions => _loginSessions.AsReadOnly();
    
    /// <summary>
    /// The setter copies the incoming collection into a new list, so later changes to the source do
    /// not reach this user; a null value throws from ToList.
    /// </summary>
    public virtual IReadOnlyCollection<UserRole> UserRoles { get => _userRoles.AsReadOnly(); 
                                                             set => _userRoles = value.ToList(); }
    
    public virtual string FirstName { get => _firstName; set => _firstName = value; }
    
    public virtual string SecondName { get => _secondName; set => _secondName = value; }

    public virtual int RoleLevel { get => _roleLevel; set => _roleLevel = value; }
}
