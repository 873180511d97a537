/*
 * Builds the starting settings for a composite record and for an extruder-level record, with every
 * value taken from ConstantProvider or StringTable lookups each time an instance is constructed.
 * Each call to CompositeLimits.Get returns a separate instance, so edits made through one result
 * do not appear in another. In CompositeLimits, a second block of read-only members exposes the
 * same settings under names ending in "Limits". Apart from those aliases, no member reads another,
 * so the order of declarations does not affect any value. ExtruderCLimits has no factory method
 * and is created directly.
 */
using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Limits
{
    /// <summary>
    /// Class that contains the collection of material limits and their defaults.
    /// </summary>
    public class CompositeLimits
    {
        /// <summary>The composite limits a new record takes its defaults from.</summary>
        public static CompositeLimits Get() => new CompositeLimits();

        /// <summary>
        /// Edition passes the same ConstantProvider index as both constructor arguments, while
        /// every other ValueInfo passes an edition index first and a setting-specific value second.
        /// That edition index, 12 cast to Enums.Edition, is shared by nearly every setting in both
        /// classes.
        /// </summary>
        public ValueInfo<Edition> Edition { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), (Enums.Edition)ConstantProvider.GetConstant(12));
        /// <summary>
        /// Name is one of only three settings that use edition index 17 instead of 12; the others
        /// are Version and Description. Its text, like most text values here, comes from
        /// StringTable.GetFormatString by numeric id, evaluated again for every new instance.
        /// </summary>
        public ValueInfo<string> Name { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(17), StringTable.GetFormatString(19377));
        public ValueInfo<string> FiberName { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), StringTable.GetFormatString(19366));
        public ValueInfo<string> FiberType { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), StringTable.GetFormatString(19347));
        public ValueInfo<string> FiberManufacturer { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), StringTable.GetFormatString(19348));
        public ValueInfo<string> PlasticName { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), StringTable.GetFormatString(19329));
        public ValueInfo<string> PlasticType { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), StringTable.GetFormatString(19452));
        /// <summary>
        /// Unlike the text settings above it, PlasticManufacturer is given a literal rather than a
        /// StringTable lookup.
        /// </summary>
        public ValueInfo<string> PlasticManufacturer { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), "");
        public ValueInfo<string> Color { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), StringTable.GetFormatString(19440));

        /// <summary>
        /// Each ValueInfoLimit receives the edition followed by three numbers, always in the same
        /// positional order. Double-typed settings draw those numbers from
        /// ConstantProvider.NumericConstants and int-typed settings from
        /// ConstantProvider.GetConstant, so a replacement index must come from the method that
        /// matches the property's type.
        /// </summary>
        public ValueInfoLimit<double> FiberDiameter { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(160), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(3));
        public ValueInfoLimit<double> PlasticDiameter { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(161), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
        public ValueInfoLimit<double> ExtrusionMultiplierP { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));

        /// <summary>
        /// TemperaturePrint and TemperatureOnFLs share their last two arguments (indexes 11 and
        /// 187) and differ only in the first.
        /// </summary>
        public ValueInfoLimit<int> TemperaturePrint { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(192), ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(187));

        /// <summary>
        /// The flag is derived by comparing an integer constant with zero, so any nonzero value at
        /// that index turns it on. EnablePrintCooling reads the same index, so the two flags start
        /// from the same lookup.
        /// </summary>
        public ValueInfo<bool> EnablePreheat { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
        public ValueInfoLimit<int> TemperaturePreheat { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(227), ConstantProvider.GetConstant(77), ConstantProvider.GetConstant(187));

        /// <summary>
        /// BedTemperature and BedTemperatureOnFLs receive identical arguments, so changing an index
        /// here without changing the other makes the two settings diverge.
        /// </summary>
        public ValueInfoLimit<int> BedTemperature { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(156), ConstantProvider.GetConstant(77), ConstantProvider.GetConstant(187));
        /// <summary>
        /// ChamberTemperature passes index 3 in the second position, where the neighbouring
        /// temperatures pass 77, and shares their last argument, 187.
        /// </summary>
        public ValueInfoLimit<int> ChamberTemperature { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(89), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(187));
        public ValueInfoLimit<int> TemperatureWait { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(50), ConstantProvider.GetConstant(77), ConstantProvider.GetConstant(187));

        /// <summary>
        /// FirstLayersHeight and FirstLayersFanHeight share their first two numeric arguments (16
        /// and 7) and differ only in the third (22 here, 71 there).
        /// </summary>
        public ValueInfoLimit<double> FirstLayersHeight { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(22));
        public ValueInfoLimit<int> TemperatureOnFLs { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(228), ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(187));

        public ValueInfoLimit<int> BedTemperatureOnFLs { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(156), ConstantProvider.GetConstant(77), ConstantProvider.GetConstant(187));

        public ValueInfo<bool> EnablePrintCooling { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
        /// <summary>
        /// RegularFanSpeed and FirstLayersFanSpeed share their second and third arguments (3 and
        /// 45) and differ only in the first.
        /// </summary>
        public ValueInfoLimit<int> RegularFanSpeed { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(45));
        public ValueInfoLimit<double> FirstLayersFanHeight { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(71));
        public ValueInfoLimit<int> FirstLayersFanSpeed { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(89), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(45));

        /// <summary>
        /// Both retraction lengths use 7 and 9 for their last two arguments and differ only in the
        /// first (110 on travel, 26 on tool change).
        /// </summary>
        public ValueInfoLimit<double> RetractionLengthOnTravel { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(110), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(9));
        public ValueInfoLimit<double> RetractionLengthOnToolChange { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(26), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(9));
        /// <summary>
        /// ExtrusionSpeedP differs from RetractionSpeed and ExtrusionSpeedF only in its first
        /// argument (14 versus 2).
        /// </summary>
        public ValueInfoLimit<int> ExtrusionSpeedP { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
        /// <summary>
        /// ExtraLengthP and ExtraLengthPOnToolChange receive identical arguments.
        /// NumericConstants(162) appears only in these two, in the second position.
        /// </summary>
        public ValueInfoLimit<double> ExtraLengthP { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(162), ConstantProvider.NumericConstants(9));
        public ValueInfoLimit<double> ExtraLengthPOnToolChange { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(162), ConstantProvider.NumericConstants(9));

        /// <summary>
        /// RetractionSpeed and ExtrusionSpeedF receive identical arguments (2, 0, 9), so they start
        /// equal and must be edited together if they are to stay so.
        /// </summary>
        public ValueInfoLimit<int> RetractionSpeed { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
        public ValueInfoLimit<int> ExtrusionSpeedF { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));

        /// <summary>
        /// ZHopF and ZHopFPauseAdhesion share only the second argument, 7.
        /// </summary>
        public ValueInfoLimit<double> ZHopF { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(27));
        public ValueInfoLimit<double> ZHopFPauseAdhesion { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(9));

        /// <summary>
        /// FinishIroningDistance uses the same last two arguments (7, 9) as the retraction lengths
        /// and ZHopFPauseAdhesion.
        /// </summary>
        public ValueInfoLimit<double> FinishIroningDistance { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(9));

        /// <summary>
        /// LinearDensity and PlasticSpoolWeight share the second argument, 2. The spool-cost and
        /// spool-length settings that follow all share the last argument, NumericConstants(164).
        /// </summary>
        public ValueInfoLimit<double> LinearDensity { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(107), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(9));
        public ValueInfoLimit<double> CostPerSpool { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(163), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(164));
        public ValueInfoLimit<double> FiberSpoolLength { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(9), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(164));
        /// <summary>
        /// PrimingLineHeight is the only setting that passes NumericConstants(47) in the second
        /// position.
        /// </summary>
        public ValueInfoLimit<double> PrimingLineHeight { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(165), ConstantProvider.NumericConstants(47), ConstantProvider.NumericConstants(27));
        /// <summary>
        /// PlasticDensity uses the same last two arguments (76, 18) as PlasticDiameter.
        /// </summary>
        public ValueInfoLimit<double> PlasticDensity { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(166), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
        public ValueInfoLimit<double> PlasticCostPerSpool { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(167), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(164));
        /// <summary>
        /// PlasticSpoolWeight shares its first argument, NumericConstants(9), with
        /// FiberSpoolLength, but differs from it in the other two.
        /// </summary>
        public ValueInfoLimit<double> PlasticSpoolWeight { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(9), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(168));

        /// <summary>
        /// Version is the only numeric setting on edition index 17, and the only one whose last
        /// argument is GetConstant(229).
        /// </summary>
        public ValueInfoLimit<int> Version { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(229));
        /// <summary>
        /// Description, like PlasticManufacturer, starts from a literal rather than a StringTable
        /// id.
        /// </summary>
        public ValueInfo<string> Description { get; set; } = new((Enums.Edition)ConstantProvider.GetConstant(17), "");

        // The names Composite.Create reads the limits by.
        public ValueInfo<Edition> EditionLimits => Edition;
        /// <summary>
        /// Each alias is an expression-bodied getter that reads its property at call time. If a
        /// caller assigns a new object to FiberDiameter, for example, FiberDiameterLimits returns
        /// that new object from then on. A setting added without an alias is not reachable under
        /// the names Composite.Create reads.
        /// </summary>
        public ValueInfo<string> NameLimits => Name;
        public ValueInfo<string> FiberNameLimits => FiberName;
        public ValueInfo<string> FiberTypeLimits => FiberType;
        public ValueInfo<string> FiberManufacturerLimits => FiberManufacturer;
        public ValueInfo<string> PlasticNameLimits => PlasticName;
        public ValueInfo<string> PlasticTypeLimits => PlasticType;
        public ValueInfo<string> PlasticManufacturerLimits => PlasticManufacturer;
        public ValueInfo<string> ColorLimits => Color;
        public ValueInfoLimit<double> FiberDiameterLimits => FiberDiameter;
        public ValueInfoLimit<double> PlasticDiameterLimits => PlasticDiameter;
        public ValueInfoLimit<double> ExtrusionMultiplierPLimits => ExtrusionMultiplierP;
        public ValueInfoLimit<int> TemperaturePrintLimits => TemperaturePrint;
        public ValueInfo<bool> EnablePreheatLimits => EnablePreheat;
        public ValueInfoLimit<int> TemperaturePreheatLimits => TemperaturePreheat;
        public ValueInfoLimit<int> BedTemperatureLimits => BedTemperature;
        public ValueInfoLimit<int> ChamberTemperatureLimits => ChamberTemperature;
        public ValueInfoLimit<int> TemperatureWaitLimits => TemperatureWait;
        public ValueInfoLimit<double> FirstLayersHeightLimits => FirstLayersHeight;
        public ValueInfoLimit<int> TemperatureOnFLsLimits => TemperatureOnFLs;
        public ValueInfoLimit<int> BedTemperatureOnFLsLimits => BedTemperatureOnFLs;
        public ValueInfo<bool> EnablePrintCoolingLimits => EnablePrintCooling;
        public ValueInfoLimit<int> RegularFanSpeedLimits => RegularFanSpeed;
        public ValueInfoLimit<double> FirstLayersFanHeightLimits => FirstLayersFanHeight;
        public ValueInfoLimit<int> FirstLayersFanSpeedLimits => FirstLayersFanSpeed;
        public ValueInfoLimit<double> RetractionLengthOnTravelLimits => RetractionLengthOnTravel;
        public ValueInfoLimit<double> RetractionLengthOnToolChangeLimits => RetractionLengthOnToolChange;
        public ValueInfoLimit<int> ExtrusionSpeedPLimits => ExtrusionSpeedP;
        public ValueInfoLimit<double> ExtraLengthPLimits => ExtraLengthP;
        public ValueInfoLimit<double> ExtraLengthPOnToolChangeLimits => ExtraLengthPOnToolChange;
        public ValueInfoLimit<int> RetractionSpeedLimits => RetractionSpeed;
        public ValueInfoLimit<int> ExtrusionSpeedFLimits => ExtrusionSpeedF;
        public ValueInfoLimit<double> ZHopFLimits => ZHopF;
        public ValueInfoLimit<double> ZHopFPauseAdhesionLimits => ZHopFPauseAdhesion;
        public ValueInfoLimit<double> FinishIroningDistanceLimits => FinishIroningDistance;
        public ValueInfoLimit<double> LinearDensityLimits => LinearDensity;
        public ValueInfoLimit<double> CostPerSpoolLimits => CostPerSpool;
        public ValueInfoLimit<double> FiberSpoolLengthLimits => FiberSpoolLength;
        public ValueInfoLimit<double> PrimingLineHeightLimits => PrimingLineHeight;
        public ValueInfoLimit<double> PlasticDensityLimits => PlasticDensity;
        public ValueInfoLimit<double> PlasticCostPerSpoolLimits => PlasticCostPerSpool;
        public ValueInfoLimit<double> PlasticSpoolWeightLimits => PlasticSpoolWeight;
        public ValueInfoLimit<int> VersionLimits => Version;
        /// <summary>
        /// The alias block mirrors the property block one for one: all 44 properties have exactly
        /// one alias of the same type, in the same order.
        /// </summary>
        public ValueInfo<string> DescriptionLimits => Description;
    }

    /// <summary>
    /// Holds extruder-level settings built the same way as CompositeLimits. Its properties are
    /// get-only, so the objects they hold cannot be replaced after construction. It has no alias
    /// block and no static factory method, and each new instance rebuilds every value.
    /// </summary>
    public class ExtruderCLimits
    {
        /// <summary>
        /// Name, like CutCode below, takes its starting text from StringTable by numeric id.
        /// </summary>
        public ValueInfo<string> Name { get; } = new((Enums.Edition)ConstantProvider.GetConstant(12), StringTable.GetFormatString(19438));

        /// <summary>
        /// OffsetX, OffsetY and OffsetZ receive identical arguments (7, 169, 22). Each initializer
        /// still creates its own object, so a change made through one axis does not show on the
        /// others.
        /// </summary>
        public ValueInfoLimit<double> OffsetX { get; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(169), ConstantProvider.NumericConstants(22));
        public ValueInfoLimit<double> OffsetY { get; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(169), ConstantProvider.NumericConstants(22));
        public ValueInfoLimit<double> OffsetZ { get; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(169), ConstantProvider.NumericConstants(22));

        /// <summary>
        /// CutDistance shares its last two arguments (2, 9) with LinearDensity in CompositeLimits.
        /// FiberRestartLength uses the 7, 9 pair seen on the retraction lengths.
        /// </summary>
        public ValueInfoLimit<double> CutDistance { get; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(170), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(9));
        public ValueInfoLimit<double> FiberRestartLength { get; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(171), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(9));
        /// <summary>
        /// HeatupSpeed ends with NumericConstants(27), the same last argument as ZHopF and
        /// PrimingLineHeight.
        /// </summary>
        public ValueInfoLimit<double> HeatupSpeed { get; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(27));

        /// <summary>
        /// FanIndex is the only int setting in this class, and it passes index 3 in both of its
        /// first two numeric positions.
        /// </summary>
        public ValueInfoLimit<int> FanIndex { get; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(44));
        /// <summary>
        /// HasFan compares GetConstant(0) with zero, a different index from the preheat and cooling
        /// flags in CompositeLimits, so it is not tied to their starting value.
        /// </summary>
        public ValueInfo<bool> HasFan { get; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(0) != 0);

        public ValueInfo<string> CutCode { get; } = new((Enums.Edition)ConstantProvider.GetConstant(12), StringTable.GetFormatString(19417));

        /// <summary>
        /// NozzleContactRadius and NozzleContactRadiusExtended receive identical arguments (43, 7,
        /// 18) but are built as separate objects, so a change made through one does not show on the
        /// other.
        /// </summary>
        public ValueInfoLimit<double> NozzleContactRadius { get; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(43), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
        public ValueInfoLimit<double> NozzleContactRadiusExtended { get; } = new((Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(43), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
    }
}
