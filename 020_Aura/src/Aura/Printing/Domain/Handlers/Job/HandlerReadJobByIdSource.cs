/*
 * Handles a MediatR request for the jobs tied to one source id. The repository is queried with the
 * request's NeedFields and no paging, and every returned job is mapped into a ResponseJobs
 * collection.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job
{
    public class HandlerReadJobByIdSource
        : IRequestHandler<RequestReadByIdSourceInner, BaseResponse<ResponseJobs>>
    {
        private readonly IJobRepository _jobRepository;
        private readonly IJobMapper _jobMapper;
        private readonly Util.ICancellationService _cancellationService;

        public HandlerReadJobByIdSource(
            IJobRepository jobRepository,
            IJobMapper jobMapper,
            Util.ICancellationService cancellationService)
        {
            _jobRepository = jobRepository;
            _jobMapper = jobMapper;
            _cancellationService = cancellationService;
        }

        public async Task<BaseResponse<ResponseJobs>> Handle(
            RequestReadByIdSourceInner request,
            CancellationToken cancellationToken)
        {
            // The cancellation token comes from the injected service, not from Handle's parameter.
            var res = await _jobRepository.ReadByIdSourceAsync(
                request.Outer.SourceId,
                _cancellationService.CancellationToken,
                request.NeedFields);

            // Payload is only dereferenced inside the lambda passed to DBRequestWorker.GR.
            return DBRequestWorker.GR(
                res,
                () => new ResponseJobs(
                    res.Payload!.Select(
                        a => _jobMapper.Map(a))));
        }
    }
}
