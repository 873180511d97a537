/*
 * Printer holds one printer settings profile in which each setting is stored as a base value plus
 * an override. Create builds a new profile with a fresh Guid, Edition.Printer and an approval flag
 * of false. It takes every base value from the DefaultValue members of a new PrinterLimits and
 * leaves every override null. FixChanges copies each set override into its base value and then
 * calls ResetChanges, which nulls all 39 overrides. Calling ResetChanges on its own discards
 * pending overrides and keeps the base values. OverPropertyNames names the same 39 override
 * properties as strings, and Slots, ExtruderPs and ExtruderCs start as empty lists.
 */
using Aura2.Aura.Models.Enums;
using Aura2.Aura.Models.Limits;
using System;
using System.Collections.Generic;

namespace Aura2.Aura.Models.Entities;

/// <summary>
/// One printer settings profile. Nearly every setting is a pair: a base value and a nullable "Over"
/// twin. A null twin means no override, and the base value applies. Id, Edition, IsBelmetoApproved
/// and Version have no twin, so FixChanges, ResetChanges and OverPropertyNames never touch them.
/// </summary>
public class Printer : ISetting
{
    /// <summary>
    /// Id has no setter, so only a constructor can assign it. The protected parameterless
    /// constructor leaves it unassigned unless a derived type overrides this virtual getter.
    /// </summary>
    public virtual Guid Id { get; }
    /// <summary>
    /// Edition has a private init accessor and is not virtual, so code outside the class cannot
    /// change it once the instance exists. Create always sets it to Edition.Printer.
    /// </summary>
    public Edition Edition { get; private init; }
    /// <summary>
    /// The approval flag is also init-only with a private accessor. Create always passes false, so
    /// a true value can only come in through the public constructor's argument.
    /// </summary>
    public virtual bool IsBelmetoApproved { get; private init; }


    /// <summary>
    /// Version has a public setter and Create seeds it from limits.Version.DefaultValue. No method
    /// of this class changes it after that.
    /// </summary>
    public virtual int Version { get; set; }


    /// <summary>
    /// Name is declared non-nullable, and Create fills it from limits.Name.DefaultValue.
    /// </summary>
    public virtual string Name { get; set; }
    /// <summary>
    /// String twins mark "no override" with null, so FixChanges tests them with != null. The
    /// value-type twins below are Nullable&lt;T&gt; and are tested with HasValue instead.
    /// </summary>
    public virtual string? NameOver { get; set; }


    public virtual int TravelSpeedXY { get; set; }
    /// <summary>
    /// Example: with TravelSpeedXY = 100 and TravelSpeedXYOver = 150, FixChanges leaves
    /// TravelSpeedXY = 150 and TravelSpeedXYOver = null. ResetChanges on its own would leave
    /// TravelSpeedXY = 100 and the override null.
    /// </summary>
    public virtual int? TravelSpeedXYOver { get; set; }


    public virtual int TravelSpeedZ { get; set; }
    public virtual int? TravelSpeedZOver { get; set; }


    public virtual double AreaSizeX { get; set; }
    /// <summary>
    /// Area sizes and home positions are doubles, so their twins are double? and keep fractional
    /// values when FixChanges copies them.
    /// </summary>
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


    public virtual bool HasHeatedChamber { get; set; }
    /// <summary>
    /// For bool twins, false counts as a real override, not "unset". If HasHeatedChamberOver is
    /// false, FixChanges copies it and HasHeatedChamber becomes false. Only null means no override.
    /// </summary>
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


    public virtual double ZLiftOnToolchange { get; set; }
    public virtual double? ZLiftOnToolchangeOver { get; set; }


    public virtual bool UseAccelerations { get; set; }
    public virtual bool? UseAccelerationsOver { get; set; }


    /// <summary>
    /// Inset0Acceleration and RegularAcceleration are ints, while the DefaultAcceleration settings
    /// further down are doubles. Their override twins differ in the same way, so a fractional value
    /// needs an explicit conversion before it can go into an int twin.
    /// </summary>
    public virtual int Inset0Acceleration { get; set; }
    public virtual int? Inset0AccelerationOver { get; set; }


    public virtual int RegularAcceleration { get; set; }
    public virtual int? RegularAccelerationOver { get; set; }


    public virtual bool UseJerks { get; set; }
    public virtual bool? UseJerksOver { get; set; }


    public virtual int Inset0Jerk { get; set; }
    public virtual int? Inset0JerkOver { get; set; }


