/*
 * Computes extrusion width and filament feed per millimetre of path from micrometre sizes. The
 * feed values are ratios of areas, so they carry no unit.
 */
using System;

namespace Aura2.SettingsDB.Helpers
{
    public static class ExtrusionUtil
    {
        public static int GetEWPlasticUM(double coeff, int nozzleDiameterUM)
        {
            return (int)(coeff * nozzleDiameterUM);
        }

        public static double GetExtrusionPlasticPerMMPlasticExtruder(int layerThicknessUM, int filamentDiameterUM, double extrusionMultiplier,
            int ewUM)
        {
            var circleArea =
                Math.PI * filamentDiameterUM * filamentDiameterUM / 4.0;
            // The bead cross-section is treated as a stadium: a rectangle (w − h)·h plus a circle
            // of diameter h, which equals h·(w − h(1 − π/4)). For h 200, w 450 and filament 1750
            // this gives 81416 / 2405282 ≈ 0.0339, times the multiplier.
            var up = layerThicknessUM * (ewUM - layerThicknessUM * (1 - Math.PI / 4.0));

            var extrusionUnitPerMM = up * extrusionMultiplier / circleArea;

            return extrusionUnitPerMM;
        }

        public static double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM, int fiberDiameterUM, int filamentDiameterUM,
            double extrusionMultiplier, int ewUM)
        {
            var circleArea =
                Math.PI * filamentDiameterUM * filamentDiameterUM / 4.0;
            // The fiber's circular area is subtracted from the h·w rectangle to leave the plastic
            // share, which is then divided by the filament area.
            var up = (layerThicknessUM * ewUM - Math.PI * fiberDiameterUM * fiberDiameterUM / 4.0) / circleArea;
            return extrusionMultiplier * up;
        }
    }
}
