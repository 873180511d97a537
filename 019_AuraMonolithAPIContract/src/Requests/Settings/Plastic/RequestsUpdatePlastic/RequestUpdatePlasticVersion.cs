/*
 * Pairs a plastic's ScopedId with a non-nullable int Value and goes through MediatR for a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticVersion(ScopedId Id, int Value) : IRequest<BaseResponse>;
