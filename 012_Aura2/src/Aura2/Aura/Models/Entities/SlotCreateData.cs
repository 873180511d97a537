/*
 * Creation input for a slot: the owning printer and the slot's position index.
 */
using System;

namespace Aura2.Aura.Models.Entities;

public record SlotCreateData(Guid PrinterId, int Index)
{
	public Guid PrinterId { get; init; } = PrinterId;
	public int Index { get; init; } = Index;
}
