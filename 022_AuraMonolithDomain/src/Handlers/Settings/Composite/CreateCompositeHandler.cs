/*
 * Creates a composite setting through CompositeService and returns it mapped to a CompositeDTO.
 * When the request names an origin id, the new composite is a duplicate of that origin; otherwise
 * it is created fresh. An exception anywhere in that path comes back as a failed BaseResponse with
 * the exception's message.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Composite;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite;

public class CreateCompositeHandler : IRequestHandler<RequestCreateComposite, BaseResponse<CompositeDTO>>
{
    /// <summary>
    /// Virtual so that a subclass built with the protected constructor can supply its own instance;
    /// without an override it stays null.
    /// </summary>
    protected virtual CompositeService _compositeService { get; }
    protected virtual CompositeMapper _compositeMapper { get; }

    /// <summary>
    /// The properties stay null here, so a Handle call would hit a NullReferenceException, which
    /// the catch returns as a failed response.
    /// </summary>
    protected CreateCompositeHandler()
    {
    }

    public CreateCompositeHandler(
        CompositeService compositeService,
        CompositeMapper compositeMapper
    )
    {
        _compositeService = compositeService;
        _compositeMapper = compositeMapper;
    }

    public async Task<BaseResponse<CompositeDTO>> Handle(RequestCreateComposite request,
        CancellationToken cancellationToken)
    {
        try
        {
            // A TargetId from the caller is kept as is. Without one, a new Guid is scoped to the
            // request's company and user.
            var outerId = request.Outer.TargetId ?? new ScopedId(Guid.NewGuid(), request.CompanyId, request.UserId);
            // A non-null OriginId copies that composite into outerId. Both branches pass
            // OriginalApTemplateId through unchanged.
            var model = request.Outer.OriginId != null
                ? await _compositeService.DuplicateAsync(request.Outer.OriginId, outerId, request.OriginalApTemplateId)
                : await _compositeService.CreateAsync(outerId, request.OriginalApTemplateId);

            var response = _compositeMapper.Map(model);
            return new BaseResponse<CompositeDTO>(true, response);
        }
        catch (Exception exception)
        {
            return new BaseResponse<CompositeDTO>(false, null, exception.Message);
        }
    }

    /// <summary>
    /// Each string must equal its property's name exactly, so renaming a property means updating
    /// this too.
    /// </summary>
    public static class PrivateNames
    {
        public static string _compositeService => "_compositeService";
        public static string _compositeMapper => "_compositeMapper";
    }
}
