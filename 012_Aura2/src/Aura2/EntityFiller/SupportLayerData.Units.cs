using Aura2.Aura.Util.Extensions;

namespace Aura2.EntityFiller;

/// <summary>
/// The unit conversions SupportLayerData calls on its values, forwarding to the engine's
/// micrometre/millimetre conversions.
/// </summary>
internal static class SupportLayerDataUnits
{
    /// <summary>Micrometres to millimetres.</summary>
    public static double UMToMM(this int valueUM) => UnitConversion.UMToMM(valueUM);

    /// <summary>Millimetres to micrometres, as the LayerHeightMM setter stores them.</summary>
    public static double InMms(this double valueMM) => UnitConversion.MMToUM(valueMM);
}
