/*
 * Holds one persisted mask rule that belongs to an entity with layup data: a layer index, a
 * priority, and a set of wrapped setting values for perimeter counts, fiber and plastic infill
 * types, densities and angles. Each value carries attributes for its storage name, override
 * column, default, range, the editions it applies to and, for most, the mask types it applies to.
 * The profile-based constructor seeds each value from a clone of the profile's matching value,
 * then calls SyncEdition. SyncEdition uses reflection to set each value's Edition flag from the
 * current license edition and, where a value is tagged with mask types, from the rule's current
 * mask type. A handler on MaskType re-runs that sync whenever the mask type's Value changes.
 */
#nullable enable
using Newtonsoft.Json;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Reflection;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Attributes.Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Settings.ProjectSettings;
using Aura2.SettingsDB.ValueGeneric;
using static Aura2.LM.Enums.Edition;
using EntityWithLayupData = Aura2.SettingsDB.Settings.ProjectSettings.EntityWithLayupData;
using Aura2.Aura.Models.Enums;

namespace Aura2.SettingsDB.Settings
{
    /// <summary>
    /// Rows of this type live in the MaskRule table and are linked to their parent entity through
    /// ParentGUID.
    /// </summary>
    [TableName("MaskRule")]
    public class MaskRule : BaseSettingsWithParent<EntityWithLayupData>
    {
	/// <summary>
	/// Stored but raises no change notification, unlike Priority. EqualsWithoutTemp uses it
	/// together with MaskType to decide whether two rules match.
	/// </summary>
	[DataName("LayerIndex")]
	public int LayerIndex
	{
		get; set;
	}
	
	/// <summary>
	/// Backing field for Priority, kept protected so derived types can set it without raising a
	/// notification.
	/// </summary>
	protected int _priority;
	[DataName("Priority")]
	public int Priority
	{
		get => _priority;
		set
		{
			_priority = value;
			OnPropertyChanged(nameof(Priority));
		}
	}
	

	/// <summary>
	/// ModelName, ModelType and Model are stored under their DataName columns but left out of JSON
	/// by JsonIgnore. They start as empty strings rather than null.
	/// </summary>
	private string _modelName= "";
	[DataName("ModelName")]
	[JsonIgnore]
	public string ModelName
	{
		get => _modelName;
		set
		{
			_modelName = value;
		}
	}
	

	private string _modelType= "";
	[DataName("ModelType")]
	[JsonIgnore]
	public string ModelType
	{
		get => _modelType;
		set
		{
			_modelType = value;
		}
	}
	

	private string _model= "";
	[DataName("Model")]
	[JsonIgnore]
	public string Model
	{
		get => _model;
		set
		{
			_model = value;
		}
	}
	

	/// <summary>
	/// Marked JsonProperty so it is serialized even though its setter is protected. It carries no
	/// MaskType attribute, so SyncEdition gates it by license edition alone. Every constructor
	/// except the parameterless one and the (parentGuid, isTemp) one attaches the change handler to
	/// the instance held here.
	/// </summary>
	[DataName("MaskType")]
	[DataNameOver("MaskTypeOver")]
	[Default(4)]
	[Edition(NEAT|EXT|OPEN)]
	[JsonProperty]
	public ValueSimple<MaskType> MaskType
	{
		get;
		protected set;
	}
	

