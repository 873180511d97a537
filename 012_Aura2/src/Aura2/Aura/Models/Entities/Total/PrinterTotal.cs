/*
 * Turns a printer profile into a fixed record of its settings. The public constructor copies each
 * Printer value into readonly fields once. If the profile holds null for the name, the start
 * G-code or the end G-code, a fallback class supplies it. The properties only return the stored
 * fields. The virtual ones, which include speeds, homing, heating, retraction, acceleration and
 * jerk switches, and both G-code texts, let a subclass supply computed values. The protected
 * constructor exists for such subclasses.
 */
using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Entities.Total;

public class PrinterTotal
{
    #region Fields

    private readonly string _name;
    private readonly int _travelSpeedXY;
    private readonly int _travelSpeedZ;
    private readonly double _areaSizeX;
    private readonly double _areaSizeY;

    private readonly double _areaSizeZ;
    private readonly double _homeXPosition;
    private readonly double _homeYPosition;
    private readonly double _homeZPosition;
    private readonly bool _hasHeatedChamber;
    /// <summary>
    /// Copied as an int with no range check against the heated-chamber flag. It is stored even when
    /// HasHeatedChamber is false.
    /// </summary>
    private readonly int _heatedChamberIndex;
    private readonly double _chamberHeatupSpeed;

    private readonly bool _hasHeatedTable;
    private readonly double _tableHeatupSpeed;
    private readonly double _additionalRetract;
    private readonly bool _doUnretractBeforeToolChange;
    private readonly double _zLiftOnToolchange;
    private readonly bool _useAccelerations;
    private readonly int _inset0Acceleration;
    private readonly int _regularAcceleration;
    private readonly bool _useJerks;

    private readonly int _inset0Jerk;
    private readonly int _regularJerk;
    /// <summary>
    /// Both enum settings are copied as given, so any value the profile holds, including undefined
    /// ones, is kept.
    /// </summary>
    private readonly KinematicsType _kinematicsType;
    private readonly int _blocksBufferSize;
    private readonly double _defaultAccelerationRetract;
    private readonly double _defaultAccelerationX;
    private readonly double _defaultAccelerationY;
    private readonly double _defaultAccelerationZ;
    private readonly double _defaultAccelerationE;
    private readonly double _defaultJerkX;
    private readonly double _defaultJerkY;
    private readonly double _defaultJerkZ;
    private readonly double _defaultJerkE;
    private readonly PostprocessorType _postprocessorType;

    private readonly bool _useRelativeExtrusionDistances;
    /// <summary>
    /// These are the only text fields besides the name. Each is resolved once in the constructor
    /// and then served unchanged.
    /// </summary>
    private readonly string _startGCode;
    private readonly string _endGCode;

    #endregion

    #region Properties

    public string Name => _name;

    /// <summary>
    /// The travel speeds are virtual, but the build area sizes below are not, so a subclass cannot
    /// change the build volume.
    /// </summary>
    public virtual int TravelSpeedXY => _travelSpeedXY;

    public virtual int TravelSpeedZ => _travelSpeedZ;

    public double AreaSizeX => _areaSizeX;
    public double AreaSizeY => _areaSizeY;
    public double AreaSizeZ => _areaSizeZ;

    public virtual double HomeXPosition => _homeXPosition;


    public virtual double HomeYPosition => _homeYPosition;


    public virtual double HomeZPosition => _homeZPosition;


    public virtual bool HasHeatedChamber => _hasHeatedChamber;


    public virtual int HeatedChamberIndex => _heatedChamberIndex;


    public virtual double ChamberHeatupSpeed => _chamberHeatupSpeed;


    public virtual bool HasHeatedTable => _hasHeatedTable;


    public virtual double TableHeatupSpeed => _tableHeatupSpeed;


    public virtual double AdditionalRetract => _additionalRetract;

    /// <summary>
    /// Unlike the retraction and acceleration switches nearby, these two tool-change values are not
    /// virtual.
    /// </summary>
    public bool DoUnretractBeforeToolChange => _doUnretractBeforeToolChange;
    public double ZLiftOnToolchange => _zLiftOnToolchange;

    public virtual bool UseAccelerations => _useAccelerations;

    public int Inset0Acceleration => _inset0Acceleration;
    public int RegularAcceleration => _regularAcceleration;


    public virtual bool UseJerks => _useJerks;

    public int Inset0Jerk => _inset0Jerk;
    public int RegularJerk => _regularJerk;

