using System.IO.Compression;
using Aura.Engine.ThreeMF.Models;

namespace Aura.Engine.ThreeMF.Models;

/// <summary>
/// Represents a complete 3MF model with all metadata
/// </summary>
public class ThreeMFModel
{
    // ========== COLOR & TEXTURE RESOURCES (3MF 1.2+) ==========
    
    /// <summary>
    /// Color group definitions (ColorGroupResource in 3MF 1.2+)
    /// </summary>
    public List<ThreeMFColorGroup> ColorGroupResources { get; set; } = new();
    
    /// <summary>
    /// Texture 2D resources
    /// </summary>
    public List<ThreeMFTexture2D> Texture2Ds { get; set; } = new();
    
    /// <summary>
    /// Texture 2D UV coordinate groups
    /// </summary>
    public List<ThreeMFTexture2DGroup> Texture2DGroups { get; set; } = new();

    // ========== COMPOSITE MATERIALS (3MF 1.2+) ==========
    
    /// <summary>
    /// Composite materials for mixing effects
    /// </summary>
    public List<ThreeMFCompositeMaterials> CompositeMaterialsGroups { get; set; } = new();
    
    /// <summary>
    /// Multi-material blending properties
    /// </summary>
    public List<ThreeMFMultiProperties> MultiPropertiesGroups { get; set; } = new();

    // ========== PHYSICALLY-BASED MATERIALS (3MF 1.2+) ==========
    
    /// <summary>
    /// Specular display properties
    /// </summary>
    public List<ThreeMFPBSpecularDisplayProperties> SpecularDisplayProperties { get; set; } = new();
    
    /// <summary>
    /// Metallic display properties
    /// </summary>
    public List<ThreeMFPBMetallicDisplayProperties> MetallicDisplayProperties { get; set; } = new();
    
    /// <summary>
    /// Translucent display properties (for SLA)
    /// </summary>
    public List<ThreeMFTranslucentDisplayProperties> TranslucentDisplayProperties { get; set; } = new();

    // ========== LEGACY MATERIALS ==========
    
    public List<ThreeMFMaterial> Materials { get; set; } = new();
    /// <summary>
    /// The legacy Materials and Textures lists do not count toward HasMaterialsExtension.
    /// </summary>
    public List<ThreeMFTexture> Textures { get; set; } = new();
    
    // ========== MODEL STRUCTURE ==========
    
    public List<ThreeMFObject> Objects { get; set; } = new();
    public List<ThreeMFBuildItem> BuildItems { get; set; } = new();
    
    // ========== BASE MATERIALS (3MF 1.2+) ==========
    public ThreeMFBaseMaterials? BaseMaterials { get; set; }
    
    // ========== METADATA & SETTINGS ==========
    public Dictionary<string, string> Metadata { get; set; } = new();
    
    // ========== 3MF STANDARD PROPERTIES ==========
    
    /// <summary>
    /// Unit of measurement
    /// </summary>
    public string Unit { get; set; } = "millimeter";
    
    /// <summary>
    /// Language code
    /// </summary>
    public string Language { get; set; } = "en-US";
    
    /// <summary>
    /// Thumbnail image data (PNG)
    /// </summary>
    public byte[]? ThumbnailData { get; set; }
    
    /// <summary>
    /// Print configuration settings
    /// </summary>
    public ThreeMFPrintConfig? PrintConfig { get; set; }
    
    // ========== COLOR SUPPORT (Legacy) ==========
    
    /// <summary>
    /// Vertex precision in decimal places
    /// </summary>
    public int VertexPrecision { get; set; } = 4;
    
    /// <summary>
    /// List of predefined color groups
    /// </summary>
    public List<ThreeMFColor> ColorGroups { get; set; } = new();
    
    // ========== HELPER METHODS ==========
    
    /// <summary>
    /// Check if model uses 3MF 1.2+ materials extension
    /// </summary>
    public bool HasMaterialsExtension => 
        BaseMaterials != null || 
        ColorGroupResources.Any() || 
        Texture2Ds.Any() || 
        Texture2DGroups.Any() || 
        CompositeMaterialsGroups.Any() || 
        MultiPropertiesGroups.Any() ||
        SpecularDisplayProperties.Any() || 
        MetallicDisplayProperties.Any() || 
        TranslucentDisplayProperties.Any();
    
    // Add a material and return its ID
    public string AddMaterial(string name, ThreeMFColor? color = null)
    {
        // The id is derived from the current count, so removing an item and then adding another
        // can produce an id that is already in use, e.g. "material_2" twice.
        var id = $"material_{Materials.Count + 1}";
        Materials.Add(new ThreeMFMaterial(id, name, color));
        return id;
    }
    
    // Add a texture and return its ID
    public string AddTexture(string name, byte[] data)
    {
        var id = $"texture_{Textures.Count + 1}";
        Textures.Add(new ThreeMFTexture(id, name, data));
        return id;
    }
    
    // Add an object
    public int AddObject(string? name = null)
    {
        // Object ids start at 1 and follow the list count, which carries the same collision risk
        // after a removal. A build item's ObjectId must match one of these ids.
        var id = Objects.Count + 1;
        Objects.Add(new ThreeMFObject(id, name));
        return id;
    }
    
    // Get total triangle count across all objects
    public int GetTotalTriangleCount()
    {
        // The int sum throws OverflowException if the total exceeds int.MaxValue, because LINQ Sum
        // is checked.
        return Objects.Sum(o => o.Mesh.Triangles.Count);
    }
    
    // Get total vertex count across all objects
    public int GetTotalVertexCount()
    {
        return Objects.Sum(o => o.Mesh.Vertices.Count);
    }
}
