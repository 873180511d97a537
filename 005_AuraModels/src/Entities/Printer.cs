/*
 * Holds one printer profile in which most settings come as a pair: a committed value and a
 * nullable Over twin that stores a pending edit, where null means no edit. Edits are staged by
 * setting the Over properties. FixChanges copies every non-null twin onto its committed value and
 * then calls ResetChanges, which clears all twins; calling ResetChanges alone discards the staged
 * edits. Create builds a fresh profile from the DefaultValue members of a new PrinterLimits, while
 * the public constructor takes every value and every twin explicitly. OverPropertyNames exposes
 * the twins' property names as strings for code that refers to them by name.
 */
using System.Linq.Expressions;
using System.Text.Json.Serialization;
using Aura.Models.Limits;
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Entities;

/// <summary>
/// Apart from Id and the two init-only properties, every setting has a public setter, so callers
/// can also write a committed value directly without going through its Over twin. No method in this
/// class checks values against PrinterLimits; Create only reads its defaults. Type, Version,
/// Edition, IsBelmetoApproved and the four collections have no Over twin, so FixChanges and
/// ResetChanges never change them.
/// </summary>
public class Printer : ISetting
{
    #region Properties
    
    /// <summary>
    /// Id has only a getter, so it can be assigned only inside a constructor. The public
    /// constructor and the private Guid constructor set it, while the protected parameterless
    /// constructor leaves it at its default value.
    /// </summary>
    public virtual Guid Id { get; }
    /// <summary>
    /// Type is set by no constructor and not by Create, has no Over twin, and is untouched by
    /// FixChanges and ResetChanges, so it holds 0 until a caller assigns it.
    /// </summary>
    public virtual int Type { get; set; }

    /// <summary>
    /// The four collections start as empty List instances from their initializers, which run before
    /// any constructor body, so a Printer from any constructor or from Create can be enumerated
    /// without a null check until a caller assigns null. They are typed as IEnumerable, so through
    /// this type callers can only enumerate them; changing the contents means assigning a new
    /// sequence through the setter.
    /// </summary>
    public IEnumerable<Slot> Slots { get; set; } = new List<Slot>();
    public IEnumerable<ExtruderP> ExtruderPs { get; set; } = new List<ExtruderP>();
    public IEnumerable<ExtruderC> ExtruderCs { get; set; } = new List<ExtruderC>();
    public IEnumerable<SettingSet> SettingSets { get; set; } = new List<SettingSet>();

    /// <summary>
    /// Edition, unlike the settings around it, is not virtual and has no Over twin, so staged edits
    /// and FixChanges cannot alter it; Create takes it from limits.Edition.DefaultValue.
    /// </summary>
    public Edition Edition { get; private init; }
    public virtual bool IsBelmetoApproved { get; private init; }
    /// <summary>
    /// Version has a public setter but no Over twin; Create seeds it from
    /// limits.Version.DefaultValue, and FixChanges and ResetChanges leave it unchanged.
    /// </summary>
    public virtual int Version { get; set; }

    /// <summary>
    /// From here on each setting follows one pattern: a committed property, then a nullable
    /// property with the same name plus Over. Value-type twins are Nullable, so null can mean no
    /// pending edit; string twins are string?. An instance built with the protected constructor
    /// holds null in the committed strings, such as Name, until they are assigned.
    /// </summary>
    public virtual string Name { get; set; }
    public virtual string? NameOver { get; set; }

    /// <summary>
    /// Travel speeds are int, while the area sizes and home positions below are double; each twin
    /// has the same underlying type as its committed value, so FixChanges assigns without any
    /// conversion.
    /// </summary>
    public virtual int TravelSpeedXY { get; set; }
    public virtual int? TravelSpeedXYOver { get; set; }
    public virtual int TravelSpeedZ { get; set; }
    public virtual int? TravelSpeedZOver { get; set; }

    public virtual double AreaSizeX { get; set; }
    public virtual double? AreaSizeXOver { get; set; }

    public virtual double AreaSizeY { get; set; }
    public virtual double? AreaSizeYOver { get; set; }
    public virtual double AreaSizeZ { get; set; }
    public virtual double? AreaSizeZOver { get; set; }

    public virtual double HomeXPosition { get; set; }
    public virtual double? HomeXPositionOver { get; set; }
    public virtual double HomeYPosition { get; set; }
    public virtual double? HomeYPositionOver { get; set; }
    public virtual double HomeZPosition { get; set; }
    public virtual double? HomeZPositionOver { get; set; }
    /// <summary>
    /// HasHeatedChamber and HasHeatedTable are bool with bool? twins, so a twin holding false is a
    /// real pending edit, distinct from null. Example: HasHeatedTable true with HasHeatedTableOver
    /// false gives HasHeatedTable false after FixChanges, while HasHeatedTableOver null leaves it
    /// true.
    /// </summary>
    public virtual bool HasHeatedChamber { get; set; }
    public virtual bool? HasHeatedChamberOver { get; set; }
    public virtual int HeatedChamberIndex { get; set; }
    public virtual int? HeatedChamberIndexOver { get; set; }
    public virtual double ChamberHeatupSpeed { get; set; }
    public virtual double? ChamberHeatupSpeedOver { get; set; }
    public virtual bool HasHeatedTable { get; set; }
    public virtual bool? HasHeatedTableOver { get; set; }
    public virtual double TableHeatupSpeed { get; set; }
    public virtual double? TableHeatupSpeedOver { get; set; }

