using Aura.Models.Entities.Project;

namespace Aura.Monolith.Domain.Entities;

/// <summary>
/// Wrapper over a list of available Operate Modes for dropdown selection
/// </summary>
public record OperateModeList(IEnumerable<OperateMode> OperateModes);
