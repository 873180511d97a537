/*
 * Minimal company record with a fixed id, a changeable name and a read-only view of its
 * MonolithUser list.
 */
namespace Aura.Identity.Domain.Entities;

public class MonolithCompany
{
    public MonolithCompany(Guid id,
                           string name)
    {
        _id = id;
        _name = name;
    }

    private readonly Guid _id;
    private string _name;

    private readonly List<MonolithUser> _users = new();

    public virtual Guid Id { get => _id; init => _id = value; }
    
    public virtual string Name { get => _name; set => _name = value; }

    /// <summary>
    /// Each read returns a new read-only wrapper over _users.
    /// </summary>
    public virtual IReadOnlyCollection<MonolithUser> Users => _users.AsReadOnly();
}