    public virtual double AdditionalRetract { get; set; }
    public virtual double? AdditionalRetractOver { get; set; }
    public virtual bool DoUnretractBeforeToolChange { get; set; }
    public virtual bool? DoUnretractBeforeToolChangeOver { get; set; }
    /// <summary>
    /// JsonPropertyName makes System.Text.Json read and write this property under the key
    /// ZLiftOnToolChange with a capital C, while the C# name keeps a lowercase c. Renaming the C#
    /// property leaves the JSON key unchanged. Without the attribute the key would follow the C#
    /// name, and existing JSON using this key would then bind only if the serializer matches names
    /// case-insensitively.
    /// </summary>
    [JsonPropertyName("ZLiftOnToolChange")]
    public virtual double ZLiftOnToolchange { get; set; }
    /// <summary>
    /// The twin carries the matching attribute, so its JSON key is ZLiftOnToolChangeOver.
    /// OverPropertyNames, by contrast, lists the C# name ZLiftOnToolchangeOver, so code that
    /// compares those strings with JSON keys has to allow for the different casing.
    /// </summary>
    [JsonPropertyName("ZLiftOnToolChangeOver")]
    public virtual double? ZLiftOnToolchangeOver { get; set; }

    /// <summary>
    /// UseAccelerations, and UseJerks further down, are switches separate from the per-feature
    /// values that follow. Nothing in this class links them, so flipping a switch leaves the stored
    /// accelerations and jerks as they are, and each value commits on its own through FixChanges.
    /// </summary>
    public virtual bool UseAccelerations { get; set; }
    public virtual bool? UseAccelerationsOver { get; set; }
    public virtual int Inset0Acceleration { get; set; }
    public virtual int? Inset0AccelerationOver { get; set; }
    public virtual int OverhangSolidInfillAcceleration { get; set; }
    public virtual int? OverhangSolidInfillAccelerationOver { get; set; }
    public virtual int InsetXPAcceleration { get; set; }
    public virtual int? InsetXPAccelerationOver { get; set; }
    public virtual int SolidInfillAcceleration { get; set; }
    public virtual int? SolidInfillAccelerationOver { get; set; }
    public virtual int TopMostSolidInfillAcceleration { get; set; }
    public virtual int? TopMostSolidInfillAccelerationOver { get; set; }
    public virtual int TopIntermediateSolidInfillAcceleration { get; set; }
    public virtual int? TopIntermediateSolidInfillAccelerationOver { get; set; }
    public virtual int BottomIntermediateSolidInfillAcceleration { get; set; }
    public virtual int? BottomIntermediateSolidInfillAccelerationOver { get; set; }
    public virtual int BottomMostSolidInfillAcceleration { get; set; }
    public virtual int? BottomMostSolidInfillAccelerationOver { get; set; }
    public virtual int BridgeSolidInfillAcceleration { get; set; }
    public virtual int? BridgeSolidInfillAccelerationOver { get; set; }
    public virtual int BottomSolidInfillAcceleration { get; set; }
    public virtual int? BottomSolidInfillAccelerationOver { get; set; }
    public virtual int CellularInfillAcceleration { get; set; }
    public virtual int? CellularInfillAccelerationOver { get; set; }
    public virtual int InsetXFAcceleration { get; set; }
    public virtual int? InsetXFAccelerationOver { get; set; }
    public virtual int FiberInfillAcceleration { get; set; }
    public virtual int? FiberInfillAccelerationOver { get; set; }
    public virtual int WipeTowerAcceleration { get; set; }
    public virtual int? WipeTowerAccelerationOver { get; set; }
    public virtual int FiberPreparationAcceleration { get; set; }
    public virtual int? FiberPreparationAccelerationOver { get; set; }
    public virtual int SkirtAcceleration { get; set; }
    public virtual int? SkirtAccelerationOver { get; set; }
    public virtual int BrimAcceleration { get; set; }
    public virtual int? BrimAccelerationOver { get; set; }
    public virtual int SupportIslandAcceleration { get; set; }
    public virtual int? SupportIslandAccelerationOver { get; set; }
    public virtual int SupportIslandInterfaceAcceleration { get; set; }
    public virtual int? SupportIslandInterfaceAccelerationOver { get; set; }
    public virtual int RegularAcceleration { get; set; }
    public virtual int? RegularAccelerationOver { get; set; }

    public virtual bool UseJerks { get; set; }
    public virtual bool? UseJerksOver { get; set; }
    public virtual int Inset0Jerk { get; set; }
    public virtual int? Inset0JerkOver { get; set; }
    public virtual int RegularJerk { get; set; }
    public virtual int? RegularJerkOver { get; set; }

    /// <summary>
    /// KinematicsType, and PostprocessorType further down, are enums with Nullable twins.
    /// FixChanges commits the twin's Value like any other value type and does not check that it is
    /// a defined member of the enum.
    /// </summary>
    public virtual KinematicsType KinematicsType { get; set; }
    public virtual KinematicsType? KinematicsTypeOver { get; set; }
    public virtual int BlocksBufferSize { get; set; }
    public virtual int? BlocksBufferSizeOver { get; set; }

    /// <summary>
    /// The per-axis default accelerations and jerks below are double, whereas the per-feature
    /// accelerations and jerks above are int, so moving a value between the two groups needs an
    /// explicit conversion.
    /// </summary>
    public virtual double DefaultAccelerationRetract { get; set; }
    public virtual double? DefaultAccelerationRetractOver { get; set; }
    public virtual double DefaultAccelerationX { get; set; }
    public virtual double? DefaultAccelerationXOver { get; set; }
    public virtual double DefaultAccelerationY { get; set; }
    public virtual double? DefaultAccelerationYOver { get; set; }
    public virtual double DefaultAccelerationZ { get; set; }
    public virtual double? DefaultAccelerationZOver { get; set; }
    public virtual double DefaultAccelerationE { get; set; }
    public virtual double? DefaultAccelerationEOver { get; set; }

