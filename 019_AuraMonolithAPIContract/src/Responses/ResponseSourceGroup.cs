/*
 * Describes a group of sources within a company. It holds an optional owning user, a name, an
 * optional last update time, a file count and a void flag, all fixed at construction except
 * Description.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponseSourceGroup
{
    public Guid Id { get; }
    public Guid CompanyId { get; }
    public Guid? UserId { get; }
    public string Name { get; }
    /// <summary>
    /// The constructor does not set this, so it starts null unless a caller assigns it later.
    /// </summary>
    public string Description { get; set; }
    public DateTime? LastUpdated { get; }
    public int FileCount { get; }
    public bool IsVoid { get; }


    public ResponseSourceGroup(Guid id, Guid companyId, Guid? userId,
        string name, DateTime? lastUpdated, int fileCount, bool isVoid)
    {
        Id = id;
        CompanyId = companyId;
        UserId = userId;
        Name = name;
        LastUpdated = lastUpdated;
        FileCount = fileCount;
        IsVoid = isVoid;
    }
}
