/*
 * Holds machine-wide print settings read once from a session's global settings memento: most come
 * from its Machine part and the minimum layer time from its Print part. Values assigned in the
 * constructor have private setters, so they stay fixed afterwards. The UM properties turn the
 * millimetre values into micrometre integers on each read. DoZHopWhenRetract and
 * DoAvoidCrossingPerimeters have public setters, are not assigned here and stay false until a
 * caller sets them.
 */
using Aura2.Settings.Memento;

namespace Aura2.Settings.Entities
{
	public class GlobalSettings : IGlobalSettings
	{
		public double FLEWCoeffToNormal { get; private set; }
		public double FLThickness { get; private set; }
		/// <summary>
		/// Multiplies by 1000 and truncates toward zero, so 0.25 mm gives 250 and 0.1234 mm gives
		/// 123.
		/// </summary>
		public int FLThicknessUM => (int)(FLThickness * 1000);
		public int FLSpeed { get; private set; }
		public double FiberFLEWCoeffToNormal { get; private set; }
		public double FiberFLThickness { get; private set; }
		public int FiberFLThicknessUM => (int)(FiberFLThickness * 1000);
		public double FiberFLSpeedCoeff { get; private set; }
		
		public double MacroLayerHeight { get; private set; }
		public int MacroLayerHeightUM => (int)(MacroLayerHeight * 1000);
		public double TrimGapRatio { get; private set; }
		public bool DoZHopWhenRetract { get; set; }
		public bool DoAvoidCrossingPerimeters { get; set; }
		public bool GenerateWipeTower { get; private set; }
		public bool DoRetractOnlyWhenCrossingPerimeters { get; private set; }
		public bool DoRetractOnLayerChange { get; private set; }
		public bool DoCoastBeforeRetract { get; private set; }
		public bool DoWipeNozzle { get; private set; }
		public double MinLayerTimeForSlowing { get; private set; }

		/// <summary>
		/// Copies each value straight from the memento with no range checks, so zero or negative
		/// thicknesses pass through unchanged.
		/// </summary>
		public GlobalSettings(ISessionMemento session)
		{
			var machine = session.GlobalSettingsMemento.Machine;
			FLEWCoeffToNormal = machine.FLEWCoeffToNormal;
			FLThickness = machine.FLThickness;
			FLSpeed = machine.FLSpeed;
			FiberFLEWCoeffToNormal = machine.FiberFLEWCoeffToNormal;
			FiberFLThickness = machine.FiberFLThickness;
			FiberFLSpeedCoeff = machine.FiberFLSpeedCoeff;
			MacroLayerHeight = machine.MacroLayerHeight;
			TrimGapRatio = machine.TrimGapRatio;
			DoRetractOnlyWhenCrossingPerimeters = machine.DoRetractOnlyWhenCrossingPerimeters;
			DoRetractOnLayerChange = machine.DoRetractOnLayerChange;
			DoCoastBeforeRetract = machine.DoCoastBeforeRetract;
			DoWipeNozzle = machine.DoWipeNozzle;
			MinLayerTimeForSlowing = session.GlobalSettingsMemento.Print.MinLayerTimeForSlowing;
		}
		
	}
}
