/*
 * Checks that a sub-layer ratio divides the macro layer height evenly, and throws when an enabled
 * entity fails that check.
 */
namespace Aura2.Slicer;

public static class LayerScheduleValidator
{
    public static bool IsValidRatio(int macroLayerHeightUM, int ratioToMacro)
    {
        // The positive checks run first so the modulo never divides by zero; for example, height
        // 100 with ratio 4 is valid, while ratio 3 leaves remainder 1.
        return macroLayerHeightUM > 0
               && ratioToMacro > 0
               && macroLayerHeightUM % ratioToMacro == 0;
    }

    public static void ValidateEnabledRatio(string entityName, int macroLayerHeightUM, bool enabled, int ratioToMacro)
    {
        // A disabled entity passes whatever its values are.
        if (enabled == false || IsValidRatio(macroLayerHeightUM, ratioToMacro))
            return;

        throw new InvalidOperationException(
            $"{entityName} ratioToMacro={ratioToMacro} must divide macro layer height {macroLayerHeightUM}.");
    }
}
