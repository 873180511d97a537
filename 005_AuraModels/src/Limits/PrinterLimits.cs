
/*
 * Describes the configurable settings of a 3D printer as a flat set of public properties. Each
 * property wraps one setting in a ValueInfo or ValueInfoLimit object tagged with a value of the
 * Edition enum. The class holds no logic: a new instance starts with every setting filled from its
 * property initializer, and callers read or replace the wrapper objects through the public
 * setters. Because initializers run once per instance, two PrinterLimits objects share a wrapper
 * only if a caller assigns the same one to both.
 */
using Aura2.Aura.Models.Enums;
using System;
using System.Linq;

namespace Aura.Models.Limits
{
    using Enums = Aura2.Aura.Models.Enums;

    /// <summary>
    /// Numeric settings use ValueInfoLimit with three numbers after the edition tag. In every
    /// initializer here, the first of those numbers lies between the other two; for example,
    /// TravelSpeedXY passes 100 with 1 and 1000.
    /// </summary>
    public class PrinterLimits
    {
        /// <summary>
        /// Inside this class the simple name Edition resolves to this property, not to the enum
        /// type, so the enum is reached through the Enums alias. KinematicsType and
        /// PostprocessorType below are qualified the same way.
        /// </summary>
        public ValueInfo<Edition> Edition { get; set; } = new ValueInfo<Edition>(Enums.Edition.Common, Enums.Edition.Common) { };

        /// <summary>
        /// Name, Description and Version carry the All tag, the G-code scripts carry Advanced, and
        /// every other setting uses Common.
        /// </summary>
        public ValueInfo<string> Name { get; set; } = new ValueInfo<string>(Enums.Edition.All, "3D Printer") { };

        public ValueInfoLimit<int> TravelSpeedXY { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 100, 1, 1000) { };

        public ValueInfoLimit<int> TravelSpeedZ { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 20, 1, 1000) { };

        /// <summary>
        /// All three axes share the same default of 200 and the same pair of bounds, 10 and
        /// 1000000.
        /// </summary>
        public ValueInfoLimit<double> AreaSizeX { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 200, 10, 1000000) { };
        public ValueInfoLimit<double> AreaSizeY { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 200, 10, 1000000) { };
        public ValueInfoLimit<double> AreaSizeZ { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 200, 10, 1000000) { };

        /// <summary>
        /// These differ from the area sizes only in the third argument, -1000 instead of 10. That
        /// makes them the only per-axis entries here with a negative bound.
        /// </summary>
        public ValueInfoLimit<double> HomeXPosition { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 0, -1000, 1000000) { };
        public ValueInfoLimit<double> HomeYPosition { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 0, -1000, 1000000) { };
        public ValueInfoLimit<double> HomeZPosition { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 0, -1000, 1000000) { };

        /// <summary>
        /// The chamber index and heat-up speed below exist whether or not this flag is set; nothing
        /// in this class links them to it.
        /// </summary>
        public ValueInfo<bool> HasHeatedChamber { get; set; } = new ValueInfo<bool>(Enums.Edition.Common, false) { };
        public ValueInfoLimit<int> HeatedChamberIndex { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 0, 0, 999) { };
        public ValueInfoLimit<double> ChamberHeatupSpeed { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 1, 1, 100) { };

        public ValueInfo<bool> HasHeatedTable { get; set; } = new ValueInfo<bool>(Enums.Edition.Common, false) { };
        /// <summary>
        /// Its default of 0.68 and lower bound of 0.1 make this the only heat-up speed whose bounds
        /// go below 1.
        /// </summary>
        public ValueInfoLimit<double> TableHeatupSpeed { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 0.68, 0.1, 100) { };

        public ValueInfoLimit<double> AdditionalRetract { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 0, 0, 1000) { };
        public ValueInfo<bool> DoUnretractBeforeToolChange { get; set; } = new ValueInfo<bool>(Enums.Edition.Common, false) { };
        public ValueInfoLimit<double> ZLiftOnToolChange { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 10, 0, 1000);

        /// <summary>
        /// Accelerations are on by default. The twenty per-feature entries that follow all use a
        /// default of 5000 with bounds 50 and 10000.
        /// </summary>
        public ValueInfo<bool> UseAccelerations { get; set; } = new ValueInfo<bool>(Enums.Edition.Common, true) { };
        public ValueInfoLimit<int> Inset0Acceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> OverhangSolidInfillAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> InsetXPAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> SolidInfillAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> TopMostSolidInfillAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> TopIntermediateSolidInfillAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> BottomIntermediateSolidInfillAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> BottomMostSolidInfillAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> BridgeSolidInfillAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> BottomSolidInfillAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> CellularInfillAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> InsetXFAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> FiberInfillAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> WipeTowerAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> FiberPreparationAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> SkirtAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> BrimAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> SupportIslandAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> SupportIslandInterfaceAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };
        public ValueInfoLimit<int> RegularAcceleration { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5000, 50, 10000) { };

