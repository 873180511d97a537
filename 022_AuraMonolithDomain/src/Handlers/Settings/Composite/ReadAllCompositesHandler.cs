namespace Aura.Monolith.Domain.Handlers.Settings.Composite
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using MediatR;
    using Aura.API.Contract.Internal.BaseResponse;
    using Aura.Models.DTO.Settings;
    using Aura.Monolith.API.Contract.Requests.Settings.Composite;
    using Aura.Monolith.Domain.Mappers;
    using Aura.Monolith.Domain.Repositories;

    /// <summary>
    /// Handles RequestReadAllComposites by returning every composite the repository finds for the
    /// request's company and user, each mapped to a DTO.
    /// </summary>
    public class ReadAllCompositesHandler :
        IRequestHandler<RequestReadAllComposites, BaseResponse<CompositeDTOs>>
    {
        protected virtual ICompositeRepository _compositeRepository { get; }
        protected virtual CompositeMapper _compositeMapper { get; }

        /// <summary>
        /// Leaves both dependencies null, so Handle only works if a subclass overrides the virtual
        /// properties.
        /// </summary>
        protected ReadAllCompositesHandler()
        { }
        public ReadAllCompositesHandler(ICompositeRepository compositeRepository, CompositeMapper compositeMapper)
        {
            _compositeRepository = compositeRepository;
            _compositeMapper = compositeMapper;
        }

        /// <summary>
        /// Gets all composites for user and company
        /// </summary>
        public async Task<BaseResponse<CompositeDTOs>> Handle(RequestReadAllComposites request, CancellationToken cancellationToken)
        {
            try
            {
                // ToList runs the mapping inside the try, so a mapper exception is also reported
                // as a failed response. An empty result still succeeds, with an empty list.
                var composites = (await _compositeRepository.ReadByCompanyAndUserIdAsync(request.CompanyId, request.UserId))
                    .Select(a => _compositeMapper.Map(a))
                    .ToList();

                return new BaseResponse<CompositeDTOs>(true, new CompositeDTOs(composites));
            }
            catch (Exception ex)
            {
                // Any exception becomes a failure with no data and only the exception message.
                return new BaseResponse<CompositeDTOs>(false, null, ex.Message);
            }
        }

        /// <summary>
        /// The strings equal the property names, so renaming a property changes what these return.
        /// </summary>
        public static class PrivateNames
        {
            public static string _compositeRepository => nameof(_compositeRepository);
            public static string _compositeMapper => nameof(_compositeMapper);
        }
    }
}
