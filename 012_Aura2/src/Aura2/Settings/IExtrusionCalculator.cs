/*
 * Computes integer extrusion widths and per-millimetre plastic extrusion values for plastic and
 * composite extruders.
 */
namespace Aura2.Settings
{
    public interface IExtrusionCalculator
    {
        int GetEWPlasticUM(double coeff, int nozzleDiameterUM);
        int GetEWUMFL(double coeffToNormal, int ewUM);
        /// <summary>
        /// The two extrusion methods take their int arguments in different orders. Swapping ewUM
        /// and layerThicknessUM compiles but gives wrong values.
        /// </summary>
        double GetExtrusionPlasticPerMMPlasticExtruder(int ewUM, double extrusionMultiplier, int filamentDiameterUM, int layerThicknessUM);
        double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM, int ewUM, int fiberDiameterUM, int filamentDiameterUM, double extrusionMultiplier);
    }
}
