/*
 * Positional record holding a job's id, filename, state, progress and nullable paused time,
 * compared by value.
 */
using System;
using Aura.API.Contract;

namespace Aura.Printing.Domain.Services.Entities
{

    public record SyncJobData (Guid JobId, string Filename, JobState JobState, double Progress, DateTime? PausedTime)
    {
    }

}