    public virtual int RegularJerk { get; set; }
    public virtual int? RegularJerkOver { get; set; }


    public virtual KinematicsType KinematicsType { get; set; }
    /// <summary>
    /// The twin is a nullable enum, so any assigned KinematicsType value counts as an override and
    /// only null means there is none.
    /// </summary>
    public virtual KinematicsType? KinematicsTypeOver { get; set; }


    public virtual int BlocksBufferSize { get; set; }
    public virtual int? BlocksBufferSizeOver { get; set; }


    /// <summary>
    /// The retract and per-axis default accelerations and jerks are separate double pairs. Each is
    /// copied and cleared on its own, so overriding one axis leaves the others at their base
    /// values.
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
    /// <summary>
    /// PostprocessorTypeOver works like the other enum twin: any assigned value replaces
    /// PostprocessorType when FixChanges runs.
    /// </summary>
    public virtual PostprocessorType? PostprocessorTypeOver { get; set; }


    public virtual bool UseRelativeExtrusionDistances { get; set; }
    public virtual bool? UseRelativeExtrusionDistancesOver { get; set; }


    /// <summary>
    /// A non-null StartGCodeOver replaces StartGCode as a whole in FixChanges; the two texts are
    /// never merged. The same holds for EndGCode and Description.
    /// </summary>
    public virtual string StartGCode { get; set; }
    public virtual string? StartGCodeOver { get; set; }


    public virtual string EndGCode { get; set; }
    public virtual string? EndGCodeOver { get; set; }


    public virtual string Description { get; set; }
    public virtual string? DescriptionOver { get; set; }



    //nav props
    public IEnumerable<Slot> Slots { get; set; } = new List<Slot>();
    /// <summary>
    /// Slots and the two collections here are set to empty List instances by their initialisers, so
    /// a new Printer yields nothing when enumerated instead of throwing. Assigning null to one of
    /// them removes that guarantee for that instance.
    /// </summary>
    public IEnumerable<ExtruderP> ExtruderPs { get; set; } = new List<ExtruderP>();
    public IEnumerable<ExtruderC> ExtruderCs { get; set; } = new List<ExtruderC>();



    #region constructors
    //никогда не вызывать напрямую во внешнем по ушедшлым поколениям коде
    protected Printer()
    { }

    /// <summary>
    /// The public constructor copies each argument straight into its property without checking it
    /// against PrinterLimits. Limits are read only in Create, so callers of this constructor must
    /// supply values that are already acceptable. Pairs are passed base value first, then override.
    /// </summary>
    public Printer(
        Guid id,
        Edition edition,
        bool isBelmetoApproved,
        int version,
        string name,
        string? nameOver,
        int travelSpeedXY,
        int? travelSpeedXYOver,
        int travelSpeedZ,
        int? travelSpeedZOver,
        double areaSizeX,
        double? areaSizeXOver,
        double areaSizeY,
        double? areaSizeYOver,
        double areaSizeZ,
        double? areaSizeZOver,
        double homeXPosition,
        double? homeXPositionOver,
        double homeYPosition,
        double? homeYPositionOver,
        double homeZPosition,
        double? homeZPositionOver,
        bool hasHeatedChamber,
        bool? hasHeatedChamberOver,
        int heatedChamberIndex,
        int? heatedChamberIndexOver,
        double chamberHeatupSpeed,
        double? chamberHeatupSpeedOver,
        bool hasHeatedTable,
        bool? hasHeatedTableOver,
        double tableHeatupSpeed,
        double? tableHeatupSpeedOver,
        double additionalRetract,
        double? additionalRetractOver,
        bool doUnretractBeforeToolChange,
        bool? doUnretractBeforeToolChangeOver,
        double zLiftOnToolchange,
        double? zLiftOnToolchangeOver,
        bool useAccelerations,
        bool? useAccelerationsOver,
        int inset0Acceleration,
        int? inset0AccelerationOver,
        int regularAcceleration,
        int? regularAccelerationOver,
        bool useJerks,
        bool? useJerksOver,
        int inset0Jerk,
        int? inset0JerkOver,
        int regularJerk,
        int? regularJerkOver,
        KinematicsType kinematicsType,
        KinematicsType? kinematicsTypeOver,
        int blocksBufferSize,
        int? blocksBufferSizeOver,
        double defaultAccelerationRetract,
        double? defaultAccelerationRetractOver,
        double defaultAccelerationX,
        double? defaultAccelerationXOver,
        double defaultAccelerationY,
        double? defaultAccelerationYOver,
        double defaultAccelerationZ,
        double? defaultAccelerationZOver,
        double defaultAccelerationE,
        double? defaultAccelerationEOver,
        double defaultJerkX,
        double? defaultJerkXOver,
        double defaultJerkY,
        double? defaultJerkYOver,
        double defaultJerkZ,
        double? defaultJerkZOver,
        double defaultJerkE,
        double? defaultJerkEOver,
        PostprocessorType postprocessorType,
        PostprocessorType? postprocessorTypeOver,
        bool useRelativeExtrusionDistances,
        bool? useRelativeExtrusionDistancesOver,
        string startGCode,
        string? startGCodeOver,
        string endGCode,
        string? endGCodeOver,
        string description,
        string? descriptionOver
    )
    {
        // When adding a setting, add its pair here and in the parameter list, FixChanges,
        // ResetChanges, Create and OverPropertyNames. None of these builds its set of settings
        // from the others, so any place left out silently misses the new pair.
        Id = id;
        Edition = edition;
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
    }

