/*
 * Stores a typed profile for three request kinds, and MediatR routes each kind to its own Handle
 * overload by request type. Each overload converts the request's profile DTO with one shared
 * mapper and wraps the result in a one-element entity array. That array goes to the repository's
 * add method for that kind. Success is reported after the awaited call, and any exception becomes
 * a failed BaseResponse carrying its message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Entities.TypedProfiles;
using Aura.Models.Mappers;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile
{
    /// <summary>
    /// Implementing three IRequestHandler interfaces lets one class serve all three request types;
    /// each pairs with the Handle overload whose parameter matches it.
    /// </summary>
    public class UpdateTypedProfileHandler : IRequestHandler<RequestUpdateSpeedyProfile, BaseResponse>,
        IRequestHandler<RequestUpdateReinForcedProfile, BaseResponse>,
        IRequestHandler<RequestUpdateFortifiedProfile, BaseResponse>
    {
        private readonly ITypedProfileRepository _typedProfileRepository;
        /// <summary>
        /// Created along with the handler rather than injected, so each handler instance owns its
        /// mapper.
        /// </summary>
        private readonly TypedProfileDtoToEntityMapper _typedProfileDtoToEntityMapper = new();

        public UpdateTypedProfileHandler(ITypedProfileRepository typedProfileRepository)
        {
            _typedProfileRepository = typedProfileRepository;
        }

        public async Task<BaseResponse> Handle(
            RequestUpdateSpeedyProfile request,
            CancellationToken cancellationToken)
        {
            try
            {
                // The mapped result must be a SpeedyProfileEntity to fit the array, which holds
                // just this one entity; mapping runs inside the try, so a mapping exception is
                // also reported as a failed response.
                await _typedProfileRepository.AddSpeedyAsync(new SpeedyProfileEntity[] { _typedProfileDtoToEntityMapper.Map(request.Profile) });

                // Target-typed new builds the BaseResponse return type, so new(true) here equals
                // new BaseResponse(true).
                return new(true);
            }
            catch (Exception exception)
            {
                return new(false, exception.Message);
            }
        }

        public async Task<BaseResponse> Handle(
            RequestUpdateReinForcedProfile request,
            CancellationToken cancellationToken)
        {
            try
            {
                // Follows the same path as the speedy case, producing a single
                // ReinForcedProfileEntity for AddReinForcedAsync.
                await _typedProfileRepository.AddReinForcedAsync(new ReinForcedProfileEntity[] { _typedProfileDtoToEntityMapper.Map(request.Profile) });

                return new(true);
            }
            catch (Exception exception)
            {
                return new(false, exception.Message);
            }
        }

        public async Task<BaseResponse> Handle(
            RequestUpdateFortifiedProfile request,
            CancellationToken cancellationToken)
        {
            try
            {
                // Follows the same path again, with one FortifiedProfileEntity passed to
                // AddFortifiedAsync.
                await _typedProfileRepository.AddFortifiedAsync(new FortifiedProfileEntity[] { _typedProfileDtoToEntityMapper.Map(request.Profile) });

                return new(true);
            }
            catch (Exception exception)
            {
                // As in the other two overloads, the exception does not escape; its message is
                // returned with a false flag.
                return new(false, exception.Message);
            }
        }
    }
}
