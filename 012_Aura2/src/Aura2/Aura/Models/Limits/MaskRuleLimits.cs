/*
 * Builds the fixed set of limits for a mask rule's settings. The constructor fills every property
 * by calling a factory for its type (int, double, bool, string or enum), passing an Edition and
 * the values that factory needs, all read from ConstantProvider or StringTable. GetFromColumnName
 * only returns a new instance, so each caller gets its own copy. No assignment reads another
 * property, so the order of the constructor's steps only groups related settings.
 */
using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Limits;

/// <summary>
/// Defines the limits for the properties of MaskRule.
/// </summary>
public class MaskRuleLimits
{
    /// <summary>
    /// Enum, bool and string entries use ValueInfo and are built from one value. Counts and angles
    /// use ValueInfoLimit and are built from three numeric values.
    /// </summary>
    public ValueInfo<MaskType> MaskType { get; set; }
    public ValueInfoLimit<int> InfillSBottomTopLayerCount { get; set; }
    public ValueInfoLimit<int> Inset0Count { get; set; }
    public ValueInfoLimit<int> InsetXPCount { get; set; }
    public ValueInfo<bool> GenerateFiberPerimeters { get; set; }
    public ValueInfoLimit<int> InsetFOuterCount { get; set; }
    public ValueInfoLimit<int> InsetFInnerCount { get; set; }
    public ValueInfoLimit<int> InsetXPOuterWithFiberCount { get; set; }
    public ValueInfoLimit<int> InsetXPInnerWithFiberCount { get; set; }
    public ValueInfo<bool> GenerateFiberInfill { get; set; }
    public ValueInfo<FiberInfillType> InfillFType { get; set; }
    public ValueInfoLimit<int> InfillFRhombicFillDensity { get; set; }
    public ValueInfoLimit<int> InfillFRhombicFirstRibAngle { get; set; }
    public ValueInfoLimit<int> InfillFRhombicSecondRibAngle { get; set; }
    public ValueInfoLimit<int> InfillFAnisogridFillDensity { get; set; }
    public ValueInfoLimit<int> InfillFAnisogridFillAngle { get; set; }
    public ValueInfoLimit<int> InfillFAnisogridRibsAngle { get; set; }
    public ValueInfoLimit<int> InfillFIsogridFillDensity { get; set; }
    public ValueInfoLimit<int> InfillFIsogridFillAngle { get; set; }
    public ValueInfoLimit<int> InfillFTetragridFillDensity { get; set; }
    public ValueInfoLimit<int> InfillFTetragridFillAngle { get; set; }
    public ValueInfoLimit<int> InfillFTetragridRibsAngle { get; set; }
    public ValueInfoLimit<int> InfillFTetragridSideAngle { get; set; }
    /// <summary>
    /// Holds plain text rather than a parsed list of angles, so any parsing is left to whoever
    /// reads it.
    /// </summary>
    public ValueInfo<string> InfillFSolidAngleList { get; set; }
    public ValueInfoLimit<int> InfillPCellularFillDensity { get; set; }
    public ValueInfo<InfillType> InfillPCellularFillType { get; set; }
    public ValueInfoLimit<double> InfillPCellularFillAngle { get; set; }
    public ValueInfoLimit<double> InfillPCellularFillAngleStep { get; set; }

    /// <summary>The mask limits with their default entries (a new object each call).</summary>
    public static MaskRuleLimits GetFromColumnName() => new MaskRuleLimits();

    public MaskRuleLimits()
    {
        // Casting a constant to an enum does not check that the value names a defined member, so
        // it is used exactly as given.
        MaskType = MaskTypeFactory.Create((Edition)ConstantProvider.GetConstant(17), (Enums.MaskType)ConstantProvider.GetConstant(12));

        // Each IntLimitFactory call passes the edition and then three int constants. This entry
        // and the two "WithFiber" counts take their edition from GetConstant(14), Inset0Count
        // takes it from GetConstant(12), and every other int limit takes it from GetConstant(17).
        InfillSBottomTopLayerCount = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(8), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
        Inset0Count = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
        InsetXPCount = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
        
        // The bool is formed by comparing an int constant with zero, so any nonzero constant gives
        // true. Both fiber switches compare the same constant and differ only in edition.
        GenerateFiberPerimeters = BoolValueFactory2.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3) != 0);
        InsetFOuterCount = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
        // Uses the same arguments as the outer count, so both fiber inset counts start alike. Each
        // is still a separate object, so editing one leaves the other unchanged.
        InsetFInnerCount = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
        InsetXPOuterWithFiberCount = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
        InsetXPInnerWithFiberCount = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
        
        GenerateFiberInfill = BoolValueFactory2.Create((Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
        InfillFType = FiberInfillTypeFactory.Create((Edition)ConstantProvider.GetConstant(17), (FiberInfillType)ConstantProvider.GetConstant(5));
        // The Rhombic, Anisogrid and Isogrid fill densities pass identical arguments. The
        // Tetragrid density differs from them only in its last argument.
        InfillFRhombicFillDensity = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(45));
        InfillFRhombicFirstRibAngle = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));
        // Differs from the first rib angle only in its first int argument. That shared pair of
        // later values is also used by every fill angle below.
        InfillFRhombicSecondRibAngle = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(207), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));
        InfillFAnisogridFillDensity = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(45));
        InfillFAnisogridFillAngle = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));
        // The Anisogrid and Tetragrid rib angles share one argument set, which differs from the
        // fill-angle set in all three values.
        InfillFAnisogridRibsAngle = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(13), ConstantProvider.GetConstant(230));
        InfillFIsogridFillDensity = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(45));
        InfillFIsogridFillAngle = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));
        InfillFTetragridFillDensity = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(60));
        InfillFTetragridFillAngle = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));
        InfillFTetragridRibsAngle = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(13), ConstantProvider.GetConstant(230));
        // The side angle's argument set appears nowhere else, so changing it affects only this
        // entry.
        InfillFTetragridSideAngle = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(42), ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(231));
        // The default text is fetched from StringTable at construction rather than taken from
        // ConstantProvider.
        InfillFSolidAngleList = StringValueFactory.Create((Edition)ConstantProvider.GetConstant(17), StringTable.GetFormatString(19231));
        InfillPCellularFillDensity = IntLimitFactory.Create((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(45));
        // The enum default comes from GetConstant(0), the same constant that Inset0Count and the
        // XP counts pass as their first int.
        InfillPCellularFillType = InfillTypeFactory.Create((Edition)ConstantProvider.GetConstant(14), (InfillType)ConstantProvider.GetConstant(0));
        // Double limits read NumericConstants instead of GetConstant. The fill angle passes one
        // constant as both its first and second value, and the angle step below differs from it
        // only in the second.
        InfillPCellularFillAngle = DoubleLimitFactory.Create((Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(133));
        InfillPCellularFillAngleStep = DoubleLimitFactory.Create((Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(152), ConstantProvider.NumericConstants(133));
    }
}
