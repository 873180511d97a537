namespace Aura.Printing.Domain.Entities;

using System;

/// <summary>
/// Immutable positional record with a user's job counts and print times for each period, a source
/// count and two consumption totals; equality compares all thirteen values.
/// </summary>
public record UserStatData(
    Guid UserId,
    Guid CompanyId,
    int JobCountWeek,
    int JobCountMonth,
    int JobCountYear,
    int JobCountWhole,
    int SourceCount,
    Int64 PrintTimeWeekS,
    Int64 PrintTimeMonthS,
    Int64 PrintTimeYearS,
    Int64 PrintTimeWholeS,
    Double PlasticConsumedGr,
    Double CompositeConsumedM);
