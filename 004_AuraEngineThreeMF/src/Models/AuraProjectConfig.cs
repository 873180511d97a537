using System.Text.Json;
using System.Text.Json.Serialization;

namespace Aura.Engine.ThreeMF.Models;

/// <summary>
/// Aura-specific project configuration embedded in 3MF
/// </summary>
public class AuraProjectConfig
{
    /// <summary>
    /// Signature to identify Aura 3MF files
    /// </summary>
    public const string AuraConfigSignature = "AURA_PROJECT_CONFIG_V1";
    
    /// <summary>
    /// Config file path for Aura metadata
    /// </summary>
    public const string ConfigFilePath = "Metadata/aura_project_settings.config";
    
    /// <summary>
    /// Project settings file path
    /// </summary>
    public const string ProjectSettingsFilePath = "Metadata/aura_project_settings.json";
    
    /// <summary>
    /// Project data file path
    /// </summary>
    public const string ProjectDataFilePath = "Metadata/aura_project_data.json";
    
    // ========== DATABASE PROPERTIES ==========
    
    public int DatabaseVersion { get; set; }
    /// <summary>
    /// ProjectId is non-nullable, so a missing "projectId" in the JSON reads back as Guid.Empty
    /// rather than null.
    /// </summary>
    public Guid ProjectId { get; set; }
    public Guid? Id { get; set; }
    public Guid? UserId { get; set; }
    public Guid? CompanyId { get; set; }
    public string? ProjectName { get; set; }
    public string? Name { get; set; }
    public string? PrintMode { get; set; }
    /// <summary>
    /// CreatedAt is non-nullable; when absent from the JSON it deserializes to DateTime.MinValue.
    /// </summary>
    public DateTime CreatedAt { get; set; }
    public DateTime? ModifiedAt { get; set; }
    public DateTime? CreationDateTime { get; set; }
    public DateTime? LastUpdateDateTime { get; set; }
    public DateTime? LastSlicingDateTime { get; set; }
    public int? IsTemp { get; set; }

    // ========== FLAGS ==========

    public bool HasProjectSettings { get; set; }
    /// <summary>
    /// These flags are serialized, while ProjectSettings and ProjectData below are not, so a reader
    /// sees the flag but must load the content separately.
    /// </summary>
    public bool HasProjectData { get; set; }

    // ========== THUMBNAILS (BASE64) ==========

    public string? Thumbnail56 { get; set; }
    public string? Thumbnail80 { get; set; }
    public string? Thumbnail256 { get; set; }

    // ========== JSON CONTENT ==========

    [JsonIgnore]
    public object? ProjectSettings { get; set; }

    /// <summary>
    /// Both content properties are typed as object and marked JsonIgnore, so ToJson never writes
    /// them and FromJson always leaves them null.
    /// </summary>
    [JsonIgnore]
    public object? ProjectData { get; set; }
    
    /// <summary>
    /// Serialize to JSON for embedding in 3MF
    /// </summary>
    public string ToJson()
    {
        // With DefaultIgnoreCondition.Never, null properties are written as explicit JSON nulls
        // instead of being left out.
        return JsonSerializer.Serialize(this, ConfigJsonOptions);
    }
    
    /// <summary>
    /// Deserialize from JSON
    /// </summary>
    public static AuraProjectConfig? FromJson(string json)
    {
        // Any exception, including malformed JSON, is swallowed and reported as null, so callers
        // cannot tell bad input apart from a literal "null" document.
        try
        {
            return JsonSerializer.Deserialize<AuraProjectConfig>(json, ConfigJsonOptions);
        }
        catch
        {
            return null;
        }
    }
    
    /// <summary>
    /// Check if a JSON string is an Aura project config
    /// </summary>
    public static bool IsAuraProjectConfig(string json)
    {
        try
        {
            // The "signature" key must be present in the JSON itself, since the property
            // initializer would otherwise supply the default signature.
            var config = JsonSerializer.Deserialize<AuraProjectConfig>(json, ConfigJsonOptions);
            using var document = JsonDocument.Parse(json);
            return config?.Signature == AuraConfigSignature
                && document.RootElement.TryGetProperty("signature", out _);
        }
        catch
        {
            // Parse failures count as "not an Aura config" rather than propagating.
            return false;
        }
    }
    
    /// <summary>
    /// Configuration format version
    /// </summary>
    public string Version { get; set; } = "1.0";
    
    /// <summary>
    /// Signature for identifying Aura 3MF files
    /// </summary>
    public string Signature { get; set; } = AuraConfigSignature;
    
    /// <summary>
    /// JSON serializer options
    /// </summary>
    public static readonly JsonSerializerOptions ConfigJsonOptions = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = JsonIgnoreCondition.Never
    };
    
    /// <summary>
    /// JSON serializer options (same settings as ConfigJsonOptions)
    /// </summary>
    public static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = JsonIgnoreCondition.Never
    };
    
    /// <summary>
    /// Additional metadata specific to Aura
    /// </summary>
    public Dictionary<string, string> Metadata { get; set; } = new();
}
