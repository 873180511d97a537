/*
 * Builds the skirt settings for one extruder from a session memento, deriving filament fed per
 * millimetre and a distance through an injected extrusion calculator. The constructor reads the
 * memento in a fixed order. It sets the extruder and material mementos first, then the width,
 * whose setter recomputes the feed per millimetre. It computes the distance last, since that needs
 * the width, the material values and the first-layer thickness. When the session turns skirts off,
 * construction stops after storing the calculator and the flag, leaving every other member at its
 * default.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Settings.Memento;
using Aura2.Settings.Printer;

namespace Aura2.Settings.Entities.Skirt
{
	public class SkirtSettings: ISkirtSettings
	{
		private int _ewUM;
		private readonly int _flThicknessUM;
		private readonly IExtruderPMemento _extruderMemento;
		private readonly IMaterialPMemento _matMemento;
		private readonly IExtrusionCalculator _extrusionCalculator;
		private readonly IBrimSettingsMemento _brimSettingsMemento;
		private readonly bool _doMachineEarlyFan;
		private readonly ISessionMemento _session;

		public bool GenerateSkirt { get; }
		public double ExtrusionFilamentPerMM { get; private set; }
		public int EWUM
		{
			get => _ewUM;
			private set
			{
				// Skipping equal values avoids a recompute. The first assignment from 0 to a
				// nonzero width always runs it, so _extruderMemento must already be set.
				if (_ewUM == value)
					return;
				_ewUM = value;
				CalculateExtrusionPerMM();
			}
		}

		public int Speed { get; private set; }

		public double Distance { get; private set; }
		public int DistanceUM => (int)(Distance*1000);

		[ExcludeFromCodeCoverage]
		public int Loops { get; set; }
		public IExtruderP Extruder { get; private set; }
		
		public SkirtSettings(ISessionMemento session, IExtruderP extruder, IExtrusionCalculator calculator)
		{
			_extrusionCalculator = calculator;
			GenerateSkirt = session.SkirtSettingsMemento.GenerateSkirt;
			if (!GenerateSkirt)
			{
				return;
			}
			Extruder = extruder;
			_session = session;
			_brimSettingsMemento = session.SkirtSettingsMemento.Brim;
			_doMachineEarlyFan = session.ExtruderMemento.DoMachineEarlyFan;
			// SingleOrDefault throws if two entries share this extruder ID and yields null if none
			// matches.
			_extruderMemento = session.ExtruderP().SingleOrDefault(e => e.ID == Extruder.ID);
			var ep = session.ExtruderMemento.ExtruderPMaterials.FirstOrDefault(e => e.ID == Extruder.ID);
			_matMemento = ep == null ? null : ep.MaterialPMemento;
			_flThicknessUM = session.GlobalSettingsMemento.Machine.FLThickness.ToUM();
			Speed = session.GlobalSettingsMemento.Machines.First().ExtrusionSpeed;
			EWUM = session.GlobalSettingsMemento.Filaments.First().ExtrusionWidth;
			CalculateDistance();
			Loops = session.GlobalSettingsMemento.Skirt.Loops;
		}

		private void CalculateExtrusionPerMM()
		{
			ExtrusionFilamentPerMM = _extrusionCalculator.EWFilamentPerMM(EICalculator.SkirtLayerHeightMM, _extruderMemento.FilamentDiameter.ToUM());
		}
		
		private void CalculateDistance()
		{
			Distance = _extrusionCalculator.PrimeVolume(EWUM,
														_matMemento.ExtrusionMultiplier *
														_session.GlobalSettingsMemento.Skirt.PrimeVolume,
														_matMemento.FilamentDiameter.ToUM(), _flThicknessUM);
		}
	}
}