    /// <summary>
    /// Only Id is set here, and every other property keeps its type default. The navigation lists
    /// still become empty lists, because property initialisers run for any constructor that does
    /// not chain to another.
    /// </summary>
    private Printer(Guid id)
    {
        Id = id;
    }
    #endregion

    #region methods

    #region AutoChanges

    /// <summary>
    /// Переносит перезаписанные значения в основные настройки и сбрасывает перезаписи
    /// </summary>
    public virtual void FixChanges()
    {
        // A pair is copied only when its override holds a value, so settings without an override
        // keep their base values. All copies must finish before the ResetChanges call at the end;
        // otherwise the overrides would be nulled before they were read.
        if (NameOver != null)
        {
            Name = NameOver;
        }
        // From here to the string checks near the end, each branch reads .Value only after
        // HasValue is confirmed, so a null twin never throws.
        if (TravelSpeedXYOver.HasValue)
        {
            TravelSpeedXY = TravelSpeedXYOver.Value;
        }
        if (TravelSpeedZOver.HasValue)
        {
            TravelSpeedZ = TravelSpeedZOver.Value;
        }
        if (AreaSizeXOver.HasValue)
        {
            AreaSizeX = AreaSizeXOver.Value;
        }
        if (AreaSizeYOver.HasValue)
        {
            AreaSizeY = AreaSizeYOver.Value;
        }
        if (AreaSizeZOver.HasValue)
        {
            AreaSizeZ = AreaSizeZOver.Value;
        }
        if (HomeXPositionOver.HasValue)
        {
            HomeXPosition = HomeXPositionOver.Value;
        }
        if (HomeYPositionOver.HasValue)
        {
            HomeYPosition = HomeYPositionOver.Value;
        }
        if (HomeZPositionOver.HasValue)
        {
            HomeZPosition = HomeZPositionOver.Value;
        }
        if (HasHeatedChamberOver.HasValue)
        {
            HasHeatedChamber = HasHeatedChamberOver.Value;
        }
        if (HeatedChamberIndexOver.HasValue)
        {
            HeatedChamberIndex = HeatedChamberIndexOver.Value;
        }
        if (ChamberHeatupSpeedOver.HasValue)
        {
            ChamberHeatupSpeed = ChamberHeatupSpeedOver.Value;
        }
        if (HasHeatedTableOver.HasValue)
        {
            HasHeatedTable = HasHeatedTableOver.Value;
        }
        if (TableHeatupSpeedOver.HasValue)
        {
            TableHeatupSpeed = TableHeatupSpeedOver.Value;
        }
        if (AdditionalRetractOver.HasValue)
        {
            AdditionalRetract = AdditionalRetractOver.Value;
        }
        if (DoUnretractBeforeToolChangeOver.HasValue)
        {
            DoUnretractBeforeToolChange = DoUnretractBeforeToolChangeOver.Value;
        }
        if (ZLiftOnToolchangeOver.HasValue)
        {
            ZLiftOnToolchange = ZLiftOnToolchangeOver.Value;
        }
        if (UseAccelerationsOver.HasValue)
        {
            UseAccelerations = UseAccelerationsOver.Value;
        }
        if (Inset0AccelerationOver.HasValue)
        {
            Inset0Acceleration = Inset0AccelerationOver.Value;
        }
        if (RegularAccelerationOver.HasValue)
        {
            RegularAcceleration = RegularAccelerationOver.Value;
        }
        if (UseJerksOver.HasValue)
        {
            UseJerks = UseJerksOver.Value;
        }
        if (Inset0JerkOver.HasValue)
        {
            Inset0Jerk = Inset0JerkOver.Value;
        }
        if (RegularJerkOver.HasValue)
        {
            RegularJerk = RegularJerkOver.Value;
        }
        // Enum overrides are copied as they are; FixChanges does no range check on them.
        if (KinematicsTypeOver.HasValue)
        {
            KinematicsType = KinematicsTypeOver.Value;
        }
        if (BlocksBufferSizeOver.HasValue)
        {
            BlocksBufferSize = BlocksBufferSizeOver.Value;
        }
        if (DefaultAccelerationRetractOver.HasValue)
        {
            DefaultAccelerationRetract = DefaultAccelerationRetractOver.Value;
        }
        if (DefaultAccelerationXOver.HasValue)
        {
            DefaultAccelerationX = DefaultAccelerationXOver.Value;
        }
        if (DefaultAccelerationYOver.HasValue)
        {
            DefaultAccelerationY = DefaultAccelerationYOver.Value;
        }
        if (DefaultAccelerationZOver.HasValue)
        {
            DefaultAccelerationZ = DefaultAccelerationZOver.Value;
        }
        if (DefaultAccelerationEOver.HasValue)
        {
            DefaultAccelerationE = DefaultAccelerationEOver.Value;
        }
        if (DefaultJerkXOver.HasValue)
        {
            DefaultJerkX = DefaultJerkXOver.Value;
        }
        if (DefaultJerkYOver.HasValue)
        {
            DefaultJerkY = DefaultJerkYOver.Value;
        }
        if (DefaultJerkZOver.HasValue)
        {
            DefaultJerkZ = DefaultJerkZOver.Value;
        }
        if (DefaultJerkEOver.HasValue)
        {
            DefaultJerkE = DefaultJerkEOver.Value;
        }
        if (PostprocessorTypeOver.HasValue)
        {
            PostprocessorType = PostprocessorTypeOver.Value;
        }
        if (UseRelativeExtrusionDistancesOver.HasValue)
        {
            UseRelativeExtrusionDistances = UseRelativeExtrusionDistancesOver.Value;
        }
        // The last three pairs are strings and use the same null test as NameOver at the top, not
        // HasValue.
        if (StartGCodeOver != null)
        {
            StartGCode = StartGCodeOver;
        }
        if (EndGCodeOver != null)
        {
            EndGCode = EndGCodeOver;
        }
        if (DescriptionOver != null)
        {
            Description = DescriptionOver;
        }
        // Clearing runs last and nulls all 39 twins, including those that were already null.
        // Afterwards the base values hold the effective settings. Example: HomeZPositionOver = 5.0
        // becomes HomeZPosition = 5.0 with HomeZPositionOver = null.
        ResetChanges();
    }

