/*
 * Holds a user tied to a company, with an email, optional names, token fields, their dates and an
 * integer role level; id and company id are fixed after construction.
 */
namespace Aura.Printing.Domain.Entities;

public class MonolithUser
{
    private Guid _id;
    private Guid _companyId;
    private string _email;
    private int _roleLevel;

    public virtual Guid Id
    {
        get => _id;
        init => _id = value;
    }

    public virtual Guid CompanyId
    {
        get => _companyId;
        init => _companyId = value;
    }

    /// <summary>
    /// This reference is set separately from CompanyId, and nothing in this class keeps the two in
    /// agreement.
    /// </summary>
    public virtual MonolithCompany MonolithCompany { get; set; }

    public virtual string Email
    {
        get => _email;
        set => _email = value;
    }

    public virtual string? FirstName { get; set; }

    public virtual string? SecondName { get; set; }

    public virtual string? Token { get; set; }

    public virtual string? CloudUserId { get; set; }

    public virtual string? RefreshToken { get; set; }

    public virtual DateTime? RefreshedDate { get; set; }

    public virtual DateTime? TokenExpirationDateTime { get; set; }

    public virtual int RoleLevel
    {
        get => _roleLevel;
        set => _roleLevel = value;
    }
    /// <summary>
    /// Only id, company id and email are set here; the names, tokens and dates stay null and
    /// RoleLevel stays 0 until assigned.
    /// </summary>
    public MonolithUser(Guid id, Guid companyId, string email)
    {
        _id = id;
        _companyId = companyId;
        _email = email;
    }
}
