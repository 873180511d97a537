/*
 * Two MediatR requests answered with a BaseResponse; the first names a parent ScopedId with
 * company and user identifiers.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;

public record RequestCreateExtruderP(ScopedId ParentId, Guid CompanyId, Guid UserId)
    : IRequest<BaseResponse>;

/// <summary>
/// Wraps the first request as Outer; its positional order is UserId then CompanyId, the reverse of
/// that record.
/// </summary>
public record RequestCreateExtruderPInner(Guid UserId, Guid CompanyId, RequestCreateExtruderP Outer):IRequest<BaseResponse>;
