/*
 * Holds one extruder's settings as pairs: a committed value and a nullable pending value in the
 * matching Over member. Edits are staged in the Over members. FixChanges copies each non-null
 * pending value onto its committed value, then calls ResetChanges, which sets every pending value
 * back to null, so nothing is pending when FixChanges returns. Create builds a new entity with a
 * fresh id and committed values taken from ExtruderPLimits.Default(), with nothing pending.
 */
using Aura2.Aura.Models.Limits;
using System;
using System.Collections.Generic;

namespace Aura2.Aura.Models.Entities;

public class ExtruderP :ISetting
{
	private readonly Guid id;

	private readonly Guid printerId;

	private string name;

	private string nameOver;

	private double offsetX;

	private double? offsetXOver;

	private double offsetY;

	private double? offsetYOver;

	private double offsetZ;

	private double? offsetZOver;

	/// <summary>
	/// The protected and private constructors start from this value; the full constructor replaces
	/// it with its argument.
	/// </summary>
	private double retractBeforeWipePercent = 27.0;

	private double? retractBeforeWipePercentOver;

	private double nozzleDiameter;

	private double? nozzleDiameterOver;

	private double heatupSpeed;

	private double? heatupSpeedOver;

	private bool hasFan;

	private bool? hasFanOver;

	private int fanIndex;

	private int? fanIndexOver;

	/// <summary>
	/// The nine settings that have an Over counterpart, the same pairs that FixChanges and
	/// ResetChanges handle; Id and PrinterId are not listed.
	/// </summary>
	public static readonly List<string> OverPropertyNames = new List<string> { "Name", "OffsetX", "OffsetY", "OffsetZ", "RetractBeforeWipePercent", "NozzleDiameter", "HeatupSpeed", "HasFan", "FanIndex" };

	public virtual Guid Id => id;

	/// <summary>
	/// Init-only, so the owning printer is set in a constructor or object initializer, as Create
	/// does, and cannot be changed afterwards.
	/// </summary>
	public Guid PrinterId
	{
		get
		{
			return printerId;
		}
		init
		{
			printerId = value;
		}
	}

	public virtual string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public virtual string NameOver
	{
		get
		{
			return nameOver;
		}
		set
		{
			nameOver = value;
		}
	}

	public virtual double OffsetX
	{
		get
		{
			return offsetX;
		}
		set
		{
			offsetX = value;
		}
	}

	public virtual double? OffsetXOver
	{
		get
		{
			return offsetXOver;
		}
		set
		{
			offsetXOver = value;
		}
	}

	public virtual double OffsetY
	{
		get
		{
			return offsetY;
		}
		set
		{
			offsetY = value;
		}
	}

	public virtual double? OffsetYOver
	{
		get
		{
			return offsetYOver;
		}
		set
		{
			offsetYOver = value;
		}
	}

	public virtual double OffsetZ
	{
		get
		{
			return offsetZ;
		}
		set
		{
			offsetZ = value;
		}
	}

	public virtual double? OffsetZOver
	{
		get
		{
			return offsetZOver;
		}
		set
		{
			offsetZOver = value;
		}
	}

	public virtual double RetractBeforeWipePercent
	{
		get
		{
			return retractBeforeWipePercent;
		}
		set
		{
			retractBeforeWipePercent = value;
		}
	}

	public virtual double? RetractBeforeWipePercentOver
	{
		get
		{
			return retractBeforeWipePercentOver;
		}
		set
		{
			retractBeforeWipePercentOver = value;
		}
	}

	public virtual double NozzleDiameter
	{
		get
		{
			return nozzleDiameter;
		}
		set
		{
			nozzleDiameter = value;
		}
	}

	public virtual double? NozzleDiameterOver
	{
		get
		{
			return nozzleDiameterOver;
		}
		set
		{
			nozzleDiameterOver = value;
		}
	}

	public virtual double HeatupSpeed
	{
		get
		{
			return heatupSpeed;
		}
		set
		{
			heatupSpeed = value;
		}
	}

	public virtual double? HeatupSpeedOver
	{
		get
		{
			return heatupSpeedOver;
		}
		set
		{
			heatupSpeedOver = value;
		}
	}

	public virtual bool HasFan
	{
		get
		{
			return hasFan;
		}
		set
		{
			hasFan = value;
		}
	}

	public virtual bool? HasFanOver
	{
		get
		{
			return hasFanOver;
		}
		set
		{
			hasFanOver = value;
		}
	}

	public virtual int FanIndex
	{
		get
		{
			return fanIndex;
		}
		set
		{
			fanIndex = value;
		}
	}

	public virtual int? FanIndexOver
	{
		get
		{
			return fanIndexOver;
		}
		set
		{
			fanIndexOver = value;
		}
	}

	protected ExtruderP()
	{
	}

