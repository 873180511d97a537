/*
 * Holds a printer's changing state while post-processors walk generated code: slots with their
 * consumption, fans, current slot, position, speed, temperatures and entity type. The public
 * constructor builds one slot for each plastic and composite SEM, plastic ones first, and one fan
 * for each SEM that has a fan. Slots and fans are looked up by their Index. Three sets of member
 * names read and write the same backing state, so post-processors that use different names see one
 * shared state.
 */
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Entities.Total;
using Aura2.Aura.Models.Enums;
using Aura2.Geometry;

namespace Aura2.PostProcessors;

public class PrinterState
{
    /// <summary>
    /// This backing field lets the setter below record the old value before it changes.
    /// </summary>
    private EntityType _currentEntityType;

    public virtual double Speed
    {
        get;
        protected set;
    }

    public int CurrentSlot { get; set; }

    public EntityType PreviousEntityType { get; private set; }

    public EntityType CurrentEntityType
    {
        get { return _currentEntityType; }
        set
        {
            // The old value has to be copied first. For example, setting Wall and then Infill
            // leaves Wall as previous and Infill as current. Setting the same value twice makes
            // both equal.
            PreviousEntityType = _currentEntityType;
            _currentEntityType = value;
        }
    }

    public virtual ScaledPoint Position { get; protected set; }


    public CoordinateMode ExtruderCoordinateMode { get; set; }

    public virtual int? ActiveFanIndex { get; protected set; }

    public virtual int BedTemperature { get; protected set; }
    public virtual int ChamberTemperature { get; protected set; }

    public virtual int Acceleration { get; protected set; }

    public virtual int Jerk { get; protected set; }

    /// <summary>
    /// Slots starts empty, and the constructors replace it. Fans has no initializer, so it stays
    /// null under the protected constructor.
    /// </summary>
    public virtual List<SlotData> Slots { get; protected set; } = new List<SlotData>();

    public virtual List<FanData> Fans { get; protected set; }
    /// <summary>
    /// This constructor is for subclasses. It leaves Slots empty and Fans null.
    /// </summary>
    protected PrinterState()
    {
    }

    public PrinterState(IEnumerable<SEMPlasticTotal> semsP, IEnumerable<SEMCompositeTotal> semsC)
    {
        Slots = MapToSlotData(semsP, semsC);
        Fans = MapToFanData(semsP, semsC);
    }
    
    public PrinterState(List<SlotData> slots, List<FanData> fans)
    {
        Slots = slots;
        Fans = fans;
    }

    public virtual SlotData GetSlotById(int id)
    {
        try
        {
            // Single throws InvalidOperationException when no slot or more than one slot has this
            // index, and the catch passes that same exception on.
            return Slots.Single(x => x.Index == id);
        }
        catch (Exception)
        {
            throw;
        }
    }

    public FanData GetFanById(int id)
    {
        // First throws when no fan has this index. When several fans match, it returns the
        // earliest one.
        return Fans.First(x => x.Index == id);
    }

    public virtual void ResetAmountConsumptionAndAddToTotal()
    {
        foreach (var slot in Slots)
        {
            // Each reset looks the slot up again by its Index, so a duplicated index makes this
            // loop throw.
            ResetAmountPlasticAndAddToTotalBySlotId(slot.Index);
            ResetAmountFiberAndAddToTotalBySlotId(slot.Index);
        }
    }

    public virtual void ResetAmountPlasticAndAddToTotalBySlotId(int slotId)
    {
        GetSlotById(slotId).Consumption.ResetAmountPlastic();
    }

    public virtual void ResetAmountFiberAndAddToTotalBySlotId(int slotId)
    {
        GetSlotById(slotId).Consumption.ResetAmountFiber();
    }

    /// <summary>
    /// The list keeps the input order, with all plastic slots before all composite slots.
    /// </summary>
    private List<SlotData> MapToSlotData(IEnumerable<SEMPlasticTotal> semsP, IEnumerable<SEMCompositeTotal> semsC)
    {
        var slotsData = new List<SlotData>();
        foreach (var semP in semsP)
        {
            slotsData.Add(MapSEMPlasticToSlotData(semP));
        }

        foreach (var semC in semsC)
        {
            slotsData.Add(MapSEMCompositeToSlotData(semC));
        }

        return slotsData;
    }

    private List<FanData> MapToFanData(IEnumerable<SEMPlasticTotal> semsP, IEnumerable<SEMCompositeTotal> semsC)
    {
        var fansData = new List<FanData>();
        foreach (var semP in semsP)
        {
            // SEMs without a fan add nothing, so Fans can be shorter than Slots.
            if (semP.HasFan)
            {
                fansData.Add(MapFanDataToFanDataModel(semP.FanIndex));
            }
        }

        foreach (var semC in semsC)
        {
            if (semC.HasFan)
            {
                fansData.Add(MapFanDataToFanDataModel(semC.FanIndex));
            }
        }

        return fansData;
    }

