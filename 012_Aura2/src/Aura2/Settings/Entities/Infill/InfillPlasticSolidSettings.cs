/*
 * Holds the solid plastic infill settings for P mode, read from the session when constructed.
 * Setting EWCoeff drives a two-branch recalculation. First the regular width is computed from the
 * nozzle diameter, then the first-layer width is derived from that regular width and the
 * first-layer coefficient. Each width, when it actually changes, recomputes its own filament
 * extrusion per millimetre. The regular branch uses the micro layer height from the shared infill
 * settings and the solid infill flow, while the first-layer branch uses the first-layer height,
 * first-layer flow and first-layer width.
 */
using Aura2.Settings.Memento;
using Aura2.Settings.Printer;
using System.Linq;

namespace Aura2.Settings.Entities.Infill
{
    /// <summary>
    /// Represents the settings for calculating and extruding infill.
    /// </summary>
    public sealed class InfillPlasticSolidSettings : IInfillPlasticSolidSettings
    {
        /// <summary>
        /// Backing field for EWCoeff; its setter has no equality guard, so every assignment
        /// recomputes both widths.
        /// </summary>
        private double ewCoeff;
        private int ewUM;
        /// <summary>
        /// First-layer width in micrometres, derived from ewUM rather than from the nozzle
        /// directly.
        /// </summary>
        private int ewUMFL;
        private double extendIntoPerimeter;
        private readonly IExtrusionCalculator extrusionCalculator;
        private readonly IExtruderPMemento extruderP;
        private readonly IMaterialPMemento materialP;
        private readonly IInfillSettings infillSettings;
        private readonly int firstLayerHeightUM;
        /// <summary>
        /// Used in every first-layer width recalculation, so it must be assigned before EWCoeff in
        /// the constructor, because that setter already reads it.
        /// </summary>
        private readonly double firstLayerEWCoeff;
        private readonly ISessionMemento session;

        /// <summary>
        /// Gets the extrusion filament in Mm.
        /// </summary>
        public double ExtrusionFilamentPerMM { get; private set; }

        /// <summary>
        /// Gets the extrusion filament in Mm FL.
        /// </summary>
        public double ExtrusionFilamentPerMMFL { get; private set; }

        /// <summary>
        /// Gets the extrusion parameter EW Coeff.
        /// </summary>
        public double EWCoeff
        {
            get => this.ewCoeff;
            private set
            {
                this.ewCoeff = value;
                this.recalculateEW();
                // Order matters: recalculateEWFL reads EWUM, so the regular width must be updated
                // first, or the first-layer width would be derived from the previous value.
                this.recalculateEWFL();
            }
        }

        /// <summary>
        /// Gets the extrusion parameter EW.
        /// </summary>
        public int EWUM
        {
            get
            {
                return this.ewUM;
            }
            private set
            {
                // Skips the extrusion recalculation when the width is unchanged. Since the field
                // starts at zero, a computed width of zero leaves ExtrusionFilamentPerMM at zero.
                if (this.ewUM == value) return;
                this.ewUM = value;
                this.recalculateExtrusion();
            }
        }

        /// <summary>
        /// Gets the extrusion parameter EW.
        /// </summary>
        public int EWUMFL
        {
            get
            {
                return this.ewUMFL;
            }
            private set
            {
                // Guarded separately from EWUM, so the first-layer extrusion is recomputed only
                // when the first-layer width itself changes, even if the regular width moved.
                if (this.ewUMFL == value) return;
                this.ewUMFL = value;
                this.recalculateExtrusionFL();
            }
        }

        /// <summary>
        /// Gets the speed FL.
        /// </summary>
        public int SpeedFL { get; private set; }

        /// <summary>
        /// Gets the speed.
        /// </summary>
        public int Speed { get; private set; }

        /// <summary>
        /// Gets the extend into perimeters.
        /// </summary>
        public double ExtendIntoPerimeter
        {
            get => this.extendIntoPerimeter;
            private set => this.extendIntoPerimeter = value;
        }

        /// <summary>
        /// Gets the extend into perimeters in Um.
        /// </summary>
        public int ExtendIntoPerimeterUM => (int)(ExtendIntoPerimeter * 1000);

