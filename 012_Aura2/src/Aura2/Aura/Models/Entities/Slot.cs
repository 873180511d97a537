/*
 * Models a printer slot with a committed index and type, plus nullable pending overrides for each.
 * Edits go into IndexOver and TypeOver. FixChanges copies any non-null override into the committed
 * value and then clears both, while ResetChanges discards them. Create gives a new slot a fresh id
 * and the default type from SlotLimits.ForAll.
 */
using System;
using System.Collections.Generic;
using Aura2.Aura.Models.Enums;
using Aura2.Aura.Models.Limits;

namespace Aura2.Aura.Models.Entities;

public class Slot : ISetting
{
	/// <summary>
	/// Names of the two override properties, taken with nameof so that renames keep them in step.
	/// </summary>
	public static readonly List<string> OverPropertyNames = new List<string>
	{
		nameof(IndexOver),
		nameof(TypeOver)
	};

	public virtual Guid Id { get; }

	public virtual Guid PrinterId { get; init; }
	
	public virtual int Index { get; set; }
	
	public virtual int? IndexOver { get; set; }
	
	public virtual SlotType Type { get; set; }
	
	public virtual SlotType? TypeOver { get; set; }


	protected Slot()
	{
    }

    private Slot(Guid id)
    {
	    Id = id;
    }

	public Slot(Guid id, Guid printerId, int index, int? indexOver, SlotType type, SlotType? typeOver)
	{
		Id = id;
		PrinterId = printerId;
		Index = index;
		IndexOver = indexOver;
		Type = type;
		TypeOver = typeOver;
	}

	public virtual void FixChanges()
	{
		if (IndexOver != null)
		{
			// Example: Index 2 and IndexOver 5 give Index 5, while a null IndexOver leaves Index
			// at 2.
			Index = (int)IndexOver;
		}

		// ReSharper disable once InvertIf
		if (TypeOver != null)
		{
			Type = (SlotType)TypeOver;
		}
		
		// Clearing after copying means a second FixChanges call leaves the committed values as
		// they are.
		ResetChanges();
	}

	public virtual void ResetChanges()
	{
		IndexOver = null;
		TypeOver = null;
	}

	public static Slot Create(Guid printerId, int index)
	{
		SlotLimits typeLimits = SlotLimits.ForAll;

		Slot slot = new Slot(Guid.NewGuid())
		{
			PrinterId = printerId
		};
		slot.Index = index;
		slot.Type = typeLimits.Type.DefaultValue;
		
		return slot;
	}
}
