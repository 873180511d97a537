namespace Aura.Monolith.Domain.Handlers.Settings.Composite
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using MediatR;
    using Aura.API.Contract.Internal.BaseResponse;
    using Aura.Monolith.API.Contract.Requests.Settings.Composite;
    using Aura.Monolith.Domain.Mappers;
    using Aura.Monolith.Domain.Services.SettingServices;

    /// <summary>
    /// Handles RequestUpdateComposite by mapping the whole submitted profile and passing it to the
    /// service's UpdateAsync.
    /// </summary>
    public class UpdateCompositeHandler :
        IRequestHandler<RequestUpdateComposite, BaseResponse>
    {
        protected virtual CompositeService _compositeService { get; }
        protected virtual CompositeMapper _compositeMapper { get; }

        /// <summary>
        /// Leaves both dependencies null, so Handle only works if a subclass overrides the virtual
        /// properties.
        /// </summary>
        protected UpdateCompositeHandler()
        { }
        public UpdateCompositeHandler(CompositeService compositeService, CompositeMapper compositeMapper)
        {
            _compositeService = compositeService;
            _compositeMapper = compositeMapper;
        }

        public async Task<BaseResponse> Handle(RequestUpdateComposite request, CancellationToken cancellationToken)
        {
            try
            {
                // Mapping happens inside the try, so a mapping failure is reported the same way as
                // a failed update.
                await _compositeService.UpdateAsync(_compositeMapper.Map(request.Composite));

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Every exception becomes a failure response carrying only its message.
                return new BaseResponse(false, ex.Message);
            }
        }

        public static class PrivateNames
        {
            public static string _compositeService => nameof(_compositeService);
            public static string _compositeMapper => nameof(_compositeMapper);
        }
    }
}
