using System.Text.Json.Serialization;
using geometry3Sharp;

namespace Aura.Models.Entities.Project;

/// <summary>
///     Траектория
/// </summary>
public record Toolpath(Guid Id, List<ToolpathStep> Steps, double MaxLineShift);
