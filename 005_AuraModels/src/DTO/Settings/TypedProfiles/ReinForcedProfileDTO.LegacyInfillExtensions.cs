using System.Text.Json.Serialization;

namespace Aura.Models.DTO.Settings.TypedProfiles;

/// <summary>
/// Represents configuration settings for an Reinforced profile, including parameters for slicing,
/// top/bottom layers, infill, skirt, and brim generation.
/// </summary>
/// <remarks>This record encapsulates all relevant settings required to configure the slicing and printing
/// process for objects using the Reinforced profile. Use this type to define profile-specific options when slicing a
/// model for manufacturing. All properties are immutable after initialization, ensuring consistent profile behavior
/// throughout a slicing session. For details on the Reinforced profile and its settings, refer to official
/// documentation or hardware vendor guidelines.</remarks>
public partial record ReinForcedProfileDTO : ProfileBaseDTO
{
    /// <summary>
    /// A null value for an "Over" property leaves the non-Over setting in effect; only a value that
    /// is present takes its place.
    /// </summary>
    public double? ReplaceFiberPlasticSolidInfillAngleOver { get; init; }
    
    /// <summary>
    /// Not nullable, so a profile without this key deserializes to 0.
    /// </summary>
    public double ReplaceFiberPlasticSolidInfillAngleStep { get; init; }
    
    /// <summary>
    /// Nullable counterpart of ReplaceFiberPlasticSolidInfillAngleStep; null means it is not set.
    /// </summary>
    public double? ReplaceFiberPlasticSolidInfillAngleStepOver { get; init; }

    /// <summary>
    /// Percentage of the perimeter over which the replaced maximum fiber plastic solid infill area (gyroid/honeycomb/cubic) path will be extended into the outmost perimeter.
    /// This helps close the loop between the infill and the outer contour, providing a continuous bonding path that reduces
    /// delamination and improves seam bond strength.
    /// </summary>
    public double ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio { get; init; }

    /// <summary>
    /// Percentage of the perimeter over which the replaced maximum fiber plastic solid infill area (gyroid/honeycomb/cubic) path will be extended into the outmost perimeter.
    /// This helps close the loop between the infill and the outer contour, providing a continuous bonding path that reduces
    /// delamination and improves seam bond strength.
    /// </summary>
    public double? ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver { get; init; }
    
    /// <summary>
    /// Enable to use ultra fine infill for top skins.
    /// </summary>
    public bool TopUseMicroInfill { get; init; }
     
    /// <summary>
    /// Whether to put the start of a fiber on the seam at the end of the longest edge.
    /// </summary>
    public bool PutFiberSeamOnLongestEdgeEnd { get; init; }
    
    /// <summary>
    /// Width for Fine Lines (Plastic) [1]–[20]mm
    /// </summary>
    public double PlasticFLEWMM { get; init; }
    
    /// <summary>
    /// Width for plastic fine infill sections.
    /// </summary>
    public double InfillFCellularEWMM { get; init; }
    
    /// <summary>
    /// Width for Fine Lines (Plastic) Insets.
    /// </summary>
    public double InsetXFEWMM { get; init; }
    
    /// <summary>
    /// Fine Lines (Fibers) Extrusion multiplier [0]–[10]
    /// </summary>
    public double FiberFLExtrusionMultP { get; init; }
    
    /// <summary>
    /// Width for Fine Lines (Fibers) [0]–[20]mm
    /// </summary>
    public double FiberFLEWMM { get; init; }
    
    /// <summary>
    /// Layer Height for Fine Lines (Fibers) [0.05]–[20]mm
    /// </summary>
    public double FiberFLThicknessMM { get; init; }

    /// <summary>
    /// Will be  applied for the next layer on FIBER FINE_LINES_X=1 lines layer printing
    /// </summary>
    public double FiberFLSpeedCoeff { get; init; }
    
