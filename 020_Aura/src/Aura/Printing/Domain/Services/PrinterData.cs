/*
 * Holds the live state of one printer and of the job it is currently running. The job record is
 * never edited in place: each event handler builds a new JobPrinterData and carries forward the
 * id, progress and error count it needs. Errors are tracked twice, once for the whole printer and
 * once for the current job.
 */
using Aura.API.Contract;

namespace Aura.Printing.Domain.Services
{
    public class PrinterData
    {
        public virtual bool JobInvoked {get;set;}
        public virtual PrinterState State {get;set;}
        public virtual int ErrorCount {get;set;}
        public virtual JobPrinterData? Job { get; set; }
        
        public virtual JobPrinterArchiveData? LastArchive { get; set; }
        public virtual ErrorPrinterData? LastError { get; set; }
        
        /// <summary>
        /// ErrorCount is not a parameter, so every new instance starts with zero printer-wide
        /// errors.
        /// </summary>
        public PrinterData(bool jobInvoked = false, PrinterState state = PrinterState.Unknown, JobPrinterData? job = null,
            JobPrinterArchiveData? archive = null, ErrorPrinterData? error = null)
        {
            JobInvoked = jobInvoked;
            State = state;
            Job = job;
            LastArchive = archive;
            LastError = error;
        }
        
        public virtual void OnStartJob(Guid jobId)
        {
            // Starting a job discards any earlier job record and resets progress and the job's
            // error count to zero.
            Job = new JobPrinterData(jobId, 0, JobState.Running, 0);
        }
        
        public virtual void OnPauseJob()
        {
            if (Job == null) return;
            // Does nothing when no job is held. LastError is not carried over, so after a pause
            // the job's LastError is null.
            Job = new JobPrinterData(Job.Id, Job.Progress, JobState.Paused, Job.ErrorCount);
        }
        
        public virtual void OnResumeJob()
        {
            if (Job == null) return;
            Job = new JobPrinterData(Job.Id, Job.Progress, JobState.Running, Job.ErrorCount);
        }

        public virtual void CreateJob(Guid jobId, double progress, JobState state) => Job = new JobPrinterData(jobId, progress, state, 0);
        public virtual void OnErrorReceived(Guid errorId, string? message)
        {
            ErrorCount++;
            LastError = new ErrorPrinterData(errorId, message);
            
            if (Job != null)
            {
                // The printer counter and the job counter are incremented separately, so the job
                // counter covers only errors since the job was started or created.
                Job = new JobPrinterData(Job.Id, Job.Progress, Job.JobState, Job.ErrorCount + 1, new ErrorPrinterData(errorId, message));
            }
        }

        public virtual bool IsThisJob(Printing.Domain.Entities.Job job)
        {
            // Returns false when no job is held, because a null id never equals a Guid.
            return Job?.Id == job.Id;
        }
    }
}
