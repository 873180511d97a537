/*
 * Defines request messages that each carry an Exists array of ids, and response messages that
 * return a New array of full user or company records alongside an Old array of ids. The user
 * record mirrors UserCreated without RoleLevel, and the company record mirrors CompanyCreated.
 */
using System;

namespace Aura.API.Contract.Internal.Identity
{
    public class GetNewUsers
    {
        public Guid[] Exists { get; }

        public GetNewUsers(Guid[] exists)
        {
            Exists = exists;
        }
    }

    public class GetNewCompanies
    {
        public Guid[] Exists { get; }

        public GetNewCompanies(Guid[] exists)
        {
            Exists = exists;
        }
    }

    public class BusResponseUser
    {
        public Guid Id { get; }
        public Guid CompanyId { get; }
        public string Email { get; }
        public string? FirstName { get; init; }
        public string? SecondName { get; init; }
        public UserRoles? Roles { get; set; }

        public BusResponseUser(Guid id, Guid companyId, string email)
        {
            Id = id;
            CompanyId = companyId;
            Email = email;
        }
    }

    public class UserChangesResponse
    {
        public BusResponseUser[]? New { get; set; }
        public Guid[]? Old { get; set; }

        /// <summary>
        /// The at sign lets the C# keyword new serve as the parameter name. Old is non-nullable
        /// here but declared nullable and settable, so it can be replaced with null later.
        /// </summary>
        public UserChangesResponse(BusResponseUser[]? @new, Guid[] old)
        {
            New = @new;
            Old = old;
        }
    }
    
    public class BusResponseCompany
    {
        public Guid Id { get; }
        public string Name { get; }
        public int Country { get; }
        public string Address { get; }
        public string Email { get; }

        public BusResponseCompany(Guid id, string name, int country, string address, string email)
        {
            Id = id;
            Name = name;
            Country = country;
            Address = address;
            Email = email;
        }
    }

    /// <summary>
    /// Same New and Old pairing as UserChangesResponse, but for companies.
    /// </summary>
    public class CompanyChangesResponse
    {
        public BusResponseCompany[]? New { get; set; }
        public Guid[]? Old { get; set; }

        public CompanyChangesResponse(BusResponseCompany[]? @new, Guid[] old)
        {
            New = @new;
            Old = old;
        }
    }
}
