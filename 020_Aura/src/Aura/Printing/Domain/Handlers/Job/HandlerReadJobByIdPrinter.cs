/*
 * Handles a MediatR request for one page of a printer's jobs. Paging and sorting values from the
 * nested request are copied into a JobQueryAdditions, and the repository reads the matching jobs.
 * Each returned job is then mapped into a ResponseJobs collection. Cancellation goes through the
 * injected cancellation service instead of the Handle token.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job
{
    public class HandlerReadJobByIdPrinter
        : IRequestHandler<RequestReadMoreForPrinterInner, BaseResponse<ResponseJobs>>
    {
        private readonly IJobRepository _jobRepository;
        private readonly IJobMapper _jobMapper;
        private readonly Util.ICancellationService _cancellationService;

        public HandlerReadJobByIdPrinter(
            IJobRepository jobRepository,
            IJobMapper jobMapper,
            Util.ICancellationService cancellationService)
        {
            _jobRepository = jobRepository;
            _jobMapper = jobMapper;
            _cancellationService = cancellationService;
        }

        public async Task<BaseResponse<ResponseJobs>> Handle(
            RequestReadMoreForPrinterInner request,
            CancellationToken cancellationToken)
        {
            // Unlike ReadAsync, this overload takes NeedFields before the cancellation token.
            var res = await _jobRepository.ReadByPrinterIdAsync(
                request.Outer.PrinterId,
                new JobQueryAdditions
                {
                    Page = request.Outer.Outer.Page,
                    PageSize = request.Outer.Outer.PageSize,
                    SortBy = request.Outer.Outer.SortBy,
                    SortMode = request.Outer.Outer.SortMode
                },
                request.NeedFields,
                _cancellationService.CancellationToken);

            // Payload is read only inside the lambda given to DBRequestWorker.GR. Select is lazy,
            // so each job is mapped as the sequence is enumerated.
            return DBRequestWorker.GR(
                res,
                () => new ResponseJobs(
                    res.Payload!.Select(
                        a => _jobMapper.Map(a))));
        }
    }
}
