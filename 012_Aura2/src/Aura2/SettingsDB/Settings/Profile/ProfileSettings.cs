/*
 * Holds one profile's settings as private fields of a partial class that derives from
 * BaseSettings, carries TableName("Profile") and implements IBelmetoApproved,
 * IBaseSettingsWithName and ILicensedSettings. Nearly every setting is wrapped in ValueSimple<T>
 * or ValueMaxMin<T>, where T is bool, string, int, double or an enum from the imported namespaces.
 * A few settings are bare bool or double fields, and _editionPackage is the one protected field. A
 * range is split into separate Min and Max fields, so its two ends are declared, typed and stored
 * independently. Only fields are declared here, named in feature groups that run from solid infill
 * through support generation.
 */
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.Aura.Models.Enums;
using EditionPackage = Aura2.LM.Enums.EditionPackage;

namespace Aura2.SettingsDB.Settings.Profile
{
    [TableName("Profile")]
    public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {
        /// <summary>
        /// SolidInfillType is shared with SolidInfillPatternSecondary, SupportHybridPattern and
        /// many of the AnisogridLine pattern fields. Adding, removing or renumbering a
        /// SolidInfillType member therefore changes the choices open to all of them at once.
        /// </summary>
        private ValueSimple<SolidInfillType> SolidInfillPattern;

        private ValueSimple<SolidInfillType> SolidInfillPatternSecondary;

        /// <summary>
        /// Each end of a range is its own ValueMaxMin field, as with SolidInfillWidthMin and
        /// SolidInfillWidthMax. Nothing in the types links the two ends, so code that changes or
        /// retypes one end has to handle the other separately.
        /// </summary>
        private ValueMaxMin<double> SolidInfillWidthMin;

        private ValueMaxMin<double> SolidInfillWidthMax;

        private ValueMaxMin<double> SolidInfillSpeedMin;

        private ValueMaxMin<double> SolidInfillSpeedMax;

        private ValueMaxMin<double> SolidInfillFlowMin;

        private ValueMaxMin<double> SolidInfillFlowMax;

        /// <summary>
        /// Layer counts are ValueMaxMin&lt;int&gt;, while the speeds, flows and widths around them
        /// are ValueMaxMin&lt;double&gt;. Moving a setting between counting and measuring changes
        /// its generic type, not just its value, and every use must follow.
        /// </summary>
        private ValueMaxMin<int> SolidInfillLayerCountMin;

        private ValueMaxMin<int> SolidInfillLayerCountMax;

        private ValueMaxMin<double> WallSpeedMin;

        private ValueMaxMin<double> WallSpeedMax;

        private ValueMaxMin<double> WallFlowMin;

        private ValueMaxMin<double> WallFlowMax;

        /// <summary>
        /// WallWidth is a single ValueMaxMin with no Min or Max sibling. The paired wall speed,
        /// flow and offset fields around it follow the split-range layout instead.
        /// </summary>
        private ValueMaxMin<double> WallWidth;

        private ValueSimple<bool> WallOptionA;

        private ValueSimple<bool> WallOptionB;

        private ValueMaxMin<double> WallOffsetMin;

        private ValueMaxMin<double> WallOffsetMax;

        private ValueMaxMin<double> WallOverlap;

        /// <summary>
        /// IronLineCount is a single int-typed ValueMaxMin, while the iron line spacing, width and
        /// offset settings below it are double-typed Min/Max pairs.
        /// </summary>
        private ValueMaxMin<int> IronLineCount;

        private ValueMaxMin<double> IronLineSpacingMin;

        private ValueMaxMin<double> IronLineSpacingMax;

        private ValueMaxMin<double> IronLineWidthMin;

        private ValueMaxMin<double> IronLineWidthMax;

        private ValueMaxMin<double> IronLineOffsetMin;

        private ValueMaxMin<double> IronLineOffsetMax;

        private ValueMaxMin<double> IronLineAngle;

        /// <summary>
        /// BridgeEnabled is a bare bool, not a ValueSimple&lt;bool&gt;. C# zero-initializes fields,
        /// so it reads false until something assigns it.
        /// </summary>
        private bool BridgeEnabled;

        private ValueMaxMin<double> BridgeSpeedMin;

        private ValueMaxMin<double> BridgeSpeedMax;

        private ValueMaxMin<double> BridgeFlow;

        /// <summary>
        /// InfillPattern is the only field typed by InfillType. Changes to that enum affect no
        /// other setting declared here.
        /// </summary>
        private ValueSimple<InfillType> InfillPattern;

        private ValueMaxMin<int> InfillLayerCountMin;

        private ValueMaxMin<int> InfillLayerCountMax;

        private ValueMaxMin<double> InfillSpeedMin;

        private ValueMaxMin<double> InfillSpeedMax;

        private ValueMaxMin<double> InfillFlowMin;

        private ValueMaxMin<double> InfillFlowMax;

        private ValueMaxMin<double> InfillWidthMin;

        private ValueMaxMin<double> InfillWidthMax;

        private ValueMaxMin<double> InfillDensityMin;

        private ValueMaxMin<double> InfillDensityMax;

        private ValueMaxMin<double> InfillAngleMin;

        private ValueMaxMin<double> InfillAngleMax;

        private ValueMaxMin<double> InfillOverlapMin;

        private ValueMaxMin<double> InfillOverlapMax;

        private ValueMaxMin<double> InfillLineDistanceMin;

        private ValueMaxMin<double> InfillLineDistanceMax;

        /// <summary>
        /// InfillCombineLayerCount is int-typed and InfillCombineThickness is double-typed, so the
        /// two combine settings are kept as separate wrappers of different element types.
        /// </summary>
        private ValueMaxMin<int> InfillCombineLayerCount;

        private ValueMaxMin<double> InfillCombineThickness;

        /// <summary>
        /// Like BridgeEnabled, InfillAlternateEnabled is a bare bool that reads false until
        /// assigned. The InfillAlternate settings after it are wrapped in ValueMaxMin.
        /// </summary>
        private bool InfillAlternateEnabled;

        private ValueMaxMin<int> InfillAlternateLayerCount;

        private ValueMaxMin<double> InfillAlternateSpeed;

        private ValueMaxMin<double> InfillAlternateFlowMin;

        private ValueMaxMin<double> InfillAlternateFlowMax;

        /// <summary>
        /// The bottom surface settings are Min/Max pairs throughout: int for layer counts, double
        /// for speed, flow and angle.
        /// </summary>
        private ValueMaxMin<int> BottomSurfaceLayerCountMin;

        private ValueMaxMin<int> BottomSurfaceLayerCountMax;

        private ValueMaxMin<double> BottomSurfaceSpeedMin;

        private ValueMaxMin<double> BottomSurfaceSpeedMax;

        private ValueMaxMin<double> BottomSurfaceFlowMin;

        private ValueMaxMin<double> BottomSurfaceFlowMax;

        private ValueMaxMin<double> BottomSurfaceAngleMin;

        private ValueMaxMin<double> BottomSurfaceAngleMax;

        private ValueMaxMin<int> TopSurfaceLayerCountMin;

        private ValueMaxMin<double> TopSurfaceAngleMin;

        private ValueMaxMin<double> TopSurfaceAngleMax;

        private ValueMaxMin<double> TopSurfaceSpeedMin;

        private ValueMaxMin<double> TopSurfaceSpeedMax;

        private ValueMaxMin<double> TopSurfaceFlowMin;

        private ValueMaxMin<double> TopSurfaceFlowMax;

        /// <summary>
        /// IroningEnabled is a ValueSimple&lt;bool&gt;, whereas BridgeEnabled and
        /// InfillAlternateEnabled hold their flags as bare bools.
        /// </summary>
        private ValueSimple<bool> IroningEnabled;

        private ValueMaxMin<double> IroningSpeedMin;

        private ValueMaxMin<double> IroningSpeedMax;

        private ValueMaxMin<double> IroningFlowMax;

        private ValueMaxMin<int> IroningPassCount;

        /// <summary>
        /// RetractionEnabled and the four retraction length and speed fields after it are bare bool
        /// and double fields. They start at false and 0.0 and are read and written directly rather
        /// than through a wrapper. The retraction travel and lift settings that follow are wrapped
        /// ValueMaxMin pairs.
        /// </summary>
        private bool RetractionEnabled;

        private double RetractionLengthA;

        private double RetractionLengthB;

        private double RetractionSpeedA;

        private double RetractionSpeedB;

        private ValueMaxMin<double> RetractionMinTravelMin;

        private ValueMaxMin<double> RetractionMinTravelMax;

        private ValueMaxMin<double> RetractionLiftMin;

        private ValueMaxMin<double> RetractionLiftMax;

        private ValueMaxMin<double> WipeDistanceMin;

        private ValueMaxMin<double> WipeDistanceMax;

        /// <summary>
        /// CoastingEnabled and WipeEnabled are wrapped flags, unlike the bare RetractionEnabled
        /// above them.
        /// </summary>
        private ValueSimple<bool> CoastingEnabled;

        private ValueSimple<bool> WipeEnabled;

        /// <summary>
        /// The skirt loop and layer counts are int-typed Min/Max pairs and the skirt speeds are
        /// double-typed. Their fields are interleaved rather than kept in pairs, since declaration
        /// order creates no link between fields.
        /// </summary>
        private ValueMaxMin<int> SkirtLoopCountMin;

        private ValueMaxMin<int> SkirtLoopCountMax;

        private ValueMaxMin<int> SkirtLayerCountMin;

        private ValueMaxMin<double> SkirtSpeedMin;

        private ValueMaxMin<double> SkirtSpeedMax;

        private ValueMaxMin<int> SkirtLayerCountMax;

        private ValueMaxMin<int> BrimLoopCount;

        /// <summary>
        /// TreeInterfaceSupportInfillType is shared with TreeInterfaceInfillPatternSecondary,
        /// TreeSupportInterfacePattern and TreeInterfaceInfillPatternAlt. A change to that enum
        /// reaches all four.
        /// </summary>
        private ValueSimple<TreeInterfaceSupportInfillType> TreeInterfaceInfillPattern;

        private ValueSimple<TreeInterfaceSupportInfillType> TreeInterfaceInfillPatternSecondary;

        private ValueMaxMin<double> TreeInterfaceSpeedMin;

        private ValueMaxMin<double> TreeInterfaceSpeedMax;

        /// <summary>
        /// ClassicInterfaceSupportInfillType is also the type of ClassicInterfaceInfillPatternAlt,
        /// so both fields offer the same set of choices.
        /// </summary>
        private ValueSimple<ClassicInterfaceSupportInfillType> ClassicInterfaceInfillPattern;

        private ValueMaxMin<double> ClassicInterfaceSpeed;

        private ValueMaxMin<double> ClassicInterfaceFlowMin;

        private ValueMaxMin<double> ClassicInterfaceFlowMax;

        private ValueMaxMin<int> ClassicInterfaceLayerCountMin;

        private ValueMaxMin<int> ClassicInterfaceLayerCountMax;

        private ValueMaxMin<int> ClassicInterfaceBlockCountMin;

        private ValueMaxMin<int> ClassicInterfaceBlockCountMax;

        /// <summary>
        /// MicroInfillPattern is the only field typed by MicroInfillType.
        /// </summary>
        private ValueSimple<MicroInfillType> MicroInfillPattern;

        private ValueMaxMin<double> MicroInfillSpeedMin;

        private ValueMaxMin<double> MicroInfillSpeedMax;

        private ValueMaxMin<double> MicroInfillFlowMin;

        private ValueMaxMin<double> MicroInfillFlowMax;

        private ValueMaxMin<double> MicroInfillWidth;

        private ValueMaxMin<int> MicroInfillLayerCount;

        private ValueSimple<bool> MicroInfillEnabled;

        private ValueSimple<bool> SupportEnabled;

        private ValueMaxMin<double> SupportSpeedMin;

        private ValueMaxMin<double> SupportSpeedMax;

        private ValueSimple<bool> SupportOptionA;

        private ValueSimple<bool> SupportOptionB;

        private ValueSimple<bool> SupportOptionC;

        private ValueSimple<bool> SupportOptionD;

        /// <summary>
        /// SupportThreshold is a ValueSimple&lt;double&gt; rather than a ValueMaxMin. It is one of
        /// two double settings held this way, the other being AnisogridThreshold.
        /// </summary>
        private ValueSimple<double> SupportThreshold;

        private ValueSimple<bool> SupportOptionE;

        private ValueMaxMin<double> SupportFlowMin;

        private ValueMaxMin<int> SupportLayerCountMin;

        private ValueSimple<bool> SupportOptionF;

        private ValueMaxMin<double> SupportDistanceMin;

        private ValueMaxMin<double> SupportDistanceMax;

        private ValueSimple<bool> SupportMaterialEnabled;

        /// <summary>
        /// The support material name, profile and id are held as separate ValueSimple&lt;string&gt;
        /// fields. Nothing in their types ties the three together.
        /// </summary>
        private ValueSimple<string> SupportMaterialName;

        private ValueSimple<string> SupportMaterialProfile;

        private ValueMaxMin<int> SupportLayerCountMax;

        private ValueSimple<string> SupportMaterialId;

        private ValueSimple<bool> SupportTemperatureEnabled;

        private ValueMaxMin<double> SupportTemperatureMin;

        private ValueMaxMin<int> SupportTemperatureMax;

        private ValueSimple<bool> SupportCoolingEnabled;

        private ValueMaxMin<int> SupportFanSpeed;

        private ValueMaxMin<double> SupportCoolingTime;

        private ValueMaxMin<int> SupportFanLayerMin;

        private ValueMaxMin<int> SupportFanLayerMax;

        /// <summary>
        /// The SupportHybrid group mixes wrapped flags, int-typed layer, count, block and repeat
        /// pairs, double-typed speed, temperature, flow, width and offset settings, and one string
        /// note.
        /// </summary>
        private ValueSimple<bool> SupportHybridEnabled;

        private ValueSimple<SolidInfillType> SupportHybridPattern;

        private ValueMaxMin<double> SupportHybridSpeedMin;

        private ValueMaxMin<double> SupportHybridSpeedMax;

        private ValueMaxMin<int> SupportHybridLayerMin;

        private ValueMaxMin<int> SupportHybridLayerMax;

        private ValueMaxMin<int> SupportHybridCountMin;

        private ValueMaxMin<int> SupportHybridCountMax;

        private ValueMaxMin<int> SupportHybridBlockMin;

        private ValueMaxMin<int> SupportHybridBlockMax;

        private ValueSimple<bool> SupportHybridSkipEnabled;

        private ValueSimple<bool> SupportHybridRetractEnabled;

        private ValueSimple<bool> SupportHybridCoolEnabled;

        private ValueMaxMin<double> SupportHybridTempMin;

        private ValueMaxMin<double> SupportHybridTempMax;

        private ValueMaxMin<double> SupportHybridFlowMin;

        /// <summary>
        /// SupportHybridFlag is a bare bool that reads false until assigned. The SupportHybrid
        /// flags around it are ValueSimple&lt;bool&gt;.
        /// </summary>
        private bool SupportHybridFlag;

        private ValueSimple<bool> SupportHybridFlowEnabled;

        private ValueMaxMin<double> SupportHybridFlowMax;

        private ValueSimple<string> SupportHybridNote;

        private ValueMaxMin<double> SupportHybridWidthMin;

        private ValueMaxMin<double> SupportHybridWidthMax;

        private ValueMaxMin<double> SupportHybridOffsetMax;

        private ValueMaxMin<int> SupportHybridRepeatMin;

        private ValueMaxMin<int> SupportHybridRepeatMax;

        private ValueSimple<bool> SeamEnabled;

        /// <summary>
        /// SeamStartPositionType is shared with AnisogridSeamStartPosition, so both seam start
        /// settings draw from the same enum.
        /// </summary>
        private ValueSimple<SeamStartPositionType> SeamStartPosition;

        private ValueMaxMin<double> SeamStartOffset;

        private ValueSimple<bool> SeamDistributionEnabled;

        /// <summary>
        /// SeamDistributionPositionType is also the type of AnisogridSeamDistribution.
        /// </summary>
        private ValueSimple<SeamDistributionPositionType> SeamDistributionPosition;

        private ValueMaxMin<double> SeamOffsetMin;

        private ValueMaxMin<double> SeamOffsetMax;

        private ValueMaxMin<double> SeamSpacingMin;

        private ValueMaxMin<double> SeamSpacingMax;

        private ValueMaxMin<double> SeamWidthMin;

        private ValueMaxMin<double> SeamWidthMax;

        /// <summary>
        /// _editionPackage is the only protected field, so types deriving from ProfileSettings can
        /// read and assign it directly. It is also the only enum held bare rather than wrapped.
        /// Until it is set it holds default(EditionPackage), the enum's zero value, whether or not
        /// a named member has that value.
        /// </summary>
        protected EditionPackage _editionPackage;

        /// <summary>
        /// The print order settings are one ValueSimple&lt;string&gt; name followed by five
        /// ValueSimple&lt;bool&gt; flags lettered A to E.
        /// </summary>
        private ValueSimple<string> PrintOrderName;

        private ValueSimple<bool> PrintOrderEnabledA;

        private ValueSimple<bool> PrintOrderEnabledB;

        private ValueSimple<bool> PrintOrderEnabledC;

        private ValueSimple<bool> PrintOrderEnabledD;

        private ValueSimple<bool> PrintOrderEnabledE;


        /// <summary>
        /// The fiber settings begin with int-typed layer, pass, row and group count pairs and a
        /// single FiberStartLayer. The double-typed speed, flow, width, spacing, angle, temperature
        /// and retract pairs follow.
        /// </summary>
        private ValueMaxMin<int> FiberLayerCountMin;

        private ValueMaxMin<int> FiberLayerCountMax;

        private ValueMaxMin<int> FiberPassCountMin;

        private ValueMaxMin<int> FiberPassCountMax;

        private ValueMaxMin<int> FiberRowCountMin;

        private ValueMaxMin<int> FiberRowCountMax;

        private ValueMaxMin<int> FiberGroupCountMin;

        private ValueMaxMin<int> FiberGroupCountMax;

        private ValueMaxMin<int> FiberStartLayer;

        private ValueSimple<bool> FiberEnabled;

        private ValueMaxMin<double> FiberSpeedMin;

        private ValueMaxMin<double> FiberSpeedMax;

        private ValueMaxMin<double> FiberFlowMin;

        private ValueMaxMin<double> FiberFlowMax;

        private ValueMaxMin<double> FiberWidthMin;

        private ValueMaxMin<double> FiberWidthMax;

        private ValueMaxMin<double> FiberSpacingMin;

        private ValueMaxMin<double> FiberSpacingMax;

        private ValueMaxMin<double> FiberAngleMin;

        private ValueMaxMin<double> FiberAngleMax;

        private ValueMaxMin<double> FiberTemperatureMin;

        private ValueMaxMin<double> FiberTemperatureMax;

        private ValueMaxMin<double> FiberRetractMin;

        private ValueMaxMin<double> FiberRetractMax;

        private ValueSimple<bool> FiberSkipEnabled;

        /// <summary>
        /// FiberInfillPattern is the only field typed by FiberInfillType. The FiberInfill count,
        /// step, repeat, block, offset and skip settings after it are all int-typed Min/Max pairs.
        /// </summary>
        private ValueSimple<FiberInfillType> FiberInfillPattern;

        private ValueMaxMin<int> FiberInfillCountMin;

        private ValueMaxMin<int> FiberInfillCountMax;

        private ValueMaxMin<int> FiberInfillStepMin;

        private ValueMaxMin<int> FiberInfillStepMax;

        private ValueMaxMin<int> FiberInfillRepeatMin;

        private ValueMaxMin<int> FiberInfillRepeatMax;

        private ValueMaxMin<int> FiberInfillBlockMin;

        private ValueMaxMin<int> FiberInfillBlockMax;

        private ValueMaxMin<int> FiberInfillOffsetMin;

        private ValueMaxMin<int> FiberInfillOffsetMax;

        private ValueMaxMin<int> FiberInfillSkipMin;

        private ValueMaxMin<int> FiberInfillSkipMax;

        private ValueSimple<string> AnisogridName;

        /// <summary>
        /// This field has the same name as its enum type, but its own type is
        /// ValueSimple&lt;AnisogridRibPlacement&gt;, not the enum. C#'s rule that lets a same-named
        /// field and type coexist in member access therefore does not apply. Inside this class an
        /// expression such as AnisogridRibPlacement.X binds to the field, so the enum's constants
        /// need a qualified name. The declaration itself compiles because a type argument is looked
        /// up only among types and namespaces.
        /// </summary>
        private ValueSimple<AnisogridRibPlacement> AnisogridRibPlacement;

        private ValueSimple<bool> AnisogridEnabled;

        private ValueMaxMin<int> AnisogridStartLayer;

        private ValueMaxMin<int> AnisogridCountMin;

        private ValueMaxMin<int> AnisogridCountMax;

        private ValueSimple<bool> AnisogridSkipEnabled;

        private ValueMaxMin<int> AnisogridRepeatMin;

        private ValueMaxMin<int> AnisogridRepeatMax;

        private ValueMaxMin<double> AnisogridSpeedMin;

        private ValueMaxMin<double> AnisogridSpeedMax;

        private ValueMaxMin<double> AnisogridFlowMin;

        private ValueMaxMin<double> AnisogridFlowMax;

        private ValueMaxMin<double> AnisogridWidth;

        private ValueSimple<bool> AnisogridSeamEnabled;

        private ValueSimple<SeamStartPositionType> AnisogridSeamStartPosition;

        private ValueMaxMin<double> AnisogridSeamOffset;

        private ValueSimple<bool> AnisogridCoolEnabled;

        private ValueSimple<SeamDistributionPositionType> AnisogridSeamDistribution;

        private ValueMaxMin<double> AnisogridTempMax;

        private ValueSimple<bool> AnisogridRetractEnabled;

        private ValueSimple<bool> AnisogridPurgeEnabled;

        private ValueMaxMin<double> AnisogridTempMin;

        private ValueMaxMin<double> AnisogridPurgeLength;

        private ValueMaxMin<int> AnisogridPurgeCount;

        private ValueMaxMin<double> AnisogridOffsetMin;

        private ValueMaxMin<double> AnisogridOffsetMax;

        private ValueMaxMin<double> AnisogridSpacingMin;

        private ValueMaxMin<double> AnisogridSpacingMax;

        private ValueMaxMin<double> AnisogridAngleMin;

        private ValueMaxMin<double> AnisogridAngleMax;

        private ValueSimple<bool> AnisogridOptionA;

        private ValueSimple<bool> AnisogridOptionB;

        private ValueSimple<bool> AnisogridOptionC;

        /// <summary>
        /// AnisogridThreshold is a single double in a ValueSimple, like SupportThreshold, while the
        /// other Anisogrid numeric settings are ValueMaxMin.
        /// </summary>
        private ValueSimple<double> AnisogridThreshold;

        private ValueSimple<bool> AnisogridOptionD;

        private ValueMaxMin<double> AnisogridLineSpeed;

        private ValueMaxMin<double> AnisogridLineFlow;

        private ValueMaxMin<double> AnisogridLineMin;

        private ValueMaxMin<int> AnisogridLineCountMin;

        private ValueMaxMin<int> AnisogridLineCountMax;

        private ValueMaxMin<double> AnisogridLineWidthMin;

        private ValueMaxMin<double> AnisogridLineWidthMax;

        private ValueSimple<bool> AnisogridLineEnabled;

        private ValueMaxMin<int> AnisogridLineLayerCount;

        private ValueMaxMin<double> AnisogridLineMax;

        private ValueSimple<bool> AnisogridLineSkipEnabled;

        /// <summary>
        /// The AnisogridLine pattern, flow, spacing, angle, repeat, offset and width set is
        /// repeated below with suffixes B, C, D, E and Alt. Each copy is declared independently, so
        /// a type change in one set is not mirrored in the others. The copies do share
        /// SolidInfillType for their pattern fields.
        /// </summary>
        private ValueSimple<SolidInfillType> AnisogridLinePattern;

        private ValueMaxMin<double> AnisogridLineFlowMin;

        private ValueMaxMin<double> AnisogridLineFlowMax;

        private ValueMaxMin<double> AnisogridLineSpacingMin;

        private ValueMaxMin<double> AnisogridLineSpacingMax;

        private ValueMaxMin<double> AnisogridLineAngle;

        private ValueMaxMin<int> AnisogridLineRepeat;

        private ValueMaxMin<double> AnisogridLineAngleMin;

        private ValueMaxMin<double> AnisogridLineAngleMax;

        private ValueMaxMin<double> AnisogridLineOffsetMin;

        private ValueMaxMin<double> AnisogridLineOffsetMax;

        private ValueSimple<SolidInfillType> AnisogridLinePatternB;

        private ValueMaxMin<double> AnisogridLineFlowMinB;

        private ValueMaxMin<double> AnisogridLineFlowMaxB;

        private ValueMaxMin<double> AnisogridLineSpacingMinB;

        private ValueMaxMin<double> AnisogridLineSpacingMaxB;

        private ValueMaxMin<double> AnisogridLineAngleB;

        private ValueMaxMin<int> AnisogridLineRepeatB;

        private ValueMaxMin<double> AnisogridLineAngleMinB;

        private ValueMaxMin<double> AnisogridLineAngleMaxB;

        private ValueMaxMin<double> AnisogridLineOffsetMinB;

        private ValueMaxMin<double> AnisogridLineOffsetMaxB;

        private ValueMaxMin<double> AnisogridLineWidthB;

        private ValueSimple<SolidInfillType> AnisogridLinePatternSecondary;

        private ValueMaxMin<double> AnisogridLineFlowMinC;

        private ValueMaxMin<double> AnisogridLineFlowMaxC;

        private ValueMaxMin<double> AnisogridLineRetractMin;

        private ValueMaxMin<double> AnisogridLineRetractMax;

        private ValueMaxMin<double> AnisogridLineAngleC;

        private ValueMaxMin<int> AnisogridLineRepeatC;

        private ValueMaxMin<double> AnisogridLineAngleMinC;

        private ValueMaxMin<double> AnisogridLineAngleMaxC;

        private ValueMaxMin<double> AnisogridLineOffsetMinC;

        private ValueMaxMin<double> AnisogridLineOffsetMaxC;

        private ValueMaxMin<double> AnisogridLineWidthC;

        /// <summary>
        /// The D, E and Alt sets add speed and layer count pairs and carry two SolidInfillType
        /// pattern fields each, where the earlier sets carry one.
        /// </summary>
        private ValueSimple<SolidInfillType> AnisogridLinePatternD;

        private ValueSimple<SolidInfillType> AnisogridLinePatternSecondaryD;

        private ValueMaxMin<double> AnisogridLineFlowMinD;

        private ValueMaxMin<double> AnisogridLineFlowMaxD;

        private ValueMaxMin<double> AnisogridLineSpacingMinD;

        private ValueMaxMin<double> AnisogridLineSpacingMaxD;

        private ValueMaxMin<double> AnisogridLineSpeedMinD;

        private ValueMaxMin<double> AnisogridLineSpeedMaxD;

        private ValueMaxMin<int> AnisogridLineLayerCountMinD;

        private ValueMaxMin<int> AnisogridLineLayerCountMaxD;

        private ValueMaxMin<double> AnisogridLineAngleMinD;

        private ValueMaxMin<double> AnisogridLineAngleMaxD;

        private ValueMaxMin<double> AnisogridLineOffsetMinD;

        private ValueMaxMin<double> AnisogridLineOffsetMaxD;

        private ValueMaxMin<double> AnisogridLineWidthD;

        private ValueSimple<SolidInfillType> AnisogridLinePatternE;

        private ValueSimple<SolidInfillType> AnisogridLinePatternSecondaryE;

        private ValueMaxMin<double> AnisogridLineFlowMinE;

        private ValueMaxMin<double> AnisogridLineFlowMaxE;

        private ValueMaxMin<double> AnisogridLineSpacingMinE;

        private ValueMaxMin<double> AnisogridLineSpacingMaxE;

        private ValueMaxMin<double> AnisogridLineSpeedMinE;

        private ValueMaxMin<double> AnisogridLineSpeedMaxE;

        private ValueMaxMin<int> AnisogridLineLayerCountMinE;

        private ValueMaxMin<int> AnisogridLineLayerCountMaxE;

        private ValueMaxMin<double> AnisogridLineAngleMinE;

        private ValueMaxMin<double> AnisogridLineAngleMaxE;

        private ValueMaxMin<double> AnisogridLineOffsetMinE;

        private ValueMaxMin<double> AnisogridLineOffsetMaxE;

        private ValueMaxMin<double> AnisogridLineWidthMinE;

        private ValueMaxMin<double> AnisogridLineWidthMaxE;

        private ValueMaxMin<double> AnisogridLineOverlapE;

        private ValueSimple<SolidInfillType> AnisogridLineAltSeam;

        private ValueSimple<SolidInfillType> AnisogridLineAltSeamSecondary;

        private ValueMaxMin<double> AnisogridLineAltFlowMin;

        private ValueMaxMin<double> AnisogridLineAltFlowMax;

        private ValueMaxMin<double> AnisogridLineAltSpacingMin;

        private ValueMaxMin<double> AnisogridLineAltSpacingMax;

        private ValueMaxMin<double> AnisogridLineAltSpeedMin;

        private ValueMaxMin<double> AnisogridLineAltSpeedMax;

        private ValueMaxMin<int> AnisogridLineAltLayerCountMin;

        private ValueMaxMin<int> AnisogridLineAltLayerCountMax;

        private ValueMaxMin<double> AnisogridLineAltLoop;

        private ValueMaxMin<double> AnisogridLineAltAngleMin;

        private ValueMaxMin<double> AnisogridLineAltAngleMax;

        private ValueMaxMin<double> AnisogridLineAltOffsetMin;

        private ValueMaxMin<double> AnisogridLineAltOffsetMax;

        private ValueMaxMin<double> AnisogridLineAltWidth;

        private ValueSimple<bool> AnisogridLineAltEnabled;

        private ValueMaxMin<double> AnisogridLineAltOverlap;

        private ValueMaxMin<double> AnisogridLineAltWidthMin;

        private ValueMaxMin<double> AnisogridLineAltWidthMax;

        /// <summary>
        /// SupportInfillPattern is the only field typed by SupportInfillType.
        /// </summary>
        private ValueSimple<SupportInfillType> SupportInfillPattern;

        /// <summary>
        /// As with AnisogridRibPlacement, this field shares its name with its enum but is typed
        /// ValueSimple&lt;SupportType&gt;. Inside this class, SupportType.X resolves to the field
        /// and the enum must be qualified. The same holds for NormalSupportStyle on the next field.
        /// </summary>
        private ValueSimple<SupportType> SupportType;

        private ValueSimple<NormalSupportStyle> NormalSupportStyle;

        /// <summary>
        /// ClassicSupportBodyInfillType is shared with ClassicSupportBodyInfillPatternAlt.
        /// </summary>
        private ValueSimple<ClassicSupportBodyInfillType> ClassicSupportBodyInfillPattern;

        private ValueMaxMin<double> SupportBodySpeedMin;

        private ValueMaxMin<double> SupportBodySpeedMax;

        private ValueMaxMin<double> SupportBodyFlow;

        private ValueMaxMin<int> SupportBodyLayerCount;

        private ValueMaxMin<double> SupportBodyFlowMin;

        private ValueMaxMin<double> SupportBodyFlowMax;

        private ValueMaxMin<double> SupportBodyDensity;

        private ValueMaxMin<double> SupportBodyWidthMin;

        private ValueMaxMin<double> SupportBodyWidthMax;

        private ValueSimple<bool> SupportBodyEnabled;

        private ValueMaxMin<double> SupportBodyAngleMin;

        private ValueMaxMin<double> SupportBodyAngleMax;

        private ValueSimple<bool> SupportBodyFanEnabled;

        private ValueMaxMin<int> SupportBodyCountMin;

        private ValueMaxMin<double> SupportBodyDistanceMin;

        private ValueMaxMin<double> SupportBodyDistanceMax;

        private ValueMaxMin<int> SupportBodyBlockMin;

        private ValueMaxMin<int> SupportBodyBlockMax;

        private ValueSimple<bool> SupportBodySkipEnabled;

        private ValueMaxMin<int> SupportBodyRepeatMin;

        private ValueMaxMin<double> SupportBodyOffsetMin;

        private ValueMaxMin<double> SupportBodyOffsetMax;

        private ValueMaxMin<double> SupportBodyHeightMin;

        private ValueMaxMin<double> SupportBodyHeightMax;

        private ValueMaxMin<double> SupportBodyGapMax;

        private ValueSimple<bool> TreeSupportEnabled;

        /// <summary>
        /// TreeSupportStyle shares its name with its enum while being typed
        /// ValueSimple&lt;TreeSupportStyle&gt;, so within this class the simple name refers to the
        /// field, not the type.
        /// </summary>
        private ValueSimple<TreeSupportStyle> TreeSupportStyle;

        private ValueSimple<bool> TreeSupportBranchEnabled;

        private ValueSimple<bool> TreeSupportTipEnabled;

        private ValueMaxMin<double> TreeSupportAngleMin;

        private ValueMaxMin<double> TreeSupportAngleMax;

        private ValueMaxMin<int> TreeSupportLayerCountMin;

        private ValueMaxMin<double> TreeSupportDiameterMin;

        private ValueMaxMin<double> TreeSupportDiameterMax;

        private ValueMaxMin<double> TreeSupportBranchDistanceMin;

        private ValueMaxMin<double> TreeSupportBranchDistanceMax;

        private ValueMaxMin<double> TreeSupportBranchDiameterMin;

        private ValueMaxMin<double> TreeSupportBranchDiameterMax;

        private ValueMaxMin<double> TreeSupportBranchAngleMin;

        private ValueMaxMin<double> TreeSupportBranchAngleMax;

        private ValueMaxMin<double> TreeSupportTipDiameter;

        private ValueMaxMin<int> TreeSupportLayerCountMax;

        /// <summary>
        /// TreeSupportBodyInfillType is also the type of TreeSupportHybridTreePattern and
        /// TreeSupportBodyPatternAlt. All three draw from one enum but hold separate values.
        /// </summary>
        private ValueSimple<TreeSupportBodyInfillType> TreeSupportBodyPattern;

        private ValueMaxMin<int> TreeSupportBodyLayerCount;

        private ValueMaxMin<double> TreeSupportBodySpeedMin;

        private ValueMaxMin<double> TreeSupportBodySpeedMax;

        /// <summary>
        /// TreeSupportGenerationMode is shared with TreeSupportHybridGenerationMode and
        /// SupportGenerationTreeMode. This field also has the same name as that enum, so inside
        /// this class a bare TreeSupportGenerationMode in an expression means this ValueSimple
        /// field.
        /// </summary>
        private ValueSimple<TreeSupportGenerationMode> TreeSupportGenerationMode;

        private ValueMaxMin<double> TreeSupportBodyFlow;

        private ValueSimple<bool> TreeSupportBodyEnabled;

        private ValueMaxMin<double> TreeSupportBodyFlowMin;

        private ValueMaxMin<double> TreeSupportBodyFlowMax;

        private ValueMaxMin<double> TreeSupportBodyWidthMin;

        private ValueMaxMin<double> TreeSupportBodyWidthMax;

        private ValueMaxMin<int> TreeSupportBodyWallCount;

        private ValueMaxMin<double> TreeSupportBodyDensityMin;

        private ValueMaxMin<double> TreeSupportBodyDensityMax;

        private ValueMaxMin<double> TreeSupportBodyOffset;

        private ValueSimple<TreeInterfaceSupportInfillType> TreeSupportInterfacePattern;

        private ValueMaxMin<double> TreeSupportInterfaceSpeedMin;

        private ValueMaxMin<double> TreeSupportInterfaceSpeedMax;

        private ValueMaxMin<int> TreeSupportInterfaceLayerCountMin;

        private ValueMaxMin<int> TreeSupportInterfaceLayerCountMax;

        private ValueMaxMin<double> TreeSupportInterfaceFlowMin;

        private ValueMaxMin<double> TreeSupportInterfaceFlowMax;

        private ValueMaxMin<double> TreeSupportInterfaceWidthMin;

        private ValueMaxMin<double> TreeSupportInterfaceWidthMax;

        private ValueMaxMin<double> TreeSupportInterfaceDensity;

        private ValueSimple<bool> TreeSupportInterfaceEnabled;

        private ValueMaxMin<double> TreeSupportInterfaceDistanceMin;

        private ValueMaxMin<double> TreeSupportInterfaceDistanceMax;

        private ValueMaxMin<double> TreeSupportInterfaceSpacingMin;

        private ValueMaxMin<double> TreeSupportInterfaceSpacingMax;

        private ValueSimple<TreeSupportBodyInfillType> TreeSupportHybridTreePattern;

        /// <summary>
        /// TreeSupportHybridNormalPattern is the only field typed by
        /// TreeSupportHybridNormalInfillType.
        /// </summary>
        private ValueSimple<TreeSupportHybridNormalInfillType> TreeSupportHybridNormalPattern;

        private ValueMaxMin<int> TreeSupportHybridLayerCount;

        private ValueMaxMin<double> TreeSupportHybridSpeedMin;

        private ValueMaxMin<double> TreeSupportHybridSpeedMax;

        private ValueMaxMin<int> TreeSupportHybridWallCount;

        private ValueSimple<TreeSupportGenerationMode> TreeSupportHybridGenerationMode;

        /// <summary>
        /// ClassicSupportGenerationMode is named like its enum and typed
        /// ValueSimple&lt;ClassicSupportGenerationMode&gt;. Expressions in this class that use that
        /// simple name bind to the field, so the enum needs a qualified name here.
        /// </summary>
        private ValueSimple<ClassicSupportGenerationMode> ClassicSupportGenerationMode;

        /// <summary>
        /// The SupportGeneration group interleaves lettered ValueSimple&lt;bool&gt; options A to J
        /// with int-typed count, pass and layer settings and double-typed speed, flow, angle,
        /// width, distance, offset and spacing pairs.
        /// </summary>
        private ValueSimple<bool> SupportGenerationEnabled;

        private ValueSimple<bool> SupportGenerationOptionA;

        private ValueSimple<TreeSupportGenerationMode> SupportGenerationTreeMode;

        private ValueSimple<bool> SupportGenerationOptionB;

        private ValueMaxMin<int> SupportGenerationLayerCount;

        private ValueSimple<bool> SupportGenerationOptionC;

        private ValueSimple<bool> SupportGenerationOptionD;

        private ValueMaxMin<double> SupportGenerationSpeedMin;

        private ValueMaxMin<double> SupportGenerationSpeedMax;

        private ValueMaxMin<double> SupportGenerationFlowMin;

        private ValueMaxMin<double> SupportGenerationFlowMax;

        private ValueSimple<bool> SupportGenerationOptionE;

        private ValueMaxMin<double> SupportGenerationAngleMin;

        private ValueMaxMin<double> SupportGenerationAngleMax;

        private ValueSimple<bool> SupportGenerationOptionF;

        private ValueMaxMin<int> SupportGenerationCountMin;

        private ValueSimple<bool> SupportGenerationOptionG;

        private ValueMaxMin<int> SupportGenerationCountMax;

        private ValueMaxMin<double> SupportGenerationWidthMin;

        private ValueMaxMin<double> SupportGenerationWidthMax;

        private ValueMaxMin<double> SupportGenerationDistanceMin;

        private ValueMaxMin<double> SupportGenerationDistanceMax;

        /// <summary>
        /// The Alt fields repeat the tree and classic body and interface settings as fields of
        /// their own. They share enum types with the originals but store separate values, so
        /// changing an original leaves its Alt copy as it was.
        /// </summary>
        private ValueSimple<TreeSupportBodyInfillType> TreeSupportBodyPatternAlt;

        private ValueMaxMin<int> TreeSupportBodyLayerCountAlt;

        private ValueMaxMin<double> TreeSupportBodySpeedMinAlt;

        private ValueMaxMin<double> TreeSupportBodySpeedMaxAlt;

        private ValueMaxMin<int> ClassicSupportBodyLayerCountAlt;

        private ValueSimple<ClassicSupportBodyInfillType> ClassicSupportBodyInfillPatternAlt;

        private ValueMaxMin<double> ClassicSupportBodySpeedMinAlt;

        private ValueMaxMin<double> ClassicSupportBodySpeedMaxAlt;

        private ValueMaxMin<int> TreeInterfaceLayerCountAlt;

        private ValueSimple<TreeInterfaceSupportInfillType> TreeInterfaceInfillPatternAlt;

        private ValueMaxMin<double> TreeInterfaceSpeedMinAlt;

        private ValueMaxMin<double> TreeInterfaceSpeedMaxAlt;

        private ValueMaxMin<double> ClassicInterfaceSpeedMinAlt;

        private ValueMaxMin<double> ClassicInterfaceSpeedMaxAlt;

        private ValueSimple<ClassicInterfaceSupportInfillType> ClassicInterfaceInfillPatternAlt;

        private ValueMaxMin<double> ClassicInterfaceFlowMinAlt;

        private ValueMaxMin<double> ClassicInterfaceFlowMaxAlt;

        private ValueSimple<bool> SupportGenerationOptionH;

        private ValueSimple<bool> SupportGenerationOptionI;

        private ValueMaxMin<double> SupportGenerationOffsetMin;

        private ValueMaxMin<double> SupportGenerationOffsetMax;

        private ValueSimple<bool> SupportGenerationOptionJ;

        /// <summary>
        /// SupportGenerationPassMin and SupportGenerationPassMax are declared apart, with the pass
        /// width and spacing pairs between them. SupportGenerationPassCount is a third int-typed
        /// pass setting, and nothing in the declarations ties it to the Min/Max pair.
        /// </summary>
        private ValueMaxMin<int> SupportGenerationPassMin;

        private ValueMaxMin<double> SupportGenerationPassWidthMin;

        private ValueMaxMin<double> SupportGenerationPassWidthMax;

        private ValueMaxMin<double> SupportGenerationPassSpacingMin;

        private ValueMaxMin<double> SupportGenerationPassSpacingMax;

        private ValueMaxMin<int> SupportGenerationPassMax;

        private ValueMaxMin<int> SupportGenerationPassCount;
    }
}