	/// <summary>
	/// Only Create calls this, and it sets just the id, so Create must fill in the remaining
	/// settings itself.
	/// </summary>
	private ExtruderP(Guid id)
	{
		this.id = id;
	}

	/// <summary>
	/// Rebuilds a complete entity, pending values included, assigning each argument through its
	/// property so that an override of a virtual setter also runs.
	/// </summary>
	public ExtruderP(Guid id, Guid printerId, string name, string nameOver, double offsetX, double? offsetXOver, double offsetY, double? offsetYOver, double offsetZ, double? offsetZOver, double retractBeforeWipePercent, double? retractBeforeWipePercentOver, double nozzleDiameter, double? nozzleDiameterOver, double heatupSpeed, double? heatupSpeedOver, bool hasFan, bool? hasFanOver, int fanIndex, int? fanIndexOver)
	{
		this.id = id;
		PrinterId = printerId;
		Name = name;
		NameOver = nameOver;
		OffsetX = offsetX;
		OffsetXOver = offsetXOver;
		OffsetY = offsetY;
		OffsetYOver = offsetYOver;
		OffsetZ = offsetZ;
		OffsetZOver = offsetZOver;
		RetractBeforeWipePercent = retractBeforeWipePercent;
		RetractBeforeWipePercentOver = retractBeforeWipePercentOver;
		NozzleDiameter = nozzleDiameter;
		NozzleDiameterOver = nozzleDiameterOver;
		HeatupSpeed = heatupSpeed;
		HeatupSpeedOver = heatupSpeedOver;
		HasFan = hasFan;
		HasFanOver = hasFanOver;
		FanIndex = fanIndex;
		FanIndexOver = fanIndexOver;
	}

	/// <summary>
	/// Commits pending values one setting at a time. For example, with OffsetXOver 1.5 and
	/// OffsetYOver null, OffsetX becomes 1.5, OffsetY keeps its value, and afterwards both pending
	/// values are null.
	/// </summary>
	public virtual void FixChanges()
	{
		// Name is checked for null rather than HasValue, so any non-null string, even an empty
		// one, replaces Name.
		if (NameOver != null)
		{
			Name = NameOver;
		}
		if (OffsetXOver.HasValue)
		{
			OffsetX = OffsetXOver.Value;
		}
		if (OffsetYOver.HasValue)
		{
			OffsetY = OffsetYOver.Value;
		}
		if (OffsetZOver.HasValue)
		{
			OffsetZ = OffsetZOver.Value;
		}
		if (RetractBeforeWipePercentOver.HasValue)
		{
			RetractBeforeWipePercent = RetractBeforeWipePercentOver.Value;
		}
		if (NozzleDiameterOver.HasValue)
		{
			NozzleDiameter = NozzleDiameterOver.Value;
		}
		if (HeatupSpeedOver.HasValue)
		{
			HeatupSpeed = HeatupSpeedOver.Value;
		}
		if (HasFanOver.HasValue)
		{
			HasFan = HasFanOver.Value;
		}
		if (FanIndexOver.HasValue)
		{
			FanIndex = FanIndexOver.Value;
		}
		// This must run after the copies above; clearing first would discard the pending values
		// before they were committed.
		ResetChanges();
	}

	/// <summary>
	/// Drops every pending value and leaves committed values untouched, so calling it alone cancels
	/// staged edits.
	/// </summary>
	public virtual void ResetChanges()
	{
		NameOver = null;
		OffsetXOver = null;
		OffsetYOver = null;
		OffsetZOver = null;
		RetractBeforeWipePercentOver = null;
		NozzleDiameterOver = null;
		HeatupSpeedOver = null;
		HasFanOver = null;
		FanIndexOver = null;
	}

	public static ExtruderP Create(Guid printerId)
	{
		// Only the settings copied below get limit defaults; RetractBeforeWipePercent keeps its
		// field initializer and every Over value stays null.
		ExtruderPLimits val = ExtruderPLimits.Default();
		// A new Guid is drawn on each call, so each created entity gets a distinct id; PrinterId
		// is set in the object initializer because it is init-only.
		ExtruderP extruderP = new ExtruderP(Guid.NewGuid()) { PrinterId = printerId };
		extruderP.Name = val.Name.DefaultValue;
		extruderP.OffsetX = val.OffsetX.DefaultValue;
		extruderP.OffsetY = val.OffsetY.DefaultValue;
		extruderP.OffsetZ = val.OffsetZ.DefaultValue;
		extruderP.NozzleDiameter = val.NozzleDiameter.DefaultValue;
		extruderP.HeatupSpeed = val.HeatupSpeed.DefaultValue;
		extruderP.HasFan = val.HasFan.DefaultValue;
		extruderP.FanIndex = val.FanIndex.DefaultValue;
		return extruderP;
	}
}
