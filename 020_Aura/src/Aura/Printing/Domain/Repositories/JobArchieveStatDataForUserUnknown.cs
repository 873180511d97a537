/*
 * Holds a company's job counts and print seconds per period and material consumed, with no user
 * attached.
 */
using System;
namespace Aura.Printing.Domain.Repositories;
public record JobArchieveStatDataForUserUnknown(Guid CompanyId, int JobCountWeek, int JobCountMonth, int JobCountYear, int JobCountWhole, int PrintTimeWeekS, int PrintTimeMonthS, int PrintTimeYearS, int PrintTimeWholeS, double PlasticConsumedGr, double CompositeConsumedM);
