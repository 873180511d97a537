/*
 * Pairs an id with a count, the result type of the company repository's count reads.
 */
namespace Aura.Identity.Domain.Entities;

public class CompanyUserCount
{
    public Guid Id { get; set; }
    
    public int Count { get; set; }
    
    public CompanyUserCount(Guid id, int count)
    {
        Id = id;
        Count = count;
    }
}
