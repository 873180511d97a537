// path: Aura.Monolith.Domain/Handlers/Settings/Plastic/ReadAllPlasticsHandler.cs

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using MediatR;
    using Aura.API.Contract.Internal.BaseResponse;
    using Aura.Models.DTO.Settings;
    using Aura.Monolith.API.Contract.Requests.Settings.Plastic;
    using Aura.Monolith.Domain.Mappers;
    using Aura.Monolith.Domain.Repositories;

    /// <summary>
    /// Answers a read-all request with a list of plastic DTOs wrapped in a response object, or with
    /// a failure response if anything throws.
    /// </summary>
    public class ReadAllPlasticsHandler :
        IRequestHandler<RequestReadAllPlastics, BaseResponse<PlasticDTOs>>
    {
        /// <summary>
        /// Getter-only and virtual, so it is set only in the public constructor below, and a
        /// subclass can override the getter.
        /// </summary>
        protected virtual IPlasticRepository _plasticRepository { get; }
        protected virtual PlasticMapper _plasticMapper { get; }

        /// <summary>
        /// Leaves both properties null unless a subclass overrides their getters; Handle would then
        /// throw inside its try block and return a failure response.
        /// </summary>
        protected ReadAllPlasticsHandler()
        { }
        public ReadAllPlasticsHandler(IPlasticRepository plasticRepository, PlasticMapper plasticMapper)
        {
            _plasticRepository = plasticRepository;
            _plasticMapper = plasticMapper;
        }

        /// <summary>
        /// Gets all plastics for user and company
        /// </summary>
        public async Task<BaseResponse<PlasticDTOs>> Handle(RequestReadAllPlastics request, CancellationToken cancellationToken)
        {
            try
            {
                // The repository filters by the request's company id and user id, and each item is
                // mapped one by one. ToList forces the mapping to run here, so mapper exceptions
                // are caught below. An empty result gives an empty list and still a success
                // response.
                var plastics = (await _plasticRepository.ReadByCompanyAndUserIdAsync(request.CompanyId, request.UserId))
                    .Select(a => _plasticMapper.Map(a))
                    .ToList();

                return new BaseResponse<PlasticDTOs>(true, new PlasticDTOs(plastics));
            }
            catch (Exception ex)
            {
                // Any exception, including a null repository result reaching Select, becomes a
                // failure response with a null payload and the exception's message.
                return new BaseResponse<PlasticDTOs>(false, null, ex.Message);
            }
        }

        public static class PrivateNames
        {
            /// <summary>
            /// nameof yields the literal text "_plasticRepository", so this string follows any
            /// rename of the property.
            /// </summary>
            public static string _plasticRepository => nameof(_plasticRepository);
            public static string _plasticMapper => nameof(_plasticMapper);
        }
    }
}
