/*
 * Company entity whose id and creation date are fixed after construction, while name, description,
 * country, address and email can change, and whose users are exposed only as a read-only view.
 */
using Aura.Identity.API.Contract;

namespace Aura.Identity.Domain.Entities;

public class Company
{
    public Company(Guid id,
                   string name,
                   string description,
                   Countries country,
                   string address,
                   string email,
                   DateTime creationDate)
    {
        _id = id;
        _name = name;
        _description = description;
        _country = country;
        _address = address;
        _email = email;
        _creationDate = creationDate;
    }
    
    private readonly Guid _id;
    private string _name;
    private string _description;
    private Countries _country;
    private readonly DateTime _creationDate;
    private string _address;
    private string _email;

    /// <summary>
    /// The init accessor writes the readonly field, so Id can be set in the constructor or an
    /// object initializer but not afterwards.
    /// </summary>
    public virtual Guid Id { get => _id; init => _id = value; }
    
    public virtual string Name { get => _name; set => _name = value; }
    
    public virtual string Description { get => _description; set => _description = value; }
    
    public virtual Countries Country { get => _country; set => _country = value; }
    
    public virtual DateTime CreationDate { get => _creationDate; init => _creationDate = value; }
    
    public virtual string Address { get => _address; set => _address = value; }
    
    public virtual string Email { get => _email; set => _email = value; }
    
    /// <summary>
    /// Each read wraps the protected list; callers cannot add or remove users through it, but
    /// derived types can change _users.
    /// </summary>
    public virtual IReadOnlyCollection<User> Users => _users.AsReadOnly();
    
    protected List<User> _users = new();
}
