/*
 * MediatR request carrying a whole PlasticDTO, answered by a non-generic BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic;

public record RequestUpdatePlastic(PlasticDTO Plastic) : IRequest<BaseResponse>;
