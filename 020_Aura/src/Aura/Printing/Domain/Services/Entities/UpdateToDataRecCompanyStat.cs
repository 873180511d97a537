/*
 * Groups one company's user, archived-user, unknown-user and printer statistics into a single
 * update record.
 */
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Services.Entities
{
    public record UpdateToDataRecCompanyStat(Guid CompanyId, List<UserStat> Stats, List<UserStatArchieve> UserStatArchieves, UserUnknownStat UserUnknownStat, List<PrinterStat> PrinterStats);
}
