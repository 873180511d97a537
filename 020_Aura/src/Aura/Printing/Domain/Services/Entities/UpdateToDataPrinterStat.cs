/*
 * Record pairing a printer and company with job-archive statistics and a creation time.
 */
using Aura.Printing.Domain.Repositories;

namespace Aura.Printing.Domain.Services.Entities;

public record UpdateToDataPrinterStat(Guid PrinterId, Guid CompanyId, JobArchieveStatDataForPrinter StatData, DateTime CreationDate);
