/*
 * Describes one height band of a layup: its start and end in millimetres, a layup rule and an
 * optional priority. It is serialized with Json.NET and raises a change notification each time a
 * stored property is set. The micrometre and height values are recomputed on each read and left
 * out of the JSON. The copy constructor clones the rule, so a copy and its source do not share it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Aura2.Settings.Memento;
using Newtonsoft.Json;
using ComponentModel = System.ComponentModel;

namespace Aura2.Settings.LayupData
{
	public sealed class RegionData : IRegionData, ComponentModel.INotifyPropertyChanged
	{
		private double startHeightMM;
		private double endHeightMM;
		private ILayupRule _layupRule;
		private int? priority;

		[JsonProperty]
		public double StartHeightMM
		{
			get => startHeightMM;
			set
			{
				// Rounding to 8 places on store keeps the exact comparisons in Equals from failing
				// on tiny float noise. The notification fires even when the value is unchanged.
				startHeightMM = Math.Round(value, 8);
				OnPropertyChanged();
			}
		}

		[JsonIgnore]
		public int StartHeightUM => (int)Math.Round(StartHeightMM * 1000, 5);
		
		public override bool Equals(object obj)
		{
			if (!(obj is RegionData myRegionData))
			{
				return false;
			}
			return Equals(myRegionData);
		}

		public bool Equals(RegionData obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (StartHeightMM != obj.StartHeightMM)
			{
				return false;
			}

			if (EndHeightMM != obj.EndHeightMM)
			{
				return false;
			}
			
			if (!LayupRule.Equals(obj.LayupRule))
			{
				return false;
			}

			// A null Priority equals only another null, so null and 0 differ here even though
			// TruePriority treats them alike.
			if (Priority == obj.Priority)
			{
				return true;
			}

			return false;
		}

		[JsonProperty]
		public double EndHeightMM
		{
			get => endHeightMM;
			set
			{
				endHeightMM = Math.Round(value, 8);
				OnPropertyChanged();
			}
		}

		[JsonIgnore]
		public int EndHeightUM => (int)Math.Round(EndHeightMM * 1000, 5);

		[JsonProperty]
		public ILayupRule LayupRule
		{
			get => _layupRule;
			set
			{
				_layupRule = value;
				OnPropertyChanged();
			}
		}

		[JsonIgnore]
		public int TruePriority => Priority ?? 0;

		[JsonProperty]
		public int? Priority
		{
			get => priority;
			set
			{
				priority = value;
				OnPropertyChanged();
			}
		}
		
		[JsonIgnore]
		public double HeightMM => Math.Round(EndHeightMM - StartHeightMM, 14);

		[JsonIgnore]
		public int HeightUM => EndHeightUM-StartHeightUM;
		
		public RegionData()
		{
			LayupRule = LayupsNull.Instance;
		}
		
		[ExcludeFromCodeCoverage]
		public RegionData(IRegionData regionData)
		{
			StartHeightMM = regionData.StartHeightMM;
			EndHeightMM = regionData.EndHeightMM;
			LayupRule = regionData.LayupRule.Clone();
			Priority = regionData.Priority;
		}

		[ExcludeFromCodeCoverage]
		public IRegionData Clone()
		{
			return new RegionData(this);
		}
		#region NotifyImplementation
		public event ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged([CallerMemberName] string caller = null)
		{
			var handler = PropertyChanged;
			handler?.Invoke(this, new ComponentModel.PropertyChangedEventArgs(caller));
		}
		#endregion
	}
}
