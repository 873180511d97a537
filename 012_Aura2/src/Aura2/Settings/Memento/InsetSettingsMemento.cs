/*
 * Holds the thin-wall expansion flag as a nullable value for JSON and binding, keeps a non-null
 * copy underneath, and raises PropertyChanged from the setter. A null passed to the JSON
 * constructor, the copy constructor or the property falls back to the default from
 * InsetSettings.GetDefault().
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Aura2.Settings.Entities.Inset;

namespace Aura2.Settings.Memento
{
	public class InsetSettingsMemento
		: IInsetSettingsMemento
		, INotifyPropertyChanged
	{
		[JsonIgnore]
		public bool TrueExpandThinWalls { get; private set; }

		/// <summary>
		/// Null never equals the stored bool, so assigning null always reaches the fallback and
		/// raises a change event, even when the default matches the current value.
		/// </summary>
		[JsonProperty]
		public bool? ExpandThinWalls
		{
			get => TrueExpandThinWalls;
			set
			{
				var prev = TrueExpandThinWalls;
				if (prev == value) return;
				TrueExpandThinWalls = value ?? InsetSettings.GetDefault().TrueExpandThinWalls;
				OnPropertyChanged();
			}
		}

		public InsetSettingsMemento() { }

		public InsetSettingsMemento(IInsetSettingsMemento iis)
		{
			ExpandThinWalls = iis.ExpandThinWalls;
		}

		[ExcludeFromCodeCoverage(Justification = "Convenience. If we can't construct an InsetSettingsMemento from a Json string, then the deserializer is broken.")]
		[JsonConstructor]
		public InsetSettingsMemento(bool? expandThinWalls)
		{
			ExpandThinWalls = expandThinWalls;
		}

		public void SetDefault()
		{
			ExpandThinWalls = InsetSettings.GetDefault().TrueExpandThinWalls;
		}

		public event PropertyChangedEventHandler? PropertyChanged;

		private void OnPropertyChanged([CallerMemberName] string? caller = null)
		{
			if (PropertyChanged == null) return;
			PropertyChanged(this, new PropertyChangedEventArgs(caller));
		}

		/// <summary>
		/// Equality rests on the stored flag alone, so a memento built from null and one built from
		/// the default value compare equal.
		/// </summary>
		protected bool Equals(InsetSettingsMemento other)
		{
			return TrueExpandThinWalls == other.TrueExpandThinWalls;
		}

		[ExcludeFromCodeCoverage(Justification = "Compiler generated")]
		public override bool Equals(object? obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((InsetSettingsMemento)obj);
		}
	}
}