        /// <summary>
        /// Jerks are off by default, unlike accelerations. The two jerk entries share bounds 1 and
        /// 100 but differ in default: 5 for Inset0 and 20 for Regular.
        /// </summary>
        public ValueInfo<bool> UseJerks { get; set; } = new ValueInfo<bool>(Enums.Edition.Common, false) { };
        public ValueInfoLimit<int> Inset0Jerk { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 5, 1, 100) { };
        public ValueInfoLimit<int> RegularJerk { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 20, 1, 100) { };
        public ValueInfo<KinematicsType> KinematicsType { get; set; } = new ValueInfo<KinematicsType>(Enums.Edition.Common, Enums.KinematicsType.Cartesian) { };
        public ValueInfoLimit<int> BlocksBufferSize { get; set; } = new ValueInfoLimit<int>(Enums.Edition.Common, 16, 1, 50000) { };
        /// <summary>
        /// The per-axis defaults share bounds 1 and 500000 but differ in value: retract 10000, X
        /// and Y 1000, Z 45, E 800.
        /// </summary>
        public ValueInfoLimit<double> DefaultAccelerationRetract { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 10000, 1, 500000);
        public ValueInfoLimit<double> DefaultAccelerationX { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 1000, 1, 500000);
        public ValueInfoLimit<double> DefaultAccelerationY { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 1000, 1, 500000);
        public ValueInfoLimit<double> DefaultAccelerationZ { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 45, 1, 500000);
        public ValueInfoLimit<double> DefaultAccelerationE { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 800, 1, 500000);
        /// <summary>
        /// X, Y and Z jerks accept a lower bound of 0.01, while the E jerk on its last line uses 1.
        /// </summary>
        public ValueInfoLimit<double> DefaultJerkX { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 10, 0.01, 5000);
        public ValueInfoLimit<double> DefaultJerkY { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 10, 0.01, 5000);
        public ValueInfoLimit<double> DefaultJerkZ { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 0.4, 0.01, 5000);
        public ValueInfoLimit<double> DefaultJerkE { get; set; } = new ValueInfoLimit<double>(Enums.Edition.Common, 5, 1, 5000);

        public ValueInfo<PostprocessorType> PostprocessorType { get; set; } = new ValueInfo<PostprocessorType>(Enums.Edition.Common, Enums.PostprocessorType.MARLIN) { };
        public ValueInfo<bool> UseRelativeExtrusionDistances { get; set; } = new ValueInfo<bool>(Enums.Edition.Common, false) { };
        /// <summary>
        /// In standard G-code this is a single linear move to Z10 at feed rate 900.
        /// </summary>
        public ValueInfo<string> StartGCode { get; set; } = new ValueInfo<string>(Enums.Edition.Advanced, "G1 Z10 F900\n") { };
        /// <summary>
        /// G91 switches to relative positioning so that the following G1 Z10 lifts the head by 10
        /// rather than moving to Z10. G90 restores absolute mode before G28 homes the axes, so
        /// reordering these lines changes the motion.
        /// </summary>
        public ValueInfo<string> EndGCode { get; set; } = new ValueInfo<string>(Enums.Edition.Advanced, "G91\nG1 Z10 F900\nG90\nG28\n") { };
        public ValueInfo<string> Description { get; set; } = new ValueInfo<string>(Enums.Edition.All, "");
        /// <summary>
        /// The version starts at 1 with a lower bound of 0.
        /// </summary>
        public ValueInfoLimit<int> Version { get; set; } = new ValueInfoLimit<int>(Enums.Edition.All, 1, 0, 214748364);
		/// <summary>
		/// Both extruder-change scripts start as empty strings and carry the Advanced tag, like the
		/// start and end scripts.
		/// </summary>
		public ValueInfo<string> GCodeBeforeExtruderChange { get; set; } = new ValueInfo<string>(Enums.Edition.Advanced, "");
        public ValueInfo<string> GCodeAfterExtruderChange { get; set; } = new ValueInfo<string>(Enums.Edition.Advanced, "");
    }
}
