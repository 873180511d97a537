using Aura2.Aura.Models.Enums;
using DbLayupRule = Aura2.SettingsDB.Settings.LayupRule;

namespace Aura2.Settings.Memento
{
	/// <summary>
	/// The defaults and limits a layup rule memento keeps its values within: those the stored
	/// layup rule (SettingsDB LayupRule) declares for the same setting, and the stored values
	/// another rule is copied from.
	/// </summary>
	public partial class LayupRule
	{
		private static T Default<T>(string property) => DeclaredSetting.Default<T>(typeof(DbLayupRule), property);
		private static T Min<T>(string property) => DeclaredSetting.Min<T>(typeof(DbLayupRule), property);
		private static T Max<T>(string property) => DeclaredSetting.Max<T>(typeof(DbLayupRule), property);

		/// <summary>
		/// The stored layup rule has no switch of its own: an entity's layup data starts off
		/// (EntityWithLayupData.EnableLayupData is false until it is set).
		/// </summary>
		private bool UseLayupRules_Default() => false;

		private bool GenerateFiberPerimeters_Default() => Default<bool>(nameof(DbLayupRule.GenerateFiberPerimeters));
		private bool GenerateFiberInfill_Default() => Default<bool>(nameof(DbLayupRule.GenerateFiberInfill));

		private int Inset0Count_Default() => Default<int>(nameof(DbLayupRule.Inset0Count));
		private int Inset0Count_Min() => Min<int>(nameof(DbLayupRule.Inset0Count));
		private int Inset0Count_Max() => Max<int>(nameof(DbLayupRule.Inset0Count));

		private int InsetXPOnlyCount_Default() => Default<int>(nameof(DbLayupRule.InsetXPCount));
		private int InsetXPOnlyCount_Min() => Min<int>(nameof(DbLayupRule.InsetXPCount));
		private int InsetXPOnlyCount_Max() => Max<int>(nameof(DbLayupRule.InsetXPCount));

		private int OuterPlasticWhenFiberCount_Default() => Default<int>(nameof(DbLayupRule.InsetXPOuterWithFiberCount));
		private int OuterPlasticWhenFiberCount_Min() => Min<int>(nameof(DbLayupRule.InsetXPOuterWithFiberCount));
		private int OuterPlasticWhenFiberCount_Max() => Max<int>(nameof(DbLayupRule.InsetXPOuterWithFiberCount));

		private int InnerPlasticWhenFiberCount_Default() => Default<int>(nameof(DbLayupRule.InsetXPInnerWithFiberCount));
		private int InnerPlasticWhenFiberCount_Min() => Min<int>(nameof(DbLayupRule.InsetXPInnerWithFiberCount));
		private int InnerPlasticWhenFiberCount_Max() => Max<int>(nameof(DbLayupRule.InsetXPInnerWithFiberCount));

		private int InsetFOuterCount_Default() => Default<int>(nameof(DbLayupRule.InsetFOuterCount));
		private int InsetFOuterCount_Min() => Min<int>(nameof(DbLayupRule.InsetFOuterCount));
		private int InsetFOuterCount_Max() => Max<int>(nameof(DbLayupRule.InsetFOuterCount));

		private int InsetFInnerCount_Default() => Default<int>(nameof(DbLayupRule.InsetFInnerCount));
		private int InsetFInnerCount_Min() => Min<int>(nameof(DbLayupRule.InsetFInnerCount));
		private int InsetFInnerCount_Max() => Max<int>(nameof(DbLayupRule.InsetFInnerCount));

		/// <summary>
		/// The cellular infill percentage: the stored rule's InfillPCellularFillDensity.
		/// </summary>
		private int InfillCPercent_Default() => Default<int>(nameof(DbLayupRule.InfillPCellularFillDensity));
		private int InfillCPercent_Min() => Min<int>(nameof(DbLayupRule.InfillPCellularFillDensity));
		private int InfillCPercent_Max() => Max<int>(nameof(DbLayupRule.InfillPCellularFillDensity));

		private FiberInfillType FiberInfillType_Default() => Default<FiberInfillType>(nameof(DbLayupRule.InfillFType));
		private string AngleList_Default() => Default<string>(nameof(DbLayupRule.InfillFSolidAngleList));

		private int RombicGridFirstRibAngle_Default() => Default<int>(nameof(DbLayupRule.InfillFRhombicFirstRibAngle));
		private int RombicGridFirstRibAngle_Min() => Min<int>(nameof(DbLayupRule.InfillFRhombicFirstRibAngle));
		private int RombicGridFirstRibAngle_Max() => Max<int>(nameof(DbLayupRule.InfillFRhombicFirstRibAngle));

