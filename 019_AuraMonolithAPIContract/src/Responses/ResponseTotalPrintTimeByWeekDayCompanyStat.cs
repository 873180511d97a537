/*
 * Holds a company's total print time split across the seven weekdays, Monday to Sunday, each
 * stored as a long.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponseTotalPrintTimeByWeekDayCompanyStat
{
    public Guid Id { get; }
    public Guid CompanyId { get; }
    public long MondayTimeS { get; }
    public long TuesdayTimeS { get; }
    public long WednesdayTimeS { get; }
    public long ThursdayTimeS { get; }
    public long FridayTimeS { get; }
    public long SaturdayTimeS { get; }
    public long SundayTimeS { get; }

    /// <summary>
    /// Days are passed in Monday-first order, and because all seven share the type long, swapping
    /// two arguments silently moves totals to the wrong day.
    /// </summary>
    public ResponseTotalPrintTimeByWeekDayCompanyStat(Guid id, Guid companyId, long mondayTimeS, long tuesdayTimeS,
        long wednesdayTimeS, long thursdayTimeS, long fridayTimeS, long saturdayTimeS, long sundayTimeS)
    {
        Id = id;
        CompanyId = companyId;
        MondayTimeS = mondayTimeS;
        TuesdayTimeS = tuesdayTimeS;
        WednesdayTimeS = wednesdayTimeS;
        ThursdayTimeS = thursdayTimeS;
        FridayTimeS = fridayTimeS;
        SaturdayTimeS = saturdayTimeS;
        SundayTimeS = sundayTimeS;
    }
}
