/*
 * Pairs a plastic's ScopedId with a string Value and goes through MediatR for a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticManufacturer(ScopedId Id, string Value) : IRequest<BaseResponse>;
