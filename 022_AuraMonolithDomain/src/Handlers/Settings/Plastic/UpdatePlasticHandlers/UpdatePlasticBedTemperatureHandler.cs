// path: Aura.Monolith.Domain/Handlers/Settings/Plastic/UpdatePlasticHandlers/UpdatePlasticBedTemperatureHandler.cs

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.UpdatePlasticHandlers
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using MediatR;
    using Aura.API.Contract.Internal.BaseResponse;
    using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;
    using Aura.Monolith.Domain.Services.SettingServices;

    /// <summary>
    /// Changes one setting of a single plastic: the record picked by request.Id gets request.Value
    /// through the plastic service.
    /// </summary>
    public class UpdatePlasticBedTemperatureHandler :
        IRequestHandler<RequestUpdatePlasticBedTemperature, BaseResponse>
    {
        protected virtual PlasticService _plasticService { get; }

        /// <summary>
        /// Sets nothing, so _plasticService stays null unless a subclass overrides the virtual
        /// getter; Handle would then catch a NullReferenceException and return a failure.
        /// </summary>
        protected UpdatePlasticBedTemperatureHandler()
        { }
        public UpdatePlasticBedTemperatureHandler(PlasticService plasticService)
        {
            _plasticService = plasticService;
        }

        public async Task<BaseResponse> Handle(RequestUpdatePlasticBedTemperature request, CancellationToken cancellationToken)
        {
            try
            {
                // This handler checks no range and no null, so request.Value reaches the service
                // exactly as sent.
                await _plasticService.UpdateBedTemperatureAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Any exception becomes a false response carrying its message instead of
                // propagating.
                return new BaseResponse(false, ex.Message);
            }
        }

        public static class PrivateNames
        {
            public static string _plasticService => nameof(_plasticService);
        }
    }
}
