/*
 * Holds the brim settings (a coefficient, an extrusion multiplier and a loop count) for JSON
 * persistence and data binding. Each nullable setter passes its input through a matching helper
 * that maps null or out-of-range input to the machine default. The setter then stores the value
 * and raises PropertyChanged only if it differs from the current one.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Aura2.Settings.Memento;

[JsonObject(MemberSerialization.OptIn)]
public class BrimSettingsMemento : IBrimSettingsMemento, INotifyPropertyChanged
{
	double _ewCoeff;
	int _loops;

	[JsonIgnore] public double TrueEWCoeff => _ewCoeff;

	[JsonProperty]
	public double? EWCoeff
	{
		get => _ewCoeff;
		set
		{
			// Try returns true when the normalized value already matches the stored one, so an
			// unchanged assignment stores nothing and raises no event.
			if (Try(value, out double newValue))
			{
				return;
			}

			_ewCoeff = newValue;
			OnPropertyChanged();
		}
	}

	bool Try(double? a, out double brim)
	{
		// Out-of-range input is replaced by the default rather than clamped, so a value just above
		// BrimCoeffMax becomes BrimCoeffDefault, not BrimCoeffMax.
		brim = a ?? MachineLimits.BrimCoeffDefault;

		if (brim > MachineLimits.BrimCoeffMax)
			brim = MachineLimits.BrimCoeffDefault;
		if (brim < MachineLimits.BrimCoeffMin)
		{
			brim = MachineLimits.BrimCoeffDefault;
		}

		return Math.Abs(_ewCoeff - brim) < Presets.Epsilon;
	}

	public double TrueExtrusionMultiplierP { get; private set; }

	[JsonProperty]
	public double? ExtrusionMultiplierP
	{
		get => TrueExtrusionMultiplierP;
		set
		{
			if (TryExtrusionMultiplierP(value, out var p))
			{
				return;
			}

			TrueExtrusionMultiplierP = p;
			OnPropertyChanged();
		}
	}

	bool TryExtrusionMultiplierP(double? a, out double multiplier)
	{
		multiplier = a ?? MachineLimits.BrimExturionMultiplierPDefault;

		if (multiplier > MachineLimits.BrimExtrusionMultiplierPMax)
			multiplier = MachineLimits.BrimExturionMultiplierPDefault;
		if (multiplier < MachineLimits.BrimExtrusionMultiplierPMin)
		{
			multiplier = MachineLimits.BrimExturionMultiplierPDefault;
		}

		// Matching uses Presets.Epsilon, so a difference smaller than it counts as no change.
		return Math.Abs(TrueExtrusionMultiplierP - multiplier) < Presets.Epsilon;
	}

	[JsonIgnore] public int TrueLoops => _loops;

	[JsonProperty]
	public int? Loops
	{
		get => _loops;
		set
		{
			if (Try(value, out var l))
			{
				return;
			}

			_loops = l;
			OnPropertyChanged();
		}
	}

	bool Try(int? a, out int loops)
	{
		loops = a ?? MachineLimits.BrimLoopsDefault;

		if (loops > MachineLimits.BrimLoopsMax)
			loops = MachineLimits.BrimLoopsDefault;
		else if (loops < MachineLimits.BrimLoopsMin)
		{
			loops = MachineLimits.BrimLoopsDefault;
		}

		// The int difference is compared against the same epsilon as the double settings.
		return Math.Abs(_loops - loops) < Presets.Epsilon;
	}

	public BrimSettingsMemento()
	{
	}

	[ExcludeFromCodeCoverage]
	public BrimSettingsMemento(IBrimSettingsMemento memento)
	{
		var m = memento;
		// Assigning through the setters normalizes each copied value and raises PropertyChanged
		// for any value that changes.
		EWCoeff = m.EWCoeff;
		ExtrusionMultiplierP = m.ExtrusionMultiplierP;
		Loops = m.Loops;
	}

	[ExcludeFromCodeCoverage]
	[JsonConstructor]
	public BrimSettingsMemento(double? ewCoeff, int? loops, double? extrusionMultiplierP)
	{
		EWCoeff = ewCoeff;
		ExtrusionMultiplierP = extrusionMultiplierP;
		Loops = loops;
	}

	[ExcludeFromCodeCoverage]
	public void SetDefault()
	{
		EWCoeff = MachineLimits.BrimCoeffDefault;
		ExtrusionMultiplierP = MachineLimits.BrimExturionMultiplierPDefault;
		Loops = MachineLimits.BrimLoopsDefault;
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	void OnPropertyChanged([CallerMemberName] string? caller = null)
	{
		// The handler is read once into a local, so the null check and the call act on the same
		// delegate.
		var ph = PropertyChanged;
		if (ph is null)
		{
			return;
		}

		ph(this, new(caller));
	}

	[ExcludeFromCodeCoverage]
	protected bool Equals(BrimSettingsMemento other)
	{
		// Compares exact stored values, not within Presets.Epsilon.
		return TrueEWCoeff.Equals(other.TrueEWCoeff) && TrueLoops == other.TrueLoops && TrueExtrusionMultiplierP.Equals(other.TrueExtrusionMultiplierP);
	}

	[ExcludeFromCodeCoverage]
	public override bool Equals(object? obj)
	{
		if(obj is null ) return false;
		if(ReferenceEquals(this, obj)) return true;
		// Because the runtime types must match exactly, an instance never equals an instance of a
		// derived type.
		if(obj.GetType() != GetType()) return false;
		return Equals((BrimSettingsMemento)obj);
	}
}
