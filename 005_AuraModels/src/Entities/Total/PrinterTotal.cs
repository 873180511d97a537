/*
 * Builds one read-only view of a Printer's settings. For each setting, the public constructor
 * takes the printer's matching value ending in Over when it is non-null, and otherwise the plain
 * value. Every property is get-only and is assigned only in that constructor, so an instance does
 * not change after it is built. The protected parameterless constructor assigns nothing, so a
 * derived class must override the virtual properties it needs; the non-virtual ones keep their
 * type defaults. Only the two extruder-change G-code strings fall back further, to an empty
 * string.
 */
namespace Aura.Models.Entities.Total;

/// <summary>
/// Consumers read the resolved values from here instead of choosing between the two printer fields
/// themselves.
/// </summary>
public class PrinterTotal
{
    // Basic parameters
    public string Name { get; }
    /// <summary>
    /// A derived class that overrides a virtual property replaces the value the public constructor
    /// stored for it, because the override no longer reads the auto-property's backing field.
    /// </summary>
    public virtual int TravelSpeedXY { get; }
    public virtual int TravelSpeedZ { get; }
    public double AreaSizeX { get; }
    public double AreaSizeY { get; }
    public double AreaSizeZ { get; }
    public virtual double HomeXPosition { get; }
    public virtual double HomeYPosition { get; }
    public virtual double HomeZPosition { get; }
    /// <summary>
    /// If both the Over value and the base value are false, the chamber is reported as absent, even
    /// when HeatedChamberIndex or ChamberHeatupSpeed hold non-zero values.
    /// </summary>
    public virtual bool HasHeatedChamber { get; }
    public virtual int HeatedChamberIndex { get; }
    public virtual double ChamberHeatupSpeed { get; }
    public virtual bool HasHeatedTable { get; }
    public virtual double TableHeatupSpeed { get; }
    /// <summary>
    /// AdditionalRetract is virtual, unlike DoUnretractBeforeToolChange and ZLiftOnToolchange, so
    /// only AdditionalRetract can be replaced by a derived class.
    /// </summary>
    public virtual double AdditionalRetract { get ; }
    public bool DoUnretractBeforeToolChange { get; }
    public double ZLiftOnToolchange { get; }

    // Accelerations
    public virtual bool UseAccelerations { get; }
    public int   Inset0Acceleration { get; }
    public int   OverhangSolidInfillAcceleration { get; }
    public int   InsetXPAcceleration { get; }
    public int   SolidInfillAcceleration { get; }
    public int   TopMostSolidInfillAcceleration { get; }
    public int   TopIntermediateSolidInfillAcceleration { get; }
    public int   BottomIntermediateSolidInfillAcceleration { get; }
    public int   BottomMostSolidInfillAcceleration { get; }
    public int   BridgeSolidInfillAcceleration { get; }
    public int   BottomSolidInfillAcceleration { get; }
    public int   CellularInfillAcceleration { get; }
    public int   InsetXFAcceleration { get; }
    public int   FiberInfillAcceleration { get; }
    public int   WipeTowerAcceleration { get; }
    public int   FiberPreparationAcceleration { get; }
    public int   SkirtAcceleration { get; }
    public int   BrimAcceleration { get; }
    public int   SupportIslandAcceleration { get; }
    public int   SupportIslandInterfaceAcceleration { get; }
    public int   RegularAcceleration { get; }

    // Jerks
    public virtual bool UseJerks { get; }
    public int   Inset0Jerk { get; }
    public int   RegularJerk { get; }

    // Firmware parameters
    public Aura2.Aura.Models.Enums.KinematicsType KinematicsType { get; }
    /// <summary>
    /// The firmware values in this group are non-virtual. On an instance built with the protected
    /// constructor, they read as 0 or as the enum's default member.
    /// </summary>
    public int   BlocksBufferSize { get; }
    public double  DefaultAccelerationRetract { get; }
    public double  DefaultAccelerationX { get; }
    public double  DefaultAccelerationY { get; }
    public double  DefaultAccelerationZ { get; }
    public double  DefaultAccelerationE { get; }
    public double  DefaultJerkX { get; }
    public double  DefaultJerkY { get; }
    public double  DefaultJerkZ { get; }
    public double  DefaultJerkE { get; }

