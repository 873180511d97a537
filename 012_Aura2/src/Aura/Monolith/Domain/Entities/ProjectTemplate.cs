/*
 * Bundles the materials assigned to extruder slots with one settings set into a single positional
 * record.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Aura2.Aura.Models.Entities.Project;

namespace Aura.Monolith.Domain.Entities;

public record ProjectTemplate(IEnumerable<SlotExtruderMaterial> SlotExtruderMaterials, SettingsSet SettingsSet);
