/*
 * Holds one user's job counts and print seconds per period in a company, plus material consumed.
 */
using System;
namespace Aura.Printing.Domain.Repositories;
public record JobArchieveStatDataForUser(Guid CompanyId, Guid UserId, int JobCountWeek, int JobCountMonth, int JobCountYear, int JobCountWhole, int PrintTimeWeekS, int PrintTimeMonthS, int PrintTimeYearS, int PrintTimeWholeS, double PlasticConsumedGr, double CompositeConsumedM);