    public virtual double DefaultJerkX { get; set; }
    public virtual double? DefaultJerkXOver { get; set; }
    public virtual double DefaultJerkY { get; set; }
    public virtual double? DefaultJerkYOver { get; set; }
    public virtual double DefaultJerkZ { get; set; }
    public virtual double? DefaultJerkZOver { get; set; }
    public virtual double DefaultJerkE { get; set; }
    public virtual double? DefaultJerkEOver { get; set; }

    public virtual PostprocessorType PostprocessorType { get; set; }
    public virtual PostprocessorType? PostprocessorTypeOver { get; set; }
    public virtual bool UseRelativeExtrusionDistances { get; set; }
    public virtual bool? UseRelativeExtrusionDistancesOver { get; set; }

    /// <summary>
    /// The G-code and description texts are plain strings that FixChanges assigns directly from
    /// their twins. Only null counts as no change, so any other twin value, including an empty
    /// string, replaces the committed text.
    /// </summary>
    public virtual string StartGCode { get; set; }
    public virtual string? StartGCodeOver { get; set; }
    public virtual string EndGCode { get; set; }
    public virtual string? EndGCodeOver { get; set; }
    public virtual string Description { get; set; }
    public virtual string? DescriptionOver { get; set; }

    public virtual string GCodeBeforeExtruderChange { get; set; }
    public virtual string? GCodeBeforeExtruderChangeOver { get; set; }
    public virtual string GCodeAfterExtruderChange { get; set; }
    public virtual string? GCodeAfterExtruderChangeOver { get; set; }
    #endregion

    #region Constructors
    /// <summary>
    /// Leaves every property at its default. Id keeps its default value, committed strings are
    /// null, numbers and flags are zero or false, and every twin is null; only the collections
    /// start as empty lists, from their initializers. Being protected, it can be called only from
    /// derived classes.
    /// </summary>
    protected Printer() { }

