/*
 * Links a slot to its extruder and material choices. Id and SlotId are required, while
 * ExtruderCId, ExtruderPId, PlasticId and CompositeId may be null. Json.NET creates instances
 * through the marked constructor because every property is get-only.
 */
using Newtonsoft.Json;

namespace Aura2.Aura.Models.Entities.Project
{
    public class SlotExtruderMaterial
    {
        public System.Guid Id { get; }
        public System.Guid SlotId { get; }
        public System.Guid? ExtruderCId { get; }
        public System.Guid? ExtruderPId { get; }
        public System.Guid? PlasticId { get; }
        public System.Guid? CompositeId { get; }

        [JsonConstructor]
        public SlotExtruderMaterial(System.Guid id, System.Guid slotId, System.Guid? extruderCId,
            System.Guid? extruderPId, System.Guid? plasticId, System.Guid? compositeId)
        {
            Id = id;
            SlotId = slotId;
            ExtruderCId = extruderCId;
            ExtruderPId = extruderPId;
            PlasticId = plasticId;
            CompositeId = compositeId;
        }
    }
}
