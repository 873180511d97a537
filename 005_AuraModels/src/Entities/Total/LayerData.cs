
/*
 * Pairs a slice's Z height, layer indices and resolved settings set with its LayerEntity.
 */
namespace Aura.Models.Entities.Total;

/// <summary>
/// Struct for storing slice data
/// </summary>
public struct LayerData
{
    public SettingsSetTotal SettingsSet { get; }
    public int AbsoluteZUM { get; private set; }

    public int MicroLayerIndex { get; }

    public int MacroLayerIndex { get; }

    public LayerData(double absoluteZmm, int microLayerIndex, int macroLayerIndex, SettingsSetTotal settingsSet, LayerEntity layerEntity)
    {
        // Converts mm to µm with Convert.ToInt32, which rounds to the nearest integer rather than
        // truncating. Example: 0.2 mm gives 200 µm. Values outside the int range throw
        // OverflowException.
        AbsoluteZUM = System.Convert.ToInt32(absoluteZmm * 1000);
        MicroLayerIndex = microLayerIndex;
        MacroLayerIndex = macroLayerIndex;
        SettingsSet = settingsSet;

        LayerEntity = layerEntity;
    }

    public LayerData(int absoluteZum, int microLayerIndex, int macroLayerIndex, SettingsSetTotal settingsSet, LayerEntity layerEntity)
    {
        AbsoluteZUM = absoluteZum;
        MicroLayerIndex = microLayerIndex;
        MacroLayerIndex = macroLayerIndex;
        SettingsSet = settingsSet;

        LayerEntity = layerEntity;
    }


    public LayerEntity LayerEntity { get; set; }

    /// <summary>
    /// Throws NullReferenceException when LayerEntity is null, as in a default-constructed struct.
    /// </summary>
    public override string ToString()
        => LayerEntity.ToString()!;
}
