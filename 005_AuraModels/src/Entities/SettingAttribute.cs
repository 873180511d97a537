namespace Aura.Models.Entities;

/// <summary>
/// Describes a profile setting for the editor: its group, texts, range and the profile types it
/// applies to. DefaultValue is Single.NaN for an override that is unset, and may be an array
/// for a setting that holds a list.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class SettingAttribute : Attribute
{
    public string Category { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public object DefaultValue { get; set; }
    public string Unit { get; set; }
    public bool HasMaxValue { get; set; }
    public double MaxValue { get; set; }
    public bool HasMinValue { get; set; }
    public double MinValue { get; set; }
    public double Step { get; set; }
    public int DecimalPlaces { get; set; }
    public string UiGroup { get; set; }
    public ProfileType[] AvailableProfileTypes { get; set; }
}
