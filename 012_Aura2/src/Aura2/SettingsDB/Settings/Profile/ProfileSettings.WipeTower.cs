/*
 * Declares the profile's wipe tower settings, plus a brim width for hybrid classic supports, as
 * settings values written to JSON through Json.NET's JsonProperty. Each property carries a storage
 * key, an override key, a default and its editions, and numeric ones also carry a minimum and a
 * maximum. Setters are protected, so only this class and derived types can replace the value
 * objects.
 */
using Aura2.LM;
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Helpers;
using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Attribute = System.Attribute;

namespace Aura2.SettingsDB.Settings.Profile
{
    public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {
        #region Fields

        /// <summary>
        /// Only this property names an explicit converter, ValueMaxMinJsonConverter&lt;double&gt;.
        /// Its Edition combines EXT and OPEN with a bitwise OR, while the wipe tower settings list
        /// OPEN alone.
        /// </summary>
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [DataName(nameof(HybridClassicSupportBrimWidth))]
        [DataNameOver("HybridClassicSupportBrimWidthOver")]
        [Default(2d)]
        [MinValue(0d)]
        [MaxValue(10d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        public ValueMaxMin<double> HybridClassicSupportBrimWidth {get; protected set;}
        
        /// <summary>
        /// This is a plain on/off flag, so it uses ValueSimple with no bounds and defaults to off.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(GenerateWipeTower))]
        [DataNameOver("GenerateWipeTowerOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        public ValueSimple<bool> GenerateWipeTower { get; protected set; }

        [JsonProperty]
        [DataName(nameof(WipeTowerPrintSpeed))]
        [DataNameOver("WipeTowerPrintSpeedOver")]
        [Default(70)]
        [MinValue(10)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> WipeTowerPrintSpeed { get; protected set; }

        /// <summary>
        /// X and Y are bounded separately to the range 0 through 500, and both default to 0.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(WipeTowerPosX))]
        [DataNameOver("WipeTowerPosXOver")]
        [Default(0d)]
        [MinValue(0d)]
        [MaxValue(500d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> WipeTowerPosX { get; protected set; }

        [JsonProperty]
        [DataName(nameof(WipeTowerPosY))]
        [DataNameOver("WipeTowerPosYOver")]
        [Default(0d)]
        [MinValue(0d)]
        [MaxValue(500d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> WipeTowerPosY { get; protected set; }

        /// <summary>
        /// Width and length share a minimum of 1, so the tower footprint cannot be set to zero in
        /// either direction.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(WipeTowerWidth))]
        [DataNameOver("WipeTowerWidthOver")]
        [Default(10d)]
        [MinValue(1d)]
        [MaxValue(100_000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> WipeTowerWidth { get; protected set; }

        [JsonProperty]
        [DataName(nameof(WipeTowerLength))]
        [DataNameOver("WipeTowerLengthOver")]
        [Default(10d)]
        [MinValue(1d)]
        [MaxValue(100_000d)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<double> WipeTowerLength { get; protected set; }

        [JsonProperty]
        [DataName(nameof(WipeTowerLoopsCount))]
        [DataNameOver("WipeTowerLoopsCountOver")]
        [Default(4)]
        [MinValue(1)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> WipeTowerLoopsCount { get; protected set; }

        /// <summary>
        /// The brim loop count has a minimum of 5, higher than the 1 allowed for tower loops, and
        /// its default of 24 lies inside that range.
        /// </summary>
        [JsonProperty]
        [DataName(nameof(WipeTowerBrimLoopsCount))]
        [DataNameOver("WipeTowerBrimLoopsCountOver")]
        [Default(24)]
        [MinValue(5)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        public ValueMaxMin<int> WipeTowerBrimLoopsCount { get; protected set; }
        #endregion
    }
}
