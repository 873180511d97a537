/*
 * Turns bead geometry into extrusion amounts: a width scaled from the nozzle, the filament length
 * per unit of travel for plain and fiber-filled beads, and a first-layer width.
 */
using System;

namespace Aura2.Aura.Models.Entities.Total;

public static class ExtrusionCalculator
{
    public static int GetEWPlasticUM(double coeff, int nozzleDiameterUM)
    {
        // The cast truncates toward zero: 1.2 × 400 gives 480, and 1.25 × 333 = 416.25 gives 416.
        return (int)(coeff * nozzleDiameterUM);
    }

    public static double GetExtrusionPlasticPerMMPlasticExtruder(int layerThicknessUM, int filamentDiameterUM, double extrusionMultiplier, int ewUM)
    {
        double areaMM2FilamentCS = Math.PI * filamentDiameterUM * filamentDiameterUM / 4;
        // Divides the bead cross-section by the filament cross-section. For example, 480 × 100
        // divided by π × 1750²/4 ≈ 2405282 gives about 0.02 with a multiplier of 1.
        return ewUM * layerThicknessUM * extrusionMultiplier / areaMM2FilamentCS;
    }

    public static double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM, int fiberDiameterUM, int filamentDiameterUM, double extrusionMultiplier, int ewUM)
    {
        double areaMM2FilamentCS = Math.PI * filamentDiameterUM * filamentDiameterUM / 4;
        // The fiber's circular cross-section is taken out of the bead before dividing, so plastic
        // fills only the remaining area.
        double extrusionInMMPlasitc = (layerThicknessUM * ewUM - Math.PI * fiberDiameterUM * fiberDiameterUM / 4) / areaMM2FilamentCS;
        return extrusionMultiplier * extrusionInMMPlasitc;
    }

    public static int GetEWUMFL(double coeffToNormal, int ewUM)
    {
        return (int)(coeffToNormal * ewUM);
    }
}
