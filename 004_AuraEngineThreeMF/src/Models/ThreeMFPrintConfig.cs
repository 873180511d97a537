/*
 * Carries print settings for a build as plain properties; nothing here validates ranges or units,
 * so unset numeric values stay 0 and booleans stay false.
 */
namespace Aura.Engine.ThreeMF.Models;

/// <summary>
/// Printer configuration settings for 3MF build/printing
/// </summary>
public class ThreeMFPrintConfig
{
    public double LayerHeight { get; set; }
    public double FirstLayerHeight { get; set; }
    public double InfillDensity { get; set; }
    public string? InfillPattern { get; set; }
    public int PerimeterCount { get; set; }
    public int TopLayers { get; set; }
    public int BottomLayers { get; set; }
    public double PrintSpeed { get; set; }
    public double PerimeterSpeed { get; set; }
    public double InfillSpeed { get; set; }
    public bool SupportEnabled { get; set; }
    public double SupportDensity { get; set; }
    public double BrimWidth { get; set; }
    public bool RaftEnabled { get; set; }
    public int FanSpeed { get; set; }
    /// <summary>
    /// Holds extra settings as string key/value pairs beside the typed properties, and starts empty
    /// rather than null.
    /// </summary>
    public Dictionary<string, string> CustomSettings { get; set; } = new();
}
