// path: Aura.Monolith.Domain/Handlers/Settings/Plastic/UpdatePlasticHandler.cs

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using MediatR;
    using Aura.API.Contract.Internal.BaseResponse;
    using Aura.Monolith.API.Contract.Requests.Settings.Plastic;
    using Aura.Monolith.Domain.Mappers;
    using Aura.Monolith.Domain.Services.SettingServices;

    /// <summary>
    /// Applies a whole-object update to one plastic, built from the DTO carried in the request.
    /// </summary>
    public class UpdatePlasticHandler :
        IRequestHandler<RequestUpdatePlastic, BaseResponse>
    {
        protected virtual PlasticService _plasticService { get; }
        protected virtual PlasticMapper _plasticMapper { get; }

        /// <summary>
        /// Leaves both dependencies null unless a subclass overrides the virtual getters; Handle
        /// would then fail inside the try block and return false.
        /// </summary>
        protected UpdatePlasticHandler()
        { }
        public UpdatePlasticHandler(PlasticService plasticService, PlasticMapper plasticMapper)
        {
            // No null checks here, so a missing dependency shows up only when Handle runs, as a
            // failure response.
            _plasticService = plasticService;
            _plasticMapper = plasticMapper;
        }

        public async Task<BaseResponse> Handle(RequestUpdatePlastic request, CancellationToken cancellationToken)
        {
            try
            {
                // The mapper converts request.Plastic before the service is called. A mapping
                // exception therefore skips the update and goes straight to the catch, and the
                // service gets only the mapped object.
                await _plasticService.UpdateAsync(_plasticMapper.Map(request.Plastic));

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Every exception type is turned into false with its message instead of
                // propagating.
                return new BaseResponse(false, ex.Message);
            }
        }

        public static class PrivateNames
        {
            public static string _plasticService => nameof(_plasticService);
            /// <summary>
            /// nameof gives the literal text "_plasticMapper", which stays in step if the property
            /// is renamed.
            /// </summary>
            public static string _plasticMapper => nameof(_plasticMapper);
        }
    }
}
