using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;
using Aura.Models.Entities;
using Aura.Engine.ThreeMF.Models;
using Aura.Engine.ThreeMF.Writers;
using Microsoft.Extensions.Logging;

namespace Aura.Engine.ThreeMF;

/// <summary>
/// Options for 3MF export
/// </summary>
public class ThreeMFExportOptions
{
    /// <summary>
    /// Compression level for the ZIP package
    /// </summary>
    public CompressionLevel CompressionLevel { get; set; } = CompressionLevel.Optimal;
    
    /// <summary>
    /// Include thumbnail in the package
    /// </summary>
    public bool IncludeThumbnail { get; set; } = true;
    
    /// <summary>
    /// Vertex coordinate precision (decimal places)
    /// </summary>
    public int VertexPrecision { get; set; } = 4;
    
    /// <summary>
    /// Validate model before export
    /// </summary>
    public bool ValidateOutput { get; set; } = true;
    
    /// <summary>
    /// Optional Aura project configuration to embed as sidecar
    /// </summary>
    public AuraProjectConfig? AuraProjectConfig { get; set; }
}

/// <summary>
/// Result of 3MF export operation
/// </summary>
public class ThreeMFExportResult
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
    /// Exported file path
    /// </summary>
    public string? FilePath { get; set; }
    
    /// <summary>
    /// File size in bytes
    /// </summary>
    public long FileSizeBytes { get; set; }
    
    /// <summary>
    /// Number of objects exported
    /// </summary>
    public int ObjectCount { get; set; }
    
    /// <summary>
    /// Total triangle count
    /// </summary>
    public int TriangleCount { get; set; }
    
    /// <summary>
    /// Warnings generated during export
    /// </summary>
    public List<string> Warnings { get; set; } = new();
}

/// <summary>
/// Exports 3D models to 3MF format
/// </summary>
public class ThreeMFExporter
{
    private readonly ILogger<ThreeMFExporter>? _logger;
    
    public ThreeMFExporter(ILogger<ThreeMFExporter>? logger = null)
    {
        _logger = logger;
    }
    
    /// <summary>
    /// Export a 3MF model to a file
    /// </summary>
    public ThreeMFExportResult Export(ThreeMFModel model, string filePath, ThreeMFExportOptions? options = null)
    {
        options ??= new ThreeMFExportOptions();
        var result = new ThreeMFExportResult();

        try
        {
            // Validate model
            var validationErrors = ValidateModel(model);
            // Validation happens before any file is created, so an invalid model never truncates
            // an existing file at filePath.
            if (validationErrors.Any())
            {
                result.Success = false;
                result.ErrorMessage = string.Join("; ", validationErrors);
                return result;
            }

            // Apply precision settings
            model.VertexPrecision = options.VertexPrecision;
            // This rounds the caller's meshes in place and overwrites model.VertexPrecision, so
            // the model passed in is changed even if writing later fails.
            foreach (var obj in model.Objects)
            {
                obj.Mesh.OptimizePrecision(options.VertexPrecision);
            }

            // Create  package
            var includeThumbnail = options.IncludeThumbnail && model.ThumbnailData != null;
            
            // FileMode.Create truncates any existing file. If an exception happens after this
            // point, a partial archive may be left behind.
            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            using (var archive = new ZipArchive(fileStream, ZipArchiveMode.Create, leaveOpen: false, Encoding.UTF8))
            {
                // Write content types
                WriteContentTypes(archive, includeThumbnail, options.AuraProjectConfig != null);
                
                // Write relationships
                WriteRelationships(archive, includeThumbnail);
                
                // Write 3D model
                Write3DModel(archive, model);
                
                // Write thumbnail if available
                if (includeThumbnail && model.ThumbnailData != null)
                {
                    WriteThumbnail(archive, model.ThumbnailData);
                }
                
                // Write Aura project config sidecar if provided
                if (options.AuraProjectConfig != null)
                {
                    WriteAuraProjectConfig(archive, options.AuraProjectConfig);
                }
            }

            // Get file size
            var fileInfo = new FileInfo(filePath);
            
            result.Success = true;
            result.FilePath = filePath;
            result.FileSizeBytes = fileInfo.Length;
            result.ObjectCount = model.Objects.Count;
            result.TriangleCount = model.Objects.Sum(o => o.Mesh.Triangles.Count);

            _logger?.LogInformation(
                "3MF export completed: {FilePath}, Size: {Size} bytes, Objects: {Objects}, Triangles: {Triangles}",
                filePath, result.FileSizeBytes, result.ObjectCount, result.TriangleCount);

            return result;
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Failed to export 3MF file: {FilePath}", filePath);
            result.Success = false;
            // Any exception, including an I/O or serialization failure, is reported through the
            // result rather than thrown.
            result.ErrorMessage = ex.Message;
            return result;
        }
    }
    
