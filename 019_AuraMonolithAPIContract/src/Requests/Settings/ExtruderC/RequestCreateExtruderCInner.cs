/*
 * Wraps the create payload, with its own user and company ids, as a MediatR request answered by a
 * plain BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;

public record RequestCreateExtruderCInner(
    Guid UserId,
    Guid CompanyId,
    RequestCreateExtruderC Outer) : IRequest<BaseResponse>;
