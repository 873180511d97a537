/*
 * Positional record carrying one archived print job's owner, source, file, printer, timing, end
 * status and error count.
 */
using System;
using Aura.API.Contract;

namespace Aura.Printing.Domain.Entities;

public record JobArchieveData(
    Guid Id,
    Guid CompanyId,
    Guid? SourceId,
    Guid? UserId,
    string LocalFilename,
    Guid PrinterId,
    DateTime CreationDateTime,
    DateTime? ActualStartTime,
    DateTime? EndTime,
    EndStatus EndStatus,
    int ErrorCount);