    /// <summary>
    /// Export to a memory stream
    /// </summary>
    public MemoryStream ExportToStream(ThreeMFModel model, ThreeMFExportOptions? options = null)
    {
        // Unlike Export, this path runs no ValidateModel and catches no exceptions; invalid models
        // are written as they are and errors propagate to the caller.
        options ??= new ThreeMFExportOptions();
        var stream = new MemoryStream();

        // Apply precision settings
        model.VertexPrecision = options.VertexPrecision;
        foreach (var obj in model.Objects)
        {
            obj.Mesh.OptimizePrecision(options.VertexPrecision);
        }

        var includeThumbnail = options.IncludeThumbnail && model.ThumbnailData != null;

        // leaveOpen keeps the MemoryStream usable after the archive is disposed, which is needed
        // to rewind it and return it.
        using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, leaveOpen: true, Encoding.UTF8))
        {
            WriteContentTypes(archive, includeThumbnail, options.AuraProjectConfig != null);
            WriteRelationships(archive, includeThumbnail);
            Write3DModel(archive, model);

            if (includeThumbnail && model.ThumbnailData != null)
            {
                WriteThumbnail(archive, model.ThumbnailData);
            }
            
            // Write Aura project config sidecar if provided
            if (options.AuraProjectConfig != null)
            {
                WriteAuraProjectConfig(archive, options.AuraProjectConfig);
            }
        }

        // The stream is rewound so callers read from the start. The caller owns the returned
        // stream and must dispose it.
        stream.Position = 0;
        return stream;
    }
    
    /// <summary>
    /// Export to byte array
    /// </summary>
    public byte[] ExportToBytes(ThreeMFModel model, ThreeMFExportOptions? options = null)
    {
        using var stream = ExportToStream(model, options);
        return stream.ToArray();
    }
    
    /// <summary>
    /// The content types entry is written first. It declares the png and the sidecar types whenever
    /// those parts are written below.
    /// </summary>
    private void WriteContentTypes(ZipArchive archive, bool includeThumbnail, bool includeAuraConfig = false)
    {
        var entry = archive.CreateEntry("[Content_Types].xml", CompressionLevel.Optimal);
        using var stream = entry.Open();
        
        var writer = new ContentTypesWriter(includeThumbnail, includeAuraConfig);
        writer.Generate(stream);
    }
    
    private void WriteRelationships(ZipArchive archive, bool includeThumbnail)
    {
        var entry = archive.CreateEntry("_rels/.rels", CompressionLevel.Optimal);
        using var stream = entry.Open();
        
        var writer = new RelationshipsWriter(includeThumbnail);
        writer.Generate(stream);
    }
    
    private void Write3DModel(ZipArchive archive, ThreeMFModel model)
    {
        var entry = archive.CreateEntry("3D/3dmodel.model", CompressionLevel.Optimal);
        using var stream = entry.Open();
        
        var writer = new ThreeMFModelWriter(model);
        writer.Generate(stream);
    }
    
    private void WriteThumbnail(ZipArchive archive, byte[] thumbnailData)
    {
        var entry = archive.CreateEntry("Thumbnails/thumbnail.png", CompressionLevel.Optimal);
        using var stream = entry.Open();
        stream.Write(thumbnailData, 0, thumbnailData.Length);
    }
    
    private void WriteAuraProjectConfig(ZipArchive archive, AuraProjectConfig config)
    {
        // Write main config file
        var entry = archive.CreateEntry("Metadata/aura_project_settings.config", CompressionLevel.Optimal);
        // The writer is disposed here so that the entry is flushed and closed before another entry
        // is created. ZipArchive in Create mode allows only one open entry at a time.
        using (var stream = entry.Open())
        using (var writer = new StreamWriter(stream, Encoding.UTF8))
        {
            writer.Write(config.ToJson());
        }
        
        // Write separate settings file if available
        if (config.HasProjectSettings && config.ProjectSettings != null)
        {
            var settingsEntry = archive.CreateEntry("Metadata/aura_project_settings.json", CompressionLevel.Optimal);
            // The using declarations close this entry at the end of the if block, before the
            // project-data entry is opened.
            using var stream = settingsEntry.Open();
            using var writer = new StreamWriter(stream, Encoding.UTF8);
            var settingsJson = JsonSerializer.Serialize<object>(config.ProjectSettings, AuraProjectConfig.JsonOptions);
            writer.Write(settingsJson);
        }
        
        // Write separate project data file if available
        if (config.HasProjectData && config.ProjectData != null)
        {
            var dataEntry = archive.CreateEntry("Metadata/aura_project_data.json", CompressionLevel.Optimal);
            using var stream = dataEntry.Open();
            using var writer = new StreamWriter(stream, Encoding.UTF8);
            var dataJson = JsonSerializer.Serialize<object>(config.ProjectData, AuraProjectConfig.JsonOptions);
            writer.Write(dataJson);
        }
    }
    
    private List<string> ValidateModel(ThreeMFModel model)
    {
        var errors = new List<string>();

        if (model.Objects.Count == 0)
        {
            errors.Add("Model must contain at least one object");
        }

        foreach (var obj in model.Objects)
        {
            if (obj.Id <= 0)
                errors.Add($"Object ID must be a positive integer (got {obj.Id})");

            if (obj.Mesh.Vertices.Count == 0)
                errors.Add($"Object {obj.Id} has no vertices");

            if (obj.Mesh.Triangles.Count == 0)
                errors.Add($"Object {obj.Id} has no triangles");

            // Validate triangle indices
            var maxIndex = obj.Mesh.Vertices.Count - 1;
            foreach (var tri in obj.Mesh.Triangles)
            {
                if (tri.V1 < 0 || tri.V1 > maxIndex || 
                    tri.V2 < 0 || tri.V2 > maxIndex || 
                    tri.V3 < 0 || tri.V3 > maxIndex)
                {
                    errors.Add($"Object {obj.Id} has invalid triangle indices");
                    // Only the first bad triangle is reported for each object, which keeps the
                    // error list short for large meshes.
                    break;
                }
            }
        }

        // Validate build items reference valid objects
        var objectIds = model.Objects.Select(o => o.Id).ToHashSet();
        foreach (var item in model.BuildItems)
        {
            if (!objectIds.Contains(item.ObjectId))
            {
                errors.Add($"Build item references non-existent object ID: {item.ObjectId}");
            }
        }

        return errors;
    }
}
