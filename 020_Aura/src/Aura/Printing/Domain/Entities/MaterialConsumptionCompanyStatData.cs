/*
 * Record with one company's per-material totals, listed in the same order as the
 * MaterialConsumptionCompanyStat constructor without Id.
 */
using System;
using Aura.API.Contract;

namespace Aura.Printing.Domain.Entities;

public record MaterialConsumptionCompanyStatData(
    Guid CompanyId,
    string MaterialName,
    MaterialType MaterialType,
    double ConsumedWeek,
    double ConsumedMonth,
    double ConsumedYear,
    double ConsumedWhole);
