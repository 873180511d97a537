/*
 * Holds the default value, allowed range and edition tag for each layup rule setting, all as
 * property initialisers on a plain class. Every new instance therefore starts with the same table,
 * and callers can replace single entries through the public setters. Integer and double settings
 * use ValueInfoLimit, which takes bounds; bools, enums and strings use ValueInfo, which takes only
 * an edition and a default. The class carries data only and checks no values itself.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Limits
{
	public class LayupRuleLimits
	{
		public ValueInfoLimit<int> Inset0Count { get; set; } = new(Edition.Experimental, 2, 0, 10000);
		public ValueInfoLimit<int> InsetXPCount { get; set; } = new(Edition.MultiMaterial, 1, 0, 10000);
		public ValueInfo<bool> GenerateFiberPerimeters { get; set; } = new(Edition.MultiMaterial, false);
		public ValueInfoLimit<int> InsetFOuterCount { get; set; } = new(Edition.MultiMaterial, 2, 0, 10000);
		public ValueInfoLimit<int> InsetFInnerCount { get; set; } = new(Edition.MultiMaterial, 2, 0, 10000);
		public ValueInfoLimit<int> InsetXPOuterWithFiberCount { get; set; } = new(Edition.MultiMaterial, 1, 0, 10000);
		public ValueInfoLimit<int> InsetXPInnerWithFiberCount { get; set; } = new(Edition.MultiMaterial, 1, 0, 10000);
		public ValueInfo<bool> GenerateFiberInfill { get; set; } = new(Edition.MultiMaterial, false);
		public ValueInfo<FiberInfillType> InfillFType { get; set; } = new(Edition.MultiMaterial, FiberInfillType.CELLULAR_RHOMBIC);
		/// <summary>
		/// Fiber infill densities for the rhombic, anisogrid, isogrid and tetragrid patterns all
		/// default to 30 and cap at 80, while the plastic cellular density further down runs 0 to
		/// 100; the mask rule table lets the first three of these reach 100.
		/// </summary>
		public ValueInfoLimit<int> InfillFRhombicFillDensity { get; set; } = new(Edition.MultiMaterial, 30, 0, 80);
		public ValueInfoLimit<int> InfillFRhombicFirstRibAngle { get; set; } = new(Edition.MultiMaterial, 0, 0, 180);
		public ValueInfoLimit<int> InfillFRhombicSecondRibAngle { get; set; } = new(Edition.MultiMaterial, 90, 0, 180);
		public ValueInfoLimit<int> InfillFAnisogridFillDensity { get; set; } = new(Edition.MultiMaterial, 30, 0, 80);
		public ValueInfoLimit<int> InfillFAnisogridFillAngle { get; set; } = new(Edition.MultiMaterial, 0, 0, 180);
		/// <summary>
		/// Rib angles are bounded to 5–170 rather than the 0–180 used for fill angles, so the
		/// default of 30 is inside the range while 0 or 180 falls outside it.
		/// </summary>
		public ValueInfoLimit<int> InfillFAnisogridRibsAngle { get; set; } = new(Edition.MultiMaterial, 30, 5, 170);
		public ValueInfoLimit<int> InfillFIsogridFillDensity { get; set; } = new(Edition.MultiMaterial, 30, 0, 80);
		public ValueInfoLimit<int> InfillFIsogridFillAngle { get; set; } = new(Edition.MultiMaterial, 0, 0, 180);
		public ValueInfoLimit<int> InfillFTetragridFillDensity { get; set; } = new(Edition.MultiMaterial, 30, 0, 80);
		public ValueInfoLimit<int> InfillFTetragridFillAngle { get; set; } = new(Edition.MultiMaterial, 0, 0, 180);
		public ValueInfoLimit<int> InfillFTetragridRibsAngle { get; set; } = new(Edition.MultiMaterial, 30, 5, 170);
		/// <summary>
		/// Side angle stays between 10 and 89, always below a right angle, with a default of 60.
		/// </summary>
		public ValueInfoLimit<int> InfillFTetragridSideAngle { get; set; } = new(Edition.MultiMaterial, 60, 10, 89);
		/// <summary>
		/// The solid angle sequence is held as one slash-separated string with no bounds attached,
		/// unlike the integer angle settings around it.
		/// </summary>
		public ValueInfo<string> InfillFSolidAngleList { get; set; } = new(Edition.MultiMaterial, "0/60/-60");
		public ValueInfoLimit<int> InfillPCellularFillDensity { get; set; } = new(Edition.MultiMaterial, 50, 0, 100);
		public ValueInfoLimit<int> InfillPCellularMultiLineCount { get; set; } = new(Edition.MultiMaterial, 1, 1, 10);
		public ValueInfoLimit<double> InfillPCellularAnchorLengthMM { get; set; } = new(Edition.MultiMaterial, 2, 0, 1000d);
		public ValueInfoLimit<double> InfillPCellularAnchorMaximumLengthMM { get; set; } = new(Edition.MultiMaterial, 20, 0, 1000d);
		public ValueInfo<InfillType> InfillPCellularFillType { get; set; } = new(Edition.MultiMaterial, InfillType.LINE);
		public ValueInfoLimit<double> InfillPCellularFillAngle { get; set; } = new(Edition.MultiMaterial, 0, 0, 360d);
		/// <summary>
		/// The angle step admits negative values from -360 to 360 with a default of 0, whereas the
		/// fill angle above is limited to 0–360.
		/// </summary>
		public ValueInfoLimit<double> InfillPCellularFillAngleStep { get; set; } = new(Edition.MultiMaterial, 0, -360d, 360d);
	}
}
