/*
 * MediatR request carrying a ScopedId and a string value; its handler returns a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticName(ScopedId Id, string Value) : IRequest<BaseResponse>;
