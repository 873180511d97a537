/*
 * Lists the profile materials of one company and user. It reads them from the repository by the
 * request's CompanyId and UserId, maps each one to a DTO and wraps the list in a success response.
 * Any exception becomes a failed response carrying its message, so callers never receive it as a
 * throw.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.PM;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.PM;

public class ReadAllPMsHandler : IRequestHandler<RequestReadAllPMs, BaseResponse<ProfileMaterialDTOs>>
{
    /// <summary>
    /// For Moq framework only!
    /// </summary>
    protected ReadAllPMsHandler() { }
    
    public ReadAllPMsHandler(
        IProfileMaterialRepository profileMaterialRepository,
        ProfileMaterialMapper profileMaterialMapper)
    {
        _profileMaterialRepository = profileMaterialRepository;
        _profileMaterialMapper = profileMaterialMapper;
    }
    
    public async Task<BaseResponse<ProfileMaterialDTOs>> Handle(RequestReadAllPMs request,
        CancellationToken cancellationToken)
    {
        try
        {
            var pm = await _profileMaterialRepository.ReadByCompanyAndUserIdAsync(
                request.CompanyId,
                request.UserId);

            // ToList runs the mapper over every item right here, inside the try, so a mapping
            // exception is caught too. An empty repository result gives an empty list and still a
            // success.
            var pmDtos = pm.Select(a =>
            {
                return _profileMaterialMapper.Map(a);
            }).ToList();
            
            return new BaseResponse<ProfileMaterialDTOs>(true, new ProfileMaterialDTOs(pmDtos));
        }
        catch (Exception e)
        {
            return new BaseResponse<ProfileMaterialDTOs>(false, errorMessage: e.Message);
        }
    }

    /// <summary>
    /// Strings that match the names of the two protected properties below, one per property.
    /// </summary>
    public static class PrivateNames
    {
        public static string _profileMaterialRepository => "_profileMaterialRepository";
        public static string _profileMaterialMapper => "_profileMaterialMapper";
    }
    protected virtual IProfileMaterialRepository _profileMaterialRepository { get; }
    protected virtual ProfileMaterialMapper _profileMaterialMapper { get; }
}