    /// <summary>
    /// Assigns each parameter to the property of the same name, in declaration order, with no
    /// validation or defaulting. A null twin means no pending edit, and a non-null twin stays
    /// pending until FixChanges commits it or ResetChanges drops it. Type and the collections are
    /// not parameters, so Type stays 0 and the collections keep their empty lists. Because value
    /// and twin parameters alternate with matching types, two swapped neighbouring arguments still
    /// compile, and named arguments make such a swap visible.
    /// </summary>
    public Printer(Guid id, Edition edition, bool isBelmetoApproved, int version, string name, string nameOver, int travelSpeedXY, int? travelSpeedXYOver, int travelSpeedZ, int? travelSpeedZOver, double areaSizeX, double? areaSizeXOver, double areaSizeY, double? areaSizeYOver, double areaSizeZ, double? areaSizeZOver, double homeXPosition, double? homeXPositionOver, double homeYPosition, double? homeYPositionOver, double homeZPosition, double? homeZPositionOver, bool hasHeatedChamber, bool? hasHeatedChamberOver, int heatedChamberIndex, int? heatedChamberIndexOver, double chamberHeatupSpeed, double? chamberHeatupSpeedOver, bool hasHeatedTable, bool? hasHeatedTableOver, double tableHeatupSpeed, double? tableHeatupSpeedOver, double additionalRetract, double? additionalRetractOver, bool doUnretractBeforeToolChange, bool? doUnretractBeforeToolChangeOver, double zLiftOnToolchange, double? zLiftOnToolchangeOver, bool useAccelerations, bool? useAccelerationsOver, int inset0Acceleration, int? inset0AccelerationOver, int overhangSolidInfillAcceleration, int? overhangSolidInfillAccelerationOver, int insetXPAcceleration, int? insetXPAccelerationOver, int solidInfillAcceleration, int? solidInfillAccelerationOver, int topMostSolidInfillAcceleration, int? topMostSolidInfillAccelerationOver, int topIntermediateSolidInfillAcceleration, int? topIntermediateSolidInfillAccelerationOver, int bottomIntermediateSolidInfillAcceleration, int? bottomIntermediateSolidInfillAccelerationOver, int bottomMostSolidInfillAcceleration, int? bottomMostSolidInfillAccelerationOver, int bridgeSolidInfillAcceleration, int? bridgeSolidInfillAccelerationOver, int bottomSolidInfillAcceleration, int? bottomSolidInfillAccelerationOver, int cellularInfillAcceleration, int? cellularInfillAccelerationOver, int insetXFAcceleration, int? insetXFAccelerationOver, int fiberInfillAcceleration, int? fiberInfillAccelerationOver, int wipeTowerAcceleration, int? wipeTowerAccelerationOver, int fiberPreparationAcceleration, int? fiberPreparationAccelerationOver, int skirtAcceleration, int? skirtAccelerationOver, int brimAcceleration, int? brimAccelerationOver, int supportIslandAcceleration, int? supportIslandAccelerationOver, int supportIslandInterfaceAcceleration, int? supportIslandInterfaceAccelerationOver, int regularAcceleration, int? regularAccelerationOver, bool useJerks, bool? useJerksOver, int inset0Jerk, int? inset0JerkOver, int regularJerk, int? regularJerkOver, KinematicsType kinematicsType, KinematicsType? kinematicsTypeOver, int blocksBufferSize, int? blocksBufferSizeOver, double defaultAccelerationRetract, double? defaultAccelerationRetractOver, double defaultAccelerationX, double? defaultAccelerationXOver, double defaultAccelerationY, double? defaultAccelerationYOver, double defaultAccelerationZ, double? defaultAccelerationZOver, double defaultAccelerationE, double? defaultAccelerationEOver, double defaultJerkX, double? defaultJerkXOver, double defaultJerkY, double? defaultJerkYOver, double defaultJerkZ, double? defaultJerkZOver, double defaultJerkE, double? defaultJerkEOver, PostprocessorType postprocessorType, PostprocessorType? postprocessorTypeOver, bool useRelativeExtrusionDistances, bool? useRelativeExtrusionDistancesOver, string startGCode, string? startGCodeOver, string endGCode, string? endGCodeOver, string description, string? descriptionOver, string gCodeBeforeExtruderChange, string? gCodeBeforeExtruderChangeOver, string gCodeAfterExtruderChange, string? gCodeAfterExtruderChangeOver)
    {
        Id = id;
        // Edition and IsBelmetoApproved are init-only with a private accessor. Outside this class
        // they can only be fixed at construction.
        Edition = edition;
        // IsBelmetoApproved comes straight from the argument here, whereas Create always sets it
        // to false.
        IsBelmetoApproved = isBelmetoApproved;
        Version = version;
        Name = name;
        NameOver = nameOver;
        TravelSpeedXY = travelSpeedXY;
        TravelSpeedXYOver = travelSpeedXYOver;
        TravelSpeedZ = travelSpeedZ;
        TravelSpeedZOver = travelSpeedZOver;
        AreaSizeX = areaSizeX;
        AreaSizeXOver = areaSizeXOver;
        AreaSizeY = areaSizeY;
        AreaSizeYOver = areaSizeYOver;
        AreaSizeZ = areaSizeZ;
        AreaSizeZOver = areaSizeZOver;
        HomeXPosition = homeXPosition;
        HomeXPositionOver = homeXPositionOver;
        HomeYPosition = homeYPosition;
        HomeYPositionOver = homeYPositionOver;
        HomeZPosition = homeZPosition;
        HomeZPositionOver = homeZPositionOver;
        HasHeatedChamber = hasHeatedChamber;
        HasHeatedChamberOver = hasHeatedChamberOver;
        HeatedChamberIndex = heatedChamberIndex;
        HeatedChamberIndexOver = heatedChamberIndexOver;
        ChamberHeatupSpeed = chamberHeatupSpeed;
        ChamberHeatupSpeedOver = chamberHeatupSpeedOver;
        HasHeatedTable = hasHeatedTable;
        HasHeatedTableOver = hasHeatedTableOver;
        TableHeatupSpeed = tableHeatupSpeed;
        TableHeatupSpeedOver = tableHeatupSpeedOver;
        AdditionalRetract = additionalRetract;
        AdditionalRetractOver = additionalRetractOver;
        DoUnretractBeforeToolChange = doUnretractBeforeToolChange;
        DoUnretractBeforeToolChangeOver = doUnretractBeforeToolChangeOver;
        ZLiftOnToolchange = zLiftOnToolchange;
        ZLiftOnToolchangeOver = zLiftOnToolchangeOver;
        UseAccelerations = useAccelerations;
        UseAccelerationsOver = useAccelerationsOver;
        Inset0Acceleration = inset0Acceleration;
        Inset0AccelerationOver = inset0AccelerationOver;
        OverhangSolidInfillAcceleration = overhangSolidInfillAcceleration;
        OverhangSolidInfillAccelerationOver = overhangSolidInfillAccelerationOver;
        InsetXPAcceleration = insetXPAcceleration;
        InsetXPAccelerationOver = insetXPAccelerationOver;
        SolidInfillAcceleration = solidInfillAcceleration;
        SolidInfillAccelerationOver = solidInfillAccelerationOver;
        TopMostSolidInfillAcceleration = topMostSolidInfillAcceleration;
        TopMostSolidInfillAccelerationOver = topMostSolidInfillAccelerationOver;
        TopIntermediateSolidInfillAcceleration = topIntermediateSolidInfillAcceleration;
        TopIntermediateSolidInfillAccelerationOver = topIntermediateSolidInfillAccelerationOver;
        BottomIntermediateSolidInfillAcceleration = bottomIntermediateSolidInfillAcceleration;
        BottomIntermediateSolidInfillAccelerationOver = bottomIntermediateSolidInfillAccelerationOver;
        BottomMostSolidInfillAcceleration = bottomMostSolidInfillAcceleration;
        BottomMostSolidInfillAccelerationOver = bottomMostSolidInfillAccelerationOver;
        BridgeSolidInfillAcceleration = bridgeSolidInfillAcceleration;
        BridgeSolidInfillAccelerationOver = bridgeSolidInfillAccelerationOver;
        BottomSolidInfillAcceleration = bottomSolidInfillAcceleration;
        BottomSolidInfillAccelerationOver = bottomSolidInfillAccelerationOver;
        CellularInfillAcceleration = cellularInfillAcceleration;
        CellularInfillAccelerationOver = cellularInfillAccelerationOver;
        InsetXFAcceleration = insetXFAcceleration;
        InsetXFAccelerationOver = insetXFAccelerationOver;
        FiberInfillAcceleration = fiberInfillAcceleration;
        FiberInfillAccelerationOver = fiberInfillAccelerationOver;
        WipeTowerAcceleration = wipeTowerAcceleration;
        WipeTowerAccelerationOver = wipeTowerAccelerationOver;
        FiberPreparationAcceleration = fiberPreparationAcceleration;
        FiberPreparationAccelerationOver = fiberPreparationAccelerationOver;
        SkirtAcceleration = skirtAcceleration;
        SkirtAccelerationOver = skirtAccelerationOver;
        BrimAcceleration = brimAcceleration;
        BrimAccelerationOver = brimAccelerationOver;
        SupportIslandAcceleration = supportIslandAcceleration;
        SupportIslandAccelerationOver = supportIslandAccelerationOver;
        SupportIslandInterfaceAcceleration = supportIslandInterfaceAcceleration;
        SupportIslandInterfaceAccelerationOver = supportIslandInterfaceAccelerationOver;
        RegularAcceleration = regularAcceleration;
        RegularAccelerationOver = regularAccelerationOver;
        UseJerks = useJerks;
        UseJerksOver = useJerksOver;
        Inset0Jerk = inset0Jerk;
        Inset0JerkOver = inset0JerkOver;
        RegularJerk = regularJerk;
        RegularJerkOver = regularJerkOver;
        KinematicsType = kinematicsType;
        KinematicsTypeOver = kinematicsTypeOver;
        BlocksBufferSize = blocksBufferSize;
        BlocksBufferSizeOver = blocksBufferSizeOver;
        DefaultAccelerationRetract = defaultAccelerationRetract;
        DefaultAccelerationRetractOver = defaultAccelerationRetractOver;
        DefaultAccelerationX = defaultAccelerationX;
        DefaultAccelerationXOver = defaultAccelerationXOver;
        DefaultAccelerationY = defaultAccelerationY;
        DefaultAccelerationYOver = defaultAccelerationYOver;
        DefaultAccelerationZ = defaultAccelerationZ;
        DefaultAccelerationZOver = defaultAccelerationZOver;
        DefaultAccelerationE = defaultAccelerationE;
        DefaultAccelerationEOver = defaultAccelerationEOver;
        DefaultJerkX = defaultJerkX;
        DefaultJerkXOver = defaultJerkXOver;
        DefaultJerkY = defaultJerkY;
        DefaultJerkYOver = defaultJerkYOver;
        DefaultJerkZ = defaultJerkZ;
        DefaultJerkZOver = defaultJerkZOver;
        DefaultJerkE = defaultJerkE;
        DefaultJerkEOver = defaultJerkEOver;
        PostprocessorType = postprocessorType;
        PostprocessorTypeOver = postprocessorTypeOver;
        UseRelativeExtrusionDistances = useRelativeExtrusionDistances;
        UseRelativeExtrusionDistancesOver = useRelativeExtrusionDistancesOver;
        StartGCode = startGCode;
        StartGCodeOver = startGCodeOver;
        EndGCode = endGCode;
        EndGCodeOver = endGCodeOver;
        Description = description;
        DescriptionOver = descriptionOver;
        GCodeBeforeExtruderChange = gCodeBeforeExtruderChange;
        GCodeBeforeExtruderChangeOver = gCodeBeforeExtruderChangeOver;
        GCodeAfterExtruderChange = gCodeAfterExtruderChange;
        GCodeAfterExtruderChangeOver = gCodeAfterExtruderChangeOver;
    }

