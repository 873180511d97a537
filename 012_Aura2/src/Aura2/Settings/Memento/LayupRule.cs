/*
 * Holds one set of fiber layup settings (perimeter, inset, infill and grid-pattern values) as
 * nullable public properties that Json.NET reads and writes, each backed by a non-null True*
 * value. Every setter turns null into the member's default, and for integers also replaces
 * out-of-range input with that default, so the stored state is always a concrete value. A setter
 * raises PropertyChanged only when it actually stores something. The constructors, SetDefault and
 * Equals all go through the nullable properties, so every path in is normalised the same way. The
 * angle list is kept as a raw ';'-separated string and is parsed into integers only on demand by
 * CheckAngles.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Aura2.Settings.Entities.Infill;
using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Memento
{
	public partial class LayupRule : ILayupRule, INotifyPropertyChanged
	{
		/// <summary>
		/// Backing store for AngleList; unlike the other settings it has no True* counterpart and
		/// stays null until AngleList is assigned, for example on an instance made with the
		/// parameterless constructor.
		/// </summary>
		private string angleList;

		/// <summary>
		/// Each True* property holds the value actually in force; it is excluded from JSON and only
		/// the matching nullable property below can change it.
		/// </summary>
		[JsonIgnore]
		public bool TrueUseLayupRules { get; private set; }

		/// <summary>
		/// The getter never returns null because it wraps the non-null true value, so serialisation
		/// always writes a concrete value; null is meaningful only as setter input.
		/// </summary>
		[JsonProperty]
		public bool? UseLayupRules
		{
			get => this.TrueUseLayupRules;
			set
			{
				// object.Equals boxes both sides, so a null value never matches the current bool
				// and always passes on to the assignment, which stores the default and raises the
				// event even when the default equals the current value.
				if (object.Equals(this.TrueUseLayupRules, value))
					return;

				// Null stands for "use the default": it is replaced with the result of
				// UseLayupRules_Default.
				this.TrueUseLayupRules = value ?? this.UseLayupRules_Default();
				this.OnPropertyChanged();
			}
		}

		[JsonIgnore]
		public bool TrueGenerateFiberPerimeters { get; private set; }

		[JsonProperty]
		public bool? GenerateFiberPerimeters
		{
			get => this.TrueGenerateFiberPerimeters;
			set
			{
				// Lifted bool? comparison: a non-null value equal to the current one skips the
				// update, while null never compares equal and so always resets to the default.
				if (this.GenerateFiberPerimeters == value)
					return;

				this.TrueGenerateFiberPerimeters = value ?? this.GenerateFiberPerimeters_Default();
				this.OnPropertyChanged();
			}
		}

		[JsonIgnore]
		public bool TrueGenerateFiberInfill { get; private set; }

		[JsonProperty]
		public bool? GenerateFiberInfill
		{
			get => this.TrueGenerateFiberInfill;
			set
			{
				if (this.GenerateFiberInfill == value)
					return;

				this.TrueGenerateFiberInfill = value ?? this.GenerateFiberInfill_Default();
				this.OnPropertyChanged();
			}
		}

		[JsonIgnore]
		public int TrueInset0Count { get; private set; }

		/// <summary>
		/// Integer settings share one pattern: the setter asks the matching _TryGetTrueValue helper
		/// for the normalised value and whether it differs from the current one.
		/// </summary>
		[JsonProperty]
		public int? Inset0Count
		{
			get => this.TrueInset0Count;
			set
			{
				// A true result here means "already equal, nothing to do", not success; only a
				// real change reaches the assignment and the notification.
				if (this.Inset0Count_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueInset0Count = output;
				this.OnPropertyChanged();
			}
		}

		/// <summary>
		/// Normalises input by first substituting the default for null and then the range check; it
		/// returns whether the result equals the stored value, and the caller uses this to skip
		/// no-op writes.
		/// </summary>
		private bool Inset0Count_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.Inset0Count_Default();
			// Out-of-range input is replaced with the default, not clamped to the nearest bound:
			// if the range were 0 to 5 with a default of 2, setting 9 stores 2, not 5.
			if (output < this.Inset0Count_Min() || output > this.Inset0Count_Max())
				output = this.Inset0Count_Default();

			return this.TrueInset0Count == output;
		}

		[JsonIgnore]
		public int TrueInsetXPOnlyCount { get; private set; }

		/// <summary>
		/// Same normalise-then-compare flow as Inset0Count, using the InsetXPOnlyCount range and
		/// default.
		/// </summary>
		[JsonProperty]
		public int? InsetXPOnlyCount
		{
			get => this.TrueInsetXPOnlyCount;
			set
			{
				if (this.InsetXPOnlyCount_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueInsetXPOnlyCount = output;
				this.OnPropertyChanged();
			}
		}

		private bool InsetXPOnlyCount_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.InsetXPOnlyCount_Default();
			if (output < this.InsetXPOnlyCount_Min() || output > this.InsetXPOnlyCount_Max())
				output = this.InsetXPOnlyCount_Default();

			return this.TrueInsetXPOnlyCount == output;
		}

		[JsonIgnore]
		public int TrueOuterPlasticWhenFiberCount { get; private set; }

		/// <summary>
		/// Same flow as Inset0Count; the outer and inner plastic counts are checked against
		/// separate ranges and defaults.
		/// </summary>
		[JsonProperty]
		public int? OuterPlasticWhenFiberCount
		{
			get => this.TrueOuterPlasticWhenFiberCount;
			set
			{
				if (this.OuterPlasticWhenFiberCount_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueOuterPlasticWhenFiberCount = output;
				this.OnPropertyChanged();
			}
		}

		private bool OuterPlasticWhenFiberCount_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.OuterPlasticWhenFiberCount_Default();
			if (output < this.OuterPlasticWhenFiberCount_Min() || output > this.OuterPlasticWhenFiberCount_Max())
				output = this.OuterPlasticWhenFiberCount_Default();

			return this.TrueOuterPlasticWhenFiberCount == output;
		}

		[JsonIgnore]
		public int TrueInnerPlasticWhenFiberCount { get; private set; }

		[JsonProperty]
		public int? InnerPlasticWhenFiberCount
		{
			get => this.TrueInnerPlasticWhenFiberCount;
			set
			{
				if (this.InnerPlasticWhenFiberCount_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueInnerPlasticWhenFiberCount = output;
				this.OnPropertyChanged();
			}
		}

		private bool InnerPlasticWhenFiberCount_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.InnerPlasticWhenFiberCount_Default();
			if (output < this.InnerPlasticWhenFiberCount_Min() || output > this.InnerPlasticWhenFiberCount_Max())
				output = this.InnerPlasticWhenFiberCount_Default();

			return this.TrueInnerPlasticWhenFiberCount == output;
		}

		[JsonIgnore]
		public int TrueInsetFOuterCount { get; private set; }

		/// <summary>
		/// Same flow as Inset0Count, with the InsetFOuterCount and InsetFInnerCount bounds applied
		/// independently of each other.
		/// </summary>
		[JsonProperty]
		public int? InsetFOuterCount
		{
			get => this.TrueInsetFOuterCount;
			set
			{
				if (this.InsetFOuterCount_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueInsetFOuterCount = output;
				this.OnPropertyChanged();
			}
		}

		private bool InsetFOuterCount_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.InsetFOuterCount_Default();
			if (output < this.InsetFOuterCount_Min() || output > this.InsetFOuterCount_Max())
				output = this.InsetFOuterCount_Default();

			return this.TrueInsetFOuterCount == output;
		}

		[JsonIgnore]
		public int TrueInsetFInnerCount { get; private set; }

		[JsonProperty]
		public int? InsetFInnerCount
		{
			get => this.TrueInsetFInnerCount;
			set
			{
				if (this.InsetFInnerCount_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueInsetFInnerCount = output;
				this.OnPropertyChanged();
			}
		}

		private bool InsetFInnerCount_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.InsetFInnerCount_Default();
			if (output < this.InsetFInnerCount_Min() || output > this.InsetFInnerCount_Max())
				output = this.InsetFInnerCount_Default();

			return this.TrueInsetFInnerCount == output;
		}

		[JsonIgnore]
		public int TrueInfillCPercent { get; private set; }

		/// <summary>
		/// Same flow as Inset0Count; any value inside the InfillCPercent_Min to InfillCPercent_Max
		/// range is stored unchanged.
		/// </summary>
		[JsonProperty]
		public int? InfillCPercent
		{
			get => this.TrueInfillCPercent;
			set
			{
				if (this.InfillCPercent_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueInfillCPercent = output;
				this.OnPropertyChanged();
			}
		}

		private bool InfillCPercent_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.InfillCPercent_Default();
			if (output < this.InfillCPercent_Min() || output > this.InfillCPercent_Max())
				output = this.InfillCPercent_Default();

			return this.TrueInfillCPercent == output;
		}

		[JsonIgnore]
		public FiberInfillType TrueFiberInfillType { get; private set; }

		/// <summary>
		/// Enum setting with no range check: only null is replaced by the default, so any non-null
		/// enum value, even one with no named member, is stored as given.
		/// </summary>
		[JsonProperty]
		public FiberInfillType? FiberInfillType
		{
			get => this.TrueFiberInfillType;
			set
			{
				// Lifted enum comparison; null never equals the stored value, so assigning null
				// always writes the default and raises the event.
				if (this.FiberInfillType == value)
					return;

				this.TrueFiberInfillType = value ?? this.FiberInfillType_Default();
				this.OnPropertyChanged();
			}
		}

		/// <summary>
		/// The string is stored without validation; a malformed list is only detected later by
		/// CheckAngleList or GetTrueAngles.
		/// </summary>
		[JsonProperty]
		public string AngleList
		{
			get => this.angleList;
			set
			{
				if (this.AngleList_TryGetTrueValue(value, out var output) == true)
					return;

				this.angleList = output;
				this.OnPropertyChanged();
			}
		}

		/// <summary>
		/// Substitutes the default for null and reports whether the result equals the current
		/// string, so the setter can skip unchanged assignments.
		/// </summary>
		private bool AngleList_TryGetTrueValue(string value, out string output)
		{
			output = value ?? this.AngleList_Default();

			// String.Equals compares by ordinal value, so "0;90" and "0; 90" count as different
			// and the second assignment raises the event.
			return output.Equals(this.angleList);
		}

		[JsonIgnore]
		public int TrueRombicGridFirstRibAngle { get; private set; }

		/// <summary>
		/// Rombic-grid values follow the integer pattern, each with its own range and default.
		/// </summary>
		[JsonProperty]
		public int? RombicGridFirstRibAngle
		{
			get => this.TrueRombicGridFirstRibAngle;
			set
			{
				if (this.RombicGridFirstRibAngle_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueRombicGridFirstRibAngle = output;
				this.OnPropertyChanged();
			}
		}

		private bool RombicGridFirstRibAngle_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.RombicGridFirstRibAngle_Default();
			if (output < this.RombicGridFirstRibAngle_Min() || output > this.RombicGridFirstRibAngle_Max())
				output = this.RombicGridFirstRibAngle_Default();

			return this.TrueRombicGridFirstRibAngle == output;
		}

		[JsonIgnore]
		public int TrueRombicGridSecondRibAngle { get; private set; }

		[JsonProperty]
		public int? RombicGridSecondRibAngle
		{
			get => this.TrueRombicGridSecondRibAngle;
			set
			{
				if (this.RombicGridSecondRibAngle_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueRombicGridSecondRibAngle = output;
				this.OnPropertyChanged();
			}
		}

		private bool RombicGridSecondRibAngle_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.RombicGridSecondRibAngle_Default();
			if (output < this.RombicGridSecondRibAngle_Min() || output > this.RombicGridSecondRibAngle_Max())
				output = this.RombicGridSecondRibAngle_Default();

			// The operands are in the opposite order from the other helpers; int equality is
			// symmetric, so the result is the same.
			return output == this.TrueRombicGridSecondRibAngle;
		}

		[JsonIgnore]
		public int TrueRombicGridDensity { get; private set; }

		[JsonProperty]
		public int? RombicGridDensity
		{
			get => this.TrueRombicGridDensity;
			set
			{
				if (this.RombicGridDensity_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueRombicGridDensity = output;
				this.OnPropertyChanged();
			}
		}

		private bool RombicGridDensity_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.RombicGridDensity_Default();
			if (output < this.RombicGridDensity_Min() || output > this.RombicGridDensity_Max())
				output = this.RombicGridDensity_Default();

			return this.TrueRombicGridDensity == output;
		}

		[JsonIgnore]
		public int TrueIsogridOrientation { get; private set; }

		/// <summary>
		/// Isogrid and anisogrid values below use the same out-of-range-to-default rule.
		/// </summary>
		[JsonProperty]
		public int? IsogridOrientation
		{
			get => this.TrueIsogridOrientation;
			set
			{
				if (this.IsogridOrientation_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueIsogridOrientation = output;
				this.OnPropertyChanged();
			}
		}

		private bool IsogridOrientation_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.IsogridOrientation_Default();
			if (output < this.IsogridOrientation_Min() || output > this.IsogridOrientation_Max())
				output = this.IsogridOrientation_Default();

			return output == this.TrueIsogridOrientation;
		}

		[JsonIgnore]
		public int TrueIsogridDensity { get; private set; }

		[JsonProperty]
		public int? IsogridDensity
		{
			get => this.TrueIsogridDensity;
			set
			{
				if (this.IsogridDensity_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueIsogridDensity = output;
				this.OnPropertyChanged();
			}
		}

		private bool IsogridDensity_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.IsogridDensity_Default();
			if (output < this.IsogridDensity_Min() || output > this.IsogridDensity_Max())
				output = this.IsogridDensity_Default();

			return output == this.TrueIsogridDensity;
		}

		[JsonIgnore]
		public int TrueAnisogridOrientation { get; private set; }

		[JsonProperty]
		public int? AnisogridOrientation
		{
			get => this.TrueAnisogridOrientation;
			set
			{
				if (this.AnisogridOrientation_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueAnisogridOrientation = output;
				this.OnPropertyChanged();
			}
		}

		private bool AnisogridOrientation_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.AnisogridOrientation_Default();
			if (output < this.AnisogridOrientation_Min() || output > this.AnisogridOrientation_Max())
				output = this.AnisogridOrientation_Default();

			return output == this.TrueAnisogridOrientation;
		}

		[JsonIgnore]
		public int TrueAnisogridAngleBetweenMainRibs { get; private set; }

		[JsonProperty]
		public int? AnisogridAngleBetweenMainRibs
		{
			get => this.TrueAnisogridAngleBetweenMainRibs;
			set
			{
				if (this.AnisogridAngleBetweenMainRibs_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueAnisogridAngleBetweenMainRibs = output;
				this.OnPropertyChanged();
			}
		}

		private bool AnisogridAngleBetweenMainRibs_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.AnisogridAngleBetweenMainRibs_Default();
			if (output < this.AnisogridAngleBetweenMainRibs_Min() || output > this.AnisogridAngleBetweenMainRibs_Max())
				output = this.AnisogridAngleBetweenMainRibs_Default();

			return output == this.TrueAnisogridAngleBetweenMainRibs;
		}

		[JsonIgnore]
		public int TrueAnisogridDensity { get; private set; }

		[JsonProperty]
		public int? AnisogridDensity
		{
			get => this.TrueAnisogridDensity;
			set
			{
				if (this.AnisogridDensity_TryGetTrueValue(value, out var output) == true)
					return;

				this.TrueAnisogridDensity = output;
				this.OnPropertyChanged();
			}
		}

		private bool AnisogridDensity_TryGetTrueValue(int? value, out int output)
		{
			output = value ?? this.AnisogridDensity_Default();
			if (output < this.AnisogridDensity_Min() || output > this.AnisogridDensity_Max())
				output = this.AnisogridDensity_Default();

			return output == this.TrueAnisogridDensity;
		}

		/// <summary>
		/// Leaves every True* value at its CLR default (false, 0, first enum member) and the angle
		/// list null; nothing here calls the _Default helpers, so SetDefault must be called to get
		/// the configured defaults.
		/// </summary>
		[ExcludeFromCodeCoverage] public LayupRule() { }

		[ExcludeFromCodeCoverage]
		public LayupRule(ILayupRule memento)
		{
			// During construction no handler can be attached yet, so these assignments raise no
			// visible notifications.
			this.UseLayupRules = memento.GetValue_UseLayupRules();
			this.GenerateFiberPerimeters = memento.GetValue_GenerateFiberPerimeters();
			this.Inset0Count = memento.GetValue_Inset0Count();
			this.InsetXPOnlyCount = memento.GetValue_InsetXPOnlyCount();
			this.OuterPlasticWhenFiberCount = memento.GetValue_OuterPlasticWhenFiberCount();
			this.InnerPlasticWhenFiberCount = memento.GetValue_InnerPlasticWhenFiberCount();
			this.InsetFOuterCount = memento.GetValue_InsetFOuterCount();
			this.InsetFInnerCount = memento.GetValue_InsetFInnerCount();
			this.GenerateFiberInfill = memento.GetValue_GenerateFiberInfill();
			this.InfillCPercent = memento.GetValue_InfillCPercent();
			this.AnisogridOrientation = memento.GetValue_AnisogridOrientation();
			this.RombicGridFirstRibAngle = memento.GetValue_RombicGridFirstRibAngle();
			this.RombicGridSecondRibAngle = memento.GetValue_RombicGridSecondRibAngle();
			this.RombicGridDensity = memento.GetValue_RombicGridDensity();
			this.IsogridOrientation = memento.GetValue_IsogridOrientation();
			this.IsogridDensity = memento.GetValue_IsogridDensity();
			this.AnisogridAngleBetweenMainRibs = memento.GetValue_AnisogridAngleBetweenMainRibs();
			this.AnisogridDensity = memento.GetValue_AnisogridDensity();
			this.AngleList = memento.GetValue_AngleList();
			this.FiberInfillType = memento.GetValue_FiberInfillType();
		}

		[ExcludeFromCodeCoverage]
		[JsonConstructor]
		public LayupRule(
			bool? generateFiberPerimeters,
			bool? generateFiberInfill,
			int? inset0Count,
			int? insetXPOnlyCount,
			int? outerPlasticWhenFiberCount,
			int? innerPlasticWhenFiberCount,
			int? insetFOuterCount,
			int? insetFInnerCount,
			int? infillCPercent,
			FiberInfillType? fiberInfillType,
			string angleList,
			int? rombicGridFirstRibAngle,
			int? rombicGridSecondRibAngle,
			int? rombicGridDensity,
			int? isogridOrientation, 
			int? isogridDensity,
			int? anisogridOrientation,
			int? anisogridAngleBetweenMainRibs,
			int? anisogridDensity,
			bool? useLayupRules)
		{
			// Each argument goes through its setter, applying the same null and range rules as
			// live edits; the assignments are independent, so their order does not change the
			// result.
			this.UseLayupRules = useLayupRules;
			this.GenerateFiberPerimeters = generateFiberPerimeters;
			this.Inset0Count = inset0Count;
			this.InsetXPOnlyCount = insetXPOnlyCount;
			this.OuterPlasticWhenFiberCount = outerPlasticWhenFiberCount;
			this.InnerPlasticWhenFiberCount = innerPlasticWhenFiberCount;
			this.InsetFOuterCount = insetFOuterCount;
			this.InsetFInnerCount = insetFInnerCount;
			this.GenerateFiberInfill = generateFiberInfill;
			this.InfillCPercent = infillCPercent;
			this.AnisogridOrientation = anisogridOrientation;
			this.RombicGridFirstRibAngle = rombicGridFirstRibAngle;
			this.RombicGridSecondRibAngle = rombicGridSecondRibAngle;
			this.RombicGridDensity = rombicGridDensity;
			this.IsogridOrientation = isogridOrientation;
			this.IsogridDensity = isogridDensity;
			this.AnisogridAngleBetweenMainRibs = anisogridAngleBetweenMainRibs;
			this.AnisogridDensity = anisogridDensity;
			this.AngleList = angleList;
			this.FiberInfillType = fiberInfillType;
		}

		/// <summary>
		/// Raised once per property that really changed; a bulk operation such as SetDefault can
		/// raise it up to twenty times.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName fills in the calling setter's name, so notifications name the nullable
		/// property (for example "Inset0Count"), never the True* one.
		/// </summary>
		private void OnPropertyChanged([CallerMemberName] string caller = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
		}
		
		/// <summary>
		/// Resets every setting by passing each default through its setter; values that already
		/// equal their default (and are compared as equal) raise no event.
		/// </summary>
		public void SetDefault()
		{
			// A non-null default passes the equality check, so unlike assigning null it fires only
			// when the value really differs.
			this.UseLayupRules = this.UseLayupRules_Default();
			this.IsogridOrientation = this.IsogridOrientation_Default();
			this.GenerateFiberInfill = this.GenerateFiberInfill_Default();
			this.RombicGridDensity = this.RombicGridDensity_Default();
			this.AnisogridOrientation = this.AnisogridOrientation_Default();
			this.Inset0Count = this.Inset0Count_Default();
			this.InnerPlasticWhenFiberCount = this.InnerPlasticWhenFiberCount_Default();
			this.InsetFInnerCount = this.InsetFInnerCount_Default();
			this.GenerateFiberPerimeters = this.GenerateFiberPerimeters_Default();
			this.InsetXPOnlyCount = this.InsetXPOnlyCount_Default();
			this.OuterPlasticWhenFiberCount = this.OuterPlasticWhenFiberCount_Default();
			this.InsetFOuterCount = this.InsetFOuterCount_Default();
			this.RombicGridSecondRibAngle = this.RombicGridSecondRibAngle_Default();
			this.RombicGridFirstRibAngle = this.RombicGridFirstRibAngle_Default();
			this.InfillCPercent = this.InfillCPercent_Default();
			this.AngleList = this.AngleList_Default();
			this.FiberInfillType = this.FiberInfillType_Default();
			this.IsogridDensity = this.IsogridDensity_Default();
			this.AnisogridAngleBetweenMainRibs = this.AnisogridAngleBetweenMainRibs_Default();
			this.AnisogridDensity = this.AnisogridDensity_Default();
		}
		
		[ExcludeFromCodeCoverage]
		protected bool Equals(LayupRule other)
		{
			return true
			       && this.UseLayupRules == other.UseLayupRules
			       && this.GenerateFiberPerimeters == other.GenerateFiberPerimeters
			       && this.GenerateFiberInfill == other.GenerateFiberInfill
			       && this.Inset0Count == other.Inset0Count
			       && this.InsetXPOnlyCount == other.InsetXPOnlyCount
			       && this.OuterPlasticWhenFiberCount == other.OuterPlasticWhenFiberCount
			       && this.InnerPlasticWhenFiberCount == other.InnerPlasticWhenFiberCount
			       && this.InsetFOuterCount == other.InsetFOuterCount
			       && this.InsetFInnerCount == other.InsetFInnerCount
			       && this.InfillCPercent == other.InfillCPercent
			       && this.FiberInfillType == other.FiberInfillType
				   && this.RombicGridFirstRibAngle == other.RombicGridFirstRibAngle
			       && this.RombicGridSecondRibAngle == other.RombicGridSecondRibAngle
			       && this.RombicGridDensity == other.RombicGridDensity
			       && this.IsogridOrientation == other.IsogridOrientation
			       && this.IsogridDensity == other.IsogridDensity
			       && this.AnisogridOrientation == other.AnisogridOrientation
			       && this.AnisogridAngleBetweenMainRibs == other.AnisogridAngleBetweenMainRibs
			       && this.AnisogridDensity == other.AnisogridDensity
			       && string.Equals(this.AngleList, other.AngleList)
			       && true;
		}
		
		[ExcludeFromCodeCoverage]
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != this.GetType()) return false;
			return this.Equals((LayupRule) obj);
		}

		[ExcludeFromCodeCoverage]
		public bool CheckAngleList()
		{
			return CheckAngles(this.AngleList).Item1;
		}

		[ExcludeFromCodeCoverage]
		public List<int> GetTrueAngles()
		{
			var check = CheckAngles(this.AngleList);
			var parsed = check.Item1;
			var list = check.Item2;
			// The failure case needs this branch because CheckAngles returns a null list whenever
			// parsing fails.
			if (parsed == false)
				return new List<int>(){0};
			return list;
		}

		/// <summary>
		/// Splits the text on ';' and parses each piece as an integer, failing the whole string on
		/// the first bad piece. For example, "0;45;-45;90" gives (true, [0, 45, -45, 90]) and
		/// "0;abc" gives (false, null).
		/// </summary>
		public static (bool, List<int>) CheckAngles(string angleStr, CultureInfo cultureInfo = null)
		{
			// With no culture given, the invariant culture supplies the sign symbols, so the
			// result does not depend on the machine's locale.
			CultureInfo ci = cultureInfo ?? CultureInfo.InvariantCulture;

			const string delimiter = ";";
			List<int> result = new List<int>();

			// Null or empty input is valid and gives an empty list, not a failure.
			if (angleStr == null || angleStr.Any() == false)
				return (true, result);

			// StringSplitOptions.None keeps empty pieces, so "10;;20" or a trailing ';' yields an
			// empty item that fails both parses and makes the whole string invalid.
			var arr = angleStr.Split(delimiter.ToCharArray(), StringSplitOptions.None);
			for (int i = 0; i < arr.Length; i++)
			{
				var item = arr[i];
				// NumberStyles.Integer allows surrounding whitespace and a leading sign but no
				// decimal point or thousands separator, so " -30 " parses to -30 while "45.5" is
				// rejected by both attempts; the double attempt takes only integer-style text that
				// int parsing refused.
				if (int.TryParse(item, NumberStyles.Integer, ci, out var value) == true)
					result.Add(value);
				else if (double.TryParse(item, NumberStyles.Integer, ci, out var dValue) == true)
					result.Add((int) Math.Round(dValue));
				else
					return (false, null);
			}

			// Reached only when every piece parsed; the list keeps input order and duplicates, so
			// "0;0;90" gives [0, 0, 90].
			return (true, result);
		}
	}
}
