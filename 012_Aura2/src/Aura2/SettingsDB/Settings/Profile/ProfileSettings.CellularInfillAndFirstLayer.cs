/*
 * Declares one part of the partial ProfileSettings class: the cellular, lateral-split and
 * lightning infill settings, the inset-zero settings, contour and hole expansion, and the
 * first-layer settings. Most are ValueMaxMin wrappers whose attributes carry a data name, an
 * optional override name, a default, a min/max range and the editions they apply to. Each
 * property's get and set forward to a member declared elsewhere in the class, so this part
 * declares no storage of its own. Newtonsoft.Json picks the wrappers up through JsonProperty and
 * skips Inset0Generate through JsonIgnore. Two computed properties at the end turn layer heights
 * from calculators into integers, passing this settings object in.
 */
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura2.SettingsDB.Settings.Profile;

public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
{
    /// <summary>
    /// DataName here is a literal string rather than nameof, so renaming the property leaves the
    /// data name as it is. The Edition flags are OR-combined, so this setting is tagged for NEAT,
    /// EXT and OPEN together.
    /// </summary>
    [DataName("InfillPCellularAnchorLengthMM")]
    [Default(2d)]
    [MinValue(0d)]
    [MaxValue(1000d)]
    [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> InfillPCellularAnchorLengthMM
    {
        // Both accessors go through InfillSpeedMin, so an assignment here is an assignment to that
        // member, and reading it returns whatever that member holds.
        get => InfillSpeedMin;
        protected set => InfillSpeedMin = value;
    }

    /// <summary>
    /// Like the anchor length above, this uses a literal DataName and has no DataNameOver
    /// attribute. Its default is 20, against 2 for the anchor length, within the same 0 to 1000
    /// range.
    /// </summary>
    [DataName("InfillPCellularAnchorMaximumLengthMM")]
    [Default(20d)]
    [MinValue(0d)]
    [MaxValue(1000d)]
    [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> InfillPCellularAnchorMaximumLengthMM
    {
        // Forwards to InfillSpeedMax, so this setting and that member are read and written as one.
        get => InfillSpeedMax;
        protected set => InfillSpeedMax = value;
    }

    /// <summary>
    /// With nameof, renaming the property also changes the DataName value. DataNameOver supplies a
    /// second, separate name string.
    /// </summary>
    [DataName(nameof(InfillPCellularFillAngle))]
    [DataNameOver("InfillPCellularFillAngleOver")]
    [Default(0d)]
    [MinValue(0d)]
    [MaxValue(360d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> InfillPCellularFillAngle
    {
        get => bocy;
        protected set => bocy = value;
    }

    /// <summary>
    /// Unlike the fill angle, whose range is 0 to 360, the step may be negative down to -360, so
    /// code reading it must handle a step of either sign.
    /// </summary>
    [DataName(nameof(InfillPCellularFillAngleStep))]
    [DataNameOver("InfillPCellularFillAngleStepOver")]
    [Default(0d)]
    [MinValue(-360d)]
    [MaxValue(360d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> InfillPCellularFillAngleStep
    {
        // Forwards to InfillFlowMax rather than to a short-named field.
        get => InfillFlowMax;
        protected set => InfillFlowMax = value;
    }

    //Infill - LateralSplit - Grid
    [DataName(nameof(InfillPLateralGridAngle1Degree))]
    [DataNameOver("InfillPLateralGridAngle1DegreeOver")]
    [Default(-45d)]
    [MinValue(-75d)]
    [MaxValue(75d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> InfillPLateralGridAngle1Degree
    {
        get => boda;
        protected set => boda = value;
    }

    /// <summary>
    /// The two grid angles default to mirror values, -45 and 45, and share the -75 to 75 range.
    /// Nothing here ties one to the other, so each can be set on its own.
    /// </summary>
    [DataName(nameof(InfillPLateralGridAngle2Degree))]
    [DataNameOver("InfillPLateralGridAngle2DegreeOver")]
    [Default(45d)]
    [MinValue(-75d)]
    [MaxValue(75d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> InfillPLateralGridAngle2Degree
    {
        get => bodb;
        protected set => bodb = value;
    }

    //Infill - LateralSplit - TrianglesSide
    [DataName(nameof(InfillPLateralTrianglesSideAngleDegree))]
    [DataNameOver("InfillPLateralTrianglesSideAngleDegreeOver")]
    [Default(30d)]
    [MinValue(15d)]
    [MaxValue(60d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> InfillPLateralTrianglesSideAngleDegree
    {
        get => bodc;
        protected set => bodc = value;
    }

    //Infill - LateralSplit - HoneycombOverhang
    [DataName(nameof(InfillPLateralHoneycombOverhangAngleDegree))]
    [DataNameOver("InfillPLateralHoneycombOverhangAngleDegreeOver")]
    [Default(60d)]
    [MinValue(15d)]
    [MaxValue(75d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> InfillPLateralHoneycombOverhangAngleDegree
    {
        get => bodd;
        protected set => bodd = value;
    }
    
    //Infill - LateralSplit - Geometrical- Octahedral
    
    [DataName(nameof(InfillPOctahedralCellsSideAngleDegree))]
    [DataNameOver("InfillPOctahedralCellsSideAngleDegreeOver")]
    [Default( 35.26438968)]
    [MinValue(15d)]
    [MaxValue(60d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> InfillPOctahedralCellsSideAngleDegree
    {
        get => bode;
        protected set => bode = value;
    }
    
    /// <summary>
    /// The default of 60 equals MinValue, so a new profile starts at the lowest overlap the range
    /// allows.
    /// </summary>
    [DataName(nameof(InfillPOctahedralCellsMinLayerOverlapPercent))]
    [DataNameOver("InfillPOctahedralCellsMinLayerOverlapPercentOver")]
    [Default( 60d)]
    [MinValue(60d)]
    [MaxValue(85d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> InfillPOctahedralCellsMinLayerOverlapPercent
    {
        get => bodf;
        protected set => bodf = value;
    }
    
    //Infill - LateralSplit - Geometrical- Cuboidal
    
    [DataName(nameof(InfillPCuboidalCellsHeightRatio))]
    [DataNameOver("InfillPCuboidalCellsHeightRatioOver")]
    [Default( 1d)]
    [MinValue(0.75)]
    [MaxValue(3d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> InfillPCuboidalCellsHeightRatio
    {
        // The range runs from 0.75 to 3, so the ratio may go somewhat below its default of 1 but
        // up to three times above it.
        get => bodg;
        protected set => bodg = value;
    }
    

    //Infill - LightningInfill
    [DataName(nameof(LightningInfillOverhangAngle))]
    [Default(45d)]
    [MinValue(5d)]
    [MaxValue(85d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> LightningInfillOverhangAngle
    {
        get => bodh;
        protected set => bodh = value;
    }

    /// <summary>
    /// The three lightning angles share the default of 45 and the 5 to 85 range. None of them has a
    /// DataNameOver attribute, and each has its own backing field.
    /// </summary>
    [DataName(nameof(LightningInfillPruneAngle))]
    [Default(45d)]
    [MinValue(5d)]
    [MaxValue(85d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> LightningInfillPruneAngle
    {
        get => bodi;
        protected set => bodi = value;
    }

    [DataName(nameof(LightningInfillStraighteningAngle))]
    [Default(45d)]
    [MinValue(5d)]
    [MaxValue(85d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> LightningInfillStraighteningAngle
    {
        get => bodj;
        protected set => bodj = value;
    }

    /// <summary>
    /// Integer-valued, unlike its double neighbours, so the type is ValueMaxMin&lt;int&gt; and the
    /// attribute arguments are ints. It is tagged for OPEN only.
    /// </summary>
    [DataName(nameof(InfillPCellularSpeed))]
    [DataNameOver("InfillPCellularSpeedOver")]
    [Default(50)]
    [MinValue(1)]
    [MaxValue(1000)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<int> InfillPCellularSpeed
    {
        get => bodk;
        protected set => bodk = value;
    }
    
    /// <summary>
    /// A range of -1 to 1 allows a negative ratio as well as a positive one. The default is 0.25.
    /// </summary>
    [DataName(nameof(InfillExtendIntoPerimeterRatioPlasticCellular))]
    [DataNameOver("InfillExtendIntoPerimeterRatioPlasticCellularOver")]
    [Default(0.25)]
    [MinValue(-1d)]
    [MaxValue(1d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> InfillExtendIntoPerimeterRatioPlasticCellular
    {
        get => bodl;
        protected set => bodl = value;
    }

    /// <summary>
    /// JsonIgnore keeps this flag out of Newtonsoft.Json serialization. It carries no DataName,
    /// default or range attributes, and it is a plain bool with a public setter.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public bool Inset0Generate
    {
        get => bodm;
        set => bodm = value;
    }
    
    //print in beginning (0) or in layer end (1)
    [DataName(nameof(Inset0PrintOrder))]
    [DataNameOver("Inset0PrintOrderOver")]
    [Default(0)]
    [MinValue(0)]
    [MaxValue(1)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<int> Inset0PrintOrder
    {
        // The setter is public, unlike the protected setters around it, so code outside the class
        // hierarchy can replace this wrapper.
        get => bodn;
        set => bodn = value;
    }

    //extrusion multiplier percent
    [DataName(nameof(Inset0ExtrusionMultP))]
    [DataNameOver("Inset0ExtrusionMultPOver")]
    [Default(1d)]
    [MinValue(0.1d)]
    [MaxValue(10d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> Inset0ExtrusionMultP
    {
        get => bodo;
        protected set => bodo = value;
    }

    //Inset0EWCoeff
    [DataName(nameof(Inset0EWCoeff))]
    [DataNameOver("Inset0EWCoeffOver")]
    [Default(1.05)]
    [MinValue(0.1d)]
    [MaxValue(10d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> Inset0EWCoeff
    {
        get => bodp;
        protected set => bodp = value;
    }
    

    //Inset0EWMM
    [DataName(nameof(Inset0EWMM))]
    [Default(0.4)]
    [MinValue(0.01)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> Inset0EWMM
    {
        // Forwards to InfillAlternateFlowMax, so this width and that member are the same value. It
        // also lacks a DataNameOver attribute.
        get => InfillAlternateFlowMax;
        protected set => InfillAlternateFlowMax = value;
    }
    
    //Inset0Count
    [DataName(nameof(Inset0Count))]
    [DataNameOver("Inset0CountOver")]
    [Default(1)]
    [MinValue(0)]
    [MaxValue(10000)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<int> Inset0Count
    {
        // MinValue of 0 allows a count of zero. MaxValue allows up to 10000.
        get => bodr;
        protected set => bodr = value;
    }

    //Inset0Speed
    [DataName(nameof(Inset0Speed))]
    [DataNameOver("Inset0SpeedOver")]
    [Default(40)]
    [MinValue(1)]
    [MaxValue(1000)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<int> Inset0Speed
    {
        get => bods;
        protected set => bods = value;
    }

    /// <summary>
    /// A range of -100 to 100 allows both negative and positive values. HolesExpansion below has
    /// the same attributes but its own field.
    /// </summary>
    [DataName(nameof(OuterContourExpansion))]
    [DataNameOver("OuterContourExpansionOver")]
    [Default(0d)]
    [MinValue(-100d)]
    [MaxValue(100d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> OuterContourExpansion
    {
        get => bodt;
        protected set => bodt = value;
    }

    [DataName(nameof(HolesExpansion))]
    [DataNameOver("HolesExpansionOver")]
    [Default(0d)]
    [MinValue(-100d)]
    [MaxValue(100d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> HolesExpansion
    {
        get => bodu;
        protected set => bodu = value;
    }

    //extrusion multiplier percent
    [DataName(nameof(FLExtrusionMultP))]
    [DataNameOver("FLExtrusionMultPOver")]
    [Default(1d)]
    [MinValue(0.1d)]
    [MaxValue(10d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> FLExtrusionMultP
    {
        get => bodv;
        protected set => bodv = value;
    }

    //FLEWCoeff
    [DataName("FLEWCoeff")]
    [DataNameOver("FLEWCoeffOver")]
    [Default(1.2)]
    [MinValue(0.1)]
    [MaxValue(10d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> FLEWCoeffToNormal
    {
        // The DataName is the literal FLEWCoeff, not the property name FLEWCoeffToNormal, so the
        // data name and the C# name cannot be assumed to match here.
        get => bodw;
        protected set => bodw = value;
    }

    //PlasticFLEWMM
    [DataName(nameof(PlasticFLEWMM))]
    [Default(0.4)]
    [MinValue(0.01)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> PlasticFLEWMM
    {
        // It has no DataNameOver attribute, unlike FLThickness and the other first-layer settings
        // around it.
        get => bodx;
        protected set => bodx = value;
    }

    //FLThickness
    [DataName(nameof(FLThickness))]
    [DataNameOver("FLThicknessOver")]
    [Default(0.15)]
    [MinValue(0.1)]
    [MaxValue(4d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> FLThickness
    {
        get => body;
        protected set => body = value;
    }

    //FLSpeed
    [DataName(nameof(FLSpeed))]
    [DataNameOver("FLSpeedOver")]
    [Default(20)]
    [MinValue(1)]
    [MaxValue(1000)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<int> FLSpeed
    {
        // Forwards to TopSurfaceLayerCountMin, so writing the first-layer speed writes that member
        // too. The int type matches this property's ValueMaxMin<int>.
        get => TopSurfaceLayerCountMin;
        protected set => TopSurfaceLayerCountMin = value;
    }

    //extrusion multiplier fiber percent
    [DataName(nameof(FiberFLExtrusionMultP))]
    [DataNameOver("FiberFLExtrusionMultPOver")]
    [Default(1d)]
    [MinValue(0.1d)]
    [MaxValue(10d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> FiberFLExtrusionMultP
    {
        get => boea;
        protected set => boea = value;
    }

    //FiberFLEWCoeff
    [DataName("FiberFLEWCoeff")]
    [DataNameOver("FiberFLEWCoeffOver")]
    [Default(1.2)]
    [MinValue(0.1)]
    [MaxValue(10d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> FiberFLEWCoeffToNormal
    {
        // The DataName is the literal FiberFLEWCoeff, which differs from the property name. Both
        // accessors forward to TopSurfaceAngleMax.
        get => TopSurfaceAngleMax;
        protected set => TopSurfaceAngleMax = value;
    }

    //FiberFLEWMM
    [DataName(nameof(FiberFLEWMM))]
    [Default(0.68)]
    [MinValue(0.01)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> FiberFLEWMM
    {
        // The default of 0.68 differs from the 0.4 of PlasticFLEWMM, while the range is the same.
        get => boec;
        protected set => boec = value;
    }

    //FiberFLThickness
    [DataName(nameof(FiberFLThickness))]
    [DataNameOver("FiberFLThicknessOver")]
    [Default(0.3)]
    [MinValue(0.1)]
    [MaxValue(4d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> FiberFLThickness
    {
        get => boed;
        protected set => boed = value;
    }
    
    //FiberFLThicknessMM
    [DataName(nameof(FiberFLThicknessMM))]
    [Default(0.3)]
    [MinValue(0.1)]
    [MaxValue(4d)]
    [Edition(Edition.OPEN)]
    [Newtonsoft.Json.JsonProperty]
    public ValueMaxMin<double> FiberFLThicknessMM
    {
        // It has the same default and range as FiberFLThickness but a separate field and no
        // DataNameOver, so changing one does not change the other.
        get => boee;
        protected set => boee = value;
    }

    /// <summary>
    /// Computed on every read and never stored. It asks ThicknessCalculator for this profile's
    /// first-layer height, multiplies that height's Total by ConstantProvider.NumericConstants(9),
    /// and casts to int. The cast truncates toward zero, so a product of 149.9 becomes 149.
    /// </summary>
    public int FLThicknessUM => (int) (ThicknessCalculator
        .GetFirstLayerHeight(this).Total * ConstantProvider.NumericConstants(9));

    /// <summary>
    /// Follows the same pattern, but calls FiberThicknessCalculator.GetLayerHeight instead of
    /// GetFirstLayerHeight, then applies the same multiplier and truncating cast.
    /// </summary>
    public int FiberFLThicknessUM => (int) (FiberThicknessCalculator
        .GetLayerHeight(this).Total *
                                            ConstantProvider.NumericConstants(9));
}
