/*
 * Implements the settings extrusion interface by forwarding to ExtrusionUtil. The arguments are
 * reordered, because ExtrusionUtil's parameter order differs from this interface's.
 */
using IExtrusionCalculator = Aura2.Settings.IExtrusionCalculator;
using System.Diagnostics.CodeAnalysis;

namespace Aura2.SettingsDB.Helpers
{
    [ExcludeFromCodeCoverage]
    public class ExtrusionCalculator : IExtrusionCalculator
    {
        public int GetEWPlasticUM(double coeff, int nozzleDiameterUM)
        {
            return ExtrusionUtil.GetEWPlasticUM(coeff, nozzleDiameterUM);
        }

        public int GetEWUMFL(double coeffToNormal, int ewUM)
        {
            // The result is truncated toward zero, not rounded: 0.95 × 450 = 427.5 gives 427.
            return (int)(coeffToNormal * ewUM);
        }

        public double GetExtrusionPlasticPerMMPlasticExtruder(int ewUM, double extrusionMultiplier, int filamentDiameterUM,
            int layerThicknessUM)
        {
            // ExtrusionUtil takes layer thickness first and extrusion width last, so the arguments
            // are passed in the reverse of the order in which they arrive here.
            return ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(layerThicknessUM, filamentDiameterUM, extrusionMultiplier, ewUM);
        }

        public double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM, int ewUM, int fiberDiameterUM,
            int filamentDiameterUM, double extrusionMultiplier)
        {
            return ExtrusionUtil.GetExtrusionPlasticPerMMCompositeExtruder(layerThicknessUM, fiberDiameterUM,
                filamentDiameterUM, extrusionMultiplier, ewUM);
        }
    }
}
