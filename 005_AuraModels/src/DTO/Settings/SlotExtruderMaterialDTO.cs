/*
 * Immutable record that links a slot to two optional extruder ids and optional plastic and
 * composite ids.
 */
namespace Aura.Models.DTO.Settings;

public record SlotExtruderMaterialDTO(
    Guid Id,
    Guid SlotId,
    Guid? ExtruderCId,
    Guid? ExtruderPId,
    Guid? PlasticId,
    Guid? CompositeId);
