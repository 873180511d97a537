/*
 * Defines the default, bounds and edition tag for each mask rule setting, following the layup rule
 * table but adding a mask type choice and solid top and bottom layer counts. Several entries
 * differ from the layup table: the inset 0 count defaults to 1, and the rhombic, anisogrid and
 * isogrid fiber densities may reach 100. The inset-with-fiber counts, the fiber infill switch and
 * the plastic cellular fill type and angles carry the Professional tag instead of MultiMaterial.
 * Property initialisers run per instance, so each new object gets its own set of entries.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Limits
{
	public class MaskRuleLimits
	{
		/// <summary>
		/// The default is written with its full namespace because inside this class the simple name
		/// MaskType in an expression binds to the property, not the enum, so MaskType.Sparkle would
		/// not reach the enum value.
		/// </summary>
		public ValueInfo<MaskType> MaskType { get; set; } = new(Edition.MultiMaterial, Aura2.Aura.Models.Enums.MaskType.Sparkle);
		/// <summary>
		/// This combined bottom and top layer count is declared apart from the separate top and
		/// bottom counts at the end; all three default to 3 within 0–10000, and nothing here links
		/// them.
		/// </summary>
		public ValueInfoLimit<int> InfillSBottomTopLayerCount { get; set; } = new(Edition.Professional, 3, 0, 10000);
		public ValueInfoLimit<int> Inset0Count { get; set; } = new(Edition.Experimental, 1, 0, 10000);
		public ValueInfoLimit<int> InsetXPCount { get; set; } = new(Edition.MultiMaterial, 1, 0, 10000);
		public ValueInfo<bool> GenerateFiberPerimeters { get; set; } = new(Edition.MultiMaterial, false);
		public ValueInfoLimit<int> InsetFOuterCount { get; set; } = new(Edition.MultiMaterial, 2, 0, 10000);
		public ValueInfoLimit<int> InsetFInnerCount { get; set; } = new(Edition.MultiMaterial, 2, 0, 10000);
		public ValueInfoLimit<int> InsetXPOuterWithFiberCount { get; set; } = new(Edition.Professional, 1, 0, 10000);
		public ValueInfoLimit<int> InsetXPInnerWithFiberCount { get; set; } = new(Edition.Professional, 1, 0, 10000);
		public ValueInfo<bool> GenerateFiberInfill { get; set; } = new(Edition.Professional, false);
		public ValueInfo<FiberInfillType> InfillFType { get; set; } = new(Edition.MultiMaterial, FiberInfillType.CELLULAR_RHOMBIC);
		public ValueInfoLimit<int> InfillFRhombicFillDensity { get; set; } = new(Edition.MultiMaterial, 30, 0, 100);
		public ValueInfoLimit<int> InfillFRhombicFirstRibAngle { get; set; } = new(Edition.MultiMaterial, 0, 0, 180);
		public ValueInfoLimit<int> InfillFRhombicSecondRibAngle { get; set; } = new(Edition.MultiMaterial, 90, 0, 180);
		public ValueInfoLimit<int> InfillFAnisogridFillDensity { get; set; } = new(Edition.MultiMaterial, 30, 0, 100);
		public ValueInfoLimit<int> InfillFAnisogridFillAngle { get; set; } = new(Edition.MultiMaterial, 0, 0, 180);
		public ValueInfoLimit<int> InfillFAnisogridRibsAngle { get; set; } = new(Edition.MultiMaterial, 30, 5, 170);
		public ValueInfoLimit<int> InfillFIsogridFillDensity { get; set; } = new(Edition.MultiMaterial, 30, 0, 100);
		public ValueInfoLimit<int> InfillFIsogridFillAngle { get; set; } = new(Edition.MultiMaterial, 0, 0, 180);
		/// <summary>
		/// Tetragrid density keeps the 80 cap used throughout the layup table, unlike the other
		/// fiber patterns in this class, which allow 100.
		/// </summary>
		public ValueInfoLimit<int> InfillFTetragridFillDensity { get; set; } = new(Edition.MultiMaterial, 30, 0, 80);
		public ValueInfoLimit<int> InfillFTetragridFillAngle { get; set; } = new(Edition.MultiMaterial, 0, 0, 180);
		public ValueInfoLimit<int> InfillFTetragridRibsAngle { get; set; } = new(Edition.MultiMaterial, 30, 5, 170);
		public ValueInfoLimit<int> InfillFTetragridSideAngle { get; set; } = new(Edition.MultiMaterial, 60, 10, 89);
		public ValueInfo<string> InfillFSolidAngleList { get; set; } = new(Edition.MultiMaterial, "0/60/-60");
		public ValueInfoLimit<int> InfillPCellularFillDensity { get; set; } = new(Edition.MultiMaterial, 50, 0, 100);
		public ValueInfoLimit<int> InfillPCellularMultiLineCount { get; set; } = new(Edition.MultiMaterial, 1, 1, 10);
		public ValueInfoLimit<double> InfillPCellularAnchorLengthMM { get; set; } = new(Edition.MultiMaterial, 2, 0, 1000d);
		public ValueInfoLimit<double> InfillPCellularAnchorMaximumLengthMM { get; set; } = new(Edition.MultiMaterial, 20, 0, 1000d);
		public ValueInfo<InfillType> InfillPCellularFillType { get; set; } = new(Edition.Professional, InfillType.LINE);
		public ValueInfoLimit<double> InfillPCellularFillAngle { get; set; } = new(Edition.Professional, 0, 0, 360d);
		public ValueInfoLimit<double> InfillPCellularFillAngleStep { get; set; } = new(Edition.Professional, 0, -360d, 360d);
		public ValueInfoLimit<int> InfillSTopLayerCount { get; set; } = new(Edition.Professional, 3, 0, 10000);
		public ValueInfoLimit<int> InfillSBottomLayerCount { get; set; } = new(Edition.Professional, 3, 0, 10000);
	}
}
