/*
 * MediatR request naming one plastic by ScopedId, answered by a non-generic BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic;

public record RequestResetChangesPlastic(ScopedId Id) : IRequest<BaseResponse>;
