/*
 * Holds the infill-extension ratio settings of a profile, which the Setting attributes describe by
 * title, range, step, decimal places, UI group and the profile types that show them, along with a
 * few micro-fill angle settings. Each plain double ratio is paired with a nullable companion
 * ending in "Over" that starts as null. The Legacy properties at the end let JSON written under
 * older key names still load: on deserialization their setters copy a present value into the
 * matching current property, and because their getters always return null and nulls are skipped
 * when writing, serialized output carries only the current names.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Aura.Models.Entities;

public partial class Profile : ISetting
{
    /// <summary>
    /// Extends the infill within a certain ratio into inner perimeters
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Extension",
        Description = "Extends the infill by this ratio within inner perimeters",
        DefaultValue = 0, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double TopMostSkinInfillExtendIntoPerimeterRatio { get; set; } = 0.00;

    /// <summary>
    /// Nullable companion of the top-most ratio. It starts as null, so a freshly built profile has
    /// no override set, while the attribute declares NaN as its default and the same 0 to 10000
    /// range as the base ratio.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Extension Override",
        Description =
            "Extends the infill by this ratio within inner perimeters, for the top 3 layers of the top most skins",
        DefaultValue = Single.NaN, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double? TopMostSkinInfillExtendIntoPerimeterRatioOver { get; set; } = null;

    /// <summary>
    /// Same shape as the top-most ratio but for the intermediate top skins, with a starting value
    /// of 0.00, a range of 0 to 10000 and two decimal places.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Top Extension",
        Description = "Extends the infill by this ratio within inner perimeters",
        DefaultValue = 0, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double TopIntermediateSkinInfillExtendIntoPerimeterRatio { get; set; } = 0.00;

    /// <summary>
    /// Override for the intermediate top-skin ratio. Null means unset, and the Legacy
    /// TopIntermediateSkinInfillExtensionOver key writes into this property during deserialization.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Top Extension Override",
        Description =
            "Extends the infill by this ratio within inner perimeters, for the top 3 layers of the top skins",
        DefaultValue = Single.NaN, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double? TopIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; set; } = null;

    /// <summary>
    /// Base ratio for bottom skins. Its legacy JSON key is BottomSkinInfillExtension, so older
    /// files that carry that key land here.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Bottom Extension",
        Description = "Extends the infill by this ratio within inner perimeters",
        DefaultValue = 0, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double BottomSkinInfillExtendIntoPerimeterRatio { get; set; } = 0.00;

    /// <summary>
    /// Nullable override for the bottom-skin ratio. A JSON null for the legacy key leaves it
    /// unchanged, because the legacy setter only forwards values that are present.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Bottom Extension Override",
        Description =
            "Extends the infill by this ratio within inner perimeters, for the bottom 3 layers of the bottom skins",
        DefaultValue = Single.NaN, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double? BottomSkinInfillExtendIntoPerimeterRatioOver { get; set; } = null;

    /// <summary>
    /// Ratio for the bottom-most skins, with the UI title "Bottom Bottom Extension". It uses the
    /// same limits and profile-type list as the other extension ratios.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Bottom Bottom Extension",
        Description = "Extends the infill by this ratio within inner perimeters",
        DefaultValue = 0, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double BottomMostSkinInfillExtendIntoPerimeterRatio { get; set; } = 0.00;

    /// <summary>
    /// Override of the bottom-most ratio. It starts as null and is declared with the same 0 to
    /// 10000 range.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Bottom Bottom Extension Override",
        Description =
            "Extends the infill by this ratio within inner perimeters, for bottom 3 layers of the default bottom skins",
        DefaultValue = Single.NaN, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double? BottomMostSkinInfillExtendIntoPerimeterRatioOver { get; set; } = null;

    /// <summary>
    /// Ratio for the intermediate bottom skins, titled "Bottom Top Extension" in the UI. Its range
    /// is 0 to 10000 with a step of 1.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Bottom Top Extension",
        Description = "Extends the infill by this ratio within inner perimeters",
        DefaultValue = 0, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double BottomIntermediateSkinInfillExtendIntoPerimeterRatio { get; set; } = 0.00;

    /// <summary>
    /// Override of the intermediate bottom ratio. BottomIntermediateSkinInfillExtensionOver in
    /// older JSON is routed here.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Bottom Top Extension Override",
        Description =
            "Extends the infill by this ratio within inner perimeters, for bottom 3 layers of the non-bottommost skins",
        DefaultValue = Single.NaN, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double? BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; set; } = null;

    /// <summary>
    /// Ratio used for bridge extraction. It is listed for the Infill, InfillPMicro, Bridge,
    /// InfillReplaceFiberPlasticSolid, Overhang and Process profile types.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Bridge Extension",
        Description = "Extends the infill by this ratio within inner perimeters for the bridge extraction calculations",
        DefaultValue = 0, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double BridgeInfillExtendIntoPerimeterRatio { get; set; } = 0.00;

    /// <summary>
    /// Nullable bridge override, initialized to null.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Bridge Extension Override",
        Description = "Extends the infill by this ratio within inner perimeters for bridge extraction calculations",
        DefaultValue = Single.NaN, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double? BridgeInfillExtendIntoPerimeterRatioOver { get; set; } = null;

    /// <summary>
    /// Ratio used for overhang extraction, with the same limits as the skin ratios.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Overhang Extension",
        Description =
            "Extends the infill by this ratio within inner perimeters for the overhang extraction calculations",
        DefaultValue = 0, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double OverhangInfillExtendIntoPerimeterRatio { get; set; } = 0.00;

    /// <summary>
    /// Nullable overhang override, initialized to null. The legacy key OverhangInfillExtensionOver
    /// forwards into it.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Overhang Extension Override",
        Description = "Extends the infill by this ratio within inner perimeters for the overhang calculations",
        DefaultValue = Single.NaN, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double? OverhangInfillExtendIntoPerimeterRatioOver { get; set; } = null;

    /// <summary>
    /// Ratio for replace-fiber-plastic-solid regions. Its title "Extension" repeats the one used by
    /// the top-most ratio, so only the property name tells the two apart.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Extension",
        Description = "Extends the infill by this ratio between inner perimeters",
        DefaultValue = 0, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio { get; set; } = 0.00;

    /// <summary>
    /// Override for the replace-fiber-plastic-solid ratio, titled "Extension Override" like the
    /// top-most override.
    /// </summary>
    [Setting(Category = "InfillExtension",
        Title = "Extension Override",
        Description = "Extends the infill by this ratio between inner perimeters of replace fiber plastic solid",
        DefaultValue = Single.NaN, Unit = "", MaxValue = 10000, MinValue = 0, Step = 1, DecimalPlaces = 2,
        UiGroup = "Walls, Skins and Infills;Infill Extension",
        AvailableProfileTypes = new[]
        {
            ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.Bridge, ProfileType.InfillReplaceFiberPlasticSolid,
            ProfileType.Overhang, ProfileType.Process
        })]
    public virtual double? ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver { get; set; } = null;

    /// <summary>
    /// Micro-fill angle in degrees. The attribute caps it at a maximum of 180, and it appears only
    /// for the Infill, InfillPMicro and InfillReplaceFiberPlasticSolid profile types. It has no
    /// initializer, so a new profile holds 0.
    /// </summary>
    [Setting(Category = "Infill",
        Title = "Micro Fill Angle",
        Description = "Infill angle for micro fill",
        DefaultValue = new[] { 0.0, 90.0 }, HasMaxValue = true, MaxValue = 180, HasMinValue = false,
        MinValue = -180, Step = 1, DecimalPlaces = 2, Unit = "°",
        AvailableProfileTypes = new[]
            { ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.InfillReplaceFiberPlasticSolid })]
    public virtual double InfillPMicroFillAngle { get; set; }

    /// <summary>
    /// Override for the micro-fill angle. Its attribute gives no range or default, only a title, a
    /// description and the profile types.
    /// </summary>
    [Setting(Category = "Infill",
        Title = "Micro Fill Angle Override",
        Description = "Infill angle for infill for micro fill",
        AvailableProfileTypes = new[]
            { ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.InfillReplaceFiberPlasticSolid })]
    public virtual double? InfillPMicroFillAngleOver { get; set; } = null;

    /// <summary>
    /// Change in micro-fill angle per layer, between -180 and +180 in steps of 0.01, with an
    /// attribute default of 1. The description asks that it be kept a factor of the infill angle,
    /// for example a step of 15 against a 90 degree angle. The property itself starts at 0 because
    /// it has no initializer.
    /// </summary>
    [Setting(Category = "Infill",
        Title = "Micro Fill Angle Step",
        Description = "Infill angle step for micro fill. Keep this as a factor of your infill angle.",
        DefaultValue = 1, HasMaxValue = true, MaxValue = +180, HasMinValue = true, MinValue = -180, Step = 0.01,
        DecimalPlaces = 2, Unit = "°/layer",
        AvailableProfileTypes = new[]
            { ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.InfillReplaceFiberPlasticSolid })]
    public virtual double InfillPMicroFillAngleStep { get; set; }

    /// <summary>
    /// Override of the angle step. It is nullable and null by default, and its attribute carries no
    /// limits.
    /// </summary>
    [Setting(Category = "Infill",
        Title = "Micro Fill Angle Step Override",
        Description = "Infill angle step for micro fill. Keep this as a factor of your infill angle.",
        AvailableProfileTypes = new[]
            { ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.InfillReplaceFiberPlasticSolid })]
    public virtual double? InfillPMicroFillAngleStepOver { get; set; } = null;

    /// <summary>
    /// Extension ratio for micro fill. Its range is -1 to 1000, unlike the 0 to 10000 of the other
    /// extension ratios. The property starts at 0 because it has no initializer.
    /// </summary>
    [Setting(Category = "Infill",
        Title = "Micro Infill Extension",
        Description = "Infill extension ratio for micro fill",
        DefaultValue = 0, HasMaxValue = true, MaxValue = +1000, HasMinValue = true,
        MinValue = -1, Step = 1, DecimalPlaces = 2, Unit = "",
        AvailableProfileTypes = new[]
            { ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.InfillReplaceFiberPlasticSolid })]
    public virtual double InfillPMicroInfillExtendIntoPerimeterRatio { get; set; }

    /// <summary>
    /// Override of the micro-fill extension ratio. The legacy key InfillPMicroInfillExtensionOver
    /// also writes here.
    /// </summary>
    [Setting(Category = "Infill",
        Title = "Micro Infill Extension Override",
        Description = "Infill extension ratio for micro fill override",
        AvailableProfileTypes = new[]
            { ProfileType.Infill, ProfileType.InfillPMicro, ProfileType.InfillReplaceFiberPlasticSolid })]
    public virtual double? InfillPMicroInfillExtendIntoPerimeterRatioOver { get; set; } = null;
    
    // Backwards compatibility: Legacy "InfillExtension" ➜ InfillExtendIntoPerimeterRatio
    [NotMapped]
    [JsonPropertyName("InfillPMicroInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyInfillPMicroInfillExtension
    {
        // Always returning null, together with JsonIgnore WhenWritingNull, keeps the old key out
        // of every serialized profile, so a profile read from legacy JSON is saved back only under
        // the current name.
        get => null;
        // Copies a present value into the current property. For example,
        // {"InfillPMicroInfillExtension": 2.5} sets InfillPMicroInfillExtendIntoPerimeterRatio to
        // 2.5, while a JSON null is ignored and keeps the existing value.
        set { if (value.HasValue) InfillPMicroInfillExtendIntoPerimeterRatio = value.Value; }
    }
    
    // Backwards compatibility: Legacy "InfillExtension" ➜ InfillExtendIntoPerimeterRatio
    [NotMapped]
    [JsonPropertyName("InfillPMicroInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyInfillPMicroInfillExtensionOver
    {
        // Returns null so the legacy override key is never written out.
        get => null;
        // Forwards only when a value is present, so a legacy null cannot clear an override that
        // was set from the new key.
        set { if (value.HasValue) InfillPMicroInfillExtendIntoPerimeterRatioOver = value.Value; }
    }
    
    /// <summary>
    /// NotMapped keeps this alias out of the database mapping, so it exists only for JSON reading.
    /// JsonPropertyName binds the old key BottomSkinInfillExtension.
    /// </summary>
    [NotMapped]
    [JsonPropertyName("BottomSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomSkinInfillExtension
    {
        // Returns null so the alias is never written out.
        get => null;
        // If a document holds both this old key and the new
        // BottomSkinInfillExtendIntoPerimeterRatio key, the one read last sets the value, because
        // each setter runs when its property is read from the JSON.
        set { if (value.HasValue) BottomSkinInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped]
    [JsonPropertyName("BottomSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomSkinInfillExtensionOver
    {
        // Returns null so the alias stays out of written JSON.
        get => null;
        // A present legacy value fills the bottom-skin override. An absent or null value leaves it
        // as it was.
        set { if (value.HasValue) BottomSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    [NotMapped]
    [JsonPropertyName("TopMostSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopMostSkinInfillExtension
    {
        // Returns null so the alias is never serialized.
        get => null;
        // Maps TopMostSkinInfillExtension onto TopMostSkinInfillExtendIntoPerimeterRatio. For
        // example, 0.75 in old JSON becomes 0.75 in the current property.
        set { if (value.HasValue) TopMostSkinInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped]
    [JsonPropertyName("TopMostSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopMostSkinInfillExtensionOver
    {
        // Returns null so the alias is never serialized.
        get => null;
        // Sets the top-most override only when the legacy key carries a number.
        set { if (value.HasValue) TopMostSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    [NotMapped]
    [JsonPropertyName("TopIntermediateSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopIntermediateSkinInfillExtension
    {
        get => null;
        // Forwards the legacy intermediate top ratio into its current property.
        set { if (value.HasValue) TopIntermediateSkinInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped]
    [JsonPropertyName("TopIntermediateSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopIntermediateSkinInfillExtensionOver
    {
        get => null;
        // Fills the intermediate top override from the old key when a value is present.
        set { if (value.HasValue) TopIntermediateSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    [NotMapped]
    [JsonPropertyName("BottomMostSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomMostSkinInfillExtension
    {
        get => null;
        // Forwards the legacy bottom-most ratio into its current property.
        set { if (value.HasValue) BottomMostSkinInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped]
    [JsonPropertyName("BottomMostSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomMostSkinInfillExtensionOver
    {
        get => null;
        // Fills the bottom-most override from the old key when a value is present.
        set { if (value.HasValue) BottomMostSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    [NotMapped]
    [JsonPropertyName("BottomIntermediateSkinInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomIntermediateSkinInfillExtension
    {
        get => null;
        // Forwards the legacy intermediate bottom ratio into its current property.
        set { if (value.HasValue) BottomIntermediateSkinInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped]
    [JsonPropertyName("BottomIntermediateSkinInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomIntermediateSkinInfillExtensionOver
    {
        get => null;
        // Fills the intermediate bottom override from the old key when a value is present.
        set { if (value.HasValue) BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
    }
    
    [NotMapped]
    [JsonPropertyName("BridgeInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBridgeInfillExtension
    {
        get => null;
        // Forwards the legacy bridge ratio into BridgeInfillExtendIntoPerimeterRatio.
        set { if (value.HasValue) BridgeInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped]
    [JsonPropertyName("BridgeInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBridgeInfillExtensionOver
    {
        get => null;
        // Fills the bridge override when the old key holds a number.
        set { if (value.HasValue) BridgeInfillExtendIntoPerimeterRatioOver = value.Value; }
    }
    
    [NotMapped]
    [JsonPropertyName("OverhangInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyOverhangInfillExtension
    {
        get => null;
        // Forwards the legacy overhang ratio into its current property.
        set { if (value.HasValue) OverhangInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped]
    [JsonPropertyName("OverhangInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyOverhangInfillExtensionOver
    {
        get => null;
        // Fills the overhang override when the old key holds a number.
        set { if (value.HasValue) OverhangInfillExtendIntoPerimeterRatioOver = value.Value; }
    }
    
    /// <summary>
    /// The last pair of aliases, covering the replace-fiber-plastic-solid ratio and its override.
    /// Like the others, they are not mapped to the database and are never written to JSON.
    /// </summary>
    [NotMapped]
    [JsonPropertyName("ReplaceFiberPlasticSolidInfillExtension")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyReplaceFiberPlasticSolidInfillExtension
    {
        get => null;
        // Forwards the legacy replace-fiber-plastic-solid ratio into its current property.
        set { if (value.HasValue) ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped]
    [JsonPropertyName("ReplaceFiberPlasticSolidInfillExtensionOver")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyReplaceFiberPlasticSolidInfillExtensionOver
    {
        get => null;
        // Fills the replace-fiber-plastic-solid override from the old key when a value is present.
        set { if (value.HasValue) ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver = value.Value; }
    }
    
}
