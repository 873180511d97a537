/*
 * Holds a bounded value. The base and any override both go through PropertyParserHelper.CheckValue
 * with the min, max and default, and an override equal to the base is dropped so the value does
 * not count as overridden.
 */
using Aura2.SettingsDB.Helpers;
using Newtonsoft.Json;

namespace Aura2.SettingsDB.ValueGeneric
{
	[JsonConverter(typeof(ValueMaxMinJsonConverter))]
	public class ValueMaxMin<T> : Value<T>
	{
		private T _defaultValue;

		private T _minValue;

		private T _maxValue;

		[JsonIgnore]
		public T DefaultValue
		{
			get
			{
				return _defaultValue;
			}
			protected set
			{
				_defaultValue = value;
			}
		}

		[JsonIgnore]
		public T MinValue
		{
			get
			{
				return _minValue;
			}
			protected set
			{
				_minValue = value;
			}
		}

		[JsonIgnore]
		public T MaxValue
		{
			get
			{
				return _maxValue;
			}
			protected set
			{
				_maxValue = value;
			}
		}

		public ValueMaxMin(T baseValue, object overrideValue, T maxValue, T minValue, T defaultValue)
		{
			MinValue = minValue;
			MaxValue = maxValue;
			DefaultValue = defaultValue;
			baseValue = (T)PropertyParserHelper.CheckValue(baseValue, minValue, maxValue, defaultValue);
			BaseValue = baseValue;
			if (overrideValue != null)
			{
				overrideValue = (T)PropertyParserHelper.CheckValue(overrideValue, minValue, maxValue, defaultValue);
			}
			// An override equal to the checked base is stored as null, so HasOverride stays false.
			if (overrideValue == null || BaseValue.Equals(overrideValue))
			{
				base.OverrideValue = null;
			}
			else
			{
				base.OverrideValue = overrideValue;
			}
		}

		[JsonConstructor]
		public ValueMaxMin(T total)
		{
			BaseValue = total;
			// Total's setter sees that the value equals BaseValue and stores null. For total 5 the
			// result is base 5 with no override, and min, max and default are left at default(T).
			Total = total;
		}

		/// <summary>
		/// The stored base value, without the override.
		/// </summary>
		[JsonIgnore]
		public T Value => BaseValue;

		public override object Clone()
		{
			return new ValueMaxMin<T>(base.BaseValue, base.OverrideValue, MaxValue, MinValue, DefaultValue);
		}
	}
}
