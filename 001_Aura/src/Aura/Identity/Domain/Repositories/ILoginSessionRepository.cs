/*
 * Login session data access: create, read by id, ids, user, refresh token or validity window,
 * update, and delete by id, ids or expiry, each returning a RequestResult and taking a
 * cancellation token.
 */
using Aura.Identity.Domain.Entities;
using Aura.Util;

namespace Aura.Identity.Domain.Repositories;

public interface ILoginSessionRepository
{
    /// <summary>
    /// Parameter order is deviceIP then refreshToken, the reverse of the LoginSession constructor,
    /// so positional string arguments are easy to swap.
    /// </summary>
    Task<RequestResult<LoginSession>> CreateAsync(Guid userId,
                                                  string deviceIP,
                                                  string refreshToken,
                                                  CancellationToken cancellationToken);

    /// <summary>
    /// isDeep defaults to true; the same-user filters pass false, since they need only the
    /// session's user id.
    /// </summary>
    Task<RequestResult<LoginSession>> ReadByIdAsync(Guid idLoginSesion,
                                                    CancellationToken cancellationToken,
                                                    bool isDeep = true);
    
    Task<RequestResult<IEnumerable<LoginSession>>> ReadByIdsAsync(IEnumerable<Guid> ids,
                                                                  CancellationToken cancellationToken,
                                                                  bool isDeep = true);

    /// <summary>
    /// This read and UpdateRefreshTokenAsync both take a validity TimeSpan plus user id and refresh
    /// token, while ReadByRefreshTokenAsync takes no time window.
    /// </summary>
    Task<RequestResult<LoginSession>> ReadValidByTemplateAsync(TimeSpan tokenValidityTime,
                                                               Guid userId,
                                                               string refreshToken,
                                                               CancellationToken cancellationToken);

    Task<RequestResult<LoginSession>> ReadByRefreshTokenAsync(Guid     userId,
                                                              string refreshToken,
                                                              CancellationToken cancellationToken);
    
    Task<RequestResult<IEnumerable<LoginSession>>> ReadByUserIdAsync(Guid userId,
                                                                     CancellationToken cancellationToken);

    Task<RequestResult<LoginSession>> UpdateRefreshTokenAsync(TimeSpan tokenValidityTime,
                                                              Guid userId,
                                                              string refreshToken,
                                                              CancellationToken cancellationToken);

    /// <summary>
    /// Overloaded by argument: one id returns a single session, a collection of ids returns a
    /// collection.
    /// </summary>
    Task<RequestResult<LoginSession>> DeleteAsync(Guid idLoginSesion,
                                                  CancellationToken cancellationToken);
    
    Task<RequestResult<IEnumerable<LoginSession>>> DeleteAsync(IEnumerable<Guid> ids,
                                                               CancellationToken cancellationToken);
    
    /// <summary>
    /// Takes an expiration TimeSpan rather than ids and returns a collection of sessions.
    /// </summary>
    Task<RequestResult<IEnumerable<LoginSession>>> DeleteExpiredSessionsAsync(TimeSpan expirationTime,
                                                                              CancellationToken cancellationToken);
    
    Task<RequestResult<IEnumerable<LoginSession>>> UpdateAsync(IEnumerable<LoginSession> sessions,
                                                               CancellationToken cancellationToken);
}
