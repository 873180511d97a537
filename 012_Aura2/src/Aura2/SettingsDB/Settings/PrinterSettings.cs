/*
 * Defines a printer profile kept in the "Printer" table. It covers build volume, home position,
 * travel speeds, chamber and bed heating, retraction and tool-change moves, per-feature and
 * per-axis accelerations and jerks, firmware flavour, start and end G-code, and descriptive
 * metadata. Each setting is a ValueSimple or ValueMaxMin wrapper with attributes for its storage
 * column, a matching "…Over" column, a default, bounds where the wrapper is ValueMaxMin, and the
 * editions it belongs to. The class adds no logic to fill these wrappers. Its constructors hand
 * off to BaseSettings, and the Guid form then calls SettingsLoader.Init.
 */
using System;
using Newtonsoft.Json;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.SettingsDB.Enums;
using Aura2.LM.Enums;
using Aura2.Aura.Models.Enums;
using Edition = Aura2.LM.Enums.Edition;
using EditionPackage = Aura2.LM.Enums.EditionPackage;

namespace Aura2.SettingsDB.Settings
{
    /// <summary>
    /// Maps the class to the "Printer" table and adds the name, approval and licensing contracts on
    /// top of BaseSettings.
    /// </summary>
    [TableName("Printer")]
    public class PrinterSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {
        /// <summary>
        /// Backing field for EditionPackage and the only plain field in the class. It lets the
        /// setter compare old and new values before notifying.
        /// </summary>
        protected EditionPackage _editionPackage;
        /// <summary>
        /// Newtonsoft skips this property because of JsonIgnore, so JSON output leaves out the
        /// edition package. It still has a DataName for storage.
        /// </summary>
        [JsonIgnore]
        [DataName("EditionPackage")]
        [Default(Edition.OPEN)]
        public EditionPackage EditionPackage
        {
            get
            {
                return _editionPackage;
            }
            // The setter is protected, so only this class or a subclass can change the package.
            protected set
            {
                // A change is written and announced only when the value actually differs.
                // Assigning the current value again raises no notification.
                if (_editionPackage != value)
                {
                    _editionPackage = value;
                    // The notification is raised after the field is updated, so listeners that
                    // read EditionPackage see the new value.
                    ChangeNotifier2.RaisePropertyChanged(this, StringTable.GetFormatString(83825));
                }
            }
        }
        /// <summary>
        /// Name is one of the few settings whose Edition attribute lists NEAT, EXT and OPEN. Most
        /// settings below list only OPEN. JsonProperty lets Newtonsoft write through the protected
        /// setter during deserialization.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(Name))]
        [DataNameOver("NameOver")]
        [Default("3D Printer")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        public ValueSimple<string> Name { get; protected set; }
        /// <summary>
        /// Horizontal travel speed, defaulting to 100 within a declared range of 1 to 1000. The Z
        /// speed below shares the range but defaults to 20.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(TravelSpeedXY))]
        [DataNameOver("TravelSpeedXYOver")]
        [Default(100)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> TravelSpeedXY { get; protected set; }
        [JsonProperty]
        [DataName(nameof(TravelSpeedZ))]
        [DataNameOver("TravelSpeedZOver")]
        [Default(20)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> TravelSpeedZ { get; protected set; }
        /// <summary>
        /// The three build-volume sizes share the same declaration: default 200, minimum 10,
        /// maximum 1000000. A 200 x 200 x 200 volume is the out-of-the-box profile.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(AreaSizeX))]
        [DataNameOver("AreaSizeXOver")]
        [Default(200d)]
        [MinValue(10d)]
        [MaxValue(1000000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> AreaSizeX { get; protected set; }
        [JsonProperty]
        [DataName(nameof(AreaSizeY))]
        [DataNameOver("AreaSizeYOver")]
        [Default(200d)]
        [MinValue(10d)]
        [MaxValue(1000000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> AreaSizeY { get; protected set; }
        [JsonProperty]
        [DataName(nameof(AreaSizeZ))]
        [DataNameOver("AreaSizeZOver")]
        [Default(200d)]
        [MinValue(10d)]
        [MaxValue(1000000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> AreaSizeZ { get; protected set; }
        /// <summary>
        /// The home coordinates are the only geometry values with a negative lower bound, -1000. A
        /// home point may sit outside the build area's positive range, and all three default to 0.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(HomeXPosition))]
        [DataNameOver("HomeXPositionOver")]
        [Default(0d)]
        [MinValue(-1000d)]
        [MaxValue(1000000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> HomeXPosition { get; protected set; }
        [JsonProperty]
        [DataName(nameof(HomeYPosition))]
        [DataNameOver("HomeYPositionOver")]
        [Default(0d)]
        [MinValue(-1000d)]
        [MaxValue(1000000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> HomeYPosition { get; protected set; }
        [JsonProperty]
        [DataName(nameof(HomeZPosition))]
        [DataNameOver("HomeZPositionOver")]
        [Default(0d)]
        [MinValue(-1000d)]
        [MaxValue(1000000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> HomeZPosition { get; protected set; }
        /// <summary>
        /// This flag has no range. HeatedChamberIndex and ChamberHeatupSpeed below carry their own
        /// bounds whether or not the flag is set.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(HasHeatedChamber))]
        [DataNameOver("HasHeatedChamberOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        public ValueSimple<bool> HasHeatedChamber { get; protected set; }
        /// <summary>
        /// The index runs from 0 to 999 and defaults to 0, so the first index is the default.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(HeatedChamberIndex))]
        [DataNameOver("HeatedChamberIndexOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(999)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> HeatedChamberIndex { get; protected set; }
        /// <summary>
        /// Chamber heat-up speed accepts 0.1 to 100 with a default of 1. Table heat-up speed uses
        /// the same range but defaults to 0.68.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(ChamberHeatupSpeed))]
        [DataNameOver("ChamberHeatupSpeedOver")]
        [Default(1d)]
        [MinValue(0.1)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> ChamberHeatupSpeed { get; protected set; }
        [JsonProperty]
        [DataName(nameof(HasHeatedTable))]
        [DataNameOver("HasHeatedTableOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        public ValueSimple<bool> HasHeatedTable { get; protected set; }
        [JsonProperty]
        [DataName(nameof(TableHeatupSpeed))]
        [DataNameOver("TableHeatupSpeedOver")]
        [Default(0.68)]
        [MinValue(0.1)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> TableHeatupSpeed { get; protected set; }
        /// <summary>
        /// Extra retraction defaults to 0 and accepts 0 to 1000. Because the minimum is 0, a
        /// negative value is outside the declared range.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(AdditionalRetract))]
        [DataNameOver("AdditionalRetractOver")]
        [Default(0d)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> AdditionalRetract { get; protected set; }
        /// <summary>
        /// Boolean tool-change option, off by default. It sits next to ZLiftOnToolchange, which
        /// defaults to a 10-unit lift within 0 to 1000.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(DoUnretractBeforeToolChange))]
        [DataNameOver("DoUnretractBeforeToolChangeOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        public ValueSimple<bool> DoUnretractBeforeToolChange { get; protected set; }
        [JsonProperty]
        [DataName(nameof(ZLiftOnToolchange))]
        [DataNameOver("ZLiftOnToolchangeOver")]
        [Default(10d)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> ZLiftOnToolchange { get; protected set; }
        /// <summary>
        /// Accelerations are enabled by default. The feature-specific accelerations that follow all
        /// share a default of 5000 and a range of 50 to 10000.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(UseAccelerations))]
        [DataNameOver("UseAccelerationsOver")]
        [Default(true)]
        [Edition(Edition.OPEN)]
        public ValueSimple<bool> UseAccelerations { get; protected set; }
        /// <summary>
        /// The first of the per-feature accelerations. Each pairs its DataName with a "…Over"
        /// DataNameOver, following the same pattern as every JsonProperty setting here.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(Inset0Acceleration))]
        [DataNameOver("Inset0AccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> Inset0Acceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(OverhangSolidInfillAcceleration))]
        [DataNameOver("OverhangSolidInfillAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> OverhangSolidInfillAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(InsetXPAcceleration))]
        [DataNameOver("InsetXPAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> InsetXPAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(SolidInfillAcceleration))]
        [DataNameOver("SolidInfillAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> SolidInfillAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(TopSolidInfillAcceleration))]
        [DataNameOver("TopSolidInfillAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> TopSolidInfillAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(TopMostSolidInfillAcceleration))]
        [DataNameOver("TopMostSolidInfillAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> TopMostSolidInfillAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(TopIntermediateSolidInfillAcceleration))]
        [DataNameOver("TopIntermediateSolidInfillAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> TopIntermediateSolidInfillAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(BottomSolidInfillAcceleration))]
        [DataNameOver("BottomSolidInfillAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> BottomSolidInfillAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(BottomMostSolidInfillAcceleration))]
        [DataNameOver("BottomMostSolidInfillAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> BottomMostSolidInfillAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(BottomIntermediateSolidInfillAcceleration))]
        [DataNameOver("BottomIntermediateSolidInfillAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> BottomIntermediateSolidInfillAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(BridgeSolidInfillAcceleration))]
        [DataNameOver("BridgeSolidInfillAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> BridgeSolidInfillAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(CellularInfillAcceleration))]
        [DataNameOver("CellularInfillAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> CellularInfillAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(InsetXFAcceleration))]
        [DataNameOver("InsetXFAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> InsetXFAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(FiberInfillAcceleration))]
        [DataNameOver("FiberInfillAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> FiberInfillAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(WipeTowerAcceleration))]
        [DataNameOver("WipeTowerAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> WipeTowerAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(FiberPreparationAcceleration))]
        [DataNameOver("FiberPreparationAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> FiberPreparationAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(SkirtAcceleration))]
        [DataNameOver("SkirtAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> SkirtAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(BrimAcceleration))]
        [DataNameOver("BrimAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> BrimAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(SupportIslandAcceleration))]
        [DataNameOver("SupportIslandAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> SupportIslandAcceleration { get; protected set; }
        [JsonProperty]
        [DataName(nameof(SupportIslandInterfaceAcceleration))]
        [DataNameOver("SupportIslandInterfaceAccelerationOver")]
        [Default(5000)]
        [MinValue(50)]
        [MaxValue(10000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> SupportIslandInterfaceAcceleration { get; protected set; }
        /// <summary>
        /// RegularAcceleration departs from the per-feature group: its default is 3000 and its
        /// maximum is 100000, ten times the per-feature cap of 10000.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(RegularAcceleration))]
        [DataNameOver("RegularAccelerationOver")]
        [Default(3000)]
        [MinValue(50)]
        [MaxValue(100000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> RegularAcceleration { get; protected set; }
        /// <summary>
        /// Jerk control is off by default, unlike accelerations. The two jerk values below are
        /// bounded 1 to 100, with Inset0Jerk at 5 and RegularJerk at 20.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(UseJerks))]
        [DataNameOver("UseJerksOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        public ValueSimple<bool> UseJerks { get; protected set; }
        [JsonProperty]
        [DataName(nameof(Inset0Jerk))]
        [DataNameOver("Inset0JerkOver")]
        [Default(5)]
        [MinValue(1)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> Inset0Jerk { get; protected set; }
        [JsonProperty]
        [DataName(nameof(RegularJerk))]
        [DataNameOver("RegularJerkOver")]
        [Default(20)]
        [MinValue(1)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> RegularJerk { get; protected set; }
        /// <summary>
        /// The enum default is written fully qualified because the property has the same name as
        /// its type. Inside the class, a bare KinematicsType would resolve to the property.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(KinematicsType))]
        [DataNameOver("KinematicsTypeOver")]
        [Default(Aura2.Aura.Models.Enums.KinematicsType.CoreXY)]
        [Edition(Edition.OPEN)]
        public ValueSimple<KinematicsType> KinematicsType { get; protected set; }
        /// <summary>
        /// Buffer size defaults to 16 blocks and is bounded 1 to 50000.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(BlocksBufferSize))]
        [DataNameOver("BlocksBufferSizeOver")]
        [Default(16)]
        [MinValue(1)]
        [MaxValue(50000)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> BlocksBufferSize { get; protected set; }
        /// <summary>
        /// The per-axis defaults below use doubles bounded 1 to 500000. Retract defaults to 10000,
        /// X and Y to 1000, Z to 45 and E to 800.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(DefaultAccelerationRetract))]
        [DataNameOver("DefaultAccelerationRetractOver")]
        [Default(10000d)]
        [MinValue(1d)]
        [MaxValue(500000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> DefaultAccelerationRetract { get; protected set; }
        [JsonProperty]
        [DataName(nameof(DefaultAccelerationX))]
        [DataNameOver("DefaultAccelerationXOver")]
        [Default(1000d)]
        [MinValue(1d)]
        [MaxValue(500000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> DefaultAccelerationX { get; protected set; }
        [JsonProperty]
        [DataName(nameof(DefaultAccelerationY))]
        [DataNameOver("DefaultAccelerationYOver")]
        [Default(1000d)]
        [MinValue(1d)]
        [MaxValue(500000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> DefaultAccelerationY { get; protected set; }
        [JsonProperty]
        [DataName(nameof(DefaultAccelerationZ))]
        [DataNameOver("DefaultAccelerationZOver")]
        [Default(45d)]
        [MinValue(1d)]
        [MaxValue(500000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> DefaultAccelerationZ { get; protected set; }
        [JsonProperty]
        [DataName(nameof(DefaultAccelerationE))]
        [DataNameOver("DefaultAccelerationEOver")]
        [Default(800d)]
        [MinValue(1d)]
        [MaxValue(500000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> DefaultAccelerationE { get; protected set; }
        /// <summary>
        /// The per-axis jerks are bounded 0.01 to 5000. X and Y default to 10.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(DefaultJerkX))]
        [DataNameOver("DefaultJerkXOver")]
        [Default(10d)]
        [MinValue(0.01)]
        [MaxValue(5000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> DefaultJerkX { get; protected set; }
        [JsonProperty]
        [DataName(nameof(DefaultJerkY))]
        [DataNameOver("DefaultJerkYOver")]
        [Default(10d)]
        [MinValue(0.01)]
        [MaxValue(5000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> DefaultJerkY { get; protected set; }
        /// <summary>
        /// Z jerk has the smallest default, 0.4, which is still above the 0.01 minimum.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(DefaultJerkZ))]
        [DataNameOver("DefaultJerkZOver")]
        [Default(0.4)]
        [MinValue(0.01)]
        [MaxValue(5000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> DefaultJerkZ { get; protected set; }
        /// <summary>
        /// Extruder jerk differs from the other axes: its minimum is 1 rather than 0.01, and its
        /// default is 5.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(DefaultJerkE))]
        [DataNameOver("DefaultJerkEOver")]
        [Default(5d)]
        [MinValue(1d)]
        [MaxValue(5000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> DefaultJerkE { get; protected set; }
        /// <summary>
        /// Fully qualified for the same reason as KinematicsType: the property shares its type's
        /// name. The default is the MARLIN value.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(PostprocessorType))]
        [DataNameOver("PostprocessorTypeOver")]
        [Default(Aura2.Aura.Models.Enums.PostprocessorType.MARLIN)]
        [Edition(Edition.OPEN)]
        public ValueSimple<PostprocessorType> PostprocessorType { get; protected set; }
        /// <summary>
        /// Off by default. Like the other boolean flags it is a ValueSimple with no bounds.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(UseRelativeExtrusionDistances))]
        [DataNameOver("UseRelativeExtrusionDistancesOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        public ValueSimple<bool> UseRelativeExtrusionDistances { get; protected set; }
        /// <summary>
        /// The default start G-code is "G1 Z10 F900", a linear move to Z 10 at feed rate 900,
        /// followed by a newline. It is available in the EXT and OPEN editions.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(StartGCode))]
        [DataNameOver("StartGCodeOver")]
        [Default("G1 Z10 F900\n")]
        [Edition(Edition.EXT | Edition.OPEN)]
        public ValueSimple<string> StartGCode { get; protected set; }
        /// <summary>
        /// The default end G-code switches to relative positioning (G91), raises Z by 10 at feed
        /// rate 900, returns to absolute positioning (G90) and homes all axes (G28). Each command
        /// ends with a newline.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(EndGCode))]
        [DataNameOver("EndGCodeOver")]
        [Default("G91\nG1 Z10 F900\nG90\nG28\n")]
        [Edition(Edition.EXT | Edition.OPEN)]
        public ValueSimple<string> EndGCode { get; protected set; }
        [JsonProperty]
        [DataName(nameof(Description))]
        [DataNameOver("DescriptionOver")]
        [Default("")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        public ValueSimple<string> Description { get; protected set; }
        /// <summary>
        /// This property has no Edition attribute, unlike the other JsonProperty settings. It is
        /// also the only one marked CantBeFilledFrom, and it defaults to false.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(IsBelmetoApproved))]
        [DataNameOver("IsBelmetoApprovedOver")]
        [Default(false)]
        [CantBeFilledFrom]
        public ValueSimple<bool> IsBelmetoApproved { get; protected set; }
        /// <summary>
        /// A stored version number, defaulting to 1 and bounded 0 to 214748364. It is separate from
        /// the value that GetVersion returns.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(Version))]
        [DataNameOver("VersionOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(214748364)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        public ValueMaxMin<int> Version { get; protected set; }
        /// <summary>
        /// Overrides the base version query.
        /// </summary>
        public override int GetVersion()
        {
            // The result is the Total of VersionCalculator3's result for this instance. It is not
            // read from the Version property here.
            return VersionCalculator3.GetVersion(this).Total;
        }
        /// <summary>
        /// Before- and after-extruder-change G-code both default to an empty string and are limited
        /// to the EXT and OPEN editions, like the start and end snippets.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(GCodeBeforeExtruderChange))]
        [DataNameOver("GCodeBeforeExtruderChangeOver")]
        [Default("")]
        [Edition(Edition.EXT | Edition.OPEN)]
        public ValueSimple<string> GCodeBeforeExtruderChange { get; protected set; }
        [JsonProperty]
        [DataName(nameof(GCodeAfterExtruderChange))]
        [DataNameOver("GCodeAfterExtruderChangeOver")]
        [Default("")]
        [Edition(Edition.EXT | Edition.OPEN)]
        public ValueSimple<string> GCodeAfterExtruderChange { get; protected set; }
        /// <summary>
        /// Passes only the temporary flag to the base class. This class adds no setup of its own.
        /// </summary>
        public PrinterSettings(bool isTemp) : base(isTemp)
        {

        }
        /// <summary>
        /// Builds the settings from a data row. The row is handled entirely by the BaseSettings
        /// constructor.
        /// </summary>
        public PrinterSettings(System.Data.DataRow row) : base(row)
        {

        }
        /// <summary>
        /// Copy constructor that hands the source instance to the base class. This class contains
        /// no per-property copying of its own.
        /// </summary>
        public PrinterSettings(PrinterSettings settings) : base(settings)
        {

        }
        /// <summary>
        /// The base constructor runs first with the temporary flag. Only then does the body call
        /// the loader, so the base setup is complete before Init sees the instance.
        /// </summary>
        public PrinterSettings(Guid guid, bool isTemp) : base(isTemp)
        {
            // Hands this instance and the Guid to SettingsLoader.Init. This is the only
            // constructor that calls a loader itself.
            SettingsLoader.Init(this, guid);
        }
        /// <summary>
        /// Parameterless constructor. It implicitly calls the parameterless BaseSettings
        /// constructor and adds nothing.
        /// </summary>
        public PrinterSettings()
        {
            
        }
    }
}
