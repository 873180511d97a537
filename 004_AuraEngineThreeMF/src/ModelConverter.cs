using Aura.Engine.ThreeMF.Models;
using Aura.Models.Entities;

namespace Aura.Engine.ThreeMF;

/// <summary>
/// Helper class for converting Aura 3D models to 3MF format
/// </summary>
public static class ModelConverter
{
    /// <summary>
    /// Create a 3MF model from Aura triangles
    /// </summary>
    public static ThreeMFModel FromTriangles(IEnumerable<Triangle> triangles, string? name = null)
    {
        var model = new ThreeMFModel();
        // Every model made here holds a single object with id 1, and one build item refers to it.
        var obj = new ThreeMFObject(1, name);
        
        // Vertices are merged by exact coordinate equality, so two corners that differ only by
        // floating-point noise stay separate vertices. For example, 1.0 and 1.0000001 give two
        // entries.
        var vertexIndices = new Dictionary<(double X, double Y, double Z), int>();
        
        foreach (var tri in triangles)
        {
            // Faces that do not have exactly three vertices are skipped without any warning, so
            // the triangle count can be lower than the input count.
            if (tri.Vertices.Count == 3)
            {
                var indices = new int[3];
                for (int i = 0; i < 3; i++)
                {
                    var v = tri.Vertices[i];
                    var key = (v.X, v.Y, v.Z);
                    
                    if (!vertexIndices.TryGetValue(key, out var idx))
                    {
                        // The new index equals the vertex count before the add, so indices are
                        // 0-based and follow first-seen order.
                        idx = obj.Mesh.Vertices.Count;
                        obj.Mesh.Vertices.Add(new ThreeMFVertex(v.X, v.Y, v.Z));
                        vertexIndices[key] = idx;
                    }
                    indices[i] = idx;
                }
                
                obj.Mesh.Triangles.Add(new ThreeMFTriangle(indices[0], indices[1], indices[2]));
            }
        }
        
        model.Objects.Add(obj);
        model.BuildItems.Add(new ThreeMFBuildItem(obj.Id));
        
        return model;
    }
    
    /// <summary>
    /// Create a 3MF model from vertices and triangle indices
    /// </summary>
    public static ThreeMFModel FromVerticesAndIndices(
        IEnumerable<Point3D> vertices, 
        IEnumerable<(int V1, int V2, int V3)> triangleIndices,
        string? name = null)
    {
        var model = new ThreeMFModel();
        // Vertices and indices are copied as given, with no range check or dedup; the exporter's
        // validation catches indices outside 0..count-1.
        var obj = new ThreeMFObject(1, name);
        
        foreach (var v in vertices)
        {
            obj.Mesh.Vertices.Add(new ThreeMFVertex(v.X, v.Y, v.Z));
        }
        
        foreach (var (v1, v2, v3) in triangleIndices)
        {
            obj.Mesh.Triangles.Add(new ThreeMFTriangle(v1, v2, v3));
        }
        
        model.Objects.Add(obj);
        model.BuildItems.Add(new ThreeMFBuildItem(obj.Id));
        
        return model;
    }
    
    /// <summary>
    /// Add a material/color to the model
    /// </summary>
    public static string AddMaterial(ThreeMFModel model, string name, byte r, byte g, byte b)
    {
        return model.AddMaterial(name, ThreeMFColor.FromRgb(r, g, b));
    }
    
    /// <summary>
    /// Set print settings on all build items
    /// </summary>
    public static void SetPrintSettings(
        ThreeMFModel model,
        double? layerHeight = null,
        double? infillDensity = null,
        double? printSpeed = null,
        int? nozzleTemperature = null,
        int? bedTemperature = null,
        string? materialId = null)
    {
        foreach (var item in model.BuildItems)
        {
            // A build item that has no settings gets a fresh settings object. Only the arguments
            // that were supplied overwrite values, so repeated calls add up rather than reset.
            item.PrintSettings ??= new ThreeMFPrintSettings();
            
            if (layerHeight.HasValue)
                item.PrintSettings.LayerHeight = layerHeight.Value;
            if (infillDensity.HasValue)
                item.PrintSettings.InfillDensity = infillDensity.Value;
            if (printSpeed.HasValue)
                item.PrintSettings.PrintSpeed = printSpeed.Value;
            if (nozzleTemperature.HasValue)
                item.PrintSettings.NozzleTemperature = nozzleTemperature.Value;
            if (bedTemperature.HasValue)
                item.PrintSettings.BedTemperature = bedTemperature.Value;
            // A null materialId leaves the existing value alone, so this call cannot clear a
            // material.
            if (materialId != null)
                item.PrintSettings.MaterialId = materialId;
        }
    }
    
    /// <summary>
    /// Add metadata to the model
    /// </summary>
    public static void AddMetadata(
        ThreeMFModel model,
        string? title = null,
        string? designer = null,
        string? description = null,
        string? copyright = null,
        string? application = null)
    {
        // Null arguments are skipped, but an existing key is overwritten, so the latest non-null
        // value is the one kept.
        if (title != null)
            model.Metadata["Title"] = title;
        if (designer != null)
            model.Metadata["Designer"] = designer;
        if (description != null)
            model.Metadata["Description"] = description;
        if (copyright != null)
            model.Metadata["Copyright"] = copyright;
        if (application != null)
            model.Metadata["Application"] = application;
    }
}
