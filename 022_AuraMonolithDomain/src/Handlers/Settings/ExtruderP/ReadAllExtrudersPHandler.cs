/*
 * Reads all ExtruderP records that the repository returns for the request's CompanyId and UserId
 * and maps each one through ExtruderPMapper. It returns them as an ExtruderPDTOs collection inside
 * a successful BaseResponse. If the read or the mapping throws, it returns a failed response with
 * null data and the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;
using Aura.Models.DTO.Settings;
using MediatR;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Mappers;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderP;

public class ReadAllExtrudersPHandler :
    IRequestHandler<RequestReadAllExtrudersP, BaseResponse<ExtruderPDTOs>>
{
    /// <summary>
    /// Both dependencies are protected virtual, so a subclass built with the parameterless
    /// constructor can provide them by overriding.
    /// </summary>
    protected virtual IExtruderPRepository _extruderPRepository { get; }
    protected virtual ExtruderPMapper _extruderPMapper { get; }
    protected ReadAllExtrudersPHandler() { }
    public ReadAllExtrudersPHandler(IExtruderPRepository extruderPRepository,ExtruderPMapper extruderPMapper)
    {
        _extruderPRepository = extruderPRepository;
        _extruderPMapper = extruderPMapper;
    }

    public async Task<BaseResponse<ExtruderPDTOs>> Handle(RequestReadAllExtrudersP request, CancellationToken cancellationToken)
    {
        try 
        {
            // The awaited result is projected item by item and materialised with ToList, so every
            // Map call runs here, inside the try. An empty repository result gives an empty list
            // and still counts as success.
            var extruderPDTOs = (await _extruderPRepository.ReadByCompanyAndUserIdAsync(request.CompanyId, request.UserId))
            .Select(profile => _extruderPMapper.Map(profile)).ToList();
            return new BaseResponse<ExtruderPDTOs>(true, new ExtruderPDTOs(extruderPDTOs));
        }
        catch(Exception ex)
        {
            // The data slot is null on failure, so callers must check the success flag before
            // using the DTOs.
            return new(false,null,ex.Message);
        }
    }
    public static class PrivateNames
    {
        public static string _extruderPRepository => nameof(_extruderPRepository);
        public static string _extruderPMapper => nameof(_extruderPMapper);
    }
}
