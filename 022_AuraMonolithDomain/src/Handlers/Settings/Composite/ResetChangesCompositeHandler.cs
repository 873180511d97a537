namespace Aura.Monolith.Domain.Handlers.Settings.Composite
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using MediatR;
    using Aura.API.Contract.Internal.BaseResponse;
    using Aura.Monolith.API.Contract.Requests.Settings.Composite;
    using Aura.Monolith.Domain.Services.SettingServices;

    /// <summary>
    /// Handles RequestResetChangesComposite by calling ResetHardAsync on the composite with the
    /// request's Id.
    /// </summary>
    public class ResetChangesCompositeHandler :
        IRequestHandler<RequestResetChangesComposite, BaseResponse>
    {
        protected virtual CompositeService _compositeService { get; }

        /// <summary>
        /// Leaves the service null, so Handle only works if a subclass overrides the virtual
        /// property.
        /// </summary>
        protected ResetChangesCompositeHandler()
        { }
        public ResetChangesCompositeHandler(CompositeService compositeService)
        {
            _compositeService = compositeService;
        }

        public async Task<BaseResponse> Handle(RequestResetChangesComposite request, CancellationToken cancellationToken)
        {
            try
            {
                await _compositeService.ResetHardAsync(request.Id);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Any exception, including one from the reset, is returned as a failure carrying
                // only its message.
                return new BaseResponse(false, ex.Message);
            }
        }
        /// <summary>
        /// The string equals the property name and follows any rename.
        /// </summary>
        public static class PrivateNames
        {
            public static string _compositeService => nameof(_compositeService);
        }
    }
}
