/*
 * Handles a MediatR request to read a single job. It loads the job by the id in the request's
 * outer part, then turns the repository result into a response whose payload is the mapped job.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job
{
    public class HandlerReadJobById
        : IRequestHandler<RequestReadJobByIdInner, BaseResponse<ResponseJob>>
    {
        private readonly IJobRepository _jobRepository;
        private readonly IJobMapper _jobMapper;
        private readonly Util.ICancellationService _cancellationService;

        public HandlerReadJobById(
            IJobRepository jobRepository,
            IJobMapper jobMapper,
            Util.ICancellationService cancellationService)
        {
            _jobRepository = jobRepository;
            _jobMapper = jobMapper;
            _cancellationService = cancellationService;
        }

        public async Task<BaseResponse<ResponseJob>> Handle(
            RequestReadJobByIdInner request,
            CancellationToken cancellationToken)
        {
            // The cancellation token comes from the injected cancellation service, not from
            // Handle's own parameter. NeedFields is forwarded unchanged to the repository.
            var res = await _jobRepository.ReadAsync(
                request.Outer.Id,
                _cancellationService.CancellationToken,
                request.NeedFields);

            // The mapping sits in a lambda, so Payload is only dereferenced if DBRequestWorker.GR
            // invokes it.
            return DBRequestWorker.GR(
                res,
                () => _jobMapper.Map(res.Payload!));
        }
    }
}
