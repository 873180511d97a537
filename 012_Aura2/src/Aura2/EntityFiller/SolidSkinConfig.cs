/*
 * Carries the settings for one solid skin fill as plain settable properties with no validation;
 * each value stays whatever a caller last assigned.
 */
using Aura2.SettingsDB.Enums;

namespace Aura2.EntityFiller
{
    public class SolidSkinConfig
    {
        public SolidInfillType Pattern { get; set; }

        public long ExtrusionWidthUM { get; set; }

        public double FlowRatio { get; set; }

        public double FilamentPerMM { get; set; }

        public int Speed { get; set; }

        public double Angle { get; set; }

        public double AngleStep { get; set; }

        public long InfillExtensionUM { get; set; }
    }
}
