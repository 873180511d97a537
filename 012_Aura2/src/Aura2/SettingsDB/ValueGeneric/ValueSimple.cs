/*
 * Holds a base value and an optional override, with no bounds checking of either.
 */
using System;
using Aura2.SettingsDB.Helpers;
using Newtonsoft.Json;

namespace Aura2.SettingsDB.ValueGeneric
{
	[JsonConverter(typeof(ValueSimpleJsonConverter))]
	public class ValueSimple<T> : Value<T>
	{
		public ValueSimple(T baseValue, object overrideValue)
		{
			BaseValue = baseValue;
			// For new ValueSimple<int>(3, 3) the override equals the base and is stored as null,
			// so HasOverride is false.
			if (overrideValue != null && !object.Equals(BaseValue, overrideValue))
			{
				base.OverrideValue = overrideValue;
			}
			else
			{
				base.OverrideValue = null;
			}
		}

		public ValueSimple(T value) : this(value, null)
		{
		}

		/// <summary>
		/// The stored base value, without the override.
		/// </summary>
		[JsonIgnore]
		public T Value => BaseValue;

		public override object Clone()
		{
			return new ValueSimple<T>(base.BaseValue, base.OverrideValue);
		}
	}
}
