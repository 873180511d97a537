// path: Aura.Monolith.Domain/Handlers/Settings/Plastic/ResetChangesPlasticHandler.cs

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using MediatR;
    using Aura.API.Contract.Internal.BaseResponse;
    using Aura.Monolith.API.Contract.Requests.Settings.Plastic;
    using Aura.Monolith.Domain.Services.SettingServices;

    /// <summary>
    /// Handles a reset request for one plastic, found by its id, and reports only success or
    /// failure, with no payload.
    /// </summary>
    public class ResetChangesPlasticHandler :
        IRequestHandler<RequestResetChangesPlastic, BaseResponse>
    {
        protected virtual PlasticService _plasticService { get; }

        /// <summary>
        /// Sets nothing, so _plasticService stays null unless a subclass overrides the getter;
        /// Handle would then catch a NullReferenceException and report failure.
        /// </summary>
        protected ResetChangesPlasticHandler()
        { }
        public ResetChangesPlasticHandler(PlasticService plasticService)
        {
            _plasticService = plasticService;
        }

        public async Task<BaseResponse> Handle(RequestResetChangesPlastic request, CancellationToken cancellationToken)
        {
            try
            {
                // The reset is handed to the service using only request.Id; success is returned
                // only after this await completes without throwing.
                await _plasticService.ResetHardAsync(request.Id);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown; the caller sees false plus the exception's message.
                return new BaseResponse(false, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _plasticService => nameof(_plasticService);
        }
    }
}
