/*
 * Declares identity messages: creation, update and deletion of users and companies, addition and
 * removal of roles, and user disconnection. User events can embed a UserRoles value that holds
 * four flags. Ids and email are fixed in constructors. Optional names and role level use init
 * setters, so they can only be given in an object initializer alongside the constructor call.
 */
using System;

namespace Aura.API.Contract.Internal.Identity
{
    /// <summary>
    /// Members are virtual, so a subclass may override any of them. Roles alone stays settable
    /// after construction and is null until assigned.
    /// </summary>
    public class UserCreated
    {
        public virtual Guid Id { get; }
        public virtual Guid CompanyId { get; }
        public virtual string Email { get; }
        public virtual string? FirstName { get; init; }
        public virtual string? SecondName { get; init; }
        public virtual UserRoles? Roles { get; set; }
        public virtual int RoleLevel { get; init; }

        public UserCreated(Guid id, Guid companyId, string email)
        {
            Id = id;
            CompanyId = companyId;
            Email = email;
        }
    }

    /// <summary>
    /// Same shape as UserCreated without Roles, and its members are not virtual.
    /// </summary>
    public class UserUpdated
    {
        public Guid Id { get; }
        public Guid CompanyId { get; }
        public string Email { get; }
        public string? FirstName { get; init; }
        public string? SecondName { get; init; }
        public int RoleLevel { get; init; }

        public UserUpdated(Guid id, Guid companyId, string email)
        {
            Id = id;
            CompanyId = companyId;
            Email = email;
        }
    }

    /// <summary>
    /// Both NewUserId and a non-nullable Roles are required here, unlike the nullable Roles of
    /// UserCreated.
    /// </summary>
    public class UserDeleted
    {
        public virtual Guid Id { get; }
        public virtual Guid NewUserId { get; }
        public virtual UserRoles Roles { get; }

        public UserDeleted(Guid id, Guid newUserId, UserRoles roles)
        {
            Id = id;
            NewUserId = newUserId;
            Roles = roles;
        }
    }

    public class UserDisconnected
    {
        public Guid UserId { get; }

        public UserDisconnected(Guid userId)
        {
            UserId = userId;

        }
    }

    /// <summary>
    /// The protected parameterless constructor leaves every flag false and Id as Guid.Empty, and
    /// only derived types can call it.
    /// </summary>
    public class UserRoles
    {
        public virtual Guid Id { get; }
        public virtual bool IsAdmin { get; }
        public virtual bool IsSuperAdmin { get; }
        public virtual bool IsBillingAccountOwner { get; }
        public virtual bool IsBillingAccountAdmin { get; }

        protected UserRoles() { }

        public UserRoles(Guid id, bool isAdmin, bool isSuperAdmin, bool isBillingAccountOwner, bool isBillingAccountAdmin)
        {
            Id = id;
            IsAdmin = isAdmin;
            IsSuperAdmin = isSuperAdmin;
            IsBillingAccountOwner = isBillingAccountOwner;
            IsBillingAccountAdmin = isBillingAccountAdmin;
        }
    }

    /// <summary>
    /// Unlike the other events, the role messages use public setters and have no constructor, so
    /// RoleName is null and both ids are Guid.Empty until assigned.
    /// </summary>
    public class RoleAdded
    {
        public Guid Id { get; set; }
        public Guid CompanyId { get; set; }
        public string RoleName { get; set; }
    }

    public class RoleRemoved
    {
        public Guid Id { get; set; }
        public Guid CompanyId { get; set; }
        public string RoleName { get; set; }
    }

    /// <summary>
    /// Country is held as an int, and every field is required by the constructor.
    /// </summary>
    public class CompanyCreated
    {
        public Guid Id { get; }
        public string Name { get; }
        public int Country { get; }
        public string Address { get; }
        public string Email { get; }

        public CompanyCreated(Guid id, string name, int country, string address, string email)
        {
            Id = id;
            Name = name;
            Country = country;
            Address = address;
            Email = email;
        }
    }

    public class CompanyUpdated
    {
        public Guid Id { get; }
        public string Name { get; }

        public CompanyUpdated(Guid id, string name)
        {
            Id = id;
            Name = name;
        }
    }

    public class CompanyDeleted
    {
        public Guid Id { get; }

        public CompanyDeleted(Guid id)
        {
            Id = id;
        }
    }
}
