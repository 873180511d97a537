using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Aura2.SettingsDB.Properties;
using Newtonsoft.Json;

namespace Aura2.SettingsDB.ValueGeneric
{
	/// <summary>
	/// Holds a stored base value and an optional override; Total yields the override when one is
	/// set and the value is not enabled, otherwise the base.
	/// </summary>
	public abstract class Value<T> : IValue, ICloneable, INotifyPropertyChanged, IValueDB
	{
		private bool _isEnabled;

		private T _baseValue;

		private object _overrideValue;

		[JsonIgnore]
		public bool IsEnabled { get => _isEnabled; protected set => _isEnabled = value; }

		[JsonIgnore]
		public T BaseValue
		{
			get
			{
				return _baseValue;
			}
			protected set
			{
				_baseValue = value;
			}
		}

		[JsonIgnore]
		public object BaseValueObject => BaseValue;

		[JsonIgnore]
		public object OverrideValue
		{
			get
			{
				return _overrideValue;
			}
			protected set
			{
				// Reference comparison on boxed objects, so an equal but separately boxed value
				// still counts as a change and raises both notifications.
				if (_overrideValue == value)
				{
					return;
				}
				_overrideValue = value;
				OnPropertyChanged("OverrideValue");
				OnPropertyChanged("Total");
			}
		}

		public T Total
		{
			get
			{
				if (OverrideValue != null && !IsEnabled)
				{
					return (T)OverrideValue;
				}
				return BaseValue;
			}
			set
			{
				// Setting Total equal to the base clears the override instead of storing a copy,
				// so HasOverride stays false for unchanged values. Total is raised again after the
				// setter already raised it.
				OverrideValue = ((!object.Equals(BaseValue, value)) ? ((object)value) : null);
				OnPropertyChanged("Total");
			}
		}

		[JsonIgnore]
		public bool HasOverride => OverrideValue != null;

		[JsonIgnore]
		public bool IsOverrideValue
		{
			get
			{
				if (OverrideValue != null)
				{
					return !IsEnabled;
				}
				return false;
			}
		}

		public void SetTotalValue(IValueDB newValue)
		{
			Total = ((Value<T>)newValue).Total;
		}

		/// <summary>
		/// Takes both layers, base and override, from the source value.
		/// </summary>
		public void Fill(IValueDB source)
		{
			Value<T> value = (Value<T>)source;
			BaseValue = value.BaseValue;
			OverrideValue = value.OverrideValue;
		}

		/// <summary>
		/// Makes the source's value in effect the override of this one.
		/// </summary>
		public void FillFromAndSetToOverride(IValueDB source)
		{
			Total = ((Value<T>)source).Total;
		}

		public void ResetToBase()
		{
			Total = BaseValue;
		}

		/// <summary>
		/// Clears the override through the setter, so OverrideValue and Total notifications still
		/// fire if an override was present.
		/// </summary>
		public void SilentResetToBase()
		{
			OverrideValue = null;
		}

		/// <summary>
		/// Promotes the override to the new base; without an override the base is left unchanged.
		/// </summary>
		public void FixChanges()
		{
			if (OverrideValue != null)
			{
				BaseValue = (T)OverrideValue;
				OverrideValue = null;
			}
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (this == obj)
			{
				return true;
			}
			if (obj.GetType() != GetType())
			{
				return false;
			}
			Value<T> value = (Value<T>)obj;
			if (!object.Equals(BaseValue, value.BaseValue))
			{
				return false;
			}
			// Static Equals treats two null overrides as equal.
			return object.Equals(OverrideValue, value.OverrideValue);
		}

		public abstract object Clone();

		/// <summary>
		/// The value in effect, as read by callers that build a new value from this one.
		/// </summary>
		[JsonIgnore]
		public T Nominal => Total;

		[JsonIgnore]
		public bool IsReadOnly { get; set; }

		/// <summary>
		/// When set, a fill from another record leaves this value alone.
		/// </summary>
		[JsonIgnore]
		public bool CantBeFilledFrom { get; set; }

		/// <summary>
		/// Whether the current edition shows this setting.
		/// </summary>
		[JsonIgnore]
		public bool Edition { get; set; }

		[JsonIgnore]
		public bool IsOverriden => HasOverride;

		[JsonIgnore]
		public bool Exists => BaseValue != null || OverrideValue != null;

		/// <summary>
		/// A rule or mask value stands for its field (the same test as Exists).
		/// </summary>
		public bool HasValue => Exists;

		public void Fix() => FixChanges();

		/// <summary>
		/// Sets the value in effect; Apply then makes it the stored base.
		/// </summary>
		public void TryFlipFlapFlop(T value) => Total = value;

		public void Apply() => FixChanges();

		public void OnEditionUpdate(bool isEnabled)
		{
			IsEnabled = isEnabled;
			OnPropertyChanged(nameof(Total));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
