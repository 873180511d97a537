/*
 * Converts the extruder data carried by the request into the service's model through the mapper,
 * then asks the service to update that model, and reports the outcome as a success or failure
 * response.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC
{
    public class UpdateExtruderCHandler : IRequestHandler<RequestUpdateExtruderC, BaseResponse>
    {
        protected virtual ExtruderCService _extruderCService { get; }
        /// <summary>
        /// Translates the request's extruder payload into the type that UpdateAsync takes.
        /// </summary>
        protected virtual ExtruderCMapper _extruderCMapper { get; }



        /// <summary>
        /// Both properties stay null here, so a subclass needs to override them before Handle can
        /// work.
        /// </summary>
        protected UpdateExtruderCHandler() { }

        public UpdateExtruderCHandler(ExtruderCService extruderCService, ExtruderCMapper extruderCMapper) 
        {
            _extruderCService = extruderCService;
            _extruderCMapper = extruderCMapper;
        }

        public async Task<BaseResponse> Handle(RequestUpdateExtruderC request, CancellationToken cancellationToken)
        {
            try
            {
                // Mapping runs inside the try, so a mapper exception and an update exception both
                // end as a failed response rather than a throw.
                await _extruderCService.UpdateAsync(_extruderCMapper.Map(request.ExtruderC));
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }

        public static class PrivateNames
        {
            public static string _extruderCService => "_extruderCService";
            public static string _extruderCMapper => "_extruderCMapper";
        }
#line hidden
    }
}
