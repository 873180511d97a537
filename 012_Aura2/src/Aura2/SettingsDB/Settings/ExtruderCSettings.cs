/*
 * Holds one extruder's settings under a printer record: name, XYZ offsets, nozzle, cutting, fiber
 * restart, heat-up and fan values. Each setting is a ValueSimple or ValueMaxMin property. Its
 * attributes give a stored name, an override name, a default and, where bounded, a range. The
 * constructors pass a parent GUID, a source instance or a DataRow on to the base class. Three
 * integer properties scale a setting's Total by Unit.um1, and Extruder hands out the object itself
 * as IExtruder.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Numerics;
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json;

namespace Aura2.SettingsDB.Settings;

[TableName("ExtruderC")]
public class ExtruderCSettings : BaseSettingsWithParent<PrinterSettings>, IExtruder
{
    /// <summary>
    /// Returns this same instance typed as IExtruder. JsonIgnore keeps the self-reference out of
    /// serialization, where it would form a reference loop.
    /// </summary>
    [JsonIgnore] public IExtruder Extruder => this;

  [DataName("ParentGUID")]
  [ForeignKey("Printer")]
  public override Guid ParentGUID
  {
    get => _parentGuid;
    // Raises the change notification on every assignment, even when the new GUID equals the old
    // one.
    set
    {
      _parentGuid = value;
      OnPropertyChanged(nameof(ParentGUID));
    }
  }

  [DataName("Name"), DataNameOver("NameOver"), Default("CFC Extruder"), Edition(Edition.OPEN), JsonProperty]
  public ValueSimple<string> Name { get; protected set; }

  [DataName("OffsetX"), DataNameOver("OffsetXOver"), Default(0d), MinValue(-10000d), MaxValue(10000d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> OffsetX { get; protected set; }

  [DataName("OffsetY"), DataNameOver("OffsetYOver"), Default(0d), MinValue(-10000d), MaxValue(10000d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> OffsetY { get; protected set; }

  [DataName("OffsetZ"), DataNameOver("OffsetZOver"), Default(0d), MinValue(-10000d), MaxValue(10000d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> OffsetZ { get; protected set; }

  [DataName("NozzleCDiameter"), DataNameOver("NozzleCDiameterOver"), Default(0.7), MinValue(0.1), MaxValue(4d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> NozzleCDiameter { get; protected set; }

  [DataName("CutDistance"), DataNameOver("CutDistanceOver"), Default(40d), MinValue(1d), MaxValue(1000d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> CutDistance { get; protected set; }

  /// <summary>
  /// The double product is cast to int, so the fraction is cut off toward zero, not rounded. The
  /// two contact-radius properties below convert the same way.
  /// </summary>
  [JsonIgnore] public int CutDistanceUM => (int)(CutDistance.Total * Unit.um1);

  [DataName("FiberRestartLength"), DataNameOver("FiberRestartLengthOver"), Default(42d), MinValue(0d), MaxValue(1000d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> FiberRestartLength { get; protected set; }

  [DataName("HeatupSpeed"), DataNameOver("HeatupSpeedOver"), Default(1.0), MinValue(0.1), MaxValue(100d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> HeatupSpeed { get; protected set; }

  [DataName("FanIndex"), DataNameOver("FanIndexOver"), Default(0), MinValue(0), MaxValue(255), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<int> FanIndex { get; protected set; }

  [DataName("HasFan"), DataNameOver("HasFanOver"), Default(true), Edition(Edition.OPEN), JsonProperty]
  public ValueSimple<bool> HasFan { get; protected set; }

  /// <summary>
  /// Read as G-code, the default waits for queued moves, sets servo P0 to 160, dwells 200 ms,
  /// returns the servo to 90 and waits again.
  /// </summary>
  [DataName("CutCode"), DataNameOver("CutCodeOver"), Default("M400\nM280 P0 S160\nG4 P200\nM280 P0 S90\nM400\n"), Edition(Edition.OPEN), JsonProperty]
  public ValueSimple<string> CutCode { get; protected set; }

  [DataName("NozzleContactRadius"), DataNameOver("NozzleContactRadiusOver"), Default(1.2), MinValue(0d), MaxValue(10d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> NozzleContactRadius { get; protected set; }

  [JsonIgnore] public int NozzleContactRadiusUM => (int)(NozzleContactRadius.Total * Unit.um1);

  /// <summary>
  /// Has the same default of 1.2 and the same 0 to 10 range as NozzleContactRadius, so both start
  /// out equal.
  /// </summary>
  [DataName("NozzleContactRadiusExtended"), DataNameOver("NozzleContactRadiusExtendedOver"), Default(1.2), MinValue(0d), MaxValue(10d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> NozzleContactRadiusExtended { get; protected set; }

  [JsonIgnore] public int NozzleContactRadiusExtendedUM => (int)(NozzleContactRadiusExtended.Total * Unit.um1);

  public ExtruderCSettings(Guid parentGuid, bool isTemp) : base(parentGuid, isTemp) { }
  /// <summary>
  /// Assigns the new parent through the setter after the base copy, so the copy also raises a
  /// ParentGUID change notification.
  /// </summary>
  public ExtruderCSettings(ExtruderCSettings settings, Guid parentGuid) : base(settings) => ParentGUID = parentGuid;
  public ExtruderCSettings(DataRow row) : base(row) { }
  public ExtruderCSettings() { }
}
