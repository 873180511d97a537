/*
 * Wrappers for job and job-archive results: per-item records, user-id/count pairs, and classes
 * that hold sequences of either. Each sequence is kept as the caller's reference, with no copy and
 * no null check. A deferred query therefore runs again on every enumeration, and later changes to
 * a source list show through.
 */
namespace Aura.Monolith.API.Contract.Responses
{
    public class ResponseJobs
    {
        public IEnumerable<ResponseJob> PrintJobs { get; }

        public ResponseJobs(
            IEnumerable<ResponseJob> printJobs)
        {
            PrintJobs = printJobs;
        }
    }

    /// <summary>
    /// Pairs a user id with a count; the constructor does not check that the count is non-negative.
    /// </summary>
    public class ResponseJobCount
    {
        public Guid UserId { get; }
        public int Count { get; }

        public ResponseJobCount(Guid userId, int count)
        {
            UserId = userId;
            Count = count;
        }
    }

    public class ResponseJobCounts
    {
        public IEnumerable<ResponseJobCount> Responses { get; }

        public ResponseJobCounts(IEnumerable<ResponseJobCount> responses)
        {
            Responses = responses;
        }
    }

    public class ResponseJobActive
    {
        /// <summary>
        /// The flag has a public setter, so unlike the get-only members of the neighbouring classes
        /// it can be changed after construction.
        /// </summary>
        public bool HasActiveJob { get; set; }

        public ResponseJobActive(bool hasActiveJob)
        {
            HasActiveJob = hasActiveJob;
        }
    }

    public class ResponseJobArchieve
    {
        public Guid Id { get; }
        public Guid CompanyId { get; }
        public Guid? SourceId { get; }
        public Guid? UserId { get; }
        public string LocalFilename { get; }
        public Guid PrinterId { get; }
        public DateTime CreationDateTime { get; }
        public DateTime? ActualStartTime { get; }
        public DateTime? EndTime { get; }
        public Aura.API.Contract.EndStatus EndStatus { get; }
        public int ErrorCount { get; }

        /// <summary>
        /// SourceId, UserId, ActualStartTime and EndTime may be null, so readers must handle
        /// missing values. LocalFilename is non-nullable but unchecked, and EndStatus is stored
        /// exactly as given.
        /// </summary>
        public ResponseJobArchieve(
            Guid id,
            Guid companyId,
            Guid? sourceId,
            Guid? userId,
            string localFilename,
            Guid printerId,
            DateTime creationDateTime, 
            DateTime? actualStartTime,
            DateTime? endTime,
            Aura.API.Contract.EndStatus endStatus,
            int errorCount)
        {
            Id = id;
            CompanyId = companyId;
            SourceId = sourceId;
            UserId = userId;
            LocalFilename = localFilename;
            PrinterId = printerId;
            CreationDateTime = creationDateTime;
            ActualStartTime = actualStartTime;
            EndTime = endTime;
            EndStatus = endStatus;
            ErrorCount = errorCount;
        }
    }

    public class ResponseJobArchieves
    {
        public IEnumerable<ResponseJobArchieve> JobArchieves { get; }

        public ResponseJobArchieves(IEnumerable<ResponseJobArchieve> jobArchieves)
        {
            JobArchieves = jobArchieves;
        }
    }

    public class ResponseJobArchieveCount
    {
        /// <summary>
        /// Same shape as ResponseJobCount, but the two are separate types, so one cannot be passed
        /// where the other is expected.
        /// </summary>
        public Guid UserId { get; }
        public int Count { get; }

        public ResponseJobArchieveCount(Guid userId, int count)
        {
            UserId = userId;
            Count = count;
        }
    }

    public class ResponseJobArchieveCounts
    {
        public IEnumerable<ResponseJobArchieveCount> Responses { get; }

        public ResponseJobArchieveCounts(IEnumerable<ResponseJobArchieveCount> responses)
        {
            Responses = responses;
        }
    }
}
