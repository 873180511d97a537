/*
 * Carries only the printer id needed to create an extruder entity.
 */
namespace Aura.Models.Entities;

public record ExtruderPCreateData(Guid PrinterId);
