/*
 * Models a printer slot whose Index and Type can hold pending overrides in IndexOver and TypeOver.
 * FixChanges copies each override that is set into its base value, then clears both; ResetChanges
 * only clears them.
 */
using Aura.Models.Limits;
using System.Text.Json.Serialization;
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Entities;

public class Slot : ISetting
{
    /// <summary>
    /// Names of the override properties, taken with nameof so they follow renames.
    /// </summary>
    public static readonly List<string> OverPropertyNames = new()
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
    
    public IEnumerable<SlotExtruderMaterialEntity> SlotExtruderMaterialEntitys { get; set; } = new List<SlotExtruderMaterialEntity>();

    protected Slot() { }
	private Slot(Guid id) => Id = id;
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
		if (IndexOver.HasValue)
			Index = IndexOver.Value;

		if (TypeOver.HasValue)
			Type = TypeOver.Value;
		
		// Clearing runs after copying, so the applied values are not lost.
		ResetChanges();
	}

	public virtual void ResetChanges()
	{
		IndexOver = null;
		TypeOver = null;
	}
	
	/// <summary>
	/// Gives a new id and the SlotLimits default type; both overrides stay null and the material
	/// list starts empty.
	/// </summary>
	public static Slot Create(Guid printerId, int index)
	{
		var limits = new SlotLimits();
		
		return new Slot(Guid.NewGuid())
		{
			PrinterId = printerId,
			Index = index,
			Type = limits.Type.DefaultValue,
		};
	}
}

public record SlotCreateData(Guid PrinterId, int Index);
