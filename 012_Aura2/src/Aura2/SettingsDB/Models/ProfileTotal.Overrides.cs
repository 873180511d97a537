namespace Aura2.SettingsDB.Models;

/// <summary>
/// The print-quality override that the support values read first, and the support values the
/// profile settings do not hold (both may be absent from the saved settings).
/// </summary>
public abstract partial class ProfileTotal
{
    protected ProfileTotal Instance => this;

    [PropertyMarker]
    public virtual QualityOverrideProfile QualityOverrideProfile { get; set; }

    [PropertyMarker]
    public virtual int SupportInfillLayerCount { get; protected set; }
}
