namespace Aura.Engine.ThreeMF.Models;

/// <summary>
/// Represents a color in RGBA format
/// </summary>
public class ThreeMFColor
{
    /// <summary>
    /// Components are on a 0-1 scale. Only the parameterized constructor clamps them; the setters
    /// and the parameterless constructor accept any value.
    /// </summary>
    public double R { get; set; }
    public double G { get; set; }
    public double B { get; set; }
    public double A { get; set; } = 1.0;
    
    public ThreeMFColor() { }
    
    public ThreeMFColor(double r, double g, double b, double a = 1.0)
    {
        // Clamping here means out-of-range input such as 1.2 is stored as 1.0 instead of
        // overflowing the byte conversion in ToHexString.
        R = Math.Clamp(r, 0.0, 1.0);
        G = Math.Clamp(g, 0.0, 1.0);
        B = Math.Clamp(b, 0.0, 1.0);
        A = Math.Clamp(a, 0.0, 1.0);
    }
    
    /// <summary>
    /// Create color from byte values (0-255)
    /// </summary>
    public static ThreeMFColor FromRgb(byte r, byte g, byte b, byte a = 255)
    {
        // The byte-to-double round trip is exact for whole bytes: 128 becomes 128/255 ≈ 0.50196,
        // and ToHexString turns it back into 0x80.
        return new ThreeMFColor(r / 255.0, g / 255.0, b / 255.0, a / 255.0);
    }
    
    /// <summary>
    /// Convert to hex string
    /// </summary>
    public string ToHexString()
    {
        // The cast truncates rather than rounds, so 0.5 gives 127 (0x7F). A value above 1 set
        // through the property would overflow the unchecked cast.
        var rByte = (byte)(R * 255);
        var gByte = (byte)(G * 255);
        var bByte = (byte)(B * 255);
        var aByte = (byte)(A * 255);
        // The output order is RRGGBBAA with alpha last; for example FromRgb(255,0,0) gives
        // "#FF0000FF".
        return $"#{rByte:X2}{gByte:X2}{bByte:X2}{aByte:X2}";
    }
}

/// <summary>
/// Represents a material or filament definition
/// </summary>
public class ThreeMFMaterial
{
    public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// Each material gets its own default grey instance, so mutating one material's colour never
    /// affects another's.
    /// </summary>
    public ThreeMFColor Color { get; set; } = new ThreeMFColor(0.8, 0.8, 0.8);
    public string? MaterialType { get; set; } // PLA, PETG, ABS, etc.
    public double? Density { get; set; } // g/cm³
    
    public ThreeMFMaterial() { }
    
    public ThreeMFMaterial(string id, string name, ThreeMFColor? color = null)
    {
        Id = id;
        Name = name;
        if (color != null) Color = color;
    }
}

/// <summary>
/// Print settings associated with a material
/// </summary>
public class ThreeMFPrintSettings
{
    public string? MaterialId { get; set; }
    public double? LayerHeight { get; set; }
    public double? InfillDensity { get; set; }
    public double? PrintSpeed { get; set; }
    public int? NozzleTemperature { get; set; }
    public int? BedTemperature { get; set; }
    public Dictionary<string, string> CustomProperties { get; set; } = new();
}