    /// <summary>
    /// Sets only Id, so that Create can fill every other property through its object initializer,
    /// including the private-init ones. Every twin stays null and Type stays 0.
    /// </summary>
    private Printer(Guid id)
    {
        Id = id;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Commits pending changes: every non-null Over value replaces its committed value, and then
    /// all Over values are cleared. For example, with Name "A", NameOver "B" and TravelSpeedXYOver
    /// null, the result is Name "B", TravelSpeedXY unchanged, and NameOver null. Id, Type, Edition,
    /// IsBelmetoApproved, Version and the collections have no pending twin and are never touched
    /// here.
    /// </summary>
    public virtual void FixChanges()
    {
        // Each line tests only its own twin, so any mix of null and non-null twins is allowed and
        // one pending edit never affects another. Reference-typed twins are assigned directly,
        // while Nullable twins go through .Value, which the preceding null test keeps from
        // throwing.
        if (NameOver != null) Name = NameOver;
        if (TravelSpeedXYOver != null) TravelSpeedXY = TravelSpeedXYOver.Value;
        if (TravelSpeedZOver != null) TravelSpeedZ = TravelSpeedZOver.Value;
        if (AreaSizeXOver != null) AreaSizeX = AreaSizeXOver.Value;
        if (AreaSizeYOver != null) AreaSizeY = AreaSizeYOver.Value;
        if (AreaSizeZOver != null) AreaSizeZ = AreaSizeZOver.Value;
        if (HomeXPositionOver != null) HomeXPosition = HomeXPositionOver.Value;
        if (HomeYPositionOver != null) HomeYPosition = HomeYPositionOver.Value;
        if (HomeZPositionOver != null) HomeZPosition = HomeZPositionOver.Value;
        if (HasHeatedChamberOver != null) HasHeatedChamber = HasHeatedChamberOver.Value;
        // A twin holding 0 is still non-null, so HeatedChamberIndexOver 0 sets HeatedChamberIndex
        // to 0; only null skips the copy.
        if (HeatedChamberIndexOver != null) HeatedChamberIndex = HeatedChamberIndexOver.Value;
        if (ChamberHeatupSpeedOver != null) ChamberHeatupSpeed = ChamberHeatupSpeedOver.Value;
        if (HasHeatedTableOver != null) HasHeatedTable = HasHeatedTableOver.Value;
        if (TableHeatupSpeedOver != null) TableHeatupSpeed = TableHeatupSpeedOver.Value;
        if (AdditionalRetractOver != null) AdditionalRetract = AdditionalRetractOver.Value;
        if (DoUnretractBeforeToolChangeOver != null) DoUnretractBeforeToolChange = DoUnretractBeforeToolChangeOver.Value;
        if (ZLiftOnToolchangeOver != null) ZLiftOnToolchange = ZLiftOnToolchangeOver.Value;
        if (UseAccelerationsOver != null) UseAccelerations = UseAccelerationsOver.Value;
        if (Inset0AccelerationOver != null) Inset0Acceleration = Inset0AccelerationOver.Value;
        if (OverhangSolidInfillAccelerationOver != null) OverhangSolidInfillAcceleration = OverhangSolidInfillAccelerationOver.Value;
        if (InsetXPAccelerationOver != null) InsetXPAcceleration = InsetXPAccelerationOver.Value;
        if (SolidInfillAccelerationOver != null) SolidInfillAcceleration = SolidInfillAccelerationOver.Value;
        if (TopMostSolidInfillAccelerationOver != null) TopMostSolidInfillAcceleration = TopMostSolidInfillAccelerationOver.Value;
        if (TopIntermediateSolidInfillAccelerationOver != null) TopIntermediateSolidInfillAcceleration = TopIntermediateSolidInfillAccelerationOver.Value;
        if (BottomIntermediateSolidInfillAccelerationOver != null) BottomIntermediateSolidInfillAcceleration = BottomIntermediateSolidInfillAccelerationOver.Value;
        if (BottomMostSolidInfillAccelerationOver != null) BottomMostSolidInfillAcceleration = BottomMostSolidInfillAccelerationOver.Value;
        if (BridgeSolidInfillAccelerationOver != null) BridgeSolidInfillAcceleration = BridgeSolidInfillAccelerationOver.Value;
        if (BottomSolidInfillAccelerationOver != null) BottomSolidInfillAcceleration = BottomSolidInfillAccelerationOver.Value;
        if (CellularInfillAccelerationOver != null) CellularInfillAcceleration = CellularInfillAccelerationOver.Value;
        if (InsetXFAccelerationOver != null) InsetXFAcceleration = InsetXFAccelerationOver.Value;
        if (FiberInfillAccelerationOver != null) FiberInfillAcceleration = FiberInfillAccelerationOver.Value;
        if (WipeTowerAccelerationOver != null) WipeTowerAcceleration = WipeTowerAccelerationOver.Value;
        if (FiberPreparationAccelerationOver != null) FiberPreparationAcceleration = FiberPreparationAccelerationOver.Value;
        if (SkirtAccelerationOver != null) SkirtAcceleration = SkirtAccelerationOver.Value;
        if (BrimAccelerationOver != null) BrimAcceleration = BrimAccelerationOver.Value;
        if (SupportIslandAccelerationOver != null) SupportIslandAcceleration = SupportIslandAccelerationOver.Value;
        if (SupportIslandInterfaceAccelerationOver != null) SupportIslandInterfaceAcceleration = SupportIslandInterfaceAccelerationOver.Value;
        if (RegularAccelerationOver != null) RegularAcceleration = RegularAccelerationOver.Value;
        if (UseJerksOver != null) UseJerks = UseJerksOver.Value;
        if (Inset0JerkOver != null) Inset0Jerk = Inset0JerkOver.Value;
        if (RegularJerkOver != null) RegularJerk = RegularJerkOver.Value;
        if (KinematicsTypeOver != null) KinematicsType = KinematicsTypeOver.Value;
        if (BlocksBufferSizeOver != null) BlocksBufferSize = BlocksBufferSizeOver.Value;
        if (DefaultAccelerationRetractOver != null) DefaultAccelerationRetract = DefaultAccelerationRetractOver.Value;
        if (DefaultAccelerationXOver != null) DefaultAccelerationX = DefaultAccelerationXOver.Value;
        if (DefaultAccelerationYOver != null) DefaultAccelerationY = DefaultAccelerationYOver.Value;
        if (DefaultAccelerationZOver != null) DefaultAccelerationZ = DefaultAccelerationZOver.Value;
        if (DefaultAccelerationEOver != null) DefaultAccelerationE = DefaultAccelerationEOver.Value;
        if (DefaultJerkXOver != null) DefaultJerkX = DefaultJerkXOver.Value;
        if (DefaultJerkYOver != null) DefaultJerkY = DefaultJerkYOver.Value;
        if (DefaultJerkZOver != null) DefaultJerkZ = DefaultJerkZOver.Value;
        if (DefaultJerkEOver != null) DefaultJerkE = DefaultJerkEOver.Value;
        if (PostprocessorTypeOver != null) PostprocessorType = PostprocessorTypeOver.Value;
        if (UseRelativeExtrusionDistancesOver != null) UseRelativeExtrusionDistances = UseRelativeExtrusionDistancesOver.Value;
        if (StartGCodeOver != null) StartGCode = StartGCodeOver;
        if (EndGCodeOver != null) EndGCode = EndGCodeOver;
        if (DescriptionOver != null) Description = DescriptionOver;
        if (GCodeBeforeExtruderChangeOver != null) GCodeBeforeExtruderChange = GCodeBeforeExtruderChangeOver;
        if (GCodeAfterExtruderChangeOver != null) GCodeAfterExtruderChange = GCodeAfterExtruderChangeOver;

        // ResetChanges has to run after the copies: run first, it would null every twin and
        // nothing would be committed. Because ResetChanges is virtual, an override in a derived
        // class is what runs here.
        ResetChanges();
    }

    /// <summary>
    /// Discards every pending edit by setting each twin to null, leaving the committed values as
    /// they were. Called directly, it drops staged edits; FixChanges calls it to finish a commit.
    /// Calling it twice, or with no edits pending, changes nothing.
    /// </summary>
    public virtual void ResetChanges()
    {
        // Each twin cleared here matches one line in FixChanges and one entry in
        // OverPropertyNames, in the same order. A new setting pair needs a line in all three
        // places, plus parameters in the public constructor and an entry in Create; otherwise its
        // edits never commit, never clear, or are missing from the name list.
        NameOver = null;
        TravelSpeedXYOver = null;
        TravelSpeedZOver = null;
        AreaSizeXOver = null;
        AreaSizeYOver = null;
        AreaSizeZOver = null;
        HomeXPositionOver = null;
        HomeYPositionOver = null;
        HomeZPositionOver = null;
        HasHeatedChamberOver = null;
        HeatedChamberIndexOver = null;
        ChamberHeatupSpeedOver = null;
        HasHeatedTableOver = null;
        TableHeatupSpeedOver = null;
        AdditionalRetractOver = null;
        DoUnretractBeforeToolChangeOver = null;
        ZLiftOnToolchangeOver = null;
        UseAccelerationsOver = null;
        Inset0AccelerationOver = null;
        OverhangSolidInfillAccelerationOver = null;
        InsetXPAccelerationOver = null;
        SolidInfillAccelerationOver = null;
        TopMostSolidInfillAccelerationOver = null;
        TopIntermediateSolidInfillAccelerationOver = null;
        BottomIntermediateSolidInfillAccelerationOver = null;
        BottomMostSolidInfillAccelerationOver = null;
        BridgeSolidInfillAccelerationOver = null;
        BottomSolidInfillAccelerationOver = null;
        CellularInfillAccelerationOver = null;
        InsetXFAccelerationOver = null;
        FiberInfillAccelerationOver = null;
        WipeTowerAccelerationOver = null;
        FiberPreparationAccelerationOver = null;
        SkirtAccelerationOver = null;
        BrimAccelerationOver = null;
        SupportIslandAccelerationOver = null;
        SupportIslandInterfaceAccelerationOver = null;
        RegularAccelerationOver = null;
        UseJerksOver = null;
        Inset0JerkOver = null;
        RegularJerkOver = null;
        KinematicsTypeOver = null;
        BlocksBufferSizeOver = null;
        DefaultAccelerationRetractOver = null;
        DefaultAccelerationXOver = null;
        DefaultAccelerationYOver = null;
        DefaultAccelerationZOver = null;
        DefaultAccelerationEOver = null;
        DefaultJerkXOver = null;
        DefaultJerkYOver = null;
        DefaultJerkZOver = null;
        DefaultJerkEOver = null;
        PostprocessorTypeOver = null;
        UseRelativeExtrusionDistancesOver = null;
        StartGCodeOver = null;
        EndGCodeOver = null;
        DescriptionOver = null;
        GCodeBeforeExtruderChangeOver = null;
        GCodeAfterExtruderChangeOver = null;
    }
    
    #endregion

    #region Static functions
    /// <summary>
    /// Builds a new profile from the defaults in PrinterLimits, with a fresh Guid and no pending
    /// changes, since every Over property stays null. The object initializer can set the
    /// private-init Edition and IsBelmetoApproved only because it runs inside this class. A new
    /// PrinterLimits is built on each call.
    /// </summary>
    public static Printer Create()
    {
        // Each DefaultValue is read once per property. ZLiftOnToolchange reads
        // limits.ZLiftOnToolChange, the one place where the names on the two sides differ in
        // casing.
        var limits = new PrinterLimits();
        // Type is absent from the initializer and stays 0, and Slots, ExtruderPs, ExtruderCs and
        // SettingSets stay empty. IsBelmetoApproved is set to false explicitly rather than taken
        // from limits.
        return new Printer(Guid.NewGuid())
        {
            IsBelmetoApproved = false,
            Version = limits.Version.DefaultValue,
            Edition = limits.Edition.DefaultValue,
            Name = limits.Name.DefaultValue,
            TravelSpeedXY = limits.TravelSpeedXY.DefaultValue,
            TravelSpeedZ = limits.TravelSpeedZ.DefaultValue,
            AreaSizeX = limits.AreaSizeX.DefaultValue,
            AreaSizeY = limits.AreaSizeY.DefaultValue,
            AreaSizeZ = limits.AreaSizeZ.DefaultValue,
            HomeXPosition = limits.HomeXPosition.DefaultValue,
            HomeYPosition = limits.HomeYPosition.DefaultValue,
            HomeZPosition = limits.HomeZPosition.DefaultValue,
            HasHeatedChamber = limits.HasHeatedChamber.DefaultValue,
            HeatedChamberIndex = limits.HeatedChamberIndex.DefaultValue,
            ChamberHeatupSpeed = limits.ChamberHeatupSpeed.DefaultValue,
            HasHeatedTable = limits.HasHeatedTable.DefaultValue,
            TableHeatupSpeed = limits.TableHeatupSpeed.DefaultValue,
            AdditionalRetract = limits.AdditionalRetract.DefaultValue,
            DoUnretractBeforeToolChange = limits.DoUnretractBeforeToolChange.DefaultValue,
            ZLiftOnToolchange = limits.ZLiftOnToolChange.DefaultValue,
            UseAccelerations = limits.UseAccelerations.DefaultValue,
            Inset0Acceleration = limits.Inset0Acceleration.DefaultValue,
            OverhangSolidInfillAcceleration = limits.OverhangSolidInfillAcceleration.DefaultValue,
            InsetXPAcceleration = limits.InsetXPAcceleration.DefaultValue,
            SolidInfillAcceleration = limits.SolidInfillAcceleration.DefaultValue,
            TopMostSolidInfillAcceleration = limits.TopMostSolidInfillAcceleration.DefaultValue,
            TopIntermediateSolidInfillAcceleration = limits.TopIntermediateSolidInfillAcceleration.DefaultValue,
            BottomIntermediateSolidInfillAcceleration = limits.BottomIntermediateSolidInfillAcceleration.DefaultValue,
            BottomMostSolidInfillAcceleration = limits.BottomMostSolidInfillAcceleration.DefaultValue,
            BridgeSolidInfillAcceleration = limits.BridgeSolidInfillAcceleration.DefaultValue,
            BottomSolidInfillAcceleration = limits.BottomSolidInfillAcceleration.DefaultValue,
            CellularInfillAcceleration = limits.CellularInfillAcceleration.DefaultValue,
            InsetXFAcceleration = limits.InsetXFAcceleration.DefaultValue,
            FiberInfillAcceleration = limits.FiberInfillAcceleration.DefaultValue,
            WipeTowerAcceleration = limits.WipeTowerAcceleration.DefaultValue,
            FiberPreparationAcceleration = limits.FiberPreparationAcceleration.DefaultValue,
            SkirtAcceleration = limits.SkirtAcceleration.DefaultValue,
            BrimAcceleration = limits.BrimAcceleration.DefaultValue,
            SupportIslandAcceleration = limits.SupportIslandAcceleration.DefaultValue,
            SupportIslandInterfaceAcceleration = limits.SupportIslandInterfaceAcceleration.DefaultValue,
            RegularAcceleration = limits.RegularAcceleration.DefaultValue,
            UseJerks = limits.UseJerks.DefaultValue,
            Inset0Jerk = limits.Inset0Jerk.DefaultValue,
            RegularJerk = limits.RegularJerk.DefaultValue,
            KinematicsType = limits.KinematicsType.DefaultValue,
            BlocksBufferSize = limits.BlocksBufferSize.DefaultValue,
            DefaultAccelerationRetract = limits.DefaultAccelerationRetract.DefaultValue,
            DefaultAccelerationX = limits.DefaultAccelerationX.DefaultValue,
            DefaultAccelerationY = limits.DefaultAccelerationY.DefaultValue,
            DefaultAccelerationZ = limits.DefaultAccelerationZ.DefaultValue,
            DefaultAccelerationE = limits.DefaultAccelerationE.DefaultValue,
            DefaultJerkX = limits.DefaultJerkX.DefaultValue,
            DefaultJerkY = limits.DefaultJerkY.DefaultValue,
            DefaultJerkZ = limits.DefaultJerkZ.DefaultValue,
            DefaultJerkE = limits.DefaultJerkE.DefaultValue,
            PostprocessorType = limits.PostprocessorType.DefaultValue,
            UseRelativeExtrusionDistances = limits.UseRelativeExtrusionDistances.DefaultValue,
            StartGCode = limits.StartGCode.DefaultValue,
            EndGCode = limits.EndGCode.DefaultValue,
            Description = limits.Description.DefaultValue,
            GCodeBeforeExtruderChange = limits.GCodeBeforeExtruderChange.DefaultValue,
            GCodeAfterExtruderChange = limits.GCodeAfterExtruderChange.DefaultValue
        };
    }

    /// <summary>
    /// Lists, as strings, the C# names of every Over property declared above, once each and in the
    /// same order as FixChanges and ResetChanges. Because the field is static readonly, the
    /// reference cannot be replaced, but the List contents can still be changed through Add or
    /// Remove, and any such change is seen by every user of Printer.
    /// </summary>
    public static readonly List<string> OverPropertyNames =
    [
        "NameOver",
        "TravelSpeedXYOver",
        "TravelSpeedZOver",
        "AreaSizeXOver",
        "AreaSizeYOver",
        "AreaSizeZOver",
        "HomeXPositionOver",
        "HomeYPositionOver",
        "HomeZPositionOver",
        "HasHeatedChamberOver",
        "HeatedChamberIndexOver",
        "ChamberHeatupSpeedOver",
        "HasHeatedTableOver",
        "TableHeatupSpeedOver",
        "AdditionalRetractOver",
        "DoUnretractBeforeToolChangeOver",
        "ZLiftOnToolchangeOver",
        "UseAccelerationsOver",
        "Inset0AccelerationOver",
        "OverhangSolidInfillAccelerationOver",
        "InsetXPAccelerationOver",
        "SolidInfillAccelerationOver",
        "TopMostSolidInfillAccelerationOver",
        "TopIntermediateSolidInfillAccelerationOver",
        "BottomIntermediateSolidInfillAccelerationOver",
        "BottomMostSolidInfillAccelerationOver",
        "BridgeSolidInfillAccelerationOver",
        "BottomSolidInfillAccelerationOver",
        "CellularInfillAccelerationOver",
        "InsetXFAccelerationOver",
        "FiberInfillAccelerationOver",
        "WipeTowerAccelerationOver",
        "FiberPreparationAccelerationOver",
        "SkirtAccelerationOver",
        "BrimAccelerationOver",
        "SupportIslandAccelerationOver",
        "SupportIslandInterfaceAccelerationOver",
        "RegularAccelerationOver",
        "UseJerksOver",
        "Inset0JerkOver",
        "RegularJerkOver",
        "KinematicsTypeOver",
        "BlocksBufferSizeOver",
        "DefaultAccelerationRetractOver",
        "DefaultAccelerationXOver",
        "DefaultAccelerationYOver",
        "DefaultAccelerationZOver",
        "DefaultAccelerationEOver",
        "DefaultJerkXOver",
        "DefaultJerkYOver",
        "DefaultJerkZOver",
        "DefaultJerkEOver",
        "PostprocessorTypeOver",
        "UseRelativeExtrusionDistancesOver",
        "StartGCodeOver",
        "EndGCodeOver",
        "DescriptionOver",
        "GCodeBeforeExtruderChangeOver",
        "GCodeAfterExtruderChangeOver"
    ];
    #endregion
}
