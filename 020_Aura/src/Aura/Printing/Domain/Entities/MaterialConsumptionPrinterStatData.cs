/*
 * Same printer, company, material and window totals as the stat entity but without an Id, and as a
 * record it compares by value.
 */
using Aura.API.Contract;

namespace Aura.Printing.Domain.Entities;

public record MaterialConsumptionPrinterStatData(
    Guid PrinterId,
    Guid CompanyId,
    string MaterialName,
    MaterialType MaterialType,
    double ConsumedWeek,
    double ConsumedMonth,
    double ConsumedYear,
    double ConsumedWhole);
