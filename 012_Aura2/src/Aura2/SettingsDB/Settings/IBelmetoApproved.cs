using Aura2.SettingsDB.ValueGeneric;

namespace Aura2.SettingsDB.Settings;

public interface IBelmetoApproved
{
    ValueSimple<bool> IsBelmetoApproved { get; }

    /// <summary>
    /// The approval flag that loading settles before the values are set.
    /// </summary>
    ValueSimple<bool> ToSet => IsBelmetoApproved;
}
