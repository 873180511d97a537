/*
 * Creates a plastic for the caller, either as a new record or as a duplicate of an existing one,
 * and returns it mapped to a DTO. The target id comes from the request or is generated here, and
 * PlasticService does the write. Any exception becomes a failed response with its message.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic;

public class CreatePlasticHandler : IRequestHandler<RequestCreatePlastic, BaseResponse<PlasticDTO>>
{
    /// <summary>
    /// For Moq framework only!
    /// </summary>
    protected CreatePlasticHandler() { }
    
    public CreatePlasticHandler(
        PlasticService plasticService,
        PlasticMapper plasticMapper)
    {
        _plasticService = plasticService;
        _plasticMapper = plasticMapper;
    }
    
    public async Task<BaseResponse<PlasticDTO>> Handle(RequestCreatePlastic request, CancellationToken cancellationToken)
    {
        try
        {
            // Without a TargetId, a ScopedId is built from a fresh Guid plus the request's
            // CompanyId and UserId, so the new record belongs to the caller.
            var targetId = request.Outer.TargetId ??
                           new ScopedId(Guid.NewGuid(), request.CompanyId, request.UserId);

            // A non-null OriginId selects DuplicateAsync, otherwise CreateAsync runs. Both
            // branches pass OriginalApTemplateId through unchanged.
            var newPlastic = request.Outer.OriginId is not null
                ? await _plasticService.DuplicateAsync(request.Outer.OriginId, targetId, request.OriginalApTemplateId)
                : await _plasticService.CreateAsync(targetId, request.OriginalApTemplateId);

            var dto = _plasticMapper.Map(newPlastic);
            
            return new BaseResponse<PlasticDTO>(true, dto);
        }
        catch (Exception e)
        {
            return new BaseResponse<PlasticDTO>(false, errorMessage: e.Message);
        }
    }
    
    public static class PrivateNames
    {
        public static string _plasticService => "_plasticService";
        public static string _plasticMapper => "_plasticMapper";
    }
    
    protected virtual PlasticService _plasticService { get; }
    
    protected virtual PlasticMapper _plasticMapper { get; }
}
