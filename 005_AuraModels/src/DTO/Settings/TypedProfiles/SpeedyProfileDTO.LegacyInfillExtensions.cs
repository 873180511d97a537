using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Aura.Models.DTO.Settings.TypedProfiles;

/// <summary>
/// Profile settings that fine-tune the balance between accuracy, quality, and performance
/// with emphasis on performance (speed).
/// These settings affect tradeoffs that may impair quality but result in much faster printing.
/// </summary>
public partial record SpeedyProfileDTO : ProfileBaseDTO
{
    /// <summary>Legacy JSON key only. Populates <see cref="BottomSkinInfillExtendIntoPerimeterRatio"/> on read; never written to JSON.</summary>
    [JsonPropertyName("BottomSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomSkinInfillExtension { get => null; init { if (value.HasValue) BottomSkinInfillExtendIntoPerimeterRatio = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="BottomSkinInfillExtendIntoPerimeterRatioOver"/> on read; never written to JSON.</summary>
    [JsonPropertyName("BottomSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomSkinInfillExtensionOver { get => null; init { if (value.HasValue) BottomSkinInfillExtendIntoPerimeterRatioOver = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="TopMostSkinInfillExtendIntoPerimeterRatio"/> on read; never written to JSON.</summary>
    [JsonPropertyName("TopMostSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopMostSkinInfillExtension { get => null; init { if (value.HasValue) TopMostSkinInfillExtendIntoPerimeterRatio = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="TopMostSkinInfillExtendIntoPerimeterRatioOver"/> on read; never written to JSON.</summary>
    [JsonPropertyName("TopMostSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopMostSkinInfillExtensionOver { get => null; init { if (value.HasValue) TopMostSkinInfillExtendIntoPerimeterRatioOver = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="TopIntermediateSkinInfillExtendIntoPerimeterRatio"/> on read; never written to JSON.</summary>
    [JsonPropertyName("TopIntermediateSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopIntermediateSkinInfillExtension { get => null; init { if (value.HasValue) TopIntermediateSkinInfillExtendIntoPerimeterRatio = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="TopIntermediateSkinInfillExtendIntoPerimeterRatioOver"/> on read; never written to JSON.</summary>
    [JsonPropertyName("TopIntermediateSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopIntermediateSkinInfillExtensionOver { get => null; init { if (value.HasValue) TopIntermediateSkinInfillExtendIntoPerimeterRatioOver = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="BottomMostSkinInfillExtendIntoPerimeterRatio"/> on read; never written to JSON.</summary>
    [JsonPropertyName("BottomMostSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomMostSkinInfillExtension { get => null; init { if (value.HasValue) BottomMostSkinInfillExtendIntoPerimeterRatio = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="BottomMostSkinInfillExtendIntoPerimeterRatioOver"/> on read; never written to JSON.</summary>
    [JsonPropertyName("BottomMostSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomMostSkinInfillExtensionOver { get => null; init { if (value.HasValue) BottomMostSkinInfillExtendIntoPerimeterRatioOver = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="BottomIntermediateSkinInfillExtendIntoPerimeterRatio"/> on read; never written to JSON.</summary>
    [JsonPropertyName("BottomIntermediateSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomIntermediateSkinInfillExtension { get => null; init { if (value.HasValue) BottomIntermediateSkinInfillExtendIntoPerimeterRatio = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver"/> on read; never written to JSON.</summary>
    [JsonPropertyName("BottomIntermediateSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomIntermediateSkinInfillExtensionOver { get => null; init { if (value.HasValue) BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="BridgeInfillExtendIntoPerimeterRatio"/> on read; never written to JSON.</summary>
    [JsonPropertyName("BridgeInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBridgeInfillExtension { get => null; init { if (value.HasValue) BridgeInfillExtendIntoPerimeterRatio = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="BridgeInfillExtendIntoPerimeterRatioOver"/> on read; never written to JSON.</summary>
    [JsonPropertyName("BridgeInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBridgeInfillExtensionOver { get => null; init { if (value.HasValue) BridgeInfillExtendIntoPerimeterRatioOver = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="OverhangInfillExtendIntoPerimeterRatio"/> on read; never written to JSON.</summary>
    [JsonPropertyName("OverhangInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyOverhangInfillExtension { get => null; init { if (value.HasValue) OverhangInfillExtendIntoPerimeterRatio = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="OverhangInfillExtendIntoPerimeterRatioOver"/> on read; never written to JSON.</summary>
    [JsonPropertyName("OverhangInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyOverhangInfillExtensionOver { get => null; init { if (value.HasValue) OverhangInfillExtendIntoPerimeterRatioOver = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio"/> on read; never written to JSON.</summary>
    [JsonPropertyName("ReplaceFiberPlasticSolidInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyReplaceFiberPlasticSolidInfillExtension { get => null; init { if (value.HasValue) ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio = value.Value; } }


    /// <summary>Legacy JSON key only. Populates <see cref="ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver"/> on read; never written to JSON.</summary>
    [JsonPropertyName("ReplaceFiberPlasticSolidInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyReplaceFiberPlasticSolidInfillExtensionOver { get => null; init { if (value.HasValue) ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver = value.Value; } }
}
