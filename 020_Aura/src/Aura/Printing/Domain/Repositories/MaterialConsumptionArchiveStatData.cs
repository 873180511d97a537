/*
 * Per-printer consumption of one named material over week, month, year and whole periods.
 */
using Aura.API.Contract;

namespace Aura.Printing.Domain.Repositories;

public record MaterialConsumptionArchiveStatData(
    Guid CompanyId,
    Guid PrinterId,
    string MaterialName,
    MaterialType MaterialType,
    double ConsumedWeek,
    double ConsumedMonth,
    double ConsumedYear,
    double ConsumedWhole);