		private int RombicGridSecondRibAngle_Default() => Default<int>(nameof(DbLayupRule.InfillFRhombicSecondRibAngle));
		private int RombicGridSecondRibAngle_Min() => Min<int>(nameof(DbLayupRule.InfillFRhombicSecondRibAngle));
		private int RombicGridSecondRibAngle_Max() => Max<int>(nameof(DbLayupRule.InfillFRhombicSecondRibAngle));

		private int RombicGridDensity_Default() => Default<int>(nameof(DbLayupRule.InfillFRhombicFillDensity));
		private int RombicGridDensity_Min() => Min<int>(nameof(DbLayupRule.InfillFRhombicFillDensity));
		private int RombicGridDensity_Max() => Max<int>(nameof(DbLayupRule.InfillFRhombicFillDensity));

		private int IsogridOrientation_Default() => Default<int>(nameof(DbLayupRule.InfillFIsogridFillAngle));
		private int IsogridOrientation_Min() => Min<int>(nameof(DbLayupRule.InfillFIsogridFillAngle));
		private int IsogridOrientation_Max() => Max<int>(nameof(DbLayupRule.InfillFIsogridFillAngle));

		private int IsogridDensity_Default() => Default<int>(nameof(DbLayupRule.InfillFIsogridFillDensity));
		private int IsogridDensity_Min() => Min<int>(nameof(DbLayupRule.InfillFIsogridFillDensity));
		private int IsogridDensity_Max() => Max<int>(nameof(DbLayupRule.InfillFIsogridFillDensity));

		private int AnisogridOrientation_Default() => Default<int>(nameof(DbLayupRule.InfillFAnisogridFillAngle));
		private int AnisogridOrientation_Min() => Min<int>(nameof(DbLayupRule.InfillFAnisogridFillAngle));
		private int AnisogridOrientation_Max() => Max<int>(nameof(DbLayupRule.InfillFAnisogridFillAngle));

		private int AnisogridAngleBetweenMainRibs_Default() => Default<int>(nameof(DbLayupRule.InfillFAnisogridRibsAngle));
		private int AnisogridAngleBetweenMainRibs_Min() => Min<int>(nameof(DbLayupRule.InfillFAnisogridRibsAngle));
		private int AnisogridAngleBetweenMainRibs_Max() => Max<int>(nameof(DbLayupRule.InfillFAnisogridRibsAngle));

		private int AnisogridDensity_Default() => Default<int>(nameof(DbLayupRule.InfillFAnisogridFillDensity));
		private int AnisogridDensity_Min() => Min<int>(nameof(DbLayupRule.InfillFAnisogridFillDensity));
		private int AnisogridDensity_Max() => Max<int>(nameof(DbLayupRule.InfillFAnisogridFillDensity));

		public ILayupRule Clone() => new LayupRule(this);

		public bool? GetValue_UseLayupRules() => this.UseLayupRules;
		public bool? GetValue_GenerateFiberPerimeters() => this.GenerateFiberPerimeters;
		public bool? GetValue_GenerateFiberInfill() => this.GenerateFiberInfill;
		public int? GetValue_Inset0Count() => this.Inset0Count;
		public int? GetValue_InsetXPOnlyCount() => this.InsetXPOnlyCount;
		public int? GetValue_OuterPlasticWhenFiberCount() => this.OuterPlasticWhenFiberCount;
		public int? GetValue_InnerPlasticWhenFiberCount() => this.InnerPlasticWhenFiberCount;
		public int? GetValue_InsetFOuterCount() => this.InsetFOuterCount;
		public int? GetValue_InsetFInnerCount() => this.InsetFInnerCount;
		public int? GetValue_InfillCPercent() => this.InfillCPercent;
		public FiberInfillType? GetValue_FiberInfillType() => this.FiberInfillType;
		public string GetValue_AngleList() => this.AngleList;
		public int? GetValue_RombicGridFirstRibAngle() => this.RombicGridFirstRibAngle;
		public int? GetValue_RombicGridSecondRibAngle() => this.RombicGridSecondRibAngle;
		public int? GetValue_RombicGridDensity() => this.RombicGridDensity;
		public int? GetValue_IsogridOrientation() => this.IsogridOrientation;
		public int? GetValue_IsogridDensity() => this.IsogridDensity;
		public int? GetValue_AnisogridOrientation() => this.AnisogridOrientation;
		public int? GetValue_AnisogridAngleBetweenMainRibs() => this.AnisogridAngleBetweenMainRibs;
		public int? GetValue_AnisogridDensity() => this.AnisogridDensity;
	}
}
