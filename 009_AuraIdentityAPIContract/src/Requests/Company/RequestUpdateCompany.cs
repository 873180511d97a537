/*
 * The public body for updating a company; its properties are init-only, so they can be set only
 * when the object is created.
 */
using System;
using JetBrains.Annotations;

namespace Aura.Identity.API.Contract.Requests.Company;

[PublicAPI]
public class RequestUpdateCompany
{
    public Guid? CompanyId { get; init; }
    public string Name { get; init; }
    public string Description { get; init; }
    public Countries? Country { get; init; }
    public string Address { get; init; }
    public string Email { get; init; }
}
