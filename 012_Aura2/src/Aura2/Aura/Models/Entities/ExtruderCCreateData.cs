/*
 * Carries the printer Id needed to create extruder settings.
 */
using System;

namespace Aura2.Aura.Models.Entities;

public record ExtruderCCreateData(Guid PrinterId);
