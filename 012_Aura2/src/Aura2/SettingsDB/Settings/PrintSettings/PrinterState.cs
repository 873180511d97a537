/*
 * Keeps the running state of a printer while print commands are processed: the current slot,
 * entity type, position, speed, temperatures, acceleration, jerk, coordinate mode and active fan,
 * each replaced by its setter or Update method. Slots and fans are built once from the plastic and
 * composite device lists. Extrusion deltas are routed to a slot by its Id and accumulate there
 * until ResetAmountConsumptionAndAddToTotal or a per-slot reset moves the current amount into the
 * totals through the slot's extruder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Enums;

namespace Aura2.SettingsDB.Settings.PrintSettings;

[ExcludeFromCodeCoverage]
public class PrinterState
{
    /// <summary>
    /// Текущее состояние слотов.
    /// </summary>
    protected List<SlotData> _slots;
    /// <summary>
    /// Текущее состояние вентиляторов.
    /// </summary>
    protected List<FanData> _fans;

    private EntityType _currentEntityType;

    /// <summary>
    /// Leaves _slots and _fans null, so a derived class must fill them before any method that
    /// iterates or dereferences them is called. The lookups alone just return null.
    /// </summary>
    protected PrinterState()
    {
    }

    public PrinterState(List<ISEMPPPlastic> semsP, List<ISEMPPComposite> semsC)
    {
        _slots = InitSlots(semsP, semsC);
        _fans = InitFans(semsP, semsC);
    }

    public double Speed { get; private set; }

    public int CurrentSlot { get; set; }

    public EntityType PreviousEntityType { get; private set; }

    public EntityType CurrentEntityType
    {
        get => _currentEntityType;
        // Every assignment shifts the old value into PreviousEntityType, even when the new value
        // is the same, so both can end up equal.
        set
        {
            PreviousEntityType = _currentEntityType;
            _currentEntityType = value;
        }
    }

    public ScaledPoint Position { get; private set; }

    public int BedTemperature { get; private set; } = 66;

    public int ChamberTemperature { get; private set; } = 66;
    /// <summary>
    /// Extruder move coordinate mode
    /// </summary>
    public CoordinateMode ExtruderCoordinateMode { get; set; }

    /// <summary>
    /// Null is an allowed value. It is set through UpdateFanIndex, which derived classes may
    /// override.
    /// </summary>
    public int? ActiveFanIndex { get; private set; }

    public int Acceleration { get; private set; }

    public int Jerk { get; private set; }

    public List<SlotData> GetSlotDatas()
    {
        return _slots;
    }

    public SlotData GetSlotById(int id)
    {
        var slotDatas = _slots;
        // Returns the first slot with a matching Id, or null if no slot matches or the list was
        // never set.
        return slotDatas == null ? null : slotDatas.FirstOrDefault(s => s.Id == id);
    }

    public FanData GetFanById(int id)
    {
        var fanDatas = _fans;
        // Matches fans on Index, which is the device fan number, not on their position in the
        // list.
        return fanDatas == null ? null : fanDatas.FirstOrDefault(f => f.Index == id);
    }

    /// <summary>
    /// Сбрасывает текущее количество потребления до 0 и суммирует его по материалам и слотам.
    /// </summary>
    public void ResetAmountConsumptionAndAddToTotal()
    {
        // Both plastic and fiber amounts are moved for every slot, and each slot is looked up
        // again by its Id.
        foreach (var item in _slots)
        {
            ResetAmountPlasticAndAddToTotalBySlotId(item.Id);
            ResetAmountFiberAndAddToTotalBySlotId(item.Id);
        }
    }

    /// <summary>
    /// Сбрасывает текущее количество потребленного пластика в указанном слоте до 0 и суммирует его.
    /// </summary>
    /// <param name="slotId">Id слота</param>
    public void ResetAmountPlasticAndAddToTotalBySlotId(int slotId)
    {
        // The id must match a slot. Otherwise GetSlotById returns null and the next line throws
        // NullReferenceException. The update methods below rely on the same rule.
        var slotData = GetSlotById(slotId);
        slotData.Extruder.ResetAmountPlasticAndAddToTotal();
    }

    /// <summary>
    /// Сбрасывает текущее количество потребленного волокна в указанном слоте до 0 и суммирует его.
    /// </summary>
    /// <param name="slotId">Id слота</param>
    public void ResetAmountFiberAndAddToTotalBySlotId(int slotId)
    {
        var slotData = GetSlotById(slotId);
        slotData.Extruder.ResetAmountFiberAndAddToTotal();
    }

    private List<SlotData> InitSlots(List<ISEMPPPlastic> plasticSemsP, List<ISEMPPComposite> compositeSemsC)
    {
        // Slots follow the input order, plastic devices first and composite devices after. A null
        // list contributes nothing.
        var slotDatas = new List<SlotData>();
        if (plasticSemsP != null)
            foreach (var iSemp in plasticSemsP)
                slotDatas.Add(new SlotData(iSemp));
        if (compositeSemsC != null)
            foreach (var iSemp in compositeSemsC)
                slotDatas.Add(new SlotData(iSemp));
        return slotDatas;
    }

    private List<FanData> InitFans(List<ISEMPPPlastic> plasticSemsP, List<ISEMPPComposite> compositeSemsC)
    {
        var fanDatas = new List<FanData>();
        // Only extruders with fan control enabled get a FanData, indexed by their device fan
        // number, so the fan list can be shorter than the slot list.
        if (plasticSemsP != null)
            foreach (var iSemp in plasticSemsP)
                if (iSemp.Extruder.DeviceWithFansControl.Total)
                    fanDatas.Add(new FanData(iSemp.Extruder.DeviceFanNumber.Total));
        if (compositeSemsC != null)
            foreach (var iSemp in compositeSemsC)
                if (iSemp.Extruder.DeviceWithFansControl.Total)
                    fanDatas.Add(new FanData(iSemp.Extruder.DeviceFanNumber.Total));
        return fanDatas;
    }

    public void UpdateExtruderCoordinateMode(CoordinateMode coordinateMode)
    {
        ExtruderCoordinateMode = coordinateMode;
    }

    public void UpdateExtrusionAmountPlasticBySlotId(int slotIndex, double deltaPlastic)
    {
        var slot = GetSlotById(slotIndex);
        slot.AddConsumptionPlastic(deltaPlastic);
    }

    public void UpdateExtrusionAmountFiberBySlotId(int slotIndex, double deltaFiber)
    {
        var slot = GetSlotById(slotIndex);
        slot.AddConsumptionFiber(deltaFiber);
    }

    [ExcludeFromCodeCoverage]
    public void UpdateSpeed(double speed)
    {
        Speed = speed;
    }

    public void UpdatePosition(ScaledPoint newPoint)
    {
        Position = newPoint;
    }

    public virtual void UpdateFanIndex(int? fanIndex)
    {
        ActiveFanIndex = fanIndex;
    }

    public void UpdateBedTemperature(int bedTemperature)
    {
        BedTemperature = bedTemperature;
    }

    public void UpdateChamberTemperature(int chamberTemperature)
    {
        ChamberTemperature = chamberTemperature;
    }

    public void UpdateAcceleration(int acceleration)
    {
        Acceleration = acceleration;
    }

    public void UpdateJerk(int jerk)
    {
        Jerk = jerk;
    }
}
