/*
 * Ties a slot id to optional extruder ids and an optional plastic or composite id.
 */
namespace Aura.Models.Entities;

public class SlotExtruderMaterialEntity : ISetting
{
    public virtual Guid Id { get; set; }

    public virtual Guid SlotId { get; set; }

    public virtual Guid? ExtruderCId { get; set; }

    public virtual Guid? ExtruderPId { get; set; }

    public virtual Guid? PlasticId { get; set; }

    public virtual Guid? CompositeId { get; set; }
}
