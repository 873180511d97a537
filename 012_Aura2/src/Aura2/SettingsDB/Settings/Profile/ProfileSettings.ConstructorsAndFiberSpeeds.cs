/*
 * Declares part of ProfileSettings, a set of profile options. Each option is a property holding a
 * ValueMaxMin or ValueSimple wrapper, tagged with a data name, an override data name, a declared
 * default, an optional numeric range and an edition, plus Newtonsoft's JsonProperty so the wrapper
 * is included in JSON. Every option property passes straight through to one backing field, and its
 * protected setter lets only this class or derived classes swap the wrapper object. EditionPackage
 * is the exception: it is kept out of JSON and raises a change notification only when its value
 * actually changes. The constructors run the BaseSettings constructor first, then the copy
 * constructor copies the source's state through ProfileSettingsHelper and the guid constructor
 * assigns the given guid through DBHelper.
 */
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json;
using System;
using System.Data;
using Aura2.Aura.Models.Enums;
using Edition = Aura2.LM.Enums.Edition;
using EditionPackage = Aura2.LM.Enums.EditionPackage;

namespace Aura2.SettingsDB.Settings.Profile
{
    public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {
        #region Публичные

        #region priming
        /// <summary>
        /// Priming line width, with a declared range of 0.01 to 1. It reads and writes
        /// SeamWidthMin, so code that touches SeamWidthMin directly changes this option too.
        /// </summary>
        [DataName("PrimingLineWidth")]
        [DataNameOver("PrimingLineWidthOver")]
        [Default(-1d)]
        [MinValue(0.01)]
        [MaxValue(1d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PrimingLineWidth
        {
            get { return SeamWidthMin; }
            protected set { SeamWidthMin = value; }
        }

        /// <summary>
        /// Priming line height, with a declared range of 0.1 to 2, kept in the boik field.
        /// </summary>
        [DataName("PrimingLineHeight")]
        [DataNameOver("PrimingLineHeightOver")]
        [Default(-1d)]
        [MinValue(0.1)]
        [MaxValue(2d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PrimingLineHeight
        {
            get { return boik; }
            protected set { boik = value; }
        }

        #endregion

        #region edition package
        /// <summary>
        /// JsonIgnore keeps this property out of JSON output, unlike the options around it,
        /// although it still carries a DataName attribute.
        /// </summary>
        [JsonIgnore]
        [DataName("EditionPackage")]
        [Default(Edition.OPEN)]
        public EditionPackage EditionPackage
        {
            get { return _editionPackage; }
            // The setter is protected, so outside code can read the package but cannot set it.
            protected set
            {
                // Returning early on an equal value means that assigning the current package again
                // raises no notification, so listeners only hear about real changes.
                if (_editionPackage == value)
                    return;
                _editionPackage = value;
                // The field is updated before Notify is called, so a listener that reads
                // EditionPackage in response sees the new value.
                ChangeNotifier2.Notify(this, StringTable.GetFormatString(82177));
            }
        }
        #endregion
        #region profile name
        /// <summary>
        /// Profile name with a declared default of "Profile". It is the only property here whose
        /// Edition attribute combines EXT, NEAT and OPEN; every other property that has an Edition
        /// attribute names OPEN alone.
        /// </summary>
        [DataName("Name")]
        [DataNameOver("NameOver")]
        [Default("Profile")]
        [Edition(Edition.EXT | Edition.NEAT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Name
        {
            get { return boil; }
            protected set { boil = value; }
        }
        #endregion

        #region Fiber
        /// <summary>
        /// Boolean option with a declared default of false, kept in boim.
        /// </summary>
        [DataName("AllowGenerateFiber")]
        [DataNameOver("AllowGenerateFiberOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> AllowGenerateFiber
        {
            get { return boim; }
            protected set { boim = value; }
        }

        /// <summary>
        /// Arc-fitting switch with a declared default of false, kept in boin.
        /// </summary>
        [DataName("EnableArcFitting")]
        [DataNameOver("EnableArcFittingOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnableArcFitting
        {
            get { return boin; }
            protected set { boin = value; }
        }
        #endregion

        #region isSpiralVase
        /// <summary>
        /// Spiral-vase switch with a declared default of false, kept in boio.
        /// </summary>
        [DataName("IsSpiralVase")]
        [DataNameOver("IsSpiralVaseOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> IsSpiralVase
        {
            get { return boio; }
            protected set { boio = value; }
        }
        #endregion

        #region is universal
        /// <summary>
        /// The only boolean option in this part whose declared default is true; all the other flags
        /// declare false.
        /// </summary>
        [DataName("IsUniversal")]
        [DataNameOver("IsUniversalOver")]
        [Default(true)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> IsUniversal
        {
            get { return boip; }
            protected set { boip = value; }
        }
        #endregion

        #region версия СУБД
        /// <summary>
        /// Profile settings report a single number: the Total part of the version that DBHelper
        /// derives for this instance.
        /// </summary>
        public override int GetVersion()
        {
            return DBHelper.GetVersion(this).Total;
        }
        #endregion

        #endregion

        #region конструкторы
        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="isTemp">темповый профиль, не сохраняется в папке профилей</param>
        public ProfileSettings(bool isTemp) : base(isTemp) { }
        /// <summary>
        /// конструктор от даты
        /// </summary>
        /// <param name="row"></param>
        public ProfileSettings(DataRow row) : base(row) { }
        /// <summary>
        /// конструктор копирования<br />
        /// </summary>
        /// <param name="settings">устанавливаемое состояние профиля</param>
        public ProfileSettings(ProfileSettings settings) : base(settings) { ProfileSettingsHelper.CopyToThis(this, settings); }

        /// <summary>
        /// конструктор профиля с указанным гуидом
        /// </summary>
        /// <param name="guid">гуид, уже созданного на системе профиля</param>
        /// <param name="isTemp">темповый профиль, не сохраняется в папке профилей</param>
        public ProfileSettings(Guid guid, bool isTemp) : base(isTemp) { DBHelper.SetGuid(this, guid); }

        /// <summary>
        /// конструктор без параметров для юнити
        /// </summary>
        public ProfileSettings() { }
        #endregion

        #region Fiber

        #region FiberDoZHopAfterCut
        /// <summary>
        /// Declared default false. The value lives in PrintOrderEnabledE, so that field and this
        /// option share one wrapper.
        /// </summary>
        [DataName("FiberDoZHopAfterCut")]
        [DataNameOver("FiberDoZHopAfterCutOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> FiberDoZHopAfterCut
        {
            get { return PrintOrderEnabledE; }
            protected set { PrintOrderEnabledE = value; }
        }
        #endregion


        #region FiberPrintOrder
        /// <summary>
        /// The default names the enum through its full namespace so that it resolves to the enum
        /// type and not to this property, which has the same simple name. The declared default is
        /// FiberFirst.
        /// </summary>
        [DataName("FiberPrintOrder")]
        [DataNameOver("FiberPrintOrderOver")]
        [Default(Aura2.Aura.Models.Enums.FiberPrintOrder.FiberFirst)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<FiberPrintOrder> FiberPrintOrder
        {
            get { return boir; }
            protected set { boir = value; }
        }
        #endregion

        #region FiberStartMaxSpeed
        /// <summary>
        /// Start maximum speed, declared default 8. All nine start, normal and finish speed options
        /// are ints with the same declared range of 1 to 1000. Only their defaults differ: for max,
        /// min and min limit, start is 8/3/2, normal is 10/5/2 and finish is 8/1/2.
        /// </summary>
        [DataName("FiberStartMaxSpeedF")]
        [DataNameOver("FiberStartMaxSpeedFOver")]
        [Default(8)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FiberStartMaxSpeed
        {
            get { return bois; }
            protected set { bois = value; }
        }
        #endregion

        #region FiberStartMinSpeed
        /// <summary>
        /// Start minimum speed, declared default 3, kept in boit.
        /// </summary>
        [DataName("FiberStartMinSpeedF")]
        [DataNameOver("FiberStartMinSpeedFOver")]
        [Default(3)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FiberStartMinSpeed
        {
            get { return boit; }
            protected set { boit = value; }
        }
        #endregion

        #region FiberStartMinLimitSpeed
        /// <summary>
        /// Start minimum-limit speed, declared default 2. It reads and writes FiberPassCountMin, so
        /// that field holds this option's wrapper.
        /// </summary>
        [DataName("FiberStartMinLimitSpeedF")]
        [DataNameOver("FiberStartMinLimitSpeedFOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FiberStartMinLimitSpeed
        {
            get { return FiberPassCountMin; }
            protected set { FiberPassCountMin = value; }
        }
        #endregion

        #region FiberNormalMaxSpeed
        /// <summary>
        /// Normal maximum speed, declared default 10, the highest default among the nine speed
        /// options.
        /// </summary>
        [DataName("FiberNormalMaxSpeedF")]
        [DataNameOver("FiberNormalMaxSpeedFOver")]
        [Default(10)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FiberNormalMaxSpeed
        {
            get { return boiv; }
            protected set { boiv = value; }
        }
        #endregion

        #region FiberNormalMinSpeed
        /// <summary>
        /// Normal minimum speed, declared default 5. It is stored in FiberRowCountMin, so changes
        /// through either name reach the same wrapper.
        /// </summary>
        [DataName("FiberNormalMinSpeedF")]
        [DataNameOver("FiberNormalMinSpeedFOver")]
        [Default(5)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FiberNormalMinSpeed
        {
            get { return FiberRowCountMin; }
            protected set { FiberRowCountMin = value; }
        }
        #endregion

        #region FiberNormalMinLimitSpeed
        /// <summary>
        /// Normal minimum-limit speed, declared default 2, kept in boix.
        /// </summary>
        [DataName("FiberNormalMinLimitSpeedF")]
        [DataNameOver("FiberNormalMinLimitSpeedFOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FiberNormalMinLimitSpeed
        {
            get { return boix; }
            protected set { boix = value; }
        }
        #endregion

        #region FiberFinishMaxSpeed
        /// <summary>
        /// Finish maximum speed, declared default 8. It is stored in FiberGroupCountMin, so that
        /// field and this option share one wrapper.
        /// </summary>
        [DataName("FiberFinishMaxSpeedF")]
        [DataNameOver("FiberFinishMaxSpeedFOver")]
        [Default(8)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FiberFinishMaxSpeed
        {
            get { return FiberGroupCountMin; }
            protected set { FiberGroupCountMin = value; }
        }
        #endregion

        #region FiberFinishMinSpeed
        /// <summary>
        /// Finish minimum speed. Its declared default of 1 sits exactly at the bottom of the
        /// declared 1 to 1000 range.
        /// </summary>
        [DataName("FiberFinishMinSpeedF")]
        [DataNameOver("FiberFinishMinSpeedFOver")]
        [Default(1)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FiberFinishMinSpeed
        {
            get { return boiz; }
            protected set { boiz = value; }
        }
        #endregion

        #region FiberFinishMinLimitSpeed
        /// <summary>
        /// Finish minimum-limit speed, declared default 2, kept in boja.
        /// </summary>
        [DataName("FiberFinishMinLimitSpeedF")]
        [DataNameOver("FiberFinishMinLimitSpeedFOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FiberFinishMinLimitSpeed
        {
            get { return boja; }
            protected set { boja = value; }
        }
        #endregion

        #region OverrideCorrectionSegmentSpeed
        /// <summary>
        /// Switch with a declared default of false. It reads and writes FiberEnabled, so that field
        /// holds this option's wrapper.
        /// </summary>
        [DataName("OverrideCorrectionSegmentSpeed")]
        [DataNameOver("OverrideCorrectionSegmentSpeedOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> OverrideCorrectionSegmentSpeed
        {
            get { return FiberEnabled; }
            protected set { FiberEnabled = value; }
        }
        #endregion

        #region CorrectionMoveSpeed
        /// <summary>
        /// Correction move speed is a double, unlike the integer speed options above. It has a
        /// declared range of 0.1 to 1000 and a default of 2, and is stored in FiberSpeedMin.
        /// </summary>
        [DataName("CorrectionMoveSpeed")]
        [DataNameOver("CorrectionMoveSpeedOver")]
        [Default(2d)]
        [MinValue(0.1)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> CorrectionMoveSpeed
        {
            get { return FiberSpeedMin; }
            protected set { FiberSpeedMin = value; }
        }
        #endregion

        #region CorrectionMoveFiberFeedrate
        /// <summary>
        /// Declared range 0 to 500, with a default of 0 that lies on the lower bound, so zero is an
        /// allowed setting here.
        /// </summary>
        [DataName("CorrectionMoveFiberFeedrate")]
        [DataNameOver("CorrectionMoveFiberFeedrateOver")]
        [Default(0d)]
        [MinValue(0d)]
        [MaxValue(500d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> CorrectionMoveFiberFeedrate
        {
            get { return bojd; }
            protected set { bojd = value; }
        }
        #endregion

        #region FiberMinRadius
        /// <summary>
        /// Minimum radius, declared default 5 within a range of 0.01 to 100, kept in boje.
        /// </summary>
        [DataName("FiberMinRadiusF")]
        [DataNameOver("FiberMinRadiusFOver")]
        [Default(5d)]
        [MinValue(0.01)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberMinRadius
        {
            get { return boje; }
            protected set { boje = value; }
        }
        #endregion

        #region FiberMaxArcSegmentLength
        /// <summary>
        /// Maximum arc segment length, declared default 4, with the same declared range of 0.01 to
        /// 100 as FiberMinRadius.
        /// </summary>
        [DataName("FiberMaxArcSegmentLengthF")]
        [DataNameOver("FiberMaxArcSegmentLengthFOver")]
        [Default(4d)]
        [MinValue(0.01)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberMaxArcSegmentLength
        {
            get { return bojf; }
            protected set { bojf = value; }
        }
        #endregion

        #region FiberStartLength
        /// <summary>
        /// Start length, declared default 5 within a range of 0.1 to 1000, kept in bojg.
        /// </summary>
        [DataName("FiberStartLengthF")]
        [DataNameOver("FiberStartLengthFOver")]
        [Default(5d)]
        [MinValue(0.1)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberStartLength
        {
            get { return bojg; }
            protected set { bojg = value; }
        }
        #endregion

        #region FiberSlowLength
        /// <summary>
        /// Slow length, declared default 7 within a range of 0.1 to 1000. It is stored in
        /// FiberWidthMax, so that field and this option share one wrapper.
        /// </summary>
        [DataName("FiberSlowLengthF")]
        [DataNameOver("FiberSlowLengthFOver")]
        [Default(7d)]
        [MinValue(0.1)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberSlowLength
        {
            get { return FiberWidthMax; }
            protected set { FiberWidthMax = value; }
        }
        #endregion

        #region FiberTensionLength
        /// <summary>
        /// Tension length, declared default 0 within a range of 0 to 20, so zero is allowed. It is
        /// stored in FiberSpacingMin.
        /// </summary>
        [DataName("FiberTensionLengthF")]
        [DataNameOver("FiberTensionLengthFOver")]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(20d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberTensionLength
        {
            get { return FiberSpacingMin; }
            protected set { FiberSpacingMin = value; }
        }
        #endregion

        #region FiberTensionFFeedrate
        /// <summary>
        /// Tension feedrate, declared default 0 within a range of 0 to 100. It reads and writes
        /// FiberSpacingMax, so that field holds this option's wrapper.
        /// </summary>
        [DataName("FiberTensionFFeedrate")]
        [DataNameOver("FiberTensionFFeedrateOver")]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberTensionFFeedrate
        {
            get { return FiberSpacingMax; }
            protected set { FiberSpacingMax = value; }
        }
        #endregion

        #region FiberTensionReleaseFraction
        /// <summary>
        /// Release fraction, with a declared default of 100 at the very top of its declared 0 to
        /// 100 range, kept in bojk.
        /// </summary>
        [DataName("FiberTensionReleaseFraction")]
        [DataNameOver("FiberTensionReleaseFractionOver")]
        [Default(100.0)]
        [MinValue(0.0)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberTensionReleaseFraction
        {
            get { return bojk; }
            protected set { bojk = value; }
        }
        #endregion

        #endregion
    }
}
