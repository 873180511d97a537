/*
 * Names a company and exposes its users as a read-only view over a private list that starts empty;
 * the id is fixed after construction while the name can change.
 */
using System.Collections.Generic;

namespace Aura.Printing.Domain.Entities;

public class MonolithCompany
{
    private readonly Guid _id;
    private readonly List<MonolithUser> _users = new();
    private string _name;

    public virtual Guid Id
    {
        get => _id;
        init => _id = value;
    }

    public virtual string Name
    {
        get => _name;
        set => _name = value;
    }

    public virtual IReadOnlyCollection<MonolithUser> Users => _users.AsReadOnly();

    public MonolithCompany(Guid id, string name)
    {
        _id = id;
        _name = name;
    }
}
