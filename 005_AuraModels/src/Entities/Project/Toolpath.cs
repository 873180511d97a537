using System.Text.Json.Serialization;

namespace Aura.Models.Entities.Project;

/// <summary>
///     Траектория
/// </summary>
public record Toolpath(Guid Id, List<ToolpathStep> Steps, double MaxLineShift);
