/*
 * Wraps a create-PM payload with the user and company ids as a MediatR request answered by
 * BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.PM;

public record RequestCreatePMInner
(
    Guid UserId,
    Guid CompanyId,
    RequestCreatePM Outer
) : IRequest<BaseResponse>;