    /// <summary>
    /// Помечает наследуемые настройки как не перезаписанные для сохранения в БД
    /// </summary>
    public virtual void ResetChanges()
    {
        // Base values and navigation collections are left untouched, so calling this without
        // FixChanges reverts the profile to its base settings. A second call changes nothing,
        // since every twin is already null.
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
    }
    #endregion

    #endregion

    #region factory methods
    /// <summary>
    /// Создает новый принтер без сохранения в БД
    /// </summary>
    public static Printer Create()
    {
        // A new PrinterLimits is created on every call, and only the DefaultValue of each of its
        // settings is read here.
        var limits = new PrinterLimits();

#pragma warning disable CS0162
        // New profiles always start unapproved.
        var isAprv = false;
#pragma warning restore CS0162

        // Named arguments free the order here (nameOver comes before name), but each parameter is
        // still given exactly once. Every override argument is null, so Create().FixChanges()
        // changes no base value.
        var res = new Printer(
            id: Guid.NewGuid(),
            edition: Edition.Printer,
            isBelmetoApproved: isAprv,


            version: limits.Version.DefaultValue,
            nameOver: null,
            name: limits.Name.DefaultValue,
            travelSpeedXY: limits.TravelSpeedXY.DefaultValue,
            travelSpeedXYOver: null,
            travelSpeedZ: limits.TravelSpeedZ.DefaultValue,
            travelSpeedZOver: null,
            areaSizeX: limits.AreaSizeX.DefaultValue,
            areaSizeXOver: null,
            areaSizeY: limits.AreaSizeY.DefaultValue,
            areaSizeYOver: null,
            areaSizeZ: limits.AreaSizeZ.DefaultValue,
            areaSizeZOver: null,
            homeXPosition: limits.HomeXPosition.DefaultValue,
            homeXPositionOver: null,
            homeYPosition: limits.HomeYPosition.DefaultValue,
            homeYPositionOver: null,
            homeZPosition: limits.HomeZPosition.DefaultValue,
            homeZPositionOver: null,
            hasHeatedChamber: limits.HasHeatedChamber.DefaultValue,
            hasHeatedChamberOver: null,
            heatedChamberIndex: limits.HeatedChamberIndex.DefaultValue,
            heatedChamberIndexOver: null,
            chamberHeatupSpeed: limits.ChamberHeatupSpeed.DefaultValue,
            chamberHeatupSpeedOver: null,
            hasHeatedTable: limits.HasHeatedTable.DefaultValue,
            hasHeatedTableOver: null,
            tableHeatupSpeed: limits.TableHeatupSpeed.DefaultValue,
            tableHeatupSpeedOver: null,
            additionalRetract: limits.AdditionalRetract.DefaultValue,
            additionalRetractOver: null,
            doUnretractBeforeToolChange: limits.DoUnretractBeforeToolChange.DefaultValue,
            doUnretractBeforeToolChangeOver: null,
            zLiftOnToolchange: limits.ZLiftOnToolChange.DefaultValue,
            zLiftOnToolchangeOver: null,
            useAccelerations: limits.UseAccelerations.DefaultValue,
            useAccelerationsOver: null,
            inset0Acceleration: limits.Inset0Acceleration.DefaultValue,
            inset0AccelerationOver: null,
            regularAcceleration: limits.RegularAcceleration.DefaultValue,
            regularAccelerationOver: null,
            useJerks: limits.UseJerks.DefaultValue,
            useJerksOver: null,
            inset0Jerk: limits.Inset0Jerk.DefaultValue,
            inset0JerkOver: null,
            regularJerk: limits.RegularJerk.DefaultValue,
            regularJerkOver: null,
            kinematicsType: limits.KinematicsType.DefaultValue,
            kinematicsTypeOver: null,
            blocksBufferSize: limits.BlocksBufferSize.DefaultValue,
            blocksBufferSizeOver: null,
            defaultAccelerationRetract: limits.DefaultAccelerationRetract.DefaultValue,
            defaultAccelerationRetractOver: null,
            defaultAccelerationX: limits.DefaultAccelerationX.DefaultValue,
            defaultAccelerationXOver: null,
            defaultAccelerationY: limits.DefaultAccelerationY.DefaultValue,
            defaultAccelerationYOver: null,
            defaultAccelerationZ: limits.DefaultAccelerationZ.DefaultValue,
            defaultAccelerationZOver: null,
            defaultAccelerationE: limits.DefaultAccelerationE.DefaultValue,
            defaultAccelerationEOver: null,
            defaultJerkX: limits.DefaultJerkX.DefaultValue,
            defaultJerkXOver: null,
            defaultJerkY: limits.DefaultJerkY.DefaultValue,
            defaultJerkYOver: null,
            defaultJerkZ: limits.DefaultJerkZ.DefaultValue,
            defaultJerkZOver: null,
            defaultJerkE: limits.DefaultJerkE.DefaultValue,
            defaultJerkEOver: null,
            postprocessorType: limits.PostprocessorType.DefaultValue,
            postprocessorTypeOver: null,
            useRelativeExtrusionDistances: limits.UseRelativeExtrusionDistances.DefaultValue,
            useRelativeExtrusionDistancesOver: null,
            startGCode: limits.StartGCode.DefaultValue,
            startGCodeOver: null,
            endGCode: limits.EndGCode.DefaultValue,
            endGCodeOver: null,
            description: limits.Description.DefaultValue,
            descriptionOver: null
        );
        // Each call draws its own Guid through Guid.NewGuid, so two created profiles get separate
        // Ids.
        return res;
    }
    #endregion
    #region PropertyNames
    /// <summary>
    /// The names are plain string literals in the same order as the twin declarations. Renaming an
    /// override property without editing this list breaks any lookup by name without a compile
    /// error. static readonly fixes only the reference: the List itself can still be changed by any
    /// caller, and such a change is seen everywhere the list is used.
    /// </summary>
    public static readonly List<string> OverPropertyNames = new()
    {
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
        "DescriptionOver"
    };
    #endregion
}
