/*
 * Immutable record with the same seven whole-period values as UserStatArchieve. It is filled
 * either by an object initializer after the parameterless constructor or by copying from a
 * UserStat.
 */
namespace Aura.Printing.Domain.Entities;

using System;

public record UserStatArchieveData
{
    public Guid Id { get; init; }

    public Guid UserId { get; init; }

    public Guid CompanyId { get; init; }

    public int JobCountWhole { get; init; }

    public long PrintTimeWholeS { get; init; }

    public double PlasticConsumedGr { get; init; }

    public double CompositeConsumedM { get; init; }

    public UserStatArchieveData() { }

    /// <summary>
    /// Reads the seven values one by one; all are value types, so the record keeps what stat held
    /// at this moment even if stat changes later.
    /// </summary>
    public UserStatArchieveData(UserStat stat)
    {
        Id = stat.Id;
        UserId = stat.UserId;
        CompanyId = stat.CompanyId;

        JobCountWhole = stat.JobCountWhole;
        PrintTimeWholeS = stat.PrintTimeWholeS;

        PlasticConsumedGr = stat.PlasticConsumedGr;
        CompositeConsumedM = stat.CompositeConsumedM;
    }
}
