/*
 * Builds a MediatR request from user and company ids plus settings input. Sending it yields a
 * BaseResponse wrapping a ProfileDTO.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile;

public record RequestCreateProfile(Guid UserId, Guid CompanyId, RequestCreateSettings Outer)
	: IRequest<BaseResponse<ProfileDTO>>;
