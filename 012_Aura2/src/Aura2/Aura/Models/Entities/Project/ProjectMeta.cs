/*
 * Holds a project's identifier, name, three thumbnail strings and an approval flag. The flag is
 * get-only, so only the six-argument constructor can set it.
 */
namespace Aura2.Aura.Models.Entities.Project;

public class ProjectMeta
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public string? Thumbnail56 { get; set; }
    public string? Thumbnail80 { get; set; }
    public string? Thumbnail256 { get; set; }
    public bool IsBelmetoApproved { get; }

    /// <summary>
    /// Leaves every property at its default, so IsBelmetoApproved stays false. The other properties
    /// can be assigned afterwards, but the flag cannot.
    /// </summary>
    public ProjectMeta()
    {
    }

    public ProjectMeta(Guid id, string? name, string? thumbnail56, string? thumbnail80, string? thumbnail256, bool isBelmetoApproved)
    {
        Id = id;
        Name = name;
        Thumbnail56 = thumbnail56;
        Thumbnail80 = thumbnail80;
        Thumbnail256 = thumbnail256;
        IsBelmetoApproved = isBelmetoApproved;
    }
}
