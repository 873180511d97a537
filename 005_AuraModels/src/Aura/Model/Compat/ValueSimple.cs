/*
 * Settings-layer simple value that starts enabled, holding a base value and an optional override.
 */
using System.Text.Json.Serialization;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura.Model.Compat
{
    public class ValueSimple<T> : Aura2.SettingsDB.ValueGeneric.ValueSimple<T>
    {
        public ValueSimple(T baseValue, object overrideValue = null) : 
            base(baseValue, overrideValue)
        {
            IsEnabled = true;
        }
    }
}
