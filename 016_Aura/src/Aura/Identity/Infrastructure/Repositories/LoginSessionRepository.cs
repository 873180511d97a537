using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;

namespace Aura.Identity.Infrastructure.Repositories;

/// <summary>
/// Login sessions in the sign-in database. A session is valid while its LastSeen lies within the
/// validity time given by the caller.
/// </summary>
public class LoginSessionRepository(AuthDbContext dbContext) : ILoginSessionRepository
{
    public async Task<RequestResult<LoginSession>> CreateAsync(Guid userId, string deviceIP, string refreshToken, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<LoginSession>(DbRequestStatus.Canceled);

        var now = DateTime.UtcNow;
        var entry = await dbContext.LoginSessions.AddAsync(
            new LoginSession(Guid.NewGuid(), userId, refreshToken, deviceIP, now, now), cancellationToken);
        await dbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult<LoginSession>(DbRequestStatus.Ok, entry.Entity);
    }

    public async Task<RequestResult<LoginSession>> ReadByIdAsync(Guid idLoginSesion, CancellationToken cancellationToken, bool isDeep = true)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<LoginSession>(DbRequestStatus.Canceled);

        var session = await Sessions(isDeep).SingleOrDefaultAsync(a => a.Id == idLoginSesion, cancellationToken);
        return new RequestResult<LoginSession>(DbRequestStatus.Ok, session);
    }

    public async Task<RequestResult<IEnumerable<LoginSession>>> ReadByIdsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken, bool isDeep = true)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<LoginSession>>(DbRequestStatus.Canceled);

        var sessions = await Sessions(isDeep).Where(a => ids.Contains(a.Id)).ToListAsync(cancellationToken);
        return new RequestResult<IEnumerable<LoginSession>>(DbRequestStatus.Ok, sessions);
    }

    public async Task<RequestResult<LoginSession>> ReadValidByTemplateAsync(TimeSpan tokenValidityTime, Guid userId, string refreshToken, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<LoginSession>(DbRequestStatus.Canceled);

        var validSince = DateTime.UtcNow - tokenValidityTime;
        var session = await dbContext.LoginSessions.FirstOrDefaultAsync(
            a => a.UserId == userId && a.RefreshToken == refreshToken && a.LastSeen > validSince, cancellationToken);
        return new RequestResult<LoginSession>(DbRequestStatus.Ok, session);
    }

    public async Task<RequestResult<LoginSession>> ReadByRefreshTokenAsync(Guid userId, string refreshToken, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<LoginSession>(DbRequestStatus.Canceled);

        var session = await dbContext.LoginSessions.FirstOrDefaultAsync(
            a => a.UserId == userId && a.RefreshToken == refreshToken, cancellationToken);
        return new RequestResult<LoginSession>(DbRequestStatus.Ok, session);
    }

    public async Task<RequestResult<IEnumerable<LoginSession>>> ReadByUserIdAsync(Guid userId, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<LoginSession>>(DbRequestStatus.Canceled);

        var sessions = await dbContext.LoginSessions.Where(a => a.UserId == userId).ToListAsync(cancellationToken);
        return new RequestResult<IEnumerable<LoginSession>>(DbRequestStatus.Ok, sessions);
    }

    /// <summary>
    /// Marks the valid session holding the refresh token as seen now.
    /// </summary>
    public async Task<RequestResult<LoginSession>> UpdateRefreshTokenAsync(TimeSpan tokenValidityTime, Guid userId, string refreshToken, CancellationToken cancellationToken)
    {
        var result = await ReadValidByTemplateAsync(tokenValidityTime, userId, refreshToken, cancellationToken);
        if (!result.IsOk() || result.Payload == null)
            return result;

        result.Payload.LastSeen = DateTime.UtcNow;
        await dbContext.SaveChangesAsync(cancellationToken);
        return result;
    }

    public async Task<RequestResult<LoginSession>> DeleteAsync(Guid idLoginSesion, CancellationToken cancellationToken)
    {
        var result = await ReadByIdAsync(idLoginSesion, cancellationToken, false);
        if (!result.IsOk() || result.Payload == null)
            return new RequestResult<LoginSession>(DbRequestStatus.Missing);

        dbContext.LoginSessions.Remove(result.Payload);
        await dbContext.SaveChangesAsync(cancellationToken);
        return result;
    }

    public async Task<RequestResult<IEnumerable<LoginSession>>> DeleteAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken)
    {
        var result = await ReadByIdsAsync(ids, cancellationToken, false);
        if (!result.IsOk() || result.Payload == null)
            return result;

        dbContext.LoginSessions.RemoveRange(result.Payload);
        await dbContext.SaveChangesAsync(cancellationToken);
        return result;
    }

    public async Task<RequestResult<IEnumerable<LoginSession>>> DeleteExpiredSessionsAsync(TimeSpan expirationTime, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<LoginSession>>(DbRequestStatus.Canceled);

        var expiredBefore = DateTime.UtcNow - expirationTime;
        var sessions = await dbContext.LoginSessions.Where(a => a.LastSeen < expiredBefore).ToListAsync(cancellationToken);
        dbContext.LoginSessions.RemoveRange(sessions);
        await dbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult<IEnumerable<LoginSession>>(DbRequestStatus.Ok, sessions);
    }

    public async Task<RequestResult<IEnumerable<LoginSession>>> UpdateAsync(IEnumerable<LoginSession> sessions, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<LoginSession>>(DbRequestStatus.Canceled);

        var list = sessions.ToList();
        dbContext.LoginSessions.UpdateRange(list);
        await dbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult<IEnumerable<LoginSession>>(DbRequestStatus.Ok, list);
    }

    private IQueryable<LoginSession> Sessions(bool isDeep) =>
        isDeep ? dbContext.LoginSessions.Include(a => a.User) : dbContext.LoginSessions;
}
