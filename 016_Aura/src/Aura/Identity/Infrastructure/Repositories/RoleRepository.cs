/*
 * Reads Role rows from AuthDbContext, taking the cancellation token from an injected
 * ICancellationService instead of a method parameter. Each method checks that token first and
 * returns Canceled without a query if it is already set. Four methods fetch the single role
 * carrying a particular flag, one returns all roles, and one looks a role up by id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Infrastructure.Data;
using Aura.Util;

namespace Aura.Identity.Infrastructure.Repositories; 

public class RoleRepository: IRoleRepository
{
    private readonly AuthDbContext _dbContext;
    private readonly ICancellationService _cancellationService;

    public RoleRepository(
        AuthDbContext dbContext, 
        ICancellationService cancellationService)
    {
        _dbContext = dbContext;
        _cancellationService = cancellationService;
    }

    public async Task<RequestResult<Role>> GetBillingAccountAdminRoleAsync()
    {
        if (_cancellationService.CancellationToken.IsCancellationRequested)
        {
            return new RequestResult<Role>(DbRequestStatus.Canceled);
        }
        
        // SingleAsync throws unless exactly one role has IsBillingAccountAdmin set, so a missing
        // or duplicated flag surfaces as an exception, not as Missing.
        var role = await _dbContext
            .Roles
            .SingleAsync(a => a.IsBillingAccountAdmin, _cancellationService.CancellationToken);
        return new RequestResult<Role>(DbRequestStatus.Success, role);
    }
    
    public async Task<RequestResult<Role>> GetBillingAccountOwnerRoleAsync()
    {
        if (_cancellationService.CancellationToken.IsCancellationRequested)
        {
            return new RequestResult<Role>(DbRequestStatus.Canceled);
        }
        // Same exactly-one rule, for IsBillingAccountOwner.
        var role = await _dbContext
            .Roles
            .SingleAsync(a => a.IsBillingAccountOwner, _cancellationService.CancellationToken);
        return new RequestResult<Role>(DbRequestStatus.Success, role);
    }

    public async Task<RequestResult<Role>> GetCompanyAdminRoleAsync()
    {
        if (_cancellationService.CancellationToken.IsCancellationRequested)
        {
            return new RequestResult<Role>(DbRequestStatus.Canceled);
        }
        
        // The company admin role is the one flagged IsAdmin; zero or several such roles throw.
        var role = await _dbContext
            .Roles
            .SingleAsync(a => a.IsAdmin, _cancellationService.CancellationToken);
        return new RequestResult<Role>(DbRequestStatus.Success, role);
    }
    public async Task<RequestResult<Role>> GetAuraAdminRoleAsync()
    {
        if (_cancellationService.CancellationToken.IsCancellationRequested)
        {
            return new RequestResult<Role>(DbRequestStatus.Canceled);
        }
        
        // The Aura admin role is the one flagged IsSuperAdmin, again required to be unique.
        var role = await _dbContext
            .Roles
            .SingleAsync(a => a.IsSuperAdmin, _cancellationService.CancellationToken);
        return new RequestResult<Role>(DbRequestStatus.Success, role);
    }

    public async Task<RequestResult<IEnumerable<Role>>> GetAllRolesAsync()
    {
        if (_cancellationService.CancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<Role>>(DbRequestStatus.Canceled);
        }
        
        // All roles are loaded and tracked in one list; an empty table gives an empty list with
        // Success.
        var roles = await _dbContext
            .Roles
            .ToListAsync(_cancellationService.CancellationToken);
        return new RequestResult<IEnumerable<Role>>(DbRequestStatus.Success, roles);
    }

    public async Task<RequestResult<Role>> ReadByIdAsync(Guid id)
    {
        if (_cancellationService.CancellationToken.IsCancellationRequested)
        {
            return new RequestResult<Role>(DbRequestStatus.Canceled);
        }
        
        // FirstOrDefaultAsync gives null for an unknown id, still returned with Success, so
        // callers must check the payload rather than the status.
        var role = await _dbContext
            .Roles
            .FirstOrDefaultAsync(a => a.Id == id, _cancellationService.CancellationToken);
        return new RequestResult<Role>(DbRequestStatus.Success, role);
    }

}
