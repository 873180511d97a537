/*
 * Holds the cellular plastic infill settings, read from the session's P-mode values when
 * constructed. The extrusion width flows through a chain of setters. Assigning EWCoeff recomputes
 * EWUM from the P extruder's nozzle diameter, and a changed EWUM recomputes the filament extrusion
 * per millimetre for regular layers and for the first layer. Each guarded setter skips its work
 * when the new value matches the stored one, so recomputation happens only on real changes. The
 * regular layer height comes from the shared infill settings, while the first-layer height is
 * taken from the session directly.
 */
#nullable enable
using Aura2.Settings.Memento;
using Aura2.Settings.Printer;
using System;
using System.Linq;
using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Entities.Infill
{
    public class InfillPlasticCellularSettings : IInfillPlasticCellularSettings
    {
        private int percent;
        private double ewCoeff;
        private int ewUM;
        private InfillType cellularType;
        private readonly IExtruderPMemento? extruderP;
        private readonly IMaterialPMemento? materialP;
        private readonly IInfillSettings infillSettings;
        private readonly IExtrusionCalculator extrusionCalculator;
        private readonly int firstLayerHeightUM;
        private readonly ISessionMemento session;

        public double ExtrusionFilamentPerMM { get; private set; }
        public double ExtrusionFilamentPerMMFL { get; private set; }
        public int Percent
        {
            get => this.percent;
            private set
            {
                if (value == this.percent) return;
                this.percent = value;
            }
        }
        public double EWCoeff
        {
            get => this.ewCoeff;
            private set
            {
                // Compares against a tolerance rather than testing exact equality. Because the
                // field starts at zero, a session coefficient within that tolerance of zero is
                // ignored, and EWUM and both extrusion values stay at zero.
                if (Math.Abs(this.ewCoeff - value) < ConstantProvider.NumericConstants(10)) return;
                this.ewCoeff = value;
                this.recalculateEW();
            }
        }
        public int EWUM
        {
            get => this.ewUM;
            private set
            {
                // The width starts at zero, so a calculated width of zero leaves both extrusion
                // values uncomputed.
                if (this.ewUM == value) return;
                this.ewUM = value;
                this.recalculateExtrusion();
                this.recalculateExtrusionFL();
            }
        }
        public int SpeedFL { get; private set; }
        public int Speed { get; private set; }
        public InfillType CellularType
        {
            get => this.cellularType;
            private set
            {
                if (this.cellularType == value) return;
                this.cellularType = value;
            }
        }
        public double StartingAngle { get; private set; }
        public double AngleStep { get; private set; }

        public IExtruderP Extruder { get; }

        public InfillPlasticCellularSettings(
            ISessionMemento session,
            IExtruderP extruder,
            IExtrusionCalculator calculator,
            IInfillSettings infillSettings)
        {
            // SingleOrDefault throws if more than one extruder entry has processing P, and yields
            // null if none does. The nozzle diameter is read from it only when the width is
            // recalculated.
            this.extruderP = session.ExtruderDimensions.SingleOrDefault(x => x.Processing == "P");
            this.Extruder = extruder;
            this.extrusionCalculator = calculator;
            this.infillSettings = infillSettings;
            this.session = session;
            var materialP = session.ExtruderPMaterials.FirstOrDefault(x => x.Processing == "P");
            this.materialP = materialP == null ? null : new MaterialPMemento(materialP);
            this.firstLayerHeightUM = (int)(session.ModeP.FirstLayerHeight * 1000);
            this.Percent = session.ModeP.Infill.Percent;
            // Must come after session, infillSettings, materialP and firstLayerHeightUM are set,
            // since this assignment triggers the width and extrusion recalculation that reads
            // them.
            this.EWCoeff = session.ModeP.InfillPlasticCellular.EWCoeff;
            this.SpeedFL = session.ModeP.FirstLayerSpeed;
            this.Speed = session.ModeP.InfillPlasticCellular.Speed;
            this.CellularType = session.ModeP.InfillPlasticCellular.CellularType;
            this.StartingAngle = session.ModeP.InfillPlasticCellular.StartingAngle;
            this.AngleStep = session.ModeP.InfillPlasticCellular.AngleStep;
        }

        private void recalculateEW()
        {
            // Converts the nozzle diameter to micrometres before the calculator combines it with
            // the coefficient, so the resulting width is also in micrometres.
            this.EWUM = this.extrusionCalculator.CalculateExtrusionWidth(this.EWCoeff, (int)(this.extruderP!.NozzleDiameterForPrint * 1000));
        }

        private void recalculateExtrusion()
        {
            // Effective flow is the material's flow multiplied by the cellular infill flow; for
            // example, a material flow of 1.0 and an infill flow of 0.9 give 0.9. The height is
            // the micro layer height shared through infillSettings.
            this.ExtrusionFilamentPerMM = this.extrusionCalculator.CalculateExtrusionVolumePerMM(this.EWUM, this.materialP!.Flow * this.session.ModeP.InfillPlasticCellular.Flow, (int)(this.materialP!.Diameter * 1000), this.infillSettings.MicroLayerHeightUM);
        }

        private void recalculateExtrusionFL()
        {
            // Uses the same width as regular layers, but the flow factor is the session's
            // first-layer flow and the height is the first-layer height.
            this.ExtrusionFilamentPerMMFL = this.extrusionCalculator.CalculateExtrusionVolumePerMM(this.EWUM, this.materialP!.Flow * this.session.ModeP.FirstLayerFlow, (int)(this.materialP!.Diameter * 1000), this.firstLayerHeightUM);
        }
    }
}
