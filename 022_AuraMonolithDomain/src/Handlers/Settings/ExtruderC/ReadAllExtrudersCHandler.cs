/*
 * Reads every extruder record for the request's company and user from the repository, maps each
 * one to a DTO, and returns the list wrapped in a collection object inside a typed response.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC
{
    public class ReadAllExtrudersCHandler : IRequestHandler<RequestReadAllExtrudersC, BaseResponse<ExtruderCDTOs>>
    {
        protected virtual IExtruderCRepository _extruderCRepository { get; }
        /// <summary>
        /// Converts repository entities to DTOs one at a time inside the Select below.
        /// </summary>
        protected virtual ExtruderCMapper _extruderCMapper { get; }



        protected ReadAllExtrudersCHandler() { }

        public ReadAllExtrudersCHandler(IExtruderCRepository extruderCRepository, ExtruderCMapper extruderCMapper) 
        {
            _extruderCRepository = extruderCRepository;
            _extruderCMapper = extruderCMapper;
        }

        public async Task<BaseResponse<ExtruderCDTOs>> Handle(RequestReadAllExtrudersC request, CancellationToken cancellationToken)
        {
            try
            {
                // ToList runs the mapping inside the try, so mapper exceptions are caught here;
                // for example three stored records yield a list of three DTOs, and none yields an
                // empty list with a success flag.
                List<ExtruderCDTO> extruderCDTOs = (await _extruderCRepository.ReadByCompanyAndUserIdAsync(request.CompanyId, request.UserId)).Select(a => _extruderCMapper.Map(a)).ToList();

                return new BaseResponse<ExtruderCDTOs>(true, new ExtruderCDTOs(extruderCDTOs));
            }
            catch (Exception ex)
            {
                // A repository or mapper failure returns null data, so callers need to check the
                // flag first.
                return new BaseResponse<ExtruderCDTOs>(false, null, ex.Message);
            }
        }
        public static class PrivateNames
        {
            public static string _extruderCRepository => "_extruderCRepository";
            public static string _extruderCMapper => "_extruderCMapper";
        }
#line hidden
    }
}