	/// <summary>
	/// Tagged FULL_MASK only, so SyncEdition leaves its Edition false while the rule's mask type
	/// lacks the FULL_MASK flag, even on an EXT or OPEN license.
	/// </summary>
	[DataName("InfillSTopLayerCount")]
	[DataNameOver("InfillSTopLayerCountOver")]
	[Default(3)]
	[MinValue(0)]
	[MaxValue(10000)]
	[Edition(EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InfillSTopLayerCount
	{
		get;
		protected set;
	}
	

	[DataName("InfillSBottomLayerCount")]
	[DataNameOver("InfillSBottomLayerCountOver")]
	[Default(3)]
	[MinValue(0)]
	[MaxValue(10000)]
	[Edition(EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InfillSBottomLayerCount
	{
		get;
		protected set;
	}
	

	/// <summary>
	/// Gated to OPEN alone, so on NEAT or EXT licenses SyncEdition sets Edition false regardless of
	/// mask type.
	/// </summary>
	[DataName("Inset0Count")]
	[DataNameOver("Inset0CountOver")]
	[Default(1)]
	[MinValue(0)]
	[MaxValue(10000)]
	[Edition(OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> Inset0Count
	{
		get;
		protected set;
	}
	

	/// <summary>
	/// Values tagged INTERNAL_MASK|FULL_MASK pass the mask check when every bit of the current mask
	/// type lies inside that pair. For example, a current type of FULL_MASK passes, and a type
	/// outside both fails.
	/// </summary>
	[DataName("InsetXPCount")]
	[DataNameOver("InsetXPCountOver")]
	[Default(2)]
	[MinValue(0)]
	[MaxValue(10000)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InsetXPCount
	{
		get;
		protected set;
	}
	

	[DataName("GenerateFiberPerimeters")]
	[DataNameOver("GenerateFiberPerimetersOver")]
	[Default(false)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueSimple<bool> GenerateFiberPerimeters
	{
		get;
		protected set;
	}
	

	[DataName("InsetFOuterCount")]
	[DataNameOver("InsetFOuterCountOver")]
	[Default(2)]
	[MinValue(0)]
	[MaxValue(10000)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InsetFOuterCount
	{
		get;
		protected set;
	}
	

	[DataName("InsetFInnerCount")]
	[DataNameOver("InsetFInnerCountOver")]
	[Default(2)]
	[MinValue(0)]
	[MaxValue(10000)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InsetFInnerCount
	{
		get;
		protected set;
	}
	

	[DataName("InsetXPOuterWithFiberCount")]
	[DataNameOver("InsetXPOuterWithFiberCountOver")]
	[Default(1)]
	[MinValue(0)]
	[MaxValue(10000)]
	[Edition(EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InsetXPOuterWithFiberCount
	{
		get;
		protected set;
	}
	

	[DataName("InsetXPInnerWithFiberCount")]
	[DataNameOver("InsetXPInnerWithFiberCountOver")]
	[Default(1)]
	[MinValue(0)]
	[MaxValue(10000)]
	[Edition(EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InsetXPInnerWithFiberCount
	{
		get;
		protected set;
	}
	

	[DataName("GenerateFiberInfill")]
	[DataNameOver("GenerateFiberInfillOver")]
	[Default(false)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueSimple<bool> GenerateFiberInfill
	{
		get;
		protected set;
	}
	

	[DataName("InfillFType")]
	[DataNameOver("InfillFTypeOver")]
	[Default(FiberInfillType.CELLULAR_ISOGRID)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueSimple<FiberInfillType> InfillFType
	{
		get;
		protected set;
	}
	

	[DataName("InfillFRhombicFillDensity")]
	[DataNameOver("InfillFRhombicFillDensityOver")]
	[Default(30)]
	[MinValue(0)]
	[MaxValue(100)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InfillFRhombicFillDensity
	{
		get;
		protected set;
	}
	

	[DataName("InfillFRhombicFirstRibAngle")]
	[DataNameOver("InfillFRhombicFirstRibAngleOver")]
	[Default(0)]
	[MinValue(0)]
	[MaxValue(180)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InfillFRhombicFirstRibAngle
	{
		get;
		protected set;
	}
	

	[DataName("InfillFRhombicSecondRibAngle")]
	[DataNameOver("InfillFRhombicSecondRibAngleOver")]
	[Default(90)]
	[MinValue(0)]
	[MaxValue(180)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InfillFRhombicSecondRibAngle
	{
		get;
		protected set;
	}
	

	[DataName("InfillFAnisogridFillDensity")]
	[DataNameOver("InfillFAnisogridFillDensityOver")]
	[Default(30)]
	[MinValue(0)]
	[MaxValue(100)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InfillFAnisogridFillDensity
	{
		get;
		protected set;
	}
	

	[DataName("InfillFAnisogridFillAngle")]
	[DataNameOver("InfillFAnisogridFillAngleOver")]
	[Default(0)]
	[MinValue(0)]
	[MaxValue(180)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InfillFAnisogridFillAngle
	{
		get;
		protected set;
	}
	

	[DataName("InfillFAnisogridRibsAngle")]
	[DataNameOver("InfillFAnisogridRibsAngleOver")]
	[Default(30)]
	[MinValue(5)]
	[MaxValue(170)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InfillFAnisogridRibsAngle
	{
		get;
		protected set;
	}
	

	[DataName("InfillFIsogridFillDensity")]
	[DataNameOver("InfillFIsogridFillDensityOver")]
	[Default(30)]
	[MinValue(0)]
	[MaxValue(100)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InfillFIsogridFillDensity
	{
		get;
		protected set;
	}
	

	[DataName("InfillFIsogridFillAngle")]
	[DataNameOver("InfillFIsogridFillAngleOver")]
	[Default(0)]
	[MinValue(0)]
	[MaxValue(180)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InfillFIsogridFillAngle
	{
		get;
		protected set;
	}
	

	/// <summary>
	/// The four tetragrid values have no MaskType attribute, so SyncEdition decides their Edition
	/// from the license edition only, whatever the mask type. Density here is capped at 80 rather
	/// than 100.
	/// </summary>
	[DataName("InfillFTetragridFillDensity")]
	[DataNameOver("InfillFTetragridFillDensityOver")]
	[Default(30)]
	[MinValue(0)]
	[MaxValue(80)]
	[Edition(NEAT|EXT|OPEN)]
	[JsonProperty]
	public ValueMaxMin<int> InfillFTetragridFillDensity
	{
		get;
		protected set;
	}
	

	[DataName("InfillFTetragridFillAngle")]
	[DataNameOver("InfillFTetragridFillAngleOver")]
	[Default(0)]
	[MinValue(0)]
	[MaxValue(180)]
	[Edition(NEAT|EXT|OPEN)]
	[JsonProperty]
	public ValueMaxMin<int> InfillFTetragridFillAngle
	{
		get;
		protected set;
	}
	

	/// <summary>
	/// The declared range is 5 to 170, so neither 0 nor 180 falls inside it.
	/// </summary>
	[DataName("InfillFTetragridRibsAngle")]
	[DataNameOver("InfillFTetragridRibsAngleOver")]
	[Default(30)]
	[MinValue(5)]
	[MaxValue(170)]
	[Edition(NEAT|EXT|OPEN)]
	[JsonProperty]
	public ValueMaxMin<int> InfillFTetragridRibsAngle
	{
		get;
		protected set;
	}
	

	/// <summary>
	/// The declared range 10 to 89 excludes both 0 and a right angle.
	/// </summary>
	[DataName("InfillFTetragridSideAngle")]
	[DataNameOver("InfillFTetragridSideAngleOver")]
	[Default(60)]
	[MinValue(10)]
	[MaxValue(89)]
	[Edition(NEAT|EXT|OPEN)]
	[JsonProperty]
	public ValueMaxMin<int> InfillFTetragridSideAngle
	{
		get;
		protected set;
	}
	

	/// <summary>
	/// Held as a single string with a slash-separated default. It has no Min/Max attributes, so no
	/// range is declared for it.
	/// </summary>
	[DataName("InfillFSolidAngleList")]
	[DataNameOver("InfillFSolidAngleListOver")]
	[Default("0/60/-60")]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueSimple<string> InfillFSolidAngleList
	{
		get;
		protected set;
	}
	

	[DataName("InfillPCellularFillDensity")]
	[DataNameOver("InfillPCellularFillDensityOver")]
	[Default(50)]
	[MinValue(0)]
	[MaxValue(100)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InfillPCellularFillDensity
	{
		get;
		protected set;
	}
	

	/// <summary>
	/// The lower bound is 1 rather than 0, so a declared count of zero lines is out of range.
	/// </summary>
	[DataName("InfillPCellularMultiLineCount")]
	[DataNameOver("InfillPCellularMultiLineCountOver")]
	[Default(1)]
	[MinValue(1)]
	[MaxValue(10)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<int> InfillPCellularMultiLineCount
	{
		get;
		protected set;
	}
	

	[DataName("InfillPCellularAnchorLengthMM")]
	[DataNameOver("InfillPCellularAnchorLengthMMOver")]
	[Default(2d)]
	[MinValue(0d)]
	[MaxValue(1000d)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<double> InfillPCellularAnchorLengthMM
	{
		get;
		protected set;
	}
	

	[DataName("InfillPCellularAnchorMaximumLengthMM")]
	[DataNameOver("InfillPCellularAnchorMaximumLengthMMOver")]
	[Default(20d)]
	[MinValue(0d)]
	[MaxValue(1000d)]
	[Edition(NEAT|EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<double> InfillPCellularAnchorMaximumLengthMM
	{
		get;
		protected set;
	}
	

	[DataName("InfillPCellularFillType")]
	[DataNameOver("InfillPCellularFillTypeOver")]
	[Default(InfillType.GRID)]
	[Edition(EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueSimple<InfillType> InfillPCellularFillType
	{
		get;
		protected set;
	}
	

	[DataName("InfillPCellularFillAngle")]
	[DataNameOver("InfillPCellularFillAngleOver")]
	[Default(0d)]
	[MinValue(0d)]
	[MaxValue(360d)]
	[Edition(EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<double> InfillPCellularFillAngle
	{
		get;
		protected set;
	}
	

	/// <summary>
	/// The only value here whose declared range reaches below zero, from -360 to 360.
	/// </summary>
	[DataName("InfillPCellularFillAngleStep")]
	[DataNameOver("InfillPCellularFillAngleStepOver")]
	[Default(0d)]
	[MinValue(-360d)]
	[MaxValue(360d)]
	[Edition(EXT|OPEN)]
	[MaskType(Aura2.Aura.Models.Enums.MaskType.INTERNAL_MASK|Aura2.Aura.Models.Enums.MaskType.FULL_MASK)]
	[JsonProperty]
	public ValueMaxMin<double> InfillPCellularFillAngleStep
	{
		get;
		protected set;
	}
	
	
	/// <summary>
	/// Overrides the parent key so that the storage and foreign-key attributes point it at
	/// EntityWithLayupData.
	/// </summary>
	[ForeignKey(nameof(EntityWithLayupData))]
	[DataName("ParentGUID")]
	public override Guid ParentGUID { get; set; }

        /// <summary>
        /// Loads from a data row through the base constructor. MaskType must already be populated
        /// by then, or the subscription line fails on a null value.
        /// </summary>
        public MaskRule(DataRow row) : base(row)
        {
	        MaskType.PropertyChanged += OnMaskTypeOnPropertyChanged;
        }

        public MaskRule(Guid parentGuid, bool isTemp) : base(parentGuid, isTemp){}
	/// <summary>
	/// Builds the rule from another settings object through the base copy constructor, then
	/// subscribes to the resulting MaskType instance.
	/// </summary>
	public MaskRule(BaseSettingsWithParent<EntityWithLayupData> settings) : base(settings)
	{
		MaskType.PropertyChanged += OnMaskTypeOnPropertyChanged;
	}

	/// <summary>
	/// Chains to the copy constructor above, then replaces the parent link and temp flag with the
	/// given ones.
	/// </summary>
	public MaskRule(BaseSettingsWithParent<EntityWithLayupData> settings, Guid parentGuid, bool isTemp) : this(settings)
	{
		MaskType.PropertyChanged += OnMaskTypeOnPropertyChanged;
		ParentGUID = parentGuid;
		this.IsTemp = isTemp;
	}
	public MaskRule(){}

	/// <summary>
	/// Creates a rule for a layer whose setting values start as clones of the profile's values.
	/// Because they are clones, later edits to the rule are made on its own value objects, not on
	/// the profile's instances.
	/// </summary>
	public MaskRule(
		int priority,
		int layerIndex,
		ProfileSettings profile, 
		Guid parentGuid, 
		bool isTemp
		) : base(parentGuid, isTemp)
	{
		Priority = priority;
		LayerIndex = layerIndex;
		// Unlike every other value, the mask type is not taken from the profile but built from a
		// provider constant with no extra argument.
		MaskType = new ValueSimple<MaskType>((MaskType)ConstantProvider.GetConstant(12), null);
		InfillSTopLayerCount = (ValueMaxMin<int>)profile.InfillSTopLayerCount.Clone();
		InfillSBottomLayerCount = (ValueMaxMin<int>)profile.InfillSBottomLayerCount.Clone();
		Inset0Count = (ValueMaxMin<int>)profile.Inset0Count.Clone();
		InsetXPCount = (ValueMaxMin<int>)profile.InsetXPCount.Clone();
		GenerateFiberPerimeters = (ValueSimple<bool>)profile.GenerateFiberPerimeters.Clone();
		InsetFOuterCount = (ValueMaxMin<int>)profile.InsetFOuterCount.Clone();
		InsetFInnerCount = (ValueMaxMin<int>)profile.InsetFInnerCount.Clone();
		InsetXPOuterWithFiberCount = (ValueMaxMin<int>)profile.InsetXPOuterWithFiberCount.Clone();
		InsetXPInnerWithFiberCount = (ValueMaxMin<int>)profile.InsetXPInnerWithFiberCount.Clone();
		GenerateFiberInfill = (ValueSimple<bool>)profile.GenerateFiberInfill.Clone();
		InfillFType = (ValueSimple<FiberInfillType>)profile.InfillFType.Clone();
		InfillFRhombicFillDensity = (ValueMaxMin<int>)profile.InfillFRhombicFillDensity.Clone();
		InfillFRhombicFirstRibAngle = (ValueMaxMin<int>)profile.InfillFRhombicFirstRibAngle.Clone();
		InfillFRhombicSecondRibAngle = (ValueMaxMin<int>)profile.InfillFRhombicSecondRibAngle.Clone();
		InfillFAnisogridFillDensity = (ValueMaxMin<int>)profile.InfillFAnisogridFillDensity.Clone();
		InfillFAnisogridFillAngle = (ValueMaxMin<int>)profile.InfillFAnisogridFillAngle.Clone();
		InfillFAnisogridRibsAngle = (ValueMaxMin<int>)profile.InfillFAnisogridRibsAngle.Clone();
		InfillFIsogridFillDensity = (ValueMaxMin<int>)profile.InfillFIsogridFillDensity.Clone();
		InfillFIsogridFillAngle = (ValueMaxMin<int>)profile.InfillFIsogridFillAngle.Clone();
		InfillFTetragridFillDensity = (ValueMaxMin<int>)profile.InfillFTetragridFillDensity.Clone();
		InfillFTetragridFillAngle  = (ValueMaxMin<int>)profile.InfillFTetragridFillAngle.Clone();
		InfillFTetragridRibsAngle  = (ValueMaxMin<int>)profile.InfillFTetragridRibsAngle.Clone();
		InfillFTetragridSideAngle = (ValueMaxMin<int>)profile.InfillFTetragridSideAngle.Clone();
		InfillFSolidAngleList = (ValueSimple<string>)profile.InfillFSolidAngleList.Clone();
		InfillPCellularFillDensity = (ValueMaxMin<int>)profile.InfillPCellularFillDensity.Clone();
		InfillPCellularMultiLineCount = (ValueMaxMin<int>)profile.InfillPCellularMultiLineCount.Clone();
		InfillPCellularAnchorLengthMM = (ValueMaxMin<double>)profile.InfillPCellularAnchorLengthMM.Clone();
		InfillPCellularAnchorMaximumLengthMM = (ValueMaxMin<double>)profile.InfillPCellularAnchorMaximumLengthMM.Clone();
		InfillPCellularFillType = (ValueSimple<InfillType>)profile.InfillPCellularFillType.Clone();
		InfillPCellularFillAngle = (ValueMaxMin<double>)profile.InfillPCellularFillAngle.Clone();
		InfillPCellularFillAngleStep = (ValueMaxMin<double>)profile.InfillPCellularFillAngleStep.Clone();
		// Must run after every Edition-tagged value is assigned, because SyncEdition dereferences
		// each of them.
		SyncEdition();
		// Set after the sync. SyncEdition does not read IsTemp in this file.
		IsTemp = isTemp;
		// Subscription must follow the assignment above. Subscribing earlier would attach to
		// whatever MaskType held before, which is null in this constructor.
		MaskType.PropertyChanged += OnMaskTypeOnPropertyChanged;
	}
	
	/// <summary>
	/// Reacts only to notifications for MaskType's Value. Other property names raised by the same
	/// object are ignored, so they trigger no resync.
	/// </summary>
	protected void OnMaskTypeOnPropertyChanged(object o, PropertyChangedEventArgs e)
	{
		if (e.PropertyName == nameof(MaskType.Value))
		{
			SyncEdition();
		}
	}

	/// <summary>
	/// Walks every public property that has a DataName attribute and sets the Edition flag on its
	/// IValue.
	/// </summary>
	public override void SyncEdition()
	{
		var props = GetType().GetProperties().Where(a => 
			a.GetCustomAttributes(typeof(DataNameAttribute)).Any()).ToList();
		foreach (var pv in props)
		{
			// A property with an Edition attribute must hold a non-null IValue here, since the
			// casts below dereference it directly.
			if (pv.GetCustomAttributes(typeof(EditionAttribute)).Any())
			{
				var attr = (EditionAttribute)pv.GetCustomAttribute(typeof(EditionAttribute));
				var e = attr?.Editions;
				// An attribute whose Editions is null leaves that value's Edition flag unchanged.
				if (e == null) continue;
				
				var maskTypeAttr = (MaskTypeAttribute)pv.GetCustomAttribute(typeof(MaskTypeAttribute));
				var maskType = maskTypeAttr?.MaskTypes;
				// HasFlag is true only when all bits of its argument are set. Edition becomes true
				// only if the license edition lies within the allowed editions and the current
				// mask type lies within the allowed mask types. For example,
				// InsetXPOuterWithFiberCount (EXT|OPEN, INTERNAL_MASK|FULL_MASK) on a NEAT license
				// is false whatever the mask.
				if (maskType != null)
				{
					((IValue)pv.GetValue(this)).Edition = e.Value.HasFlag(LM.License.Edition) &
					                                       maskType.Value.HasFlag(MaskType.Total);
				}
				else
				{
					((IValue)pv.GetValue(this)).Edition = e.Value.HasFlag(LM.License.Edition);
				}
			}
			else
			{
				// Properties without an Edition attribute are enabled unconditionally. Plain
				// members such as LayerIndex, Priority and the model strings, and null values, are
				// skipped because they are not IValue instances.
				if (!(pv.GetValue(this) is IValue value)) continue;
				value.Edition = true;
			}
		}
	}
	
        /// <summary>
        /// Ignores priority, parent, temp state and every infill or perimeter value, so two rules
        /// count as equal when their mask type and layer index match. The argument must be a
        /// non-null MaskRule, because the cast and member access below are unchecked.
        /// </summary>
        public override bool EqualsWithoutTemp(object obj)
	{
		if (ReferenceEquals(this, obj)) return true;
		var s = (MaskRule)obj;
		return s.MaskType.Equals(MaskType) && LayerIndex == s.LayerIndex;
	}
    }
}
