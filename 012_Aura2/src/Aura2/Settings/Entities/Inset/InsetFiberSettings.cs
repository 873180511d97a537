/*
 * Gathers fiber-perimeter settings for a plastic-and-fiber extruder from the session and derives
 * the filament extrusion rates that go with the fiber. The constructor looks up the filament and
 * fiber materials, then returns early if either is missing or no fiber material id is set, which
 * leaves every later property at its default. Otherwise it copies the speed, length and count
 * settings. Assigning WidthUnitMultiplier triggers CalcExtrusionFilament, which computes both
 * filament rates through the injected IExtrusionCalculator, and assigning
 * ExtrusionFiberRegularPercent likewise derives SpeedCoefficient.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Settings.Memento;
using Aura2.Settings.Printer;
using Aura2.Settings.Entities;

namespace Aura2.Settings.Entities.Inset
{
    public class InsetFiberSettings : IInsetFiberSettings
    {
        private readonly IExtrusionCalculator _calculator;
        private readonly IMaterialPMemento _material;
        private readonly IMaterialFMemento _materialF;
        private readonly int _extrusionUnlock;
        private readonly int _extrusionUnlockFL;
        private readonly ISessionMemento _session;

        private int _widthUnitMultiplier;
        private double _extrusionFiberRegularPercent;

        [ExcludeFromCodeCoverage]
        public bool GenerateFiberPerimeters { get; set; }
        public double ExtrusionFiberPerMM { get; private set; }
        public double ExtrusionFilamentPerMM { get; private set; }
        public double ExtrusionFilamentPerMMFL { get; private set; }

        public int WidthUnitMultiplier
        {
            get { return _widthUnitMultiplier; }
            private set
            {
                _widthUnitMultiplier = value;
                CalcExtrusionFilament();
            }
        }

        public double ExtrusionFiberRegularPercent
        {
            get { return _extrusionFiberRegularPercent; }
            private set
            {
                _extrusionFiberRegularPercent = value;
                // SpeedCoefficient is never set on its own; it is always this percent divided by a
                // fixed ConstantProvider value.
                SpeedCoefficient = _extrusionFiberRegularPercent / ConstantProvider.NumericConstants(27);
            }
        }

        public double SpeedCoefficient { get; private set; }
        public int OuterCount { get; private set; }
        public int InnerCount { get; private set; }

        public int StartMaxSpeed { get; }
        public int StartMinSpeed { get; }
        public int StartMinLimitSpeed { get; }

        public int NormalMaxSpeed { get; }
        public int NormalMinSpeed { get; }
        public int NormalMinLimitSpeed { get; }

        public int FinishMinSpeed { get; }
        public int FinishMinLimitSpeed { get; }
        public int FinishMaxSpeed { get; }
        public double MinRadius { get; }
        
        public double MaxArcSegmentLength { get; }
        public double StartLength { get; }
        public double SlowLength { get; }
        public double TensionLength { get; }


        public double PlasticAfterCutCoeff { get; }

        public IExtruderPF Extruder { get; private set; }

        public InsetFiberSettings(
                        ISessionMemento session,
                        IExtruderPF extruder,
                        IExtrusionCalculator calculator
                        )
        {
            _calculator = calculator;
            Extruder = extruder;

            // Both materials come from the same ExtruderPFMaterials list, picked by different ids;
            // FirstOrDefault leaves a field null when its id is absent.
            var extruderMaterial = session.ExtruderPFMaterials.FirstOrDefault(em => em.Id == session.MaterialFilamentId);
            _material = extruderMaterial?.Material;
            var extruderMaterialF = session.ExtruderPFMaterials.FirstOrDefault(em => em.Id == session.MaterialFiberId);
            _materialF = extruderMaterialF?.Material;

            // These two are set before the guard, so they hold session values even when the
            // constructor returns early.
            _extrusionUnlock = (int)session.ExtrusionUnlockA;
            _extrusionUnlockFL = (int)session.ExtrusionUnlockFL;

            // After an early return, _session stays null and the get-only speeds and lengths stay
            // 0. No extrusion rate is computed, so ExtrusionFilamentPerMM and
            // ExtrusionFilamentPerMMFL remain 0.
            if (_material == null || _materialF == null || !session.MaterialFiberId.HasValue)
                return;

            _session = session;

            GenerateFiberPerimeters = session.GenerateFiberPerimeters;

            MinRadius = session.LittleRadius;

            StartMaxSpeed = session.StartMaxSpeed;
            StartMinSpeed = session.StartMinSpeed;
            StartMinLimitSpeed = session.StartMinLimitSpeed;

            NormalMaxSpeed = session.NormalMaxSpeed;
            NormalMinSpeed = session.NormalMinSpeed;
            NormalMinLimitSpeed = session.NormalMinLimitSpeed;

            FinishMinLimitSpeed = session.FinishMinLimitSpeed;
            FinishMaxSpeed = session.FinishMaxSpeed;
            FinishMinSpeed = session.FinishMinSpeed;

            MaxArcSegmentLength = session.MaxArcSegmentLength;

            StartLength = session.StartLength;
            SlowLength = session.SlowLength;
            PlasticAfterCutCoeff = session.PlasticAfterCutCoeff;

            TensionLength = session.TensionLength;

            // Kept after _session, both materials and both unlock values are assigned, because
            // this setter runs CalcExtrusionFilament, which reads them all. The int cast
            // truncates, so a product of 12.9 gives 12.
            WidthUnitMultiplier = (int)(session.FanStarts * ConstantProvider.NumericConstants(9));

            ExtrusionFiberPerMM = session.FiberExtrusionPerMM;

            ExtrusionFiberRegularPercent = session.FiberExtrusion;

            OuterCount = session.InsetFiberOuterCount;
            InnerCount = session.InsetFiberInnerCount;
        }

        private void CalcExtrusionFilament()
        {
            // The two rates differ only in the unlock value passed. The fiber material's
            // temperature is passed before the filament material's.
            ExtrusionFilamentPerMM = _calculator.CalcExtrusionFilamentPerMM(_extrusionUnlock,
                                      WidthUnitMultiplier,
                                      (int)_materialF.Temperature,
                                      (int)_material.Temperature,
                                      _session.Throughput);
            // The first-layer rate is also scaled by one ConstantProvider value and then rounded
            // with Math.Round using another.
            ExtrusionFilamentPerMMFL = Math.Round(_calculator.CalcExtrusionFilamentPerMM(_extrusionUnlockFL,
                                      WidthUnitMultiplier,
                                      (int)_materialF.Temperature,
                                      (int)_material.Temperature,
                                      _session.Throughput) * ConstantProvider.NumericConstants(187), ConstantProvider.GetConstant(8));
        }
    }
}
