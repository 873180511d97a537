/*
 * Serves three read requests, one for each typed profile kind, and all three follow the same path.
 * Each reads that kind's profiles for the request's company and user, then maps them with a mapper
 * instance the handler creates itself. When nothing is stored, it substitutes the template
 * reader's profiles of that kind. Each returns its kind's DTO collection in a success response, or
 * a failure response with the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Entities.TypedProfiles;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;
using Aura.Models.Mappers;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile;

public class ReadAllTypedProfilesHandler : 
    IRequestHandler<RequestReadAllSpeedyProfiles, BaseResponse<SpeedyProfileDTOs>>,
    IRequestHandler<RequestReadAllReinForcedProfiles, BaseResponse<ReinForcedProfileDTOs>>,
    IRequestHandler<RequestReadAllFortifiedProfiles, BaseResponse<FortifiedProfileDTOs>>
{
    private readonly ITypedProfileRepository _typedProfileRepository;
    private readonly TypedProfileTemplateReader _typedProfileTemplateReader;
    /// <summary>
    /// Created by the handler rather than injected, so the constructor cannot replace it.
    /// </summary>
    private readonly TypedProfileEntityToDtoMapper _typedProfileEntityToDtoMapper = new();

    /// <summary>
    /// Both dependencies are required. Unlike the other handlers, this one has no protected
    /// parameterless constructor.
    /// </summary>
    public ReadAllTypedProfilesHandler(ITypedProfileRepository typedProfileRepository, TypedProfileTemplateReader typedProfileTemplateReader)
    {
        _typedProfileRepository = typedProfileRepository;
        _typedProfileTemplateReader = typedProfileTemplateReader;
    }

    public async Task<BaseResponse<SpeedyProfileDTOs>> Handle(RequestReadAllSpeedyProfiles request, CancellationToken cancellationToken)
    {
        try
        {
            var profiles = await _typedProfileRepository.ReadSpeedyByCompanyAndUserIdAsync(request.CompanyId, request.UserId, false);
            var dtos = profiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList();
            // With zero stored profiles, the templates are returned instead, so the list is empty
            // only if the reader also yields none. The true argument is passed to the reader as
            // given.
            if (dtos.Count == 0)
            {
                dtos = _typedProfileTemplateReader.ReadSpeedyProfiles(true);
            }
            return new BaseResponse<SpeedyProfileDTOs>(true, new SpeedyProfileDTOs(dtos));
        }
        catch (Exception e)
        {
            return new BaseResponse<SpeedyProfileDTOs>(false, null!, e.Message);
        }
    }
    
    public async Task<BaseResponse<ReinForcedProfileDTOs>> Handle(RequestReadAllReinForcedProfiles request, CancellationToken cancellationToken)
    {
        try
        {
            var profiles = await _typedProfileRepository.ReadReinForcedByCompanyAndUserIdAsync(request.CompanyId, request.UserId, false);
            var dtos = profiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList();
            // Same fallback as the speedy case, but reading the reinforced templates.
            if (dtos.Count == 0)
            {
                dtos = _typedProfileTemplateReader.ReadReinForcedProfiles(true);
            }
            return new BaseResponse<ReinForcedProfileDTOs>(true, new ReinForcedProfileDTOs(dtos));
        }
        catch (Exception e)
        {
            return new BaseResponse<ReinForcedProfileDTOs>(false, null!, e.Message);
        }
    }
    
    public async Task<BaseResponse<FortifiedProfileDTOs>> Handle(RequestReadAllFortifiedProfiles request, CancellationToken cancellationToken)
    {
        try
        {
            var profiles = await _typedProfileRepository.ReadFortifiedByCompanyAndUserIdAsync(request.CompanyId, request.UserId, false);
            var dtos = profiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList();
            // Same fallback for the fortified kind; an exception from the template reader is
            // caught by the same catch.
            if (dtos.Count == 0)
            {
                dtos = _typedProfileTemplateReader.ReadFortifiedProfiles(true);
            }
            return new BaseResponse<FortifiedProfileDTOs>(true, new FortifiedProfileDTOs(dtos));
        }
        catch (Exception e)
        {
            // Data is null here, so callers must check the success flag before reading the
            // collection.
            return new BaseResponse<FortifiedProfileDTOs>(false, null!, e.Message);
        }
    }
}
