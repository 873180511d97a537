/*
 * MediatR request carrying a scoped Id and a value of generic type T, answered by BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings;

public record RequestUpdateSettings<T>(ScopedId Id, T Value) : IRequest<BaseResponse>;