    private static SlotData MapSEMPlasticToSlotData(SEMPlasticTotal semP) => new SlotData(semP);

    private static SlotData MapSEMCompositeToSlotData(SEMCompositeTotal semC) => new SlotData(semC);

    private static FanData MapFanDataToFanDataModel(int fanIndex) => new FanData(fanIndex);

    /// <summary>
    /// Closes a code run: every slot's current plastic and fibre amounts go into its totals.
    /// </summary>
    public virtual void Finish() => ResetAmountConsumptionAndAddToTotal();

    /// <summary>
    /// The slots with the material they consumed.
    /// </summary>
    public virtual List<SlotData> OutputMaterial => Slots;

    public void UpdateSpeed(double speed)
    {
        Speed = speed;
    }

    public virtual void UpdatePosition(ScaledPoint newPoint)
    {
        Position = newPoint;
    }

    public virtual void UpdateFanIndex(int? fanIndex)
    {
        ActiveFanIndex = fanIndex;
    }

    public virtual void UpdateBedTemperature(int bedTemperature)
    {
        BedTemperature = bedTemperature;
    }

    public virtual void UpdateChamberTemperature(int chamberTemperature)
    {
        ChamberTemperature = chamberTemperature;
    }

    public virtual void UpdateAcceleration(int acceleration)
    {
        Acceleration = acceleration;
    }

    public virtual void UpdateJerk(int jerk)
    {
        Jerk = jerk;
    }

    // The names the per-printer post-processors use for the state above. Speeds there are in mm
    // per ms; the state keeps mm/s.
    public int CurrentExtruding => CurrentSlot;
    public ScaledPoint CurrentPosition() => Position;
    public void SetCurrentPosition(ScaledPoint point) => UpdatePosition(point);
    /// <summary>
    /// For example, a Speed of 1500 reads here as 1.5.
    /// </summary>
    public double CurrentSlotSpeed_ms => Speed / 1000.0;
    /// <summary>
    /// For example, 0.05 is stored as a Speed of 50.
    /// </summary>
    public void SetSlotCurrentSpeed(double speedMMPerMS) => UpdateSpeed(speedMMPerMS * 1000.0);
    public CoordinateMode ExtruderMode => ExtruderCoordinateMode;
    public void SetExtruderMode(CoordinateMode mode) => ExtruderCoordinateMode = mode;

    /// <summary>
    /// Factor every written extrusion length is multiplied by.
    /// </summary>
    public double ExtrusionMultiplier { get; set; } = 1.0;

    public SlotData GetSlotData(int slotIndex) => GetSlotById(slotIndex);

    /// <summary>
    /// Gives the entity type that was current before.
    /// </summary>
    public EntityType SetCurrentEntityType(EntityType entityType)
    {
        // For example, when the current type is Wall, calling this with Infill returns Wall.
        CurrentEntityType = entityType;
        return PreviousEntityType;
    }

    /// <summary>
    /// The temperature goes to whichever slot CurrentSlot names. The call throws if no slot has
    /// that index.
    /// </summary>
    public void SetExtruderTemperature(int temperature) => GetSlotById(CurrentSlot).UpdateTemperature(temperature);

    // The names PostProcessorProm uses for the same state; its feed rate is in mm/s.
    public int CurrentExtruderSlotId
    {
        get => CurrentSlot;
        set => CurrentSlot = value;
    }
    public SlotData GetExtruderById(int slotIndex) => GetSlotById(slotIndex);
    public double FeedRate
    {
        get => Speed;
        // FeedRate passes speed through unchanged, with no factor of 1000, unlike
        // SetSlotCurrentSpeed.
        set => UpdateSpeed(value);
    }
    /// <summary>
    /// This is a read-only alias of ExtrusionMultiplier, so PostProcessorProm cannot change the
    /// factor through it.
    /// </summary>
    public double ExtrusionFactor => ExtrusionMultiplier;
    public CoordinateMode RelativeAxisEMode
    {
        get => ExtruderCoordinateMode;
        set => ExtruderCoordinateMode = value;
    }
    public ScaledPoint CurrentScaledPoint => Position;
    public void ChangeCurrentScaledPoint(ScaledPoint point) => UpdatePosition(point);

    public static class PrivateNames
    {
        /// <summary>
        /// nameof yields the literal text "PrinterState".
        /// </summary>
        public static string PrinterState => nameof(PrinterState);
    }
}
