/*
 * Job-related payloads: one full job record and small single-purpose messages for status,
 * progress, file-transfer progress, invocation, error count and last error, each keyed by a Guid.
 * Get-only values are fixed by each constructor, while properties with setters can be filled or
 * replaced afterwards. No constructor validates its input.
 */
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Responses
{
    public class ResponseJob
    {
        public Guid Id { get; }
        public Guid? SourceId { get; set; }
        public string? LocalFilename { get; set; }
        public Guid PrinterId { get; }
        public JobState JobState { get; }
        public Guid? UserId { get; set; }
        public Guid CompanyId { get; }
        public double? Progress { get; set; }
        public int? Order { get; set; }
        public DateTime? ActualStartTime { get; set; }
        public DateTime CreationDateTime { get; }
        public bool IsInvoked { get; }
        public int ErrorCount { get; }
        public string? LastError { get; }

        /// <summary>
        /// Only the get-only properties are set here. SourceId, LocalFilename, UserId, Progress,
        /// Order and ActualStartTime stay null until they are assigned through their setters, for
        /// example with an object initializer.
        /// </summary>
        public ResponseJob(Guid id, Guid printerId, JobState jobState, Guid companyId, DateTime creationDateTime,
            bool isInvoked, int errorCount, string? lastError)
        {
            Id = id;
            PrinterId = printerId;
            JobState = jobState;
            CompanyId = companyId;
            CreationDateTime = creationDateTime;
            IsInvoked = isInvoked;
            ErrorCount = errorCount;
            LastError = lastError;
        }
    }

    public class ResponseJobStatus
    {
        /// <summary>
        /// JobId has a setter but JobState does not, so after construction the id can be changed
        /// while the state cannot.
        /// </summary>
        public Guid JobId { get; set; }
        public JobState JobState { get; }

        public ResponseJobStatus(Guid jobId, JobState jobState)
        {
            JobId = jobId;
            JobState = jobState;
        }
    }

    public class ResponseJobProgress
    {
        public Guid JobId { get; set; }
        public double Progress { get; }

        public ResponseJobProgress(Guid jobId, double progress)
        {
            JobId = jobId;
            Progress = progress;
        }
    }

    public class ResponseJobStartFileTransferProgress
    {
        /// <summary>
        /// Both ids can be reassigned, but Progress is fixed by the constructor, and its range is
        /// not checked.
        /// </summary>
        public Guid JobId { get; set; }
        public Guid PrinterId { get; set; }
        public double Progress { get; }

        public ResponseJobStartFileTransferProgress(Guid jobId, Guid printerId, double progress)
        {
            JobId = jobId;
            PrinterId = printerId;
            Progress = progress;
        }
    }

    public class ResponseJobInvoked
    {
        public Guid Id { get; }
        public Guid PrinterId { get; }

        public ResponseJobInvoked(Guid id, Guid printerId)
        {
            Id = id;
            PrinterId = printerId;
        }
    }

    public class ResponseJobUpdateErrorCount
    {
        public Guid Id { get; }
        public int Count { get; }

        public ResponseJobUpdateErrorCount(Guid id, int count)
        {
            Id = id;
            Count = count;
        }
    }

    public class ResponseJobUpdateLastError
    {
        public Guid Id { get; }
        public string LastError { get; }

        /// <summary>
        /// LastError is non-nullable here, unlike the nullable ResponseJob.LastError, yet no null
        /// check is made.
        /// </summary>
        public ResponseJobUpdateLastError(Guid id, string lastError)
        {
            Id = id;
            LastError = lastError;
        }
    }
}
