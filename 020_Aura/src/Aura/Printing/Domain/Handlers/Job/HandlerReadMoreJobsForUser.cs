/*
 * Serves one page of a user's jobs. When sorting by progress, it pages through the in-memory
 * progress list and fills any shortfall with the user's other stored jobs, oldest first. For any
 * other sort, it hands paging and sorting straight to the repository. JobEquealityComparer lets
 * the merge treat jobs with equal Ids as the same job.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services;

using Aura.Util;

using MediatR;


using System.Diagnostics.CodeAnalysis;

namespace Aura.Printing.Domain.Handlers.Job
{
    /// <summary>
    /// Compares jobs by Id only; a null on either side is never equal, even when both are null.
    /// GetHashCode hashes the same Id, so it agrees with Equals.
    /// </summary>
    public class JobEquealityComparer : IEqualityComparer<Entities.Job>
    {
        public bool Equals(Entities.Job? x, Entities.Job? y)
        {
            if (x is null || y is null)
            {
                return false;
            }

            return x.Id == y.Id;
        }

        public int GetHashCode([DisallowNull] Entities.Job obj)
        {
            return obj.Id.GetHashCode();
        }
    }

    public class HandlerReadMoreJobsForUser : IRequestHandler<RequestReadMoreJobsForUserInner, BaseResponse<ResponseJobs>>
    {
        private readonly IJobRepository _jobRepository;
        private readonly ICancellationService _cancellationService;
        private readonly IJobMapper _jobMapper;
        private readonly IPrinterInMemoryService _printerInMemoryService;

        public HandlerReadMoreJobsForUser(
            IJobRepository jobRepository,
            IJobMapper jobMapper,
            ICancellationService cancellationService,
            IPrinterInMemoryService printerInMemoryService)
        {
            _jobRepository = jobRepository;
            _jobMapper = jobMapper;
            _cancellationService = cancellationService;
            _printerInMemoryService = printerInMemoryService;
        }

        public async Task<BaseResponse<ResponseJobs>> Handle(
            RequestReadMoreJobsForUserInner request,
            CancellationToken cancellationToken)
        {
            if (request.Outer.Outer.SortBy != null
                && request.Outer.Outer.SortBy == JobSortBy.BY_PROGRESS)
            {
                // SortMode must be set when sorting by progress, because .Value throws on null.
                var byProgress = await _printerInMemoryService.ReadByProgressAsync(request.Outer.Outer.SortMode!.Value, request.Outer.UserId);

                var byProgressPaged = byProgress
                    .Skip(request.Outer.Outer.Page * request.Outer.Outer.PageSize)
                    .Take(request.Outer.Outer.PageSize).ToList();

                // Example with PageSize 10 and 13 in-progress jobs: page 0 yields 10 and needs 0,
                // page 1 yields 3 and needs 7, page 2 yields 0 and needs 10.
                int neededAmount = request.Outer.Outer.PageSize - byProgressPaged.Count();

                if (neededAmount > 0)
                {
                    // Reads all of the user's jobs with no paging and no field selection, using
                    // the Handle token.
                    var repores = await _jobRepository.ReadByUserIdAsync(request.Outer.UserId, null, false, cancellationToken);

                    if (repores.IsOk() && repores.Payload != null)
                    {
                        var mores = repores.Payload;

                        int curCnt = byProgress.Count();
                        int wholeCnt = mores.Count();

                        // This is the offset into the remaining jobs, equal to how many of them
                        // earlier pages already used. For page 1 above it is 10 - 13 = -3, clamped
                        // to 0; for page 2 it is 20 - 13 = 7, just past the 7 taken on page 1.
                        int refPage = request.Outer.Outer.Page * request.Outer.Outer.PageSize;
                        refPage -= curCnt;
                        int refPageSize = request.Outer.Outer.PageSize;

                        if (refPage < 0)
                        {
                            refPage = 0;
                        }

                        // Except drops jobs already in the in-memory list, matching by Id, and
                        // yields each remaining job only once.
                        mores = mores.OrderBy(j => j.CreationDateTime).Except(byProgress, new JobEquealityComparer())
                            .Skip(refPage)
                            .Take(refPageSize);

                        byProgressPaged.AddRange(mores.Take(neededAmount));
                    }
                }

                // Success is reported even when the repository read failed; the page then holds
                // only in-memory jobs.
                return new BaseResponse<ResponseJobs>(
                    true,
                    new ResponseJobs(
                        byProgressPaged.Select(a => _jobMapper.Map(a))));
            }

            // For any other sort, the repository does the paging and sorting, using the
            // cancellation service token.
            var res = await _jobRepository.ReadByUserIdAsync(
                request.Outer.UserId,
                new JobQueryAdditions
                {
                    Page = request.Outer.Outer.Page,
                    PageSize = request.Outer.Outer.PageSize,
                    SortBy = request.Outer.Outer?.SortBy,
                    SortMode = request.Outer.Outer?.SortMode
                },
                request.NeedFields,
                _cancellationService.CancellationToken);

            return DBRequestWorker.GR(
                res,
                () => new ResponseJobs(
                    res.Payload!.Select(
                        a => _jobMapper.Map(a))));
        }
    }
}
