/*
 * MediatR request to delete one PM by its ScopedId, answered by a plain BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.PM;

public record RequestDeletePM(ScopedId Id) : IRequest<BaseResponse>;
