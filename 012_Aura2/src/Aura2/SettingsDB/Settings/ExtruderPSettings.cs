/*
 * Holds one extruder's settings under a printer record: name, XYZ offsets, nozzle diameter,
 * heat-up speed and fan values. Each is a ValueSimple or ValueMaxMin property tagged with
 * stored-name, override-name, default and range attributes. RetractBeforeWipePercent has no
 * stored-name attribute and is built by an initializer, so the copy constructor sets it by hand.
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

[TableName("ExtruderP")]
public class ExtruderPSettings : BaseSettingsWithParent<PrinterSettings>, IExtruder
{
    [JsonIgnore] public IExtruder Extruder => this;


  [DataName("ParentGUID")]
  [ForeignKey("Printer")]
  public override Guid ParentGUID
  {
    get => _parentGuid;
    // Notifies listeners on every assignment, with no check for an unchanged value.
    set
    {
      _parentGuid = value;
      OnPropertyChanged(nameof(ParentGUID));
    }
  }

  [DataName("Name"), DataNameOver("NameOver"), Default("FFF Extruder"), Edition(Edition.OPEN), JsonProperty]
  public ValueSimple<string> Name { get; protected set; }

  [DataName("OffsetX"), DataNameOver("OffsetXOver"), Default(0d), MinValue(-10000d), MaxValue(10000d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> OffsetX { get; protected set; }

  [DataName("OffsetY"), DataNameOver("OffsetYOver"), Default(0d), MinValue(-10000d), MaxValue(10000d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> OffsetY { get; protected set; }

  [DataName("OffsetZ"), DataNameOver("OffsetZOver"), Default(0d), MinValue(-10000d), MaxValue(10000d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> OffsetZ { get; protected set; }

  /// <summary>
  /// Starts from an initializer holding 0 with IsReadOnly false, while its Default attribute states
  /// 100.
  /// </summary>
  [Default(100d), Edition(Edition.OPEN), JsonProperty]
  public ValueSimple<double> RetractBeforeWipePercent { get; protected set; } = new(0)
  {
    IsReadOnly = false
  };

  [DataName("NozzleDiameter"), DataNameOver("NozzleDiameterOver"), Default(0.4), MinValue(0.1), MaxValue(4d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> NozzleDiameter { get; protected set; }

  /// <summary>
  /// The cast to int truncates, dropping any fraction of Total times Unit.um1.
  /// </summary>
  [JsonIgnore] public int NozzleDiameterUM => (int)(NozzleDiameter.Total * Unit.um1);

  [DataName("HeatupSpeed"), DataNameOver("HeatupSpeedOver"), Default(0.8), MinValue(0.1), MaxValue(100d), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<double> HeatupSpeed { get; protected set; }

  [DataName("HasFan"), DataNameOver("HasFanOver"), Default(true), Edition(Edition.OPEN), JsonProperty]
  public ValueSimple<bool> HasFan { get; protected set; }

  [DataName("FanIndex"), DataNameOver("FanIndexOver"), Default(0), MinValue(0), MaxValue(255), Edition(Edition.OPEN), JsonProperty]
  public ValueMaxMin<int> FanIndex { get; protected set; }

  public ExtruderPSettings(Guid parentGuid, bool isTemp) : base(parentGuid, isTemp) { }
  public ExtruderPSettings(ExtruderPSettings settings, Guid newParentGuid) : base(settings)
  {
    ParentGUID = newParentGuid;
    // Builds a new ValueSimple from the source's Value, so the copy and the source hold separate
    // instances.
    RetractBeforeWipePercent = new ValueSimple<double>(settings.RetractBeforeWipePercent.Value);
  }
  public ExtruderPSettings(DataRow dataRow) : base(dataRow) { }
  public ExtruderPSettings() { }
}
