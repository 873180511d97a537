using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

/// <summary>
/// <inheritdoc cref="IJobArchieveMapper"/>
/// </summary>
public class JobArchieveMapper : IJobArchieveMapper
{
    /// <summary>
    /// <inheritdoc cref="IJobArchieveMapper.Map"/>
    /// </summary>
    public ResponseJobArchieve Map(JobArchieve jobArchieve) =>
        new(jobArchieve.Id, jobArchieve.CompanyId, jobArchieve.SourceId, jobArchieve.UserId, jobArchieve.LocalFilename,
            jobArchieve.PrinterId, jobArchieve.CreationDateTime, jobArchieve.ActualStartTime, jobArchieve.EndTime,
            jobArchieve.EndStatus, jobArchieve.ErrorCount);
}
