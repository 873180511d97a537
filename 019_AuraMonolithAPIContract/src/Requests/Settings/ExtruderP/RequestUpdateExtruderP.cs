/*
 * MediatR request carrying one complete ExtruderPDTO, answered by a payload-free BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;

public record RequestUpdateExtruderP(ExtruderPDTO ExtruderP) : IRequest<BaseResponse>;
