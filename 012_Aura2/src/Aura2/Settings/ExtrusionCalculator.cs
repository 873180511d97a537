using System;
using System.Linq;

namespace Aura2.Settings
{
    public class ExtrusionCalculator : IExtrusionCalculator
    {
        public int GetEWPlasticUM(double coeff, int nozzleDiameterUM)
        {
            return ExtrusionUtil.GetEWPlasticUM(coeff, nozzleDiameterUM);
        }

        public int GetEWUMFL(double coeffToNormal, int ewUM)
        {
            // Truncates toward zero: 1.5 * 401 gives 601 microns.
            return (int)(coeffToNormal * ewUM);
        }

        /// <summary>
        /// Parameter order differs from the utility call below; arguments are reordered when
        /// forwarded.
        /// </summary>
        public double GetExtrusionPlasticPerMMPlasticExtruder(int ewUM, double extrusionMultiplier, int filamentDiameterUM, int layerThicknessUM)
        {
            return ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(layerThicknessUM, filamentDiameterUM,
                                                                    extrusionMultiplier,
                                                                    ewUM);
        }

        public double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM, int ewUM, int fiberDiameterUM, int filamentDiameterUM,
             double extrusionMultiplier)
        {
            return ExtrusionUtil.GetExtrusionPlasticPerMMCompositeExtruder(layerThicknessUM, ewUM, fiberDiameterUM,
                                                                        filamentDiameterUM, extrusionMultiplier);
        }
    }

    public static class ExtrusionUtil
    {
        /// <summary>
        /// Returns extrusion width for plastic in in micrometers
        /// </summary>
        public static int GetEWPlasticUM(double coeff, int nozzleDiameterUM)
        {
            // Truncates toward zero, e.g. 1.2 * 400 gives 480 microns.
            return (int)(coeff * nozzleDiameterUM);
        }

        /// <summary>
        /// Returns returning filament extrusion width_um from given extrusion width and filament_printing_coeff_to_normal
        /// </summary>
        public static int GetEWFLP(double coeffToNormal, int _ewUM)
        {
            return (int)(coeffToNormal * _ewUM);
        }

        /// <summary>
        /// Returns amount of filament to be extruded when moving for 1 mm in XY-plane for a nozzle from given filament diameter and extrusion width
        /// </summary>
        public static double GetExtrusionPlasticPerMMPlasticExtruder(int layerThicknessUM, double filamentDiameterUM,
                                                                double extrusionMultiplier, int ewUM)
        {
            // Filament cross-section area in square microns, e.g. 1750 µm diameter gives about
            // 2405282.
            var a = Math.PI * filamentDiameterUM * filamentDiameterUM / 4.0;
            // Deposited bead area over filament area gives millimetres of filament per millimetre
            // of travel: 480 * 200 / 2405282 is about 0.0399 at multiplier 1.
            return ewUM * layerThicknessUM * extrusionMultiplier / a;
        }

        /// <summary>
        /// Returns amount of filament to be extruded when moving for 1 mm in XY-plane  for a nozzle from given filament diameter and extrusion width
        /// </summary>
        public static double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM, int ewUM, int fiberDiameterUM,
             double filamentDiameterUM, double extrusionMultiplier)
        {
            var a = Math.PI * filamentDiameterUM * filamentDiameterUM / 4.0;
            // The fibre's cross-section is subtracted from the bead, so only the plastic around
            // the fibre is counted; a fibre larger than the bead makes the result negative.
            var b = (layerThicknessUM * ewUM - Math.PI * fiberDiameterUM * fiberDiameterUM / 4.0) / a;

            var result = extrusionMultiplier * b;

            return result;
        }
    }
}
