using System.Text.Json.Serialization;

namespace Aura.Model.Compat
{
    /// <summary>
    /// Ranged wrapper that marks every value it builds as enabled.
    /// </summary>
    public class ValueMaxMin<T> : Aura2.SettingsDB.ValueGeneric.ValueMaxMin<T>
    {
        /// <summary>
        /// Note the argument order: max before min, then default. Callers without an override or a
        /// default name the arguments they pass.
        /// </summary>
        public ValueMaxMin(T baseValue, object overrideValue = null, T maxValue = default, T minValue = default, T defaultValue = default) : 
            base(baseValue, overrideValue, maxValue, minValue, defaultValue)
        {
            IsEnabled = true;
        }
    }
}