    /// <summary>
    /// Reads the older JSON name "InfillPMicroInfillExtension" from saved profiles and copies it
    /// onto InfillPMicroInfillExtendIntoPerimeterRatio. The getter always returns null, so
    /// WhenWritingNull keeps the old name out of anything this record serializes; only the current
    /// property is written back.
    /// </summary>
    [JsonPropertyName("InfillPMicroInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyInfillPMicroInfillExtension
    {
        // Returning null is what keeps the legacy key off the wire; a non-null getter would make
        // every save write both names.
        get => null;
        init
        {
            // A missing or null legacy value leaves the current property as it is, so a profile
            // holding only the new name is not reset to zero.
            if (value.HasValue)
            {
                // If a JSON document holds both the old and the new name, the one the deserializer
                // sets last wins, which follows property order rather than document order.
                InfillPMicroInfillExtendIntoPerimeterRatio = value.Value;
            }
        }
    }

    /// <summary>
    /// Same mapping for the "Over" variant. The target is nullable, so the value is passed on whole
    /// and not unwrapped.
    /// </summary>
    [JsonPropertyName("InfillPMicroInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyInfillPMicroInfillExtensionOver
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                // Only non-null values are copied, so an explicit null under the old name cannot
                // clear an override already set under the new name.
                InfillPMicroInfillExtendIntoPerimeterRatioOver = value;
            }
        }
    }
    
    /// <summary>
    /// The legacy properties below all follow the same pattern: a null getter so nothing is
    /// written, and a HasValue check so only present values are copied. Each maps an "...Extension"
    /// name onto the matching "...ExtendIntoPerimeterRatio" property.
    /// </summary>
    [JsonPropertyName("BottomSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomSkinInfillExtension
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                BottomSkinInfillExtendIntoPerimeterRatio = value.Value;
            }
        }
    }

    /// <summary>
    /// "Over" names map onto nullable targets, and plain names are unwrapped with Value into
    /// non-nullable targets.
    /// </summary>
    [JsonPropertyName("BottomSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomSkinInfillExtensionOver
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                BottomSkinInfillExtendIntoPerimeterRatioOver = value;
            }
        }
    }

    /// <summary>
    /// The JsonPropertyName string has to match the key used in older saved profiles exactly;
    /// renaming it would make those values drop silently.
    /// </summary>
    [JsonPropertyName("TopMostSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopMostSkinInfillExtension
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                TopMostSkinInfillExtendIntoPerimeterRatio = value.Value;
            }
        }
    }

    [JsonPropertyName("TopMostSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopMostSkinInfillExtensionOver
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                TopMostSkinInfillExtendIntoPerimeterRatioOver = value;
            }
        }
    }
    
    [JsonPropertyName("TopIntermediateSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopIntermediateSkinInfillExtension
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                TopIntermediateSkinInfillExtendIntoPerimeterRatio = value.Value;
            }
        }
    }

    [JsonPropertyName("TopIntermediateSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopIntermediateSkinInfillExtensionOver
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                TopIntermediateSkinInfillExtendIntoPerimeterRatioOver = value;
            }
        }
    }

    [JsonPropertyName("BottomMostSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomMostSkinInfillExtension
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                BottomMostSkinInfillExtendIntoPerimeterRatio = value.Value;
            }
        }
    }

    [JsonPropertyName("BottomMostSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomMostSkinInfillExtensionOver
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                BottomMostSkinInfillExtendIntoPerimeterRatioOver = value;
            }
        }
    }

    [JsonPropertyName("BottomIntermediateSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomIntermediateSkinInfillExtension
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                BottomIntermediateSkinInfillExtendIntoPerimeterRatio = value.Value;
            }
        }
    }

    [JsonPropertyName("BottomIntermediateSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomIntermediateSkinInfillExtensionOver
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver = value;
            }
        }
    }

    /// <summary>
    /// Bridge and overhang extensions follow the same legacy mapping as the skin settings.
    /// </summary>
    [JsonPropertyName("BridgeInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBridgeInfillExtension
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                BridgeInfillExtendIntoPerimeterRatio = value.Value;
            }
        }
    }

    [JsonPropertyName("BridgeInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBridgeInfillExtensionOver
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                BridgeInfillExtendIntoPerimeterRatioOver = value;
            }
        }
    }
    
    [JsonPropertyName("OverhangInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyOverhangInfillExtension
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                OverhangInfillExtendIntoPerimeterRatio = value.Value;
            }
        }
    }

    [JsonPropertyName("OverhangInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyOverhangInfillExtensionOver
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                OverhangInfillExtendIntoPerimeterRatioOver = value;
            }
        }
    }
    
    /// <summary>
    /// Maps the old name onto ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio, which is
    /// declared in this record. The other targets are assigned from here but live on the rest of
    /// the partial record or the base type.
    /// </summary>
    [JsonPropertyName("ReplaceFiberPlasticSolidInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyReplaceFiberPlasticSolidInfillExtension
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                // Value is safe to read here because HasValue was checked just above; the target
                // is a plain double.
                ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio = value.Value;
            }
        }
    }

    /// <summary>
    /// Nullable target, so null after mapping still means no override, the same as with the other
    /// "Over" properties.
    /// </summary>
    [JsonPropertyName("ReplaceFiberPlasticSolidInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyReplaceFiberPlasticSolidInfillExtensionOver
    {
        get => null;
        init
        {
            if (value.HasValue)
            {
                ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver = value;
            }
        }
    }
}
