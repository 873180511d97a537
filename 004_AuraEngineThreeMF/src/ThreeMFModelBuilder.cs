using Aura.Engine.ThreeMF.Models;
using Aura.Models.Entities;
using Microsoft.Extensions.Logging;

namespace Aura.Engine.ThreeMF;

/// <summary>
/// Builder for creating 3MF models with fluent API
/// </summary>
public class ThreeMFModelBuilder
{
    private readonly ThreeMFModel _model = new();
    /// <summary>
    /// Ids start at 0 and are pre-incremented, so the first object gets 1, which satisfies the
    /// exporter's rule that object ids are positive.
    /// </summary>
    private int _currentObjectId = 0;
    
    /// <summary>
    /// Set the unit for the model
    /// </summary>
    public ThreeMFModelBuilder WithUnit(string unit)
    {
        _model.Unit = unit;
        return this;
    }
    
    /// <summary>
    /// Set the vertex precision
    /// </summary>
    public ThreeMFModelBuilder WithPrecision(int decimalPlaces)
    {
        _model.VertexPrecision = decimalPlaces;
        return this;
    }
    
    /// <summary>
    /// Add a material to the model
    /// </summary>
    public ThreeMFModelBuilder AddMaterial(string name, byte r, byte g, byte b, out string materialId)
    {
        materialId = _model.AddMaterial(name, ThreeMFColor.FromRgb(r, g, b));
        return this;
    }
    
    /// <summary>
    /// Add an object from triangles
    /// </summary>
    public ThreeMFModelBuilder AddObject(IEnumerable<Triangle> triangles, string? name = null, string? materialId = null)
    {
        _currentObjectId++;
        var obj = new ThreeMFObject(_currentObjectId, name)
        {
            MaterialId = materialId
        };
        
        // Build mesh from triangles
        var vertexIndices = new Dictionary<(double X, double Y, double Z), int>();
        
        foreach (var tri in triangles)
        {
            // Faces whose vertex count is not three are dropped without notice.
            if (tri.Vertices.Count == 3)
            {
                var indices = new int[3];
                for (int i = 0; i < 3; i++)
                {
                    var v = tri.Vertices[i];
                    var key = (v.X, v.Y, v.Z);
                    
                    if (!vertexIndices.TryGetValue(key, out var idx))
                    {
                        idx = obj.Mesh.Vertices.Count;
                        obj.Mesh.Vertices.Add(new ThreeMFVertex(v.X, v.Y, v.Z));
                        vertexIndices[key] = idx;
                    }
                    indices[i] = idx;
                }
                
                obj.Mesh.Triangles.Add(new ThreeMFTriangle(indices[0], indices[1], indices[2]));
            }
        }
        
        _model.Objects.Add(obj);
        // Each object gets its own build item, which shares the object's id.
        _model.BuildItems.Add(new ThreeMFBuildItem(_currentObjectId));
        
        return this;
    }
    
    /// <summary>
    /// Add metadata
    /// </summary>
    public ThreeMFModelBuilder WithMetadata(string name, string value)
    {
        _model.Metadata[name] = value;
        return this;
    }
    
    /// <summary>
    /// Set print settings for all build items
    /// </summary>
    public ThreeMFModelBuilder WithPrintSettings(
        double? layerHeight = null,
        double? infillDensity = null,
        string? materialId = null)
    {
        // This only affects build items that already exist, so objects added after this call get
        // no print settings.
        ModelConverter.SetPrintSettings(_model, 
            layerHeight: layerHeight, 
            infillDensity: infillDensity, 
            materialId: materialId);
        return this;
    }
    
    /// <summary>
    /// Generate and include thumbnail
    /// </summary>
    public ThreeMFModelBuilder WithThumbnail(ThumbnailOptions? options = null)
    {
        var generator = new ThumbnailGenerator(options);
        // The thumbnail is rendered from the objects present at this moment, so objects added
        // afterwards will not appear in it.
        _model.ThumbnailData = generator.GenerateThumbnail(_model);
        return this;
    }
    
    /// <summary>
    /// Build the 3MF model
    /// </summary>
    public ThreeMFModel Build()
    {
        // The builder's own model instance is returned, not a copy, so further builder calls keep
        // changing it.
        return _model;
    }
}
