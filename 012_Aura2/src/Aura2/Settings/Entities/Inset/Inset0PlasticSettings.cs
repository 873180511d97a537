/*
 * Derives first-inset plastic extrusion values for one extruder from session settings, using a
 * chain of property setters. Setting EWCoeff recomputes WidthUnitMultiplier. That setter
 * recomputes ExtrusionFilamentPerMM and ExtrusionFilamentNoSolidPerMMFL, and through ResetEWUMFL
 * it also recomputes WidthUnitMultiplierFl, whose setter then recomputes ExtrusionFilamentPerMMFL.
 * Every step goes through the injected IExtrusionCalculator and reads fields that the constructor
 * has to fill before it assigns EWCoeff.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Settings.Memento;
using Aura2.Settings.Printer;

namespace Aura2.Settings.Entities.Inset
{
    public class Inset0PlasticSettings : IInset0PlasticSettings
    {
        private readonly IExtrusionCalculator _calculator;
        private readonly IExtruderPMemento _extruderMemento;
        private readonly IMaterialPMemento _material;
        private readonly int _extrusionUnlockFL;
        private readonly double _capillar;
        private readonly int _extrusionUnlockNoSolid;
        private readonly ISessionMemento _session;

        private double _ewCoeff;
        private int _widthUnitMultiplier;
        private int _widthUnitMultiplierFl;

        [ExcludeFromCodeCoverage]
        public bool Generate { get; set; }

        public int LoopsCount { get; private set; }

        [ExcludeFromCodeCoverage]
        public double ExtrusionFilamentPerMM { get; private set; }
        [ExcludeFromCodeCoverage]
        public double ExtrusionFilamentPerMMFL { get; private set; }
        [ExcludeFromCodeCoverage]
        public double ExtrusionFilamentNoSolidPerMMFL { get; private set; }

        public double EWCoeff
        {
            get { return _ewCoeff; }
            private set
            {
                _ewCoeff = value;
                CalcWidthUnitMultiplier();
            }
        }

        public int WidthUnitMultiplier
        {
            get { return _widthUnitMultiplier; }
            [ExcludeFromCodeCoverage]
            private set
            {
                _widthUnitMultiplier = value;
                CalcExtrusionFilamentPerMM();
                CalcExtrusionFilamentNoSolidPerMMFL();
                ResetEWUMFL();
            }
        }

        public int WidthUnitMultiplierFl
        {
            get { return _widthUnitMultiplierFl; }
            [ExcludeFromCodeCoverage]
            private set
            {
                _widthUnitMultiplierFl = value;
                CalcExtrusionFilamentPerMMFL();
            }
        }


        public int SpeedFL { get; private set; }
        [ExcludeFromCodeCoverage]
        public int Speed { get; set; }
        public double TrimGapRatio { get; private set; }

        public IExtruderP Extruder { get; private set; }

        public Inset0PlasticSettings(ISessionMemento session, IExtruderP extruder, IExtrusionCalculator calculator)
        {
            Generate = false;

            _calculator = calculator;

            // SingleOrDefault yields null when no printer extruder has this DeviceId and throws
            // InvalidOperationException when several do. A null here makes CalcWidthUnitMultiplier
            // throw as soon as EWCoeff is assigned.
            _extruderMemento = ((IEnumerable<IExtruderPMemento>)session.Printer.Extruders).SingleOrDefault(e => e.Id == extruder.DeviceId);
            var extruderMaterialP = session.ExtruderPMaterials.FirstOrDefault(em => em.Id == session.MaterialPlasticId);
            // _material stays null when no entry matches MaterialPlasticId; each CalcF call in the
            // chain reads it, so construction would then throw.
            _material = extruderMaterialP?.Material;
            
            Extruder = extruder;

            _session = session;

            _extrusionUnlockFL = (int)session.ExtrusionUnlockFL;
            _capillar = session.Capillar;
            // The cast applies to ExtrusionUnlockA alone, before the division by SolidRatio. This
            // unlock value feeds only the no-solid flow calculation.
            _extrusionUnlockNoSolid = (int)session.ExtrusionUnlockA / session.SolidRatio;

            LoopsCount = session.Inset0LoopsCount;
            TrimGapRatio = session.TrimGapRatio;
            Speed = session.Inset0Speed;
            // Must follow every field assignment above, because this setter starts the whole
            // recalculation chain that reads those fields.
            EWCoeff = session.Inset0EWCoeff;
            SpeedFL = session.Inset0SpeedFL;
        }

        private void CalcWidthUnitMultiplier()
        {
            // Uses the extruder memento's Capillar, truncated to int, rather than the session-wide
            // _capillar that drives the first-layer multiplier.
            WidthUnitMultiplier = _calculator.CalcWidthUnitMultiplier(EWCoeff, (int)_extruderMemento.Capillar);
        }

        private void CalcExtrusionFilamentPerMM()
        {
            ExtrusionFilamentPerMM = _calculator.CalcF(WidthUnitMultiplier, _material.MaterialCoefficient * _session.FlowCoefficient, (int)_material.Temperature, _extrusionUnlockFL);
        }
        /// <summary>
        /// Public so callers can rebuild the first-layer multiplier from the current
        /// WidthUnitMultiplier; assigning it also refreshes ExtrusionFilamentPerMMFL.
        /// </summary>
        public void ResetEWUMFL()
        {
            WidthUnitMultiplierFl = _calculator.CalcEWUM(_capillar, WidthUnitMultiplier);
        }

        private void CalcExtrusionFilamentPerMMFL()
        {
            ExtrusionFilamentPerMMFL = _calculator.CalcF(WidthUnitMultiplierFl, _material.MaterialCoefficient * _session.FlowCoefficient, (int)_material.Temperature, _extrusionUnlockFL);
        }

        private void CalcExtrusionFilamentNoSolidPerMMFL()
        {
            // Same formula as ExtrusionFilamentPerMM, but it uses NoSolidFlowCoefficient and the
            // SolidRatio-scaled unlock in place of FlowCoefficient and the first-layer unlock.
            ExtrusionFilamentNoSolidPerMMFL = _calculator.CalcF(WidthUnitMultiplier, _material.MaterialCoefficient * _session.NoSolidFlowCoefficient, (int)_material.Temperature, _extrusionUnlockNoSolid);
        }
    }
}
