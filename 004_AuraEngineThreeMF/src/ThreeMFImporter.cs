using Aura.Engine.ThreeMF.Models;

namespace Aura.Engine.ThreeMF;

/// <summary>
/// Options for 3MF import
/// </summary>
public class ThreeMFImportOptions
{
    /// <summary>
    /// Apply transforms during import
    /// </summary>
    public bool ApplyTransforms { get; set; } = false;
    
    /// <summary>
    /// Preserve object names from 3MF
    /// </summary>
    public bool PreserveObjectNames { get; set; } = true;
    
    /// <summary>
    /// Extract thumbnail if present
    /// </summary>
    public bool ExtractThumbnail { get; set; } = true;
    
    /// <summary>
    /// Extract Aura project config if present
    /// </summary>
    public bool ExtractAuraProjectConfig { get; set; } = true;

    /// <summary>
    /// If both embedded `3D/Models/` and embedded `3D/ProjectModels/` exist,
    /// import the latter instead of the former.
    /// </summary>
    public bool PreferEmbeddedProjectModels { get; set; } = false;
}

/// <summary>
/// Result of 3MF import operation
/// </summary>
public class ThreeMFImportResult
{
    /// <summary>
    /// Indicates success
    /// </summary>
    public bool Success { get; set; }
    
    /// <summary>
    /// Error message if failed
    /// </summary>
    public string? ErrorMessage { get; set; }
    
    /// <summary>
    /// Imported model
    /// </summary>
    public ThreeMFModel? Model { get; set; }
    
    /// <summary>
    /// Number of objects imported
    /// </summary>
    public int ObjectCount { get; set; }
    
    /// <summary>
    /// Total triangle count
    /// </summary>
    public int TriangleCount { get; set; }
    
    /// <summary>
    /// Warnings generated during import
    /// </summary>
    public List<string> Warnings { get; set; } = new();
    
    /// <summary>
    /// Aura project configuration if present
    /// </summary>
    public AuraProjectConfig? AuraProjectConfig { get; set; }
    
    /// <summary>
    /// Project settings JSON if present (separate from config)
    /// </summary>
    public string? ProjectSettingsJson { get; set; }
    
    /// <summary>
    /// Project data JSON if present
    /// </summary>
    public string? ProjectDataJson { get; set; }
    
    /// <summary>
    /// Indicates if the package carries an Aura project config
    /// </summary>
    public bool HasAuraProjectConfig => AuraProjectConfig != null;

    /// <summary>
    /// Indicates whether the importer selected an embedded `3D/ProjectModels/...` model
    /// instead of a standard embedded `3D/Models/...` model.
    /// </summary>
    public bool UsedEmbeddedProjectModels { get; set; }
}