        /// <summary>
        /// Gets the solid top layers count.
        /// </summary>
        public int SolidTopLayerCount { get; private set; }

        /// <summary>
        /// Gets the solid bottom layers count.
        /// </summary>
        public int SolidBottomLayerCount { get; private set; }

        /// <summary>
        /// Gets the starting angle.
        /// </summary>
        public double StartingAngle { get; private set; }

        /// <summary>
        /// Gets the angle step.
        /// </summary>
        public double AngleStep { get; private set; }

        /// <summary>
        /// Gets or sets extruder.
        /// </summary>
        public IExtruderP Extruder { get; private set; }

        /// <summary>
        /// Looks up the P extruder and its material, stores the collaborators and first-layer
        /// values, then assigns EWCoeff, which sets both widths and both extrusion rates. Speeds,
        /// perimeter extension, solid layer counts and angles are copied afterwards and trigger
        /// nothing.
        /// </summary>
        public InfillPlasticSolidSettings(ISessionMemento session, IExtruderP extruder, IExtrusionCalculator calculator, IInfillSettings infillSettings)
        {
            // SingleOrDefault throws when several extruders are marked P and gives null when none
            // is.
            this.extruderP = session.ExtruderDimensions.SingleOrDefault(x => x.Processing == "P");
            this.extrusionCalculator = calculator;
            var materialP = session.ExtruderPMaterials.FirstOrDefault(x => x.Processing == "P");
            this.materialP = materialP == null ? null : new MaterialPMemento(materialP);
            this.Extruder = extruder;
            this.infillSettings = infillSettings;
            this.session = session;
            this.firstLayerHeightUM = (int)(session.ModeP.FirstLayerHeight * 1000);
            this.firstLayerEWCoeff = session.ModeP.FirstLayerEWCoeff;
            // Every field the recalculation chain reads, including session, infillSettings,
            // materialP and both first-layer values, is already set at this point.
            this.EWCoeff = session.ModeP.InfillPlasticSolid.EWCoeff;
            this.Speed = session.ModeP.InfillPlasticSolid.Speed;
            this.SpeedFL = session.ModeP.FirstLayerSpeed;
            this.ExtendIntoPerimeter = session.ModeP.InfillPlasticSolid.ExtendIntoPerimeter;
            this.SolidTopLayerCount = session.ModeP.SolidLayers.SolidTopLayerCount;
            this.SolidBottomLayerCount = session.ModeP.SolidLayers.SolidBottomLayerCount;
            this.StartingAngle = session.ModeP.InfillPlasticSolid.StartingAngle;
            this.AngleStep = session.ModeP.InfillPlasticSolid.AngleStep;
        }

        private void recalculateEW()
        {
            this.EWUM = this.extrusionCalculator.CalculateExtrusionWidth(this.EWCoeff, (int)(this.extruderP!.NozzleDiameterForPrint * 1000));
        }

        private void recalculateEWFL()
        {
            // Takes the regular width in micrometres as its base, so a change of nozzle or
            // coefficient reaches the first layer through EWUM.
            this.EWUMFL = this.extrusionCalculator.CalculateFirstLayerExtrusionWidth(this.firstLayerEWCoeff, this.EWUM);
        }

        private void recalculateExtrusion()
        {
            this.ExtrusionFilamentPerMM = this.extrusionCalculator.CalculateExtrusionVolumePerMM(this.EWUM, this.materialP!.Flow * this.session.ModeP.InfillPlasticSolid.Flow, (int)(this.materialP!.Diameter * 1000), this.infillSettings.MicroLayerHeightUM);
        }

        private void recalculateExtrusionFL()
        {
            // Unlike the regular rate, this uses the first-layer width, first-layer flow and
            // first-layer height. For example, a material flow of 1.0 and a first-layer flow of
            // 1.1 give an effective flow of 1.1.
            this.ExtrusionFilamentPerMMFL = this.extrusionCalculator.CalculateExtrusionVolumePerMM(this.EWUMFL, this.materialP!.Flow * this.session.ModeP.FirstLayerFlow, (int)(this.materialP!.Diameter * 1000), this.firstLayerHeightUM);
        }
    }
}
