using SkiaSharp;

namespace Aura.Engine.ThreeMF;

/// <summary>
/// Options for rendering a thumbnail image from 3MF model
/// </summary>
public class ThumbnailOptions
{
    /// <summary>
    /// Width of thumbnail in pixels
    /// </summary>
    public int Width { get; set; } = 256;
    
    /// <summary>
    /// Height of thumbnail in pixels
    /// </summary>
    public int Height { get; set; } = 256;
    
    /// <summary>
    /// Background color
    /// </summary>
    public SKColor BackgroundColor { get; set; } = SKColors.White;
    
    /// <summary>
    /// Model color (used if not using object material colors)
    /// </summary>
    public SKColor ModelColor { get; set; } = new SKColor(100, 100, 100);
    
    /// <summary>
    /// Use object material color if available
    /// </summary>
    public bool UseObjectMaterialColor { get; set; } = true;
    
    /// <summary>
    /// Edge color for wireframe edges
    /// </summary>
    public SKColor EdgeColor { get; set; } = new SKColor(50, 50, 50);
    
    /// <summary>
    /// Padding ratio (0.0 to 1.0) for auto-fit camera
    /// </summary>
    public float PaddingRatio { get; set; } = 0.1f;
    
    /// <summary>
    /// Camera azimuth angle in degrees (horizontal rotation, 0-360)
    /// </summary>
    public float AzimuthDegrees { get; set; } = 45;
    
    /// <summary>
    /// Camera elevation angle in degrees (vertical rotation, -90 to 90)
    /// </summary>
    public float ElevationDegrees { get; set; } = 30;
    
    /// <summary>
    /// If true, draws wireframe instead of solid mesh
    /// </summary>
    public bool Wireframe { get; set; } = false;
    
    /// <summary>
    /// Whether to draw triangle edges on solid fill
    /// </summary>
    public bool DrawTriangleEdges { get; set; } = true;
    
    /// <summary>
    /// Edge stroke width in pixels
    /// </summary>
    public float EdgeStrokeWidth { get; set; } = 0.5f;
    
    /// <summary>
    /// Surface roughness (0.0 = smooth, 1.0 = rough)
    /// </summary>
    public float Roughness { get; set; } = 0.85f;
    
    /// <summary>
    /// Surface metalness (0.0 = dielectric, 1.0 = metal)
    /// </summary>
    public float Metalness { get; set; } = 0.2f;
    
    /// <summary>
    /// Clearcoat amount (0.0-1.0)
    /// </summary>
    public float Clearcoat { get; set; } = 0f;
    
    /// <summary>
    /// Clearcoat roughness
    /// </summary>
    public float ClearcoatRoughness { get; set; } = 0.4f;
    
    /// <summary>
    /// Shading strength multiplier (0.0-2.0)
    /// </summary>
    public float ShadingStrength { get; set; } = 1f;
    
    /// <summary>
    /// Enable backface culling optimization (skip triangles facing away from camera)
    /// </summary>
    public bool BackfaceCulling { get; set; } = true;
}
