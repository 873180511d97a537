/*
 * Holds one layer's height in micrometres, its micro and macro indices, the resolved settings set
 * and an optional layer entity. ToString returns whatever GetCode produces for it.
 */
using System;

namespace Aura2.Aura.Models.Entities.Total;

public struct LayerData
{
    private readonly SettingsSetTotal _settingsSet;
    private int _absoluteZUM;
    private readonly int _microLayerIndex;
    private readonly int _macroLayerIndex;
    private LayerEntity? _layerEntity;

    public readonly SettingsSetTotal SettingsSet => _settingsSet;

    public int AbsoluteZUM
    {
        readonly get => _absoluteZUM;
        private set => _absoluteZUM = value;
    }

    public readonly int MicroLayerIndex => _microLayerIndex;

    public readonly int MacroLayerIndex => _macroLayerIndex;

    /// <summary>
    /// Because this is a struct, setting LayerEntity on a copy does not change the original value.
    /// </summary>
    public LayerEntity? LayerEntity
    {
        readonly get => _layerEntity;
        set => _layerEntity = value;
    }

    public LayerData(double absoluteZmm, int microLayerIndex, int macroLayerIndex, SettingsSetTotal settingsSet, LayerEntity? layerEntity)
    {
        _settingsSet = settingsSet;
        // Convert.ToInt32 rounds to the nearest integer, with ties going to even, so 0.2 mm gives
        // 200 µm despite floating-point error. It throws OverflowException when the result is
        // beyond the int range.
        AbsoluteZUM = Convert.ToInt32(absoluteZmm * 1000);
        _microLayerIndex = microLayerIndex;
        _macroLayerIndex = macroLayerIndex;
        LayerEntity = layerEntity;
    }

    public LayerData(int absoluteZum, int microLayerIndex, int macroLayerIndex, SettingsSetTotal settingsSet, LayerEntity? layerEntity)
    {
        AbsoluteZUM = absoluteZum;
        _macroLayerIndex = macroLayerIndex;
        _microLayerIndex = microLayerIndex;
        _settingsSet = settingsSet;
        LayerEntity = layerEntity;
    }

    public override readonly string ToString()
    {
        return this.GetCode();
    }
}
