/*
 * Wraps a whole FortifiedProfileDTO as one MediatR request, which a handler answers with a
 * BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings.TypedProfiles;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile
{
    public record RequestUpdateFortifiedProfile(FortifiedProfileDTO Profile) : IRequest<BaseResponse>;
}
