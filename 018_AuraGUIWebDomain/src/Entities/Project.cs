/*
 * Holds a company's project for one user: persisted name, text data, print mode and timestamps,
 * plus two values marked NotMapped that exist only in memory.
 */
using Aura.Models.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace Aura.GUI.Web.Domain.Entities;

public class Project
{
    public Guid Id { get; init; }
    public Guid UserId { get; init; }
    public Guid CompanyId { get; init; }
    public string Name { get; set; }
    public DateTime CreationDateTime { get; init; }
    public DateTime? LastUpdateDateTime { get; set; }
    /// <summary>
    /// Set only through SetLastSlicingDateTime or a derived type; null until a slicing time is
    /// recorded.
    /// </summary>
    public DateTime? LastSlicingDateTime { get; protected set; }
    public string Data { get; set; }
    public string PrintMode { get; set; }

    [NotMapped]
    public Models.Entities.Project.ProjectData ProjectData { get; protected set; }

    [NotMapped]
    public string SlicingResultPath { get; set; }

    public Project() { }

    public Project(
        Guid id,
        Guid userId,
        Guid companyId,
        string name)
    {
        Id = id;
        UserId = userId;
        CompanyId = companyId;
        Name = name;
        // Stamped in UTC; LastUpdateDateTime stays null.
        CreationDateTime = DateTime.UtcNow;
    }

    public void SetLastSlicingDateTime(DateTime dateTime)
    {
        LastSlicingDateTime = dateTime;
    }
}
