#nullable enable

using System.Collections.Generic;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;

namespace Aura2.SettingsDB.Models
{
    /// <summary>
    /// The names the block builders read the session set's sizes and postprocessor under.
    /// </summary>
    public partial class SessionSet
    {
        public Dictionary<EntityType, EntityTypeSize>? EntityTypeSizes => EntitySizes;

        public PostprocessorType Postprocessor => PPType;
    }
}
