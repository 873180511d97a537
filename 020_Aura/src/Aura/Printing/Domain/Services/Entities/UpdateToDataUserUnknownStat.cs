/*
 * Pairs a company id with a user-unknown job archive stat payload.
 */
using Aura.Printing.Domain.Repositories;

namespace Aura.Printing.Domain.Services.Entities;

public record UpdateToDataUserUnknownStat(Guid CompanyId, JobArchieveStatDataForUserUnknown Data);
