/*
 * MediatR request for PlasticLimits with no parameters, so under record equality any two instances
 * compare equal.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using Aura.Models.Limits;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic;

public record RequestGetPlasticLimits : IRequest<BaseResponse<PlasticLimits>>;
