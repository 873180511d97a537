using System.Globalization;

namespace Aura.Engine.ThreeMF.Models;

/// <summary>
/// Represents a 3D object in a 3MF file
/// </summary>
public class ThreeMFObject
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string Type { get; set; } = "model";
    public ThreeMFMesh Mesh { get; set; } = new();
    public string? MaterialId { get; set; }
    
    // Aura-specific: Part ID from database
    public string? PartId { get; set; }
    
    public ThreeMFObject() { }
    
    public ThreeMFObject(int id, string? name = null, string? partId = null)
    {
        Id = id;
        Name = name;
        PartId = partId;
    }
}

/// <summary>
/// Represents a build item in the 3MF file
/// </summary>
public class ThreeMFBuildItem
{
    public int ObjectId { get; set; }
    public ThreeMFPrintSettings? PrintSettings { get; set; }
    
    /// <summary>
    /// Transformation matrix (4x3 affine transformation)
    /// Row-major order: [m11, m12, m13, m21, m22, m23, m31, m32, m33, m41, m42, m43]
    /// Identity matrix: [1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0]
    /// </summary>
    public double[] Transform { get; set; } = { 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0 };
    
    public ThreeMFBuildItem() { }
    
    public ThreeMFBuildItem(int objectId)
    {
        ObjectId = objectId;
    }
    
    /// <summary>
    /// Get transform as space-separated string
    /// </summary>
    public string GetTransformString()
    {
        // InvariantCulture keeps '.' as the decimal separator whatever the machine locale is, so
        // 1.5 never becomes "1,5".
        return string.Join(" ", Transform.Select(v => v.ToString(CultureInfo.InvariantCulture)));
    }
    
    /// <summary>
    /// Set position offset (translation)
    /// </summary>
    public void SetTranslation(double x, double y, double z)
    {
        // Indices 9-11 are the m41-m43 translation row of the 4x3 layout. This overwrites only the
        // translation, leaving rotation and scale as they are.
        Transform[9] = x;
        Transform[10] = y;
        Transform[11] = z;
    }
}
