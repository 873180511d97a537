/*
 * Defines a stored settings record that ties a set of layup overrides to one parent entity through
 * ParentGUID. A rule is placed by layer index, a start and end height in millimetres, and a
 * priority. It holds perimeter and fiber-infill values as ValueMaxMin or ValueSimple objects, each
 * marked with attributes that give its stored column name, override column name, default, limits
 * and the editions that offer it. Constructors build a rule by seeding it from a profile, copying
 * another rule, or reading a DataRow. The seeding and parent-copy paths then rebind change
 * notification and apply the current edition. A static parser turns the slash-separated solid
 * angle list into whole degrees, and equality compares only the placement fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings.Profile;
using Newtonsoft.Json;
using System.Reflection;
using System.Linq;
using Aura2.SettingsDB.Settings.ProjectSettings;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.LM.Enums;
using Aura2.Aura.Models.Enums;
using Edition = Aura2.LM.Enums.Edition;

namespace Aura2.SettingsDB.Settings
{
    /// <summary>
    /// The parent type is EntityWithLayupData, reached through ParentGUID, and each setting below
    /// is mapped to the "LayupRule" table through its DataName attribute.
    /// </summary>
    [TableName("LayupRule")]
    public class LayupRule : BaseSettingsWithParent<EntityWithLayupData>
    {
        /// <summary>
        ///     Layer index for which this rule is valid.
        /// </summary>
        [DataName("LayerIndex")]
        public int LayerIndex { get; set; }

        
        /// <summary>
        ///     Height range in mm where this rule is valid.
        /// </summary>
        [DataName("StartHeightMM")]
        public double StartHeightMM
        {
            get
            {
                return _startHeightMM;
            }
            set
            {
                // The value is rounded to SETT_ROUND_DIGITS before it is stored and the change is
                // raised, so a stored height never carries more digits than that.
                // Math.Round(double, int) rounds midpoints to even. EqualsWithoutTemp depends on
                // both heights being rounded this way.
                _startHeightMM = Math.Round(value, ValueRange.SETT_ROUND_DIGITS);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Converts to whole micrometres, rounding away the floating-point noise of the product,
        /// so 1.005 mm gives 1005, not 1004. For example, 0.2 mm gives 200.
        /// </summary>
        public int StartHeightUM => (int)Math.Round(StartHeightMM * 1000.0, 5);
        
        /// <summary>
        ///     Height range in mm where this rule is valid.
        /// </summary>
        [DataName("EndHeightMM")]
        public double EndHeightMM
        {
            get
            {
                return _endHeightMM;
            }
            set
            {
                // This is rounded the same way as StartHeightMM, so the two bounds are always
                // compared at the same precision.
                _endHeightMM = Math.Round(value, ValueRange.SETT_ROUND_DIGITS);
                RaisePropertyChanged();
            }
        }
            
        /// <summary>
        /// Uses the same conversion as StartHeightUM, so both bounds of the range are converted the
        /// same way.
        /// </summary>
        public int EndHeightUM => (int)Math.Round(EndHeightMM * 1000.0, 5);

        /// <summary>
        ///     Prirority for which rule will be chosen. Rules with higher priority are naturally more important.
        /// </summary>
        [DataName("Priority")]
        public int Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                // Unlike the heights, priority is stored as given, with no rounding and no range
                // check in this setter.
                _priority = value;
                RaisePropertyChanged();
            }
        }

        
        // ---------------------------------- Advanced settings -------------------------------------------

        


        [DataName("Inset0Count")]
        [DataNameOver("Inset0CountOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition((LM.Enums.Edition)LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Inset0Count { get; protected set; }

        /// <summary>
        /// Each setting lists its editions as a bitwise OR of Edition flags, so a value is offered
        /// only in the editions named there. The setter is protected, so outside code reads the
        /// wrapper object but cannot swap it; the constructors below assign every one of these.
        /// </summary>
        [DataName("InsetXPCount")]
        [DataNameOver("InsetXPCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPCount { get; protected set; }



        [DataName("GenerateFiberPerimeters")]
        [DataNameOver("GenerateFiberPerimetersOver")]
        [Default(false)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueSimple<bool> GenerateFiberPerimeters { get; protected set; }


        [DataName("InsetFOuterCount")]
        [DataNameOver("InsetFOuterCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InsetFOuterCount { get; protected set; }

        [DataName("InsetFInnerCount")]
        [DataNameOver("InsetFInnerCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InsetFInnerCount { get; protected set; }


        /// <summary>
        /// This count and the next one leave out NEAT and name only EXT and OPEN, unlike the fiber
        /// perimeter settings around them.
        /// </summary>
        [DataName("InsetXPOuterWithFiberCount")]
        [DataNameOver("InsetXPOuterWithFiberCountOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPOuterWithFiberCount { get; protected set; }

        [DataName("InsetXPInnerWithFiberCount")]
        [DataNameOver("InsetXPInnerWithFiberCountOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPInnerWithFiberCount { get; protected set; }


        [DataName("GenerateFiberInfill")]
        [DataNameOver("GenerateFiberInfillOver")]
        [Default(false)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueSimple<bool> GenerateFiberInfill { get; protected set; }

        /// <summary>
        /// The default is an enum member, so the type of the value in the Default attribute matches
        /// the ValueSimple&lt;FiberInfillType&gt; it describes.
        /// </summary>
        [DataName("InfillFType")]
        [DataNameOver("InfillFTypeOver")]
        [Default(FiberInfillType.CELLULAR_ISOGRID)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueSimple<FiberInfillType> InfillFType { get; protected set; }

        [DataName("InfillFRhombicFillDensity")]
        [DataNameOver("InfillFRhombicFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicFillDensity { get; protected set; }

        [DataName("InfillFRhombicFirstRibAngle")]
        [DataNameOver("InfillFRhombicFirstRibAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicFirstRibAngle { get; protected set; }

        [DataName("InfillFRhombicSecondRibAngle")]
        [DataNameOver("InfillFRhombicSecondRibAngleOver")]
        [Default(90)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicSecondRibAngle { get; protected set; }

        

        [DataName("InfillFAnisogridFillDensity")]
        [DataNameOver("InfillFAnisogridFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridFillDensity { get; protected set; }

        [DataName("InfillFAnisogridFillAngle")]
        [DataNameOver("InfillFAnisogridFillAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridFillAngle { get; protected set; }

        /// <summary>
        /// The allowed range is 5 to 170, narrower than the 0 to 180 of the fill angles, so the
        /// ribs can never lie at 0 or 180 degrees.
        /// </summary>
        [DataName("InfillFAnisogridRibsAngle")]
        [DataNameOver("InfillFAnisogridRibsAngleOver")]
        [Default(30)]
        [MinValue(5)]
        [MaxValue(170)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridRibsAngle { get; protected set; }

        
        

        [DataName("InfillFIsogridFillDensity")]
        [DataNameOver("InfillFIsogridFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillFIsogridFillDensity { get; protected set; }

        [DataName("InfillFIsogridFillAngle")]
        [DataNameOver("InfillFIsogridFillAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillFIsogridFillAngle { get; protected set; }



        [DataName("InfillFTetragridFillDensity")]
        [DataNameOver("InfillFTetragridFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridFillDensity { get; protected set; }

        [DataName("InfillFTetragridFillAngle")]
        [DataNameOver("InfillFTetragridFillAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridFillAngle { get; protected set; }



        [DataName("InfillFTetragridRibsAngle")]
        [DataNameOver("InfillFTetragridRibsAngleOver")]
        [Default(30)]
        [MinValue(5)]
        [MaxValue(170)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridRibsAngle { get; protected set; }

        /// <summary>
        /// This is bounded to 10 to 89, so the side angle always stays below a right angle.
        /// </summary>
        [DataName("InfillFTetragridSideAngle")]
        [DataNameOver("InfillFTetragridSideAngleOver")]
        [Default(60)]
        [MinValue(10)]
        [MaxValue(89)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridSideAngle { get; protected set; }



        /// <summary>
        /// This is stored as plain text and parsed by CheckAngles. The default "0/60/-60" parses to
        /// the list [0, 60, -60].
        /// </summary>
        [DataName("InfillFSolidAngleList")]
        [DataNameOver("InfillFSolidAngleListOver")]
        [Default("0/60/-60")]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueSimple<string> InfillFSolidAngleList
        {
            get;
            protected set;
        }

        /// <summary>
        /// The new value goes through the overridden ParentGUID setter, so assigning it here also
        /// raises the property change.
        /// </summary>
        public void SetParentGuid(Guid guid)
        {
            ParentGUID = guid;
        }

        [DataName("InfillPCellularFillDensity")]
        [DataNameOver("InfillPCellularFillDensityOver")]
        [Default(50)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillPCellularFillDensity { get; protected set; }

        /// <summary>
        /// The minimum is 1, not 0, so a rule always asks for at least one line.
        /// </summary>
        [DataName("InfillPCellularMultiLineCount")]
        [DataNameOver("InfillPCellularMultiLineCountOver")]
        [Default(1)]
        [MinValue(1)]
        [MaxValue(10)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<int> InfillPCellularMultiLineCount { get; protected set; }

        [DataName("InfillPCellularAnchorLengthMM")]
        [DataNameOver("InfillPCellularAnchorLengthMMOver")]
        [Default(2.0)]
        [MinValue(0.0)]
        [MaxValue(1000.0)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<double> InfillPCellularAnchorLengthMM { get; protected set; }

        [DataName("InfillPCellularAnchorMaximumLengthMM")]
        [DataNameOver("InfillPCellularAnchorMaximumLengthMMOver")]
        [Default(20.0)]
        [MinValue(0.0)]
        [MaxValue(1000.0)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<double> InfillPCellularAnchorMaximumLengthMM { get; protected set; }

        /// <summary>
        /// The cellular fill type and the two angle settings after it are limited to EXT and OPEN.
        /// </summary>
        [DataName("InfillPCellularFillType")]
        [DataNameOver("InfillPCellularFillTypeOver")]
        [Default(InfillType.GRID)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueSimple<InfillType> InfillPCellularFillType { get; protected set; }

        [DataName("InfillPCellularFillAngle")]
        [DataNameOver("InfillPCellularFillAngleOver")]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(360.0)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<double> InfillPCellularFillAngle { get; protected set; }


        /// <summary>
        /// The range runs from -360 to 360, so unlike the fill angle, the step may be negative.
        /// </summary>
        [DataName("InfillPCellularFillAngleStep")]
        [DataNameOver("InfillPCellularFillAngleStepOver")]
        [Default(0.0)]
        [MinValue(-360.0)]
        [MaxValue(360.0)]
        [Edition((LM.Enums.Edition)(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN))]
        [JsonProperty]
        public ValueMaxMin<double> InfillPCellularFillAngleStep { get; protected set; }

        /// <summary>
        /// These are the backing fields for the height and priority properties. They are protected,
        /// so a subclass writing them directly skips both the rounding and the change notification.
        /// </summary>
        protected double _startHeightMM;
        protected double _endHeightMM;
        protected int _priority;

        /// <summary>
        /// The parent link is excluded from Json.NET output and input by JsonIgnore. After JSON
        /// deserialization it holds whatever a constructor or SetParentGuid gave it. The
        /// _parentGuid field it uses is inherited.
        /// </summary>
        [ForeignKey("RegionData")]
        [DataName("ParentGUID")]
        [JsonIgnore]
        public override Guid ParentGUID
        {
            get { return _parentGuid; }
            set
            {
                _parentGuid = value;
                RaisePropertyChanged();
            }
        }

        [ExcludeFromCodeCoverage]
        public bool CheckAngleList()
        {
            // Only the success flag of the parse is returned, so callers learn whether the text is
            // valid but not which angles it holds.
            return CheckAngles(this.InfillFSolidAngleList.Total).Item1;
        }

        [ExcludeFromCodeCoverage]
        public List<int> GetTrueAngles()
        {
            (var isOk, List<int>? angles) = CheckAngles(this.InfillFSolidAngleList.Total);

            // A failed parse, including a null or empty list, falls back to a single 0-degree
            // angle. A successful parse of non-empty text always yields at least one angle, so
            // this method never returns an empty list.
            if (isOk == false)
            {
                return new List<int>() { 0 };
            }

            return angles;
        }


        /// <summary>
        /// The method parses a slash-separated angle list into whole degrees. A null culture means
        /// the invariant culture, so "60.5" uses a dot as the decimal separator. Passing a culture
        /// such as de-DE makes "60,5" the decimal form instead.
        /// </summary>
        public static (bool isOk, List<int>? angles) CheckAngles(string angleStr, CultureInfo cultureInfo = null)
        {
            if (cultureInfo is null)
            {
                cultureInfo = CultureInfo.InvariantCulture;
            }

            List<int> angles = new List<int>();

            // Null or empty input returns false with an empty list. A bad piece returns false with
            // null. Callers that inspect the list must handle both cases.
            if (angleStr == null || angleStr.Any() == false)
            {
                return (false, angles);
            }

            // StringSplitOptions.None keeps empty pieces, so "0//60" and "0/60/" both fail: the
            // empty piece parses neither as an int nor as a double.
            var arr = angleStr.Split('/', StringSplitOptions.None);
            foreach (var str in arr)
            {
                // With NumberStyles.Float, an integer parse accepts surrounding whitespace, a
                // sign, an exponent and a fraction of zeros only. For example, " -60 " gives -60,
                // "60.0" gives 60 and "1e2" gives 100. "60.5" fails here and falls through to the
                // double parse.
                if (int.TryParse(str, NumberStyles.Float, cultureInfo, out var angle))
                {
                    angles.Add(angle);
                }
                else if (double.TryParse(str, NumberStyles.Float, cultureInfo, out var angleDouble))
                {
                    // Math.Round uses round-half-to-even, so "60.5" becomes 60 and "61.5" becomes
                    // 62, while "60.7" becomes 61.
                    angles.Add((int)Math.Round(angleDouble));
                }
                else
                {
                    // The first piece that is not a number ends the parse. Angles already read are
                    // discarded rather than returned as a partial list.
                    return (false, null);
                }

            }
            return (true, angles);
        }

        #region Constructors

        /// <summary>
        /// This overload only passes the parent and temp flag to the base and assigns none of the
        /// settings itself.
        /// </summary>
        public LayupRule(Guid parentGuid, bool isTemp) : base(parentGuid, isTemp)
        {
        }

        /// <summary>
        /// This overload builds the rule from a database row through the base constructor, with no
        /// extra steps here.
        /// </summary>
        public LayupRule(DataRow row) : base(row)
        {
        }

        /// <summary>
        /// This is a plain copy through the base constructor. Unlike the parent-copy overload
        /// below, it does not fill null settings with defaults or resync the edition.
        /// </summary>
        public LayupRule(LayupRule settings) : base(settings)
        {
        }

        /// <summary>
        /// The parent and temp flag are set after the base copy, so they override whatever the copy
        /// carried. The ParentGUID setter also raises its change.
        /// </summary>
        public LayupRule(LayupRule settings, Guid parentGuid, bool isTemp) : base(settings)
        {
            ParentGUID = parentGuid;
            IsTemp = isTemp;
        }

        /// <summary>
        /// The profile constructor runs first, so every setting is seeded and edition-synced before
        /// the layer index, priority and heights are assigned. Both heights are rounded by their
        /// setters. For example, 0.2 and 1.5 become StartHeightUM 200 and EndHeightUM 1500.
        /// </summary>
        public LayupRule(int layerIndex, int priority, double startHeightMM, double endHeightMM,
            ProfileSettings profile, Guid parentGuid, bool isTemp) : this(profile, parentGuid, isTemp)
        {
            LayerIndex = layerIndex;
            Priority = priority;
            StartHeightMM = startHeightMM;
            EndHeightMM = endHeightMM;
        }
        /// <summary>
        /// This overload assigns nothing itself.
        /// </summary>
        public LayupRule()
        {

        }

        /// <summary>
        /// Each setting is a new wrapper built from the profile's Nominal value, so later edits to
        /// the rule's wrapper objects do not touch the profile's. The rebinding and edition sync
        /// run after all assignments because they act on the values now in place.
        /// </summary>
        public LayupRule(ProfileSettings profile, Guid parentGuid, bool isTemp) : base(parentGuid, isTemp)
        {
            Inset0Count = new ValueMaxMin<int>(profile.Inset0Count.Nominal);
            InsetXPCount = new ValueMaxMin<int>(profile.InsetXPCount.Nominal);

            GenerateFiberPerimeters = new ValueSimple<bool>(profile.GenerateFiberPerimeters.Nominal);
            InsetFOuterCount = new ValueMaxMin<int>(profile.InsetFOuterCount.Nominal);
            InsetFInnerCount = new ValueMaxMin<int>(profile.InsetFInnerCount.Nominal);
            InsetXPOuterWithFiberCount = new ValueMaxMin<int>(profile.InsetXPOuterWithFiberCount.Nominal);
            InsetXPInnerWithFiberCount = new ValueMaxMin<int>(profile.InsetXPInnerWithFiberCount.Nominal);

            GenerateFiberInfill = new ValueSimple<bool>(profile.GenerateFiberInfill.Nominal);
            InfillFType = new ValueSimple<FiberInfillType>(profile.InfillFType.Nominal);
            InfillFRhombicFillDensity = new ValueMaxMin<int>(profile.InfillFRhombicFillDensity.Nominal);
            InfillFRhombicFirstRibAngle = new ValueMaxMin<int>(profile.InfillFRhombicFirstRibAngle.Nominal);
            InfillFRhombicSecondRibAngle = new ValueMaxMin<int>(profile.InfillFRhombicSecondRibAngle.Nominal);
            InfillFAnisogridFillDensity = new ValueMaxMin<int>(profile.InfillFAnisogridFillDensity.Nominal);
            InfillFAnisogridFillAngle = new ValueMaxMin<int>(profile.InfillFAnisogridFillAngle.Nominal);
            InfillFAnisogridRibsAngle = new ValueMaxMin<int>(profile.InfillFAnisogridRibsAngle.Nominal);
            InfillFIsogridFillDensity = new ValueMaxMin<int>(profile.InfillFIsogridFillDensity.Nominal);
            InfillFIsogridFillAngle = new ValueMaxMin<int>(profile.InfillFIsogridFillAngle.Nominal);
            InfillFTetragridFillDensity = new ValueMaxMin<int>(profile.InfillFTetragridFillDensity.Nominal);
            InfillFTetragridFillAngle = new ValueMaxMin<int>(profile.InfillFTetragridFillAngle.Nominal);
            InfillFTetragridRibsAngle = new ValueMaxMin<int>(profile.InfillFTetragridRibsAngle.Nominal);
            InfillFTetragridSideAngle = new ValueMaxMin<int>(profile.InfillFTetragridSideAngle.Nominal);
            InfillFSolidAngleList = new ValueSimple<string>(profile.InfillFSolidAngleList.Nominal);

            InfillPCellularFillDensity = new ValueMaxMin<int>(profile.InfillPCellularFillDensity.Nominal);
            InfillPCellularMultiLineCount = new ValueMaxMin<int>(profile.InfillPCellularMultiLineCount.Nominal);
            InfillPCellularAnchorLengthMM = new ValueMaxMin<double>(profile.InfillPCellularAnchorLengthMM.Nominal);
            InfillPCellularAnchorMaximumLengthMM = new ValueMaxMin<double>(profile.InfillPCellularAnchorMaximumLengthMM.Nominal);
            InfillPCellularFillType = new ValueSimple<InfillType>(profile.InfillPCellularFillType.Nominal);
            InfillPCellularFillAngle = new ValueMaxMin<double>(profile.InfillPCellularFillAngle.Nominal);
            InfillPCellularFillAngleStep = new ValueMaxMin<double>(profile.InfillPCellularFillAngleStep.Nominal);

            AfterCreationConstructorCheckings();
            CheckAfterLoad();
        }

        /// <summary>
        /// This copies the rule under a new parent with the temp flag cleared. It then uses
        /// reflection to take every public property marked with DataName whose value is null and
        /// assign it the value from its Default attribute. Properties with no Default attribute, or
        /// a null default, stay null.
        /// </summary>
        public LayupRule(LayupRule partLayupRule, Guid parentGuid) : this(partLayupRule, parentGuid, false)
        {
            //set any default values that are null
            var propList = this.GetType().GetProperties().Where(a => a.GetCustomAttributes(typeof(DataNameAttribute), false).Any()).ToList();
            foreach (var prop in propList)
            {
                if (prop.GetValue(this) is null)
                {
                    var attr = prop.GetCustomAttribute(typeof(DefaultAttribute)) as DefaultAttribute;

                    if (attr is not null && attr.Default is not null)
                    {
                        prop.SetValue(this, attr.Default);
                    }
                }
            }

            // The rebinding and edition sync run last, after the defaults are filled in, so the
            // filled values are included.
            AfterCreationConstructorCheckings();
            CheckAfterLoad();
        }

        /// <summary>
        /// The values were replaced after the base constructor bound its events, so the new ones
        /// are bound here.
        /// </summary>
        private void AfterCreationConstructorCheckings() => SetPropertyChangedReference();

        /// <summary>
        /// Applies the current edition to the newly assigned values.
        /// </summary>
        private void CheckAfterLoad() => SyncEdition();

        #endregion

        #region Operators

        /// <summary>
        /// This copy keeps the same parent and temp flag through the parent-copy constructor, so
        /// null settings are also filled from their defaults.
        /// </summary>
        public LayupRule Clone()
        {
            return new LayupRule(this, ParentGUID, IsTemp);
        }

        public LayupRule Clone(Guid guid)
        {
            // The copy is made first and the new Guid is assigned afterwards, so the clone can be
            // told apart from the source by Guid while keeping its parent and settings.
            LayupRule clonedSettings = new LayupRule(this, ParentGUID, IsTemp);
            clonedSettings.Guid = guid;

            return clonedSettings;
        }

        #endregion

        #region Equals

        /// <summary>
        /// Only layer index, both heights and priority are compared; the advanced settings and
        /// IsTemp are ignored, and anything that is not a LayupRule, including null, is unequal.
        /// The else-if chain stops at the first placement mismatch, but priority is always checked.
        /// </summary>
        public override bool EqualsWithoutTemp(object obj)
        {

            if (!(obj is LayupRule)) return false;
            LayupRule other = (LayupRule)obj;
            bool res = true;

            if (other.LayerIndex != LayerIndex)
            {
                res &= false;
            }
            else if (Math.Abs(StartHeightMM - other.StartHeightMM) >= 0.5 * Math.Pow(10, -ValueRange.SETT_ROUND_DIGITS))
            {
                res &= false;
            }
            else if (Math.Abs(EndHeightMM - other.EndHeightMM) >= 0.5 * Math.Pow(10, -ValueRange.SETT_ROUND_DIGITS))
            {
                res &= false;
            }
            res &= other.Priority == Priority;

            return res;
        }

        #endregion

    }
}
