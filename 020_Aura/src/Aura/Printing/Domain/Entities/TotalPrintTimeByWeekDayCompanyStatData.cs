using System;

namespace Aura.Printing.Domain.Entities;

/// <summary>
/// Total printtimes of all users for last 7 days that will be showed on bar chart.
/// </summary>
public record TotalPrintTimeByWeekDayCompanyStatData(
    Guid CompanyId,
    long MondayTimeS = 0L,
    long TuesdayTimeS = 0L,
    long WednesdayTimeS = 0L,
    long ThursdayTimeS = 0L,
    long FridayTimeS = 0L,
    long SaturdayTimeS = 0L,
    long SundayTimeS = 0L);
