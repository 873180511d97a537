/*
 * Immutable records that carry inputs for job operations: creating remote or local jobs,
 * reassigning jobs to a new user, updating a job's start state, and archiving a finished job with
 * its end status and material consumptions.
 */
using System;
using System.Collections.Generic;
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Services.Entities;

public record CreateRemoteJobData(Guid PrinterId, Guid CompanyId, Guid UserId, Guid SourceId);

/// <summary>
/// Unlike the remote variant, the caller supplies the job id, initial state, progress and start
/// time.
/// </summary>
public record CreateLocalJobData(Guid PrinterId, Guid JobId, string FileName, JobState JobState, double Progress,
    DateTime? ActualStartTime);

public record UpdateJobsUserData(IEnumerable<Job> Jobs, Guid NewUserId);

public record UpdateJobStartData(Guid JobId, JobState JobState, double Progress, DateTime? ActualStartTime);

public record PushToArchieveData(Job Job, DateTime? EndTime, EndStatus EndStatus,
    IEnumerable<CalculatedMaterialConsumption> Consumptions);
