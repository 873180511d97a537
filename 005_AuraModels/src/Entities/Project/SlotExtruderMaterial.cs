/*
 * Links one slot to optional extruder and material ids, built through the JSON constructor.
 */
using System.Text.Json.Serialization;

namespace Aura.Models.Entities.Project;

public class SlotExtruderMaterial
{
    [JsonConstructor]
    public SlotExtruderMaterial(Guid id, Guid slotId, Guid? extruderCId, Guid? extruderPId,
        Guid? plasticId, Guid? compositeId)
    {
        Id = id;
        SlotId = slotId;
        ExtruderCId = extruderCId;
        ExtruderPId = extruderPId;
        PlasticId = plasticId;
        CompositeId = compositeId;
    }

    /// <summary>
    /// Id alone has a setter, so it can be reassigned after construction; every other link is
    /// fixed.
    /// </summary>
    public Guid Id { get; set; }
    public Guid SlotId { get; }

    public Guid? ExtruderCId { get; }
    public Guid? ExtruderPId { get; }

    public Guid? PlasticId { get; }
    public Guid? CompositeId { get; }
}
