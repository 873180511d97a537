/*
 * Holds the settings for solid infill laid with fiber, read once from the session's P-mode values.
 * The constructor picks the material used with fiber and the one used without it. If either is
 * absent, or the session has no filament diameter, it returns early and every value stays at zero.
 * Setting the extrusion width recomputes the filament extrusion per millimetre for the micro layer
 * and for the first layer. The layer heights and session that this recalculation reads must
 * therefore be stored before the width is set.
 */
#nullable enable
using Aura2.Settings.Memento;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Aura2.Settings.Entities.Infill
{
    public class InfillFiberSolidSettings : IInfillFiberSettingsBase
    {
        private readonly IExtrusionCalculator extrusionCalculator;
        private readonly IMaterialPMemento? materialP;
        private readonly IMaterialFMemento? materialF;
        private readonly int microLayerHeightUM;
        private readonly int firstLayerHeightUM;
        private readonly ISessionMemento? session;
        /// <summary>
        /// Written only through EWUM, so the two filament extrusion values always follow the
        /// current width.
        /// </summary>
        private int ewUM;
        private double extrusionFiberRegularPercent;

        public double ExtrusionFiberPerMM { get; private set; }
        public double ExtrusionFilamentPerMM { get; private set; }
        public double ExtrusionFilamentPerMMFL { get; private set; }
        [ExcludeFromCodeCoverage]
        public int EWUM
        {
            get => this.ewUM;
            private set
            {
                this.ewUM = value;
                this.recalculateExtrusion();
            }
        }
        [ExcludeFromCodeCoverage]
        public double ExtrusionFiberRegularPercent
        {
            get => this.extrusionFiberRegularPercent;
            private set
            {
                this.extrusionFiberRegularPercent = value;
                // Fiber extrusion is kept in step with the percentage: each time the percentage is
                // set, it is divided by a shared numeric constant.
                this.ExtrusionFiberPerMM = this.extrusionFiberRegularPercent / ConstantProvider.NumericConstants(27);
            }
        }
        [ExcludeFromCodeCoverage]
        public double SpeedCoefficient { get; private set; }
        public double MinSegmentLength { get; private set; }
        /// <summary>
        /// Converts millimetres to micrometres with a truncating cast, so 0.5 becomes 500 and any
        /// fraction of a micrometre is dropped.
        /// </summary>
        public int MinSegmentLengthUM => (int)(this.MinSegmentLength * 1000);
        public double ExtendIntoPerimeters { get; }
        public int ExtendIntoPerimetersUM => (int)(this.ExtendIntoPerimeters * 1000);

        public InfillFiberSolidSettings(ISessionMemento session, IExtrusionCalculator calculator)
        {
            this.extrusionCalculator = calculator;

            var session_ExtruderFM = session.ExtruderPFMaterials.FirstOrDefault(e => e.Frequency == ExtruderPFMaterial.ProcessingFrequencies.WithFiber);
            this.materialP = session_ExtruderFM == null ? null : new MaterialPMemento(session_ExtruderFM);

            var session_ExtruderFL = session.ExtruderPFMaterials.FirstOrDefault(e => e.Frequency == ExtruderPFMaterial.ProcessingFrequencies.NoFiber);
            this.materialF = session_ExtruderFL == null ? null : new MaterialFMemento(session_ExtruderFL);

            // Without both materials and a filament diameter, the object stays unconfigured: all
            // numeric properties keep their default of zero and session stays null.
            if (this.materialP == null || this.materialF == null || session.FilamentDiameter == null) return;

            this.microLayerHeightUM = (int)(session.ModeP.MicroLayerHeight * 1000);
            this.firstLayerHeightUM = (int)(session.ModeP.FirstLayerHeight * 1000);
            // These three assignments must come before EWUM, because its setter runs
            // recalculateExtrusion, which reads both layer heights and the session's fiber ratio.
            this.session = session;
            this.EWUM = (int)(session.ModeP.InfillFiberSolid.EW * 1000);
            this.ExtrusionFiberRegularPercent = session.ModeP.InfillFiberSolid.ExtrusionFiberRegularPercent;
            this.SpeedCoefficient = session.ModeP.InfillFiberSolid.SpeedCoefficient;
            this.MinSegmentLength = session.ModeP.InfillFiberSolid.MinSegmentLength;
            this.ExtendIntoPerimeters = session.ModeP.InfillFiberSolid.ExtendIntoPerimeters;
        }

        [ExcludeFromCodeCoverage]
        private void recalculateExtrusion()
        {
            // Diameters are passed in micrometres, the no-fiber material's diameter before the
            // with-fiber one, together with the session's fiber ratio.
            this.ExtrusionFilamentPerMM = this.extrusionCalculator.CalculateExtrusionVolumePerMM(this.microLayerHeightUM, this.EWUM, (int)(this.materialF!.Diameter * 1000), (int)(this.materialP!.Diameter * 1000), this.session!.ModeP.Fiber.Ratio);
            // The first-layer value uses the first-layer height and is then scaled by 1.7 on top
            // of what the calculator returns.
            this.ExtrusionFilamentPerMMFL = this.extrusionCalculator.CalculateExtrusionVolumePerMM(this.firstLayerHeightUM, this.EWUM, (int)(this.materialF!.Diameter * 1000), (int)(this.materialP!.Diameter * 1000), this.session!.ModeP.Fiber.Ratio) * 1.7;
        }
    }

}
