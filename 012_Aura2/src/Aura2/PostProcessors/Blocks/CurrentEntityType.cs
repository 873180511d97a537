/*
 * Holds the entity type in effect from this point in the block stream, fixed at construction.
 */
using Aura2.Aura.Models.Enums;

namespace Aura2.PostProcessors.Blocks
{
  public class CurrentEntityType : PPBlock
  {
    private readonly EntityType _entityType;
    public EntityType EntityType { get => _entityType; }

    public CurrentEntityType(EntityType entityType)
    {
      _entityType = entityType;
    }
  }
}
