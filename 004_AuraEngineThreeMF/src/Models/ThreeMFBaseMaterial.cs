/*
 * Holds one named base material and its display color, which ThreeMFBaseMaterials collects by
 * index.
 */
namespace Aura.Engine.ThreeMF.Models;

/// <summary>
/// Base material definition for 3MF 1.2+
/// </summary>
public class ThreeMFBaseMaterial
{
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// Defaults to light gray, 0.8 per channel, with alpha 1.0.
    /// </summary>
    public ThreeMFColor DisplayColor { get; set; } = new ThreeMFColor(0.8, 0.8, 0.8); // RGB
    
    public ThreeMFBaseMaterial() { }
    
    public ThreeMFBaseMaterial(string name, ThreeMFColor displayColor)
    {
        Name = name;
        DisplayColor = displayColor;
    }
}