    public KinematicsType KinematicsType => _kinematicsType;
    public int BlocksBufferSize => _blocksBufferSize;
    /// <summary>
    /// All default acceleration and jerk values are non-virtual and always report what the profile
    /// stored.
    /// </summary>
    public double DefaultAccelerationRetract => _defaultAccelerationRetract;
    public double DefaultAccelerationX => _defaultAccelerationX;
    public double DefaultAccelerationY => _defaultAccelerationY;
    public double DefaultAccelerationZ => _defaultAccelerationZ;
    public double DefaultAccelerationE => _defaultAccelerationE;
    public double DefaultJerkX => _defaultJerkX;
    public double DefaultJerkY => _defaultJerkY;
    public double DefaultJerkZ => _defaultJerkZ;
    public double DefaultJerkE => _defaultJerkE;
    public PostprocessorType PostprocessorType => _postprocessorType;


    public virtual bool UseRelativeExtrusionDistances => _useRelativeExtrusionDistances;


    /// <summary>
    /// A subclass override replaces both the stored text and any fallback result, because the field
    /// is then never read.
    /// </summary>
    public virtual string StartGCode => _startGCode;


    public virtual string EndGCode => _endGCode;


    #endregion

    /// <summary>
    /// Leaves all fields at their defaults. Non-virtual properties such as AreaSizeX or
    /// KinematicsType then return 0 or the enum's zero value.
    /// </summary>
    protected PrinterTotal()
    {
    }

    /// <summary>
    /// Only a null profile field (the name and the G-code texts, the printer's only nullable ones)
    /// sends its value to the fallback, so an empty G-code string from the profile is kept as is. Every fallback sees the full profile,
    /// which lets a default depend on other stored fields.
    /// </summary>
    public PrinterTotal(Printer printer)
    {
        // The fallback gets the original printer, whose Name is still null at this point.
        _name = printer.Name ?? PrinterNameFallback.Get(printer);
        // Numbers and flags are copied without validation. For example, a TravelSpeedXY of -1 in
        // the profile is stored and returned as -1.
        _travelSpeedXY = printer.TravelSpeedXY;
        _travelSpeedZ = printer.TravelSpeedZ;
        _areaSizeX = printer.AreaSizeX;
        _areaSizeY = printer.AreaSizeY;

        _areaSizeZ = printer.AreaSizeZ;
        _homeXPosition = printer.HomeXPosition;
        _homeYPosition = printer.HomeYPosition;
        _homeZPosition = printer.HomeZPosition;
        _hasHeatedChamber = printer.HasHeatedChamber;
        _heatedChamberIndex = printer.HeatedChamberIndex;
        _chamberHeatupSpeed = printer.ChamberHeatupSpeed;

        _hasHeatedTable = printer.HasHeatedTable;
        _tableHeatupSpeed = printer.TableHeatupSpeed;
        _additionalRetract = printer.AdditionalRetract;
        _doUnretractBeforeToolChange = printer.DoUnretractBeforeToolChange;
        _zLiftOnToolchange = printer.ZLiftOnToolchange;
        _useAccelerations = printer.UseAccelerations;
        _inset0Acceleration = printer.Inset0Acceleration;
        _regularAcceleration = printer.RegularAcceleration;
        _useJerks = printer.UseJerks;

        _inset0Jerk = printer.Inset0Jerk;
        _regularJerk = printer.RegularJerk;
        _kinematicsType = printer.KinematicsType;
        _blocksBufferSize = printer.BlocksBufferSize;
        _defaultAccelerationRetract = printer.DefaultAccelerationRetract;
        _defaultAccelerationX = printer.DefaultAccelerationX;
        _defaultAccelerationY = printer.DefaultAccelerationY;
        _defaultAccelerationZ = printer.DefaultAccelerationZ;
        _defaultAccelerationE = printer.DefaultAccelerationE;
        _defaultJerkX = printer.DefaultJerkX;
        _defaultJerkY = printer.DefaultJerkY;
        _defaultJerkZ = printer.DefaultJerkZ;
        _defaultJerkE = printer.DefaultJerkE;
        _postprocessorType = printer.PostprocessorType;

        _useRelativeExtrusionDistances = printer.UseRelativeExtrusionDistances;
        // The start G-code fallback runs before the end G-code one. Neither can see the other's
        // result, because both read the unchanged printer.
        _startGCode = printer.StartGCode ?? PrinterStartGCodeFallback.Get(printer);
        _endGCode = printer.EndGCode ?? PrinterEndGCodeFallback.Get(printer);
    }
}