    public Aura2.Aura.Models.Enums.PostprocessorType PostprocessorType { get; }
    public virtual bool   UseRelativeExtrusionDistances { get; }

    // Gcodes
    public virtual string StartGCode { get; }
    public virtual string EndGCode { get; }
    public virtual string GCodeBeforeExtruderChange { get; }
    public virtual string GCodeAfterExtruderChange { get; }

    /// <summary>
    /// Leaves every backing field at its type default (0, false, null, or the default enum member);
    /// the virtual properties become meaningful only through overrides.
    /// </summary>
    protected PrinterTotal() { }

    /// <summary>
    /// Reads printer directly, so passing null throws a NullReferenceException on the first
    /// assignment.
    /// </summary>
    public PrinterTotal(Printer printer)
    {
        // Name is null when both NameOver and Name are null, because there is no final fallback
        // here.
        Name = printer.NameOver ?? printer.Name;
        // Example: with TravelSpeedXYOver null and TravelSpeedXY 150, the result is 150; with
        // TravelSpeedXYOver 200, the result is 200 whatever TravelSpeedXY holds.
        TravelSpeedXY = printer.TravelSpeedXYOver ?? printer.TravelSpeedXY;
        TravelSpeedZ = printer.TravelSpeedZOver ?? printer.TravelSpeedZ;
        AreaSizeX = printer.AreaSizeXOver ?? printer.AreaSizeX;
        AreaSizeY = printer.AreaSizeYOver ?? printer.AreaSizeY;
        AreaSizeZ = printer.AreaSizeZOver ?? printer.AreaSizeZ;
        HomeXPosition = printer.HomeXPositionOver ?? printer.HomeXPosition;
        HomeYPosition = printer.HomeYPositionOver ?? printer.HomeYPosition;
        HomeZPosition = printer.HomeZPositionOver ?? printer.HomeZPosition;
        HasHeatedChamber = printer.HasHeatedChamberOver ?? printer.HasHeatedChamber;
        HeatedChamberIndex = printer.HeatedChamberIndexOver ?? printer.HeatedChamberIndex;
        ChamberHeatupSpeed = printer.ChamberHeatupSpeedOver ?? printer.ChamberHeatupSpeed;
        HasHeatedTable = printer.HasHeatedTableOver ?? printer.HasHeatedTable;
        TableHeatupSpeed = printer.TableHeatupSpeedOver ?? printer.TableHeatupSpeed;

        AdditionalRetract = printer.AdditionalRetractOver ?? printer.AdditionalRetract;
        DoUnretractBeforeToolChange = printer.DoUnretractBeforeToolChangeOver ?? printer.DoUnretractBeforeToolChange;
        ZLiftOnToolchange = printer.ZLiftOnToolchangeOver ?? printer.ZLiftOnToolchange;

        // Each flag and each value is resolved on its own. For example, an Over value on
        // UseAccelerations alone still leaves every acceleration at its base value unless that
        // acceleration's own Over value is set.
        UseAccelerations             = printer.UseAccelerationsOver ?? printer.UseAccelerations;
        Inset0Acceleration           = printer.Inset0AccelerationOver ?? printer.Inset0Acceleration;
        OverhangSolidInfillAcceleration = printer.OverhangSolidInfillAccelerationOver ?? printer.OverhangSolidInfillAcceleration;
        InsetXPAcceleration          = printer.InsetXPAccelerationOver ?? printer.InsetXPAcceleration;
        SolidInfillAcceleration      = printer.SolidInfillAccelerationOver ?? printer.SolidInfillAcceleration;
        TopMostSolidInfillAcceleration = printer.TopMostSolidInfillAccelerationOver ?? printer.TopMostSolidInfillAcceleration;
        TopIntermediateSolidInfillAcceleration = printer.TopIntermediateSolidInfillAccelerationOver ?? printer.TopIntermediateSolidInfillAcceleration;
        BottomIntermediateSolidInfillAcceleration = printer.BottomIntermediateSolidInfillAccelerationOver ?? printer.BottomIntermediateSolidInfillAcceleration;
        BottomMostSolidInfillAcceleration = printer.BottomMostSolidInfillAccelerationOver ?? printer.BottomMostSolidInfillAcceleration;
        BridgeSolidInfillAcceleration = printer.BridgeSolidInfillAccelerationOver ?? printer.BridgeSolidInfillAcceleration;
        BottomSolidInfillAcceleration = printer.BottomSolidInfillAccelerationOver ?? printer.BottomSolidInfillAcceleration;
        CellularInfillAcceleration   = printer.CellularInfillAccelerationOver ?? printer.CellularInfillAcceleration;
        InsetXFAcceleration          = printer.InsetXFAccelerationOver ?? printer.InsetXFAcceleration;
        FiberInfillAcceleration      = printer.FiberInfillAccelerationOver ?? printer.FiberInfillAcceleration;
        WipeTowerAcceleration        = printer.WipeTowerAccelerationOver ?? printer.WipeTowerAcceleration;
        FiberPreparationAcceleration = printer.FiberPreparationAccelerationOver ?? printer.FiberPreparationAcceleration;
        SkirtAcceleration            = printer.SkirtAccelerationOver ?? printer.SkirtAcceleration;
        BrimAcceleration             = printer.BrimAccelerationOver ?? printer.BrimAcceleration;
        SupportIslandAcceleration    = printer.SupportIslandAccelerationOver ?? printer.SupportIslandAcceleration;
        SupportIslandInterfaceAcceleration = printer.SupportIslandInterfaceAccelerationOver ?? printer.SupportIslandInterfaceAcceleration;
        RegularAcceleration          = printer.RegularAccelerationOver ?? printer.RegularAcceleration;

        UseJerks           = printer.UseJerksOver ?? printer.UseJerks;
        Inset0Jerk         = printer.Inset0JerkOver ?? printer.Inset0Jerk;
        RegularJerk        = printer.RegularJerkOver ?? printer.RegularJerk;

        // The enum-typed settings follow the same rule: an Over value that is non-null wins, even
        // when it is the enum's default member.
        KinematicsType                 = printer.KinematicsTypeOver ?? printer.KinematicsType;
        BlocksBufferSize               = printer.BlocksBufferSizeOver ?? printer.BlocksBufferSize;
        DefaultAccelerationRetract     = printer.DefaultAccelerationRetractOver ?? printer.DefaultAccelerationRetract;
        DefaultAccelerationX           = printer.DefaultAccelerationXOver ?? printer.DefaultAccelerationX;
        DefaultAccelerationY           = printer.DefaultAccelerationYOver ?? printer.DefaultAccelerationY;
        DefaultAccelerationZ           = printer.DefaultAccelerationZOver ?? printer.DefaultAccelerationZ;
        DefaultAccelerationE           = printer.DefaultAccelerationEOver ?? printer.DefaultAccelerationE;
        DefaultJerkX                   = printer.DefaultJerkXOver ?? printer.DefaultJerkX;
        DefaultJerkY                   = printer.DefaultJerkYOver ?? printer.DefaultJerkY;
        DefaultJerkZ                   = printer.DefaultJerkZOver ?? printer.DefaultJerkZ;
        DefaultJerkE                   = printer.DefaultJerkEOver ?? printer.DefaultJerkE;

        PostprocessorType              = printer.PostprocessorTypeOver ?? printer.PostprocessorType;
        UseRelativeExtrusionDistances  = printer.UseRelativeExtrusionDistancesOver ?? printer.UseRelativeExtrusionDistances;

        // StartGCode and EndGCode have no empty-string fallback, so they can be null when both
        // sources are null.
        StartGCode               = printer.StartGCodeOver ?? printer.StartGCode;
        EndGCode                 = printer.EndGCodeOver ?? printer.EndGCode;
        // The extra ?? "" means a printer with neither value set yields an empty string rather
        // than null. Example: both null gives ""; Over null and base "T0" gives "T0". This holds
        // only for instances built here, since the property is virtual.
        GCodeBeforeExtruderChange= printer.GCodeBeforeExtruderChangeOver ?? printer.GCodeBeforeExtruderChange ?? "";
        GCodeAfterExtruderChange = printer.GCodeAfterExtruderChangeOver ?? printer.GCodeAfterExtruderChange ?? "";
    }
}
