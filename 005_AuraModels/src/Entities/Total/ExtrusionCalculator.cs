/*
 * Pure helpers that work in micrometres and return extrusion widths or extrusion ratios.
 */
namespace Aura.Models.Entities.Total;

public static class ExtrusionCalculator
{

    /// <summary>
    /// The int cast truncates toward zero. Example: a coeff of 1.2 on a 400 µm nozzle gives 480.
    /// </summary>
    public static int GetEWPlasticUM(double coeff, int nozzleDiameterUM)
        => (int)(coeff * nozzleDiameterUM);

    /// <summary>
    /// Returns the bead area times the multiplier, divided by the filament cross-section. Example:
    /// ew 480, layer 200, filament 1750 gives 96000 / 2405282 ≈ 0.0399.
    /// </summary>
    public static double GetExtrusionPlasticPerMMPlasticExtruder(int layerThicknessUM, int filamentDiameterUM, double extrusionMultiplier, int ewUM)
    {

        var outerArea = Math.PI * filamentDiameterUM * filamentDiameterUM / 4.0;

        return ewUM * layerThicknessUM * extrusionMultiplier / outerArea;
    }

    public static double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM, int fiberDiameterUM, int filamentDiameterUM, double extrusionMultiplier, int ewUM)
    {
        var outerArea = Math.PI * filamentDiameterUM * filamentDiameterUM / 4.0;

        // Removes the fiber's cross-section from the bead. A fiber wider than the bead gives a
        // negative result.
        var actuallyPrintedArea = layerThicknessUM * ewUM - Math.PI * fiberDiameterUM * fiberDiameterUM / 4.0;

        var actuallyPrintedPlasticArea = actuallyPrintedArea / outerArea;

        var extrusionMM = extrusionMultiplier * actuallyPrintedPlasticArea;

        return extrusionMM;
    }




    public static int GetEWUMFL(double coeffToNormal, int ewUM)
        => (int)(coeffToNormal * ewUM);
}
