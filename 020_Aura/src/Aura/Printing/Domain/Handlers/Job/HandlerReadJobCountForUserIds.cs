/*
 * Counts jobs per user. The handler passes the request's user ids and the cancellation service's
 * token to the repository, then turns each pair in the returned payload into a ResponseJobCount.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job
{
    /// <summary>
    /// Returns one count per user id that the repository reports back.
    /// </summary>
    public class HandlerReadJobCountForUserIds
    : IRequestHandler<RequestReadJobCountForUserIds, BaseResponse<ResponseJobCounts>>
    {
        private readonly IJobRepository _jobRepository;
        /// <summary>
        /// The read is cancelled through this service's token, not through the token that Handle
        /// receives.
        /// </summary>
        private readonly Util.ICancellationService _cancellationService;

        public HandlerReadJobCountForUserIds(
            IJobRepository jobRepository,
            Util.ICancellationService cancellationService)
        {
            _jobRepository = jobRepository;
            _cancellationService = cancellationService;
        }

        public async Task<BaseResponse<ResponseJobCounts>> Handle(
            RequestReadJobCountForUserIds request,
            CancellationToken cancellationToken)
        {
            // UserIds is passed as given. Duplicate or unknown ids are handled only by the
            // repository.
            var counts = await _jobRepository.ReadCountsAsync(
                request.UserIds,
                _cancellationService.CancellationToken);

            // The mapping is handed over as a lambda, so Payload is dereferenced only if the
            // lambda runs. Each tuple's first and second items go positionally into
            // ResponseJobCount, so their order must match its parameters.
            return DBRequestWorker.GR(
                counts,
                () => new ResponseJobCounts(
                    counts.Payload!.Select(
                        a => new ResponseJobCount(
                            a.Item1, a.Item2))));
        }
    }
}
