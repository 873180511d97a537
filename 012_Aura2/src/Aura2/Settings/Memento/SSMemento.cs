/*
 * Holds one set of support-generation settings as observable state that Newtonsoft.Json can read
 * and write. Every write goes through a nullable property setter. Null becomes the matching
 * default from SingletonSettingsProvider, and a number outside that provider's Min/Max bounds is
 * replaced by the same default. PropertyChanged fires only when the stored value actually changes,
 * except that assigning null to a bool or enum property always assigns and fires. The copy
 * constructor, the JSON constructor and SetDefault all feed values through these setters, so they
 * share the same checks. Readers use the non-nullable True* properties, and Equals compares those
 * effective values one setting at a time.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Aura2.Aura.Models.Enums;
using Newtonsoft.Json;

namespace Aura2.Settings.Memento
{
    /// <summary>
    /// Each of the 23 settings is stored once in a private field and exposed twice: as a True*
    /// property with a private setter, and as a nullable property whose setter validates input. The
    /// JsonProperty attributes sit only on the nullable properties.
    /// </summary>
    public sealed class SSMemento : ISSMemento, INotifyPropertyChanged
    {
        /// <summary>
        /// These fields hold the effective values. They start at CLR defaults (false, 0, 0.0, enum
        /// 0) and only a public setter, reached directly or through a constructor or SetDefault,
        /// changes them; no range check applies until then.
        /// </summary>
        private bool _generateTopInterface;
        private bool _generateBottomInterface;
        private int _topInterfaceLayerCount;
        private int _bottomInterfaceLayerCount;
        private double _interfaceExtrusionMultiplierP;
        private double _extrusionMultiplierP;
        private bool _generateInternalSupport;
        private int _shellLoopsCount;
        private int _interfaceShellLoopsCount;
        private bool _doAirGap;
        private int _airGapToUp;
        private int _airGapToBottom;
        private double _selfSupportDistanceCoeff;
        private double _ewCoeff;
        private double _interfaceEWCoeff;
        private int _infillPercent;
        private int _interfaceInfillPercent;
        private int _infillStartingAngle;
        private double _xyDistanceFromObject;
        private int _speed;
        private int _interfaceSpeed;
        private SupportInfillType _cellularType;
        private TreeInterfaceSupportInfillType _interfaceCellularType;


        /// <summary>
        /// JsonIgnore keeps this out of JSON. The private setter means only the
        /// GenerateTopInterface setter below can change the value.
        /// </summary>
        [JsonIgnore]
        public bool TrueGenerateTopInterface { get => _generateTopInterface; private set => _generateTopInterface = value; }

        /// <summary>
        /// The getter wraps the stored bool, so reading it never yields null even though the type
        /// allows it.
        /// </summary>
        [JsonProperty]
        public bool? GenerateTopInterface
        {
            get => TrueGenerateTopInterface;
            set
            {
                // The lifted bool == bool? comparison is false whenever value is null, so null
                // always falls through. For example, with the current value true and the provider
                // default true, assigning null leaves true in place but still raises
                // PropertyChanged.
                if (TrueGenerateTopInterface == value)
                    return;

                // Null is the only case that reaches the provider here; a non-null value that
                // differs from the current one is stored as given.
                TrueGenerateTopInterface = value ?? SingletonSettingsProvider.GetInstance().GenerateTopInterface;
                OnPropertyChanged(nameof(GenerateTopInterface));
            }
        }

        /// <summary>
        /// Effective bottom-interface flag, kept out of JSON. It is changed only through
        /// GenerateBottomInterface.
        /// </summary>
        [JsonIgnore]
        public bool TrueGenerateBottomInterface { get => _generateBottomInterface; private set => _generateBottomInterface = value; }

        [JsonProperty]
        public bool? GenerateBottomInterface
        {
            // Never returns null because it wraps the stored bool.
            get => TrueGenerateBottomInterface;
            set
            {
                // Same lifted comparison as the top flag: null never matches, so it always reaches
                // the assignment and the event.
                if (TrueGenerateBottomInterface == value)
                    return;

                // Null takes the provider's GenerateBottomInterface default; any other differing
                // value is stored unchanged.
                TrueGenerateBottomInterface = value ?? SingletonSettingsProvider.GetInstance().GenerateBottomInterface;
                OnPropertyChanged(nameof(GenerateBottomInterface));
            }
        }

        /// <summary>
        /// Effective top interface layer count; it holds either a value that passed the provider's
        /// bounds or the provider default.
        /// </summary>
        [JsonIgnore]
        public int TrueTopInterfaceLayerCount { get => _topInterfaceLayerCount; private set => _topInterfaceLayerCount = value; }

        [JsonProperty]
        public int? TopInterfaceLayerCount
        {
            get => TrueTopInterfaceLayerCount;
            set
            {
                // The Check helper returns true when the validated value already equals the stored
                // one, so no write and no event happen. Otherwise v carries the value to store.
                if (CheckTopInterfaceLayerCount(value, out var v))
                    return;

                TrueTopInterfaceLayerCount = v;
                OnPropertyChanged(nameof(TopInterfaceLayerCount));
            }
        }
        

        /// <summary>
        /// Resolves input to a usable count. Null becomes the provider default, and an out-of-range
        /// value is replaced by that default rather than clamped. With assumed bounds 1..10 and
        /// default 3: null gives 3, 12 gives 3 (not 10), and 5 gives 5.
        /// </summary>
        private bool CheckTopInterfaceLayerCount(int? input, out int val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().TopInterfaceLayerCount;
            // Both bounds are inclusive: a value equal to Min or Max is kept.
            if (val < SingletonSettingsProvider.GetInstance().MinTopInterfaceLayerCount
                || val > SingletonSettingsProvider.GetInstance().MaxTopInterfaceLayerCount)
                val = SingletonSettingsProvider.GetInstance().TopInterfaceLayerCount;
            // The out value is always set, even when this returns true, but the setter ignores it
            // in that case.
            return TrueTopInterfaceLayerCount == val;
        }

        /// <summary>
        /// Effective bottom interface layer count, written only by the setter below.
        /// </summary>
        [JsonIgnore]
        public int TrueBottomInterfaceLayerCount { get => _bottomInterfaceLayerCount; private set => _bottomInterfaceLayerCount = value; }

        [JsonProperty]
        public int? BottomInterfaceLayerCount
        {
            get => TrueBottomInterfaceLayerCount;
            set
            {
                // True from the helper means nothing changed, so the setter returns without
                // raising PropertyChanged.
                if (CheckBottomInterfaceLayerCount(value, out var v))
                    return;

                TrueBottomInterfaceLayerCount = v;
                OnPropertyChanged(nameof(BottomInterfaceLayerCount));
            }
        }

        /// <summary>
        /// Same resolve rule as the top count, but using the Bottom* default and bounds. For
        /// example, with assumed bounds 0..4 and default 2, an input of -1 resolves to 2.
        /// </summary>
        private bool CheckBottomInterfaceLayerCount(int? input, out int val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().BottomInterfaceLayerCount;
            if (val < SingletonSettingsProvider.GetInstance().MinBottomInterfaceLayerCount
                || val > SingletonSettingsProvider.GetInstance().MaxBottomInterfaceLayerCount)
                val = SingletonSettingsProvider.GetInstance().BottomInterfaceLayerCount;
            // Exact int comparison decides whether the setter writes.
            return TrueBottomInterfaceLayerCount == val;
        }

        /// <summary>
        /// Effective interface extrusion multiplier. It can be set only through
        /// InterfaceExtrusionMultiplierP.
        /// </summary>
        public double TrueInterfaceExtrusionMultiplierP { get => _interfaceExtrusionMultiplierP; private set => _interfaceExtrusionMultiplierP = value; }

        [JsonProperty]
        public double? InterfaceExtrusionMultiplierP
        {
            get => TrueInterfaceExtrusionMultiplierP;
            set
            {
                // A value within tolerance of the current one counts as unchanged, so the stored
                // number and listeners are both left alone.
                if (CheckInterfaceExtrusionMultiplierP(value, out var v))
                    return;

                TrueInterfaceExtrusionMultiplierP = v;
                OnPropertyChanged(nameof(InterfaceExtrusionMultiplierP));
            }
        }

        /// <summary>
        /// Null or out-of-range input resolves to the provider's InterfaceExtrusionMultiplierP
        /// default; in-range input is kept as given.
        /// </summary>
        private bool CheckInterfaceExtrusionMultiplierP(double? input, out double val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().InterfaceExtrusionMultiplierP;
            if (val < SingletonSettingsProvider.GetInstance().MinInterfaceExtrusionMultiplierP
                || val > SingletonSettingsProvider.GetInstance().MaxInterfaceExtrusionMultiplierP)
                val = SingletonSettingsProvider.GetInstance().InterfaceExtrusionMultiplierP;
            // Doubles are compared with the tolerance returned by
            // ConstantProvider.NumericConstants(10), not with ==. A new value that differs from
            // the stored one by less than that amount is therefore discarded, not stored.
            return Math.Abs(TrueInterfaceExtrusionMultiplierP - val) < ConstantProvider.NumericConstants(10);
        }

        /// <summary>
        /// Effective extrusion multiplier, changed only through ExtrusionMultiplierP.
        /// </summary>
        public double TrueExtrusionMultiplierP { get => _extrusionMultiplierP; private set => _extrusionMultiplierP = value; }

        [JsonProperty]
        public double? ExtrusionMultiplierP
        {
            get => TrueExtrusionMultiplierP;
            set
            {
                // Skips the write and the event when the resolved value is within tolerance of the
                // stored one.
                if (CheckExtrusionMultiplierP(value, out var v))
                    return;

                TrueExtrusionMultiplierP = v;
                OnPropertyChanged(nameof(ExtrusionMultiplierP));
            }
        }

        /// <summary>
        /// Same resolve rule as the interface multiplier, but against the ExtrusionMultiplierP
        /// default and bounds.
        /// </summary>
        private bool CheckExtrusionMultiplierP(double? input, out double val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().ExtrusionMultiplierP;
            if (val < SingletonSettingsProvider.GetInstance().MinExtrusionMultiplierP
                || val > SingletonSettingsProvider.GetInstance().MaxExtrusionMultiplierP)
                val = SingletonSettingsProvider.GetInstance().ExtrusionMultiplierP;
            // Same tolerance test, so very small edits to this multiplier are dropped.
            return Math.Abs(TrueExtrusionMultiplierP - val) < ConstantProvider.NumericConstants(10);
        }

        /// <summary>
        /// Effective internal-support flag, excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public bool TrueGenerateInternalSupport { get => _generateInternalSupport; private set => _generateInternalSupport = value; }

        [JsonProperty]
        public bool? GenerateInternalSupport
        {
            get => TrueGenerateInternalSupport;
            set
            {
                // Null never equals the stored bool here, so assigning null always writes the
                // provider default and raises the event.
                if (TrueGenerateInternalSupport == value)
                    return;

                // Non-null values are stored as given. Bools have no range check.
                TrueGenerateInternalSupport = value ?? SingletonSettingsProvider.GetInstance().GenerateInternalSupport;
                OnPropertyChanged(nameof(GenerateInternalSupport));
            }
        }

        /// <summary>
        /// Effective shell loop count, kept within the provider's ShellLoopsCount bounds or equal
        /// to its default.
        /// </summary>
        [JsonIgnore]
        public int TrueShellLoopsCount { get => _shellLoopsCount; private set => _shellLoopsCount = value; }

        [JsonProperty]
        public int? ShellLoopsCount
        {
            get => TrueShellLoopsCount;
            set
            {
                // Writes and notifies only when the resolved count differs from the stored one.
                if (CheckShellLoopsCount(value, out var v))
                    return;

                TrueShellLoopsCount = v;
                OnPropertyChanged(nameof(ShellLoopsCount));
            }
        }

        /// <summary>
        /// For example, with assumed bounds 1..5 and default 2, an input of 0 resolves to 2 and an
        /// input of 5 is kept.
        /// </summary>
        private bool CheckShellLoopsCount(int? input, out int val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().ShellLoopsCount;
            if (val < SingletonSettingsProvider.GetInstance().MinShellLoopsCount
                || val > SingletonSettingsProvider.GetInstance().MaxShellLoopsCount)
                val = SingletonSettingsProvider.GetInstance().ShellLoopsCount;
            return TrueShellLoopsCount == val;
        }

        /// <summary>
        /// Effective interface shell loop count, written only by InterfaceShellLoopsCount.
        /// </summary>
        [JsonIgnore]
        public int TrueInterfaceShellLoopsCount { get => _interfaceShellLoopsCount; private set => _interfaceShellLoopsCount = value; }

        [JsonProperty]
        public int? InterfaceShellLoopsCount
        {
            get => TrueInterfaceShellLoopsCount;
            set
            {
                // A true result means the resolved count equals the stored one, so nothing
                // happens.
                if (CheckInterfaceShellLoopsCount(value, out var v))
                    return;

                TrueInterfaceShellLoopsCount = v;
                OnPropertyChanged(nameof(InterfaceShellLoopsCount));
            }
        }

        /// <summary>
        /// Uses the interface-specific default and bounds, which are separate from those of
        /// ShellLoopsCount.
        /// </summary>
        private bool CheckInterfaceShellLoopsCount(int? input, out int val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().InterfaceShellLoopsCount;
            if (val < SingletonSettingsProvider.GetInstance().MinInterfaceShellLoopsCount
                || val > SingletonSettingsProvider.GetInstance().MaxInterfaceShellLoopsCount)
                val = SingletonSettingsProvider.GetInstance().InterfaceShellLoopsCount;
            return TrueInterfaceShellLoopsCount == val;
        }

        /// <summary>
        /// Effective air-gap switch, excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public bool TrueDoAirGap { get => _doAirGap; private set => _doAirGap = value; }

        [JsonProperty]
        public bool? DoAirGap
        {
            get => TrueDoAirGap;
            set
            {
                // The lifted comparison makes null always pass this check, so null writes the
                // provider's DoAirGap and always raises the event.
                if (TrueDoAirGap == value)
                    return;

                TrueDoAirGap = value ?? SingletonSettingsProvider.GetInstance().DoAirGap;
                OnPropertyChanged(nameof(DoAirGap));
            }
        }

        /// <summary>
        /// Effective AirGapToUp value, changed only through the setter below.
        /// </summary>
        [JsonIgnore]
        public int TrueAirGapToUp { get => _airGapToUp; private set => _airGapToUp = value; }

        [JsonProperty]
        public int? AirGapToUp
        {
            get => TrueAirGapToUp;
            set
            {
                // Skips the write when the resolved value already matches.
                if (CheckAirGapToUp(value, out var v))
                    return;

                TrueAirGapToUp = v;
                OnPropertyChanged(nameof(AirGapToUp));
            }
        }

        /// <summary>
        /// Null or a value outside the provider's AirGapToUp bounds becomes the provider's
        /// AirGapToUp default.
        /// </summary>
        private bool CheckAirGapToUp(int? input, out int val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().AirGapToUp;
            if (val < SingletonSettingsProvider.GetInstance().MinAirGapToUp
                || val > SingletonSettingsProvider.GetInstance().MaxAirGapToUp)
                val = SingletonSettingsProvider.GetInstance().AirGapToUp;
            return TrueAirGapToUp == val;
        }

        /// <summary>
        /// Effective AirGapToBottom value, independent of AirGapToUp.
        /// </summary>
        [JsonIgnore]
        public int TrueAirGapToBottom { get => _airGapToBottom; private set => _airGapToBottom = value; }

        [JsonProperty]
        public int? AirGapToBottom
        {
            get => TrueAirGapToBottom;
            set
            {
                // No event is raised when the resolved value equals the stored one.
                if (CheckAirGapToBottom(value, out var v))
                    return;

                TrueAirGapToBottom = v;
                OnPropertyChanged(nameof(AirGapToBottom));
            }
        }

        /// <summary>
        /// Has its own default and bounds. AirGapToBottom is validated without reference to
        /// AirGapToUp.
        /// </summary>
        private bool CheckAirGapToBottom(int? input, out int val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().AirGapToBottom;
            if (val < SingletonSettingsProvider.GetInstance().MinAirGapToBottom
                || val > SingletonSettingsProvider.GetInstance().MaxAirGapToBottom)
                val = SingletonSettingsProvider.GetInstance().AirGapToBottom;
            return TrueAirGapToBottom == val;
        }

        /// <summary>
        /// Effective self-support distance coefficient, excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public double TrueSelfSupportDistanceCoeff { get => _selfSupportDistanceCoeff; private set => _selfSupportDistanceCoeff = value; }

        [JsonProperty]
        public double? SelfSupportDistanceCoeff
        {
            get => TrueSelfSupportDistanceCoeff;
            set
            {
                // Edits within the tolerance of the stored coefficient are ignored.
                if (CheckSelfSupportDistanceCoeff(value, out var v))
                    return;

                TrueSelfSupportDistanceCoeff = v;
                OnPropertyChanged(nameof(SelfSupportDistanceCoeff));
            }
        }

        /// <summary>
        /// Resolves like the other doubles: null or out-of-range input yields the provider default,
        /// and in-range input is kept.
        /// </summary>
        private bool CheckSelfSupportDistanceCoeff(double? input, out double val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().SelfSupportDistanceCoeff;
            if (val < SingletonSettingsProvider.GetInstance().MinSelfSupportDistanceCoeff
                || val > SingletonSettingsProvider.GetInstance().MaxSelfSupportDistanceCoeff)
                val = SingletonSettingsProvider.GetInstance().SelfSupportDistanceCoeff;
            return Math.Abs(TrueSelfSupportDistanceCoeff - val) < ConstantProvider.NumericConstants(10);
        }

        /// <summary>
        /// Effective EWCoeff, written only by the EWCoeff setter.
        /// </summary>
        [JsonIgnore]
        public double TrueEWCoeff { get => _ewCoeff; private set => _ewCoeff = value; }

        [JsonProperty]
        public double? EWCoeff
        {
            get => TrueEWCoeff;
            set
            {
                // A true result means the value is unchanged within tolerance, so nothing is
                // stored.
                if (CheckEWCoeff(value, out var v))
                    return;

                TrueEWCoeff = v;
                OnPropertyChanged(nameof(EWCoeff));
            }
        }

        /// <summary>
        /// Uses the provider's EWCoeff default and bounds, which are separate from the interface
        /// coefficient's.
        /// </summary>
        private bool CheckEWCoeff(double? input, out double val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().EWCoeff;
            if (val < SingletonSettingsProvider.GetInstance().MinEWCoeff
                || val > SingletonSettingsProvider.GetInstance().MaxEWCoeff)
                val = SingletonSettingsProvider.GetInstance().EWCoeff;
            return Math.Abs(TrueEWCoeff - val) < ConstantProvider.NumericConstants(10);
        }

        /// <summary>
        /// Effective InterfaceEWCoeff, excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public double TrueInterfaceEWCoeff { get => _interfaceEWCoeff; private set => _interfaceEWCoeff = value; }

        [JsonProperty]
        public double? InterfaceEWCoeff
        {
            get => TrueInterfaceEWCoeff;
            set
            {
                // Skips near-equal values, as the other double setters do.
                if (CheckInterfaceEWCoeff(value, out var v))
                    return;

                TrueInterfaceEWCoeff = v;
                OnPropertyChanged(nameof(InterfaceEWCoeff));
            }
        }

        /// <summary>
        /// Null or out-of-range input becomes the provider's InterfaceEWCoeff default.
        /// </summary>
        private bool CheckInterfaceEWCoeff(double? input, out double val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().InterfaceEWCoeff;
            if (val < SingletonSettingsProvider.GetInstance().MinInterfaceEWCoeff
                || val > SingletonSettingsProvider.GetInstance().MaxInterfaceEWCoeff)
                val = SingletonSettingsProvider.GetInstance().InterfaceEWCoeff;
            return Math.Abs(TrueInterfaceEWCoeff - val) < ConstantProvider.NumericConstants(10);
        }

        /// <summary>
        /// Effective infill percent, held within the provider's InfillPercent bounds or equal to
        /// its default.
        /// </summary>
        [JsonIgnore]
        public int TrueInfillPercent { get => _infillPercent; private set => _infillPercent = value; }

        [JsonProperty]
        public int? InfillPercent
        {
            get => TrueInfillPercent;
            set
            {
                // The stored value and listeners change only when the resolved percent differs.
                if (CheckInfillPercent(value, out var v))
                    return;

                TrueInfillPercent = v;
                OnPropertyChanged(nameof(InfillPercent));
            }
        }

        /// <summary>
        /// For example, with assumed bounds 0..100 and default 20, an input of 150 resolves to 20,
        /// not to 100.
        /// </summary>
        private bool CheckInfillPercent(int? input, out int val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().InfillPercent;
            if (val < SingletonSettingsProvider.GetInstance().MinInfillPercent
                || val > SingletonSettingsProvider.GetInstance().MaxInfillPercent)
                val = SingletonSettingsProvider.GetInstance().InfillPercent;
            return TrueInfillPercent == val;
        }

        /// <summary>
        /// Effective interface infill percent, separate from InfillPercent.
        /// </summary>
        [JsonIgnore]
        public int TrueInterfaceInfillPercent { get => _interfaceInfillPercent; private set => _interfaceInfillPercent = value; }

        [JsonProperty]
        public int? InterfaceInfillPercent
        {
            get => TrueInterfaceInfillPercent;
            set
            {
                // Writes only on an actual change of the resolved value.
                if (CheckInterfaceInfillPercent(value, out var v))
                    return;

                TrueInterfaceInfillPercent = v;
                OnPropertyChanged(nameof(InterfaceInfillPercent));
            }
        }

        /// <summary>
        /// Uses the interface-specific default and bounds from the provider.
        /// </summary>
        private bool CheckInterfaceInfillPercent(int? input, out int val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().InterfaceInfillPercent;
            if (val < SingletonSettingsProvider.GetInstance().MinInterfaceInfillPercent
                || val > SingletonSettingsProvider.GetInstance().MaxInterfaceInfillPercent)
                val = SingletonSettingsProvider.GetInstance().InterfaceInfillPercent;
            return TrueInterfaceInfillPercent == val;
        }

        /// <summary>
        /// Effective infill starting angle, excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public int TrueInfillStartingAngle { get => _infillStartingAngle; private set => _infillStartingAngle = value; }

        [JsonProperty]
        public int? InfillStartingAngle
        {
            get => TrueInfillStartingAngle;
            set
            {
                // No write and no event when the resolved angle equals the stored one.
                if (CheckInfillStartingAngle(value, out var v))
                    return;

                TrueInfillStartingAngle = v;
                OnPropertyChanged(nameof(InfillStartingAngle));
            }
        }

        /// <summary>
        /// The angle is not wrapped. A value past Max, even one that would be equivalent modulo a
        /// full turn, is replaced by the provider default.
        /// </summary>
        private bool CheckInfillStartingAngle(int? input, out int val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().InfillStartingAngle;
            if (val < SingletonSettingsProvider.GetInstance().MinInfillStartingAngle
                || val > SingletonSettingsProvider.GetInstance().MaxInfillStartingAngle)
                val = SingletonSettingsProvider.GetInstance().InfillStartingAngle;
            return TrueInfillStartingAngle == val;
        }

        /// <summary>
        /// Effective XY distance from the object, a double.
        /// </summary>
        [JsonIgnore]
        public double TrueXYDistanceFromObject { get => _xyDistanceFromObject; private set => _xyDistanceFromObject = value; }

        [JsonProperty]
        public double? XYDistanceFromObject
        {
            get => TrueXYDistanceFromObject;
            set
            {
                // Values within tolerance of the stored distance are treated as unchanged.
                if (CheckXYDistanceFromObject(value, out var v))
                    return;

                TrueXYDistanceFromObject = v;
                OnPropertyChanged(nameof(XYDistanceFromObject));
            }
        }

        /// <summary>
        /// Null or out-of-range input resolves to the provider's XYDistanceFromObject default.
        /// </summary>
        private bool CheckXYDistanceFromObject(double? input, out double val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().XYDistanceFromObject;
            if (val < SingletonSettingsProvider.GetInstance().MinXYDistanceFromObject
                || val > SingletonSettingsProvider.GetInstance().MaxXYDistanceFromObject)
                val = SingletonSettingsProvider.GetInstance().XYDistanceFromObject;
            return Math.Abs(TrueXYDistanceFromObject - val) < ConstantProvider.NumericConstants(10);
        }

        /// <summary>
        /// Effective Speed, excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public int TrueSpeed { get => _speed; private set => _speed = value; }

        [JsonProperty]
        public int? Speed
        {
            get => TrueSpeed;
            set
            {
                // Writes and notifies only when the resolved speed differs.
                if (CheckSpeed(value, out var v))
                    return;

                TrueSpeed = v;
                OnPropertyChanged(nameof(Speed));
            }
        }

        /// <summary>
        /// Bounds and default come from the provider's Speed members. Out-of-range input falls back
        /// to the default.
        /// </summary>
        private bool CheckSpeed(int? input, out int val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().Speed;
            if (val < SingletonSettingsProvider.GetInstance().MinSpeed
                || val > SingletonSettingsProvider.GetInstance().MaxSpeed)
                val = SingletonSettingsProvider.GetInstance().Speed;
            return TrueSpeed == val;
        }

        /// <summary>
        /// Effective InterfaceSpeed, independent of Speed.
        /// </summary>
        [JsonIgnore]
        public int TrueInterfaceSpeed { get => _interfaceSpeed; private set => _interfaceSpeed = value; }

        [JsonProperty]
        public int? InterfaceSpeed
        {
            get => TrueInterfaceSpeed;
            set
            {
                // True from the helper means no change, so the setter returns early.
                if (CheckInterfaceSpeed(value, out var v))
                    return;

                TrueInterfaceSpeed = v;
                OnPropertyChanged(nameof(InterfaceSpeed));
            }
        }

        /// <summary>
        /// Uses the provider's InterfaceSpeed default and bounds.
        /// </summary>
        private bool CheckInterfaceSpeed(int? input, out int val)
        {
            val = input ?? SingletonSettingsProvider.GetInstance().InterfaceSpeed;
            if (val < SingletonSettingsProvider.GetInstance().MinInterfaceSpeed
                || val > SingletonSettingsProvider.GetInstance().MaxInterfaceSpeed)
                val = SingletonSettingsProvider.GetInstance().InterfaceSpeed;
            return TrueInterfaceSpeed == val;
        }

        /// <summary>
        /// Effective support infill type, excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public SupportInfillType TrueCellularType { get => _cellularType; private set => _cellularType = value; }

        [JsonProperty]
        public SupportInfillType? CellularType
        {
            get => TrueCellularType;
            set
            {
                // Null never equals the stored enum, so assigning null always writes and raises
                // the event.
                if (TrueCellularType == value)
                    return;

                // Unlike the other settings, null maps to the enum's default value (numeric 0),
                // not to a provider value, and no range check applies.
                TrueCellularType = value ?? default;
                OnPropertyChanged(nameof(CellularType));
            }
        }

        /// <summary>
        /// Effective interface infill type, excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public TreeInterfaceSupportInfillType TrueInterfaceCellularType { get => _interfaceCellularType; private set => _interfaceCellularType = value; }

        [JsonProperty]
        public TreeInterfaceSupportInfillType? InterfaceCellularType
        {
            get => TrueInterfaceCellularType;
            set
            {
                // Null always passes this test and raises the event.
                if (TrueInterfaceCellularType == value)
                    return;

                // Null falls back to the enum's default value (numeric 0), as with CellularType.
                TrueInterfaceCellularType = value ?? default;
                OnPropertyChanged(nameof(InterfaceCellularType));
            }
        }

        /// <summary>
        /// Copies another settings object through the public setters. Every value is therefore
        /// re-resolved against the provider's current bounds, and a value now out of range becomes
        /// the current default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SSMemento(ISSMemento iss) : this()
        {
            // PropertyChanged cannot have subscribers yet inside the constructor, so these
            // assignments raise no events.
            GenerateTopInterface = iss.GenerateTopInterface;
            GenerateBottomInterface = iss.GenerateBottomInterface;
            TopInterfaceLayerCount = iss.TopInterfaceLayerCount;
            BottomInterfaceLayerCount = iss.BottomInterfaceLayerCount;
            InterfaceExtrusionMultiplierP = iss.InterfaceExtrusionMultiplierP;
            ExtrusionMultiplierP = iss.ExtrusionMultiplierP;
            GenerateInternalSupport = iss.GenerateInternalSupport;
            ShellLoopsCount = iss.ShellLoopsCount;
            InterfaceShellLoopsCount = iss.InterfaceShellLoopsCount;
            DoAirGap = iss.DoAirGap;
            AirGapToUp = iss.AirGapToUp;
            AirGapToBottom = iss.AirGapToBottom;
            SelfSupportDistanceCoeff = iss.SelfSupportDistanceCoeff;
            EWCoeff = iss.EWCoeff;
            InterfaceEWCoeff = iss.InterfaceEWCoeff;
            InfillPercent = iss.InfillPercent;
            InterfaceInfillPercent = iss.InterfaceInfillPercent;
            InfillStartingAngle = iss.InfillStartingAngle;
            XYDistanceFromObject = iss.XYDistanceFromObject;
            Speed = iss.Speed;
            InterfaceSpeed = iss.InterfaceSpeed;
            CellularType = iss.CellularType;
            InterfaceCellularType = iss.InterfaceCellularType;
        }

        /// <summary>
        /// Leaves every field at its CLR default without consulting the provider. Call SetDefault
        /// to load the provider defaults.
        /// </summary>
        public SSMemento()
        {
        }

        /// <summary>
        /// Newtonsoft.Json builds instances through this constructor, matching parameters to JSON
        /// property names. A property missing from the JSON arrives as null and so resolves to the
        /// provider default, or to numeric 0 for the two enum types.
        /// </summary>
        [JsonConstructor]
        [ExcludeFromCodeCoverage]
        public SSMemento(
            bool? generateTopInterface, 
            bool? generateBottomInterface, 
            int? topInterfaceLayerCount, 
            int? bottomInterfaceLayerCount, 
            double? interfaceExtrusionMultiplierP, 
            double? extrusionMultiplierP, 
            bool? generateInternalSupport, 
            int? shellLoopsCount, 
            int? interfaceShellLoopsCount, 
            bool? doAirGap, 
            int? airGapToUp, 
            int? airGapToBottom, 
            double? selfSupportDistanceCoeff, 
            double? ewCoeff, 
            double? interfaceEWCoeff, 
            int? infillPercent, 
            int? interfaceInfillPercent, 
            int? infillStartingAngle, 
            double? xyDistanceFromObject, 
            int? speed, 
            int? interfaceSpeed, 
            SupportInfillType? cellularType, 
            TreeInterfaceSupportInfillType? interfaceCellularType
        ) : this()
        {
            // Assigning through the setters applies the same null, range and tolerance rules to
            // loaded data as to live edits.
            GenerateTopInterface = generateTopInterface;
            GenerateBottomInterface = generateBottomInterface;
            TopInterfaceLayerCount = topInterfaceLayerCount;
            BottomInterfaceLayerCount = bottomInterfaceLayerCount;
            InterfaceExtrusionMultiplierP = interfaceExtrusionMultiplierP;
            ExtrusionMultiplierP = extrusionMultiplierP;
            GenerateInternalSupport = generateInternalSupport;
            ShellLoopsCount = shellLoopsCount;
            InterfaceShellLoopsCount = interfaceShellLoopsCount;
            DoAirGap = doAirGap;
            AirGapToUp = airGapToUp;
            AirGapToBottom = airGapToBottom;
            SelfSupportDistanceCoeff = selfSupportDistanceCoeff;
            EWCoeff = ewCoeff;
            InterfaceEWCoeff = interfaceEWCoeff;
            InfillPercent = infillPercent;
            InterfaceInfillPercent = interfaceInfillPercent;
            InfillStartingAngle = infillStartingAngle;
            XYDistanceFromObject = xyDistanceFromObject;
            Speed = speed;
            InterfaceSpeed = interfaceSpeed;
            CellularType = cellularType;
            InterfaceCellularType = interfaceCellularType;
        }

        /// <summary>
        /// Raised with the nullable property's name, never a True* name, after the stored value is
        /// written.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Every caller passes nameof explicitly, so CallerMemberName only supplies a name when the
        /// argument is omitted.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? caller = null)
        {
            // With no subscribers there is nothing to notify. This is always the case during
            // construction.
            if (PropertyChanged == null)
                return;

            // Sender is this instance, and the event argument carries the property name passed in.
            PropertyChanged(this, new PropertyChangedEventArgs(caller));
        }

        /// <summary>
        /// Resets every setting through its setter, so only settings whose value actually changes
        /// raise PropertyChanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            // Each provider default still goes through the range check. A default outside its own
            // bounds resolves back to itself, because the fallback is that same default.
            GenerateTopInterface = SingletonSettingsProvider.GetInstance().GenerateTopInterface;
            GenerateBottomInterface = SingletonSettingsProvider.GetInstance().GenerateBottomInterface;
            TopInterfaceLayerCount = SingletonSettingsProvider.GetInstance().TopInterfaceLayerCount;
            BottomInterfaceLayerCount = SingletonSettingsProvider.GetInstance().BottomInterfaceLayerCount;
            InterfaceExtrusionMultiplierP = SingletonSettingsProvider.GetInstance().InterfaceExtrusionMultiplierP;
            ExtrusionMultiplierP = SingletonSettingsProvider.GetInstance().ExtrusionMultiplierP;
            ShellLoopsCount = SingletonSettingsProvider.GetInstance().ShellLoopsCount;
            InterfaceShellLoopsCount = SingletonSettingsProvider.GetInstance().InterfaceShellLoopsCount;
            GenerateInternalSupport = SingletonSettingsProvider.GetInstance().GenerateInternalSupport;
            DoAirGap = SingletonSettingsProvider.GetInstance().DoAirGap;
            AirGapToUp = SingletonSettingsProvider.GetInstance().AirGapToUp;
            AirGapToBottom = SingletonSettingsProvider.GetInstance().AirGapToBottom;
            SelfSupportDistanceCoeff = SingletonSettingsProvider.GetInstance().SelfSupportDistanceCoeff;
            EWCoeff = SingletonSettingsProvider.GetInstance().EWCoeff;
            InterfaceEWCoeff = SingletonSettingsProvider.GetInstance().InterfaceEWCoeff;
            InfillPercent = SingletonSettingsProvider.GetInstance().InfillPercent;
            InterfaceInfillPercent = SingletonSettingsProvider.GetInstance().InterfaceInfillPercent;
            InfillStartingAngle = SingletonSettingsProvider.GetInstance().InfillStartingAngle;
            XYDistanceFromObject = SingletonSettingsProvider.GetInstance().XYDistanceFromObject;
            Speed = SingletonSettingsProvider.GetInstance().Speed;
            InterfaceSpeed = SingletonSettingsProvider.GetInstance().InterfaceSpeed;
            // The two infill types reset to the enum's default value rather than to a provider
            // value.
            CellularType = default(SupportInfillType);
            InterfaceCellularType = default(TreeInterfaceSupportInfillType);
        }

        /// <summary>
        /// Compares the 23 effective values of this instance and ss. Ints, bools and enums must
        /// match exactly.
        /// </summary>
        private bool Valid(SSMemento ss)
        {
            // A difference below double.Epsilon, the smallest positive double, can only be zero
            // for finite values. Doubles must therefore match exactly here, even though the
            // setters treat near-equal values as the same.
            return TrueGenerateTopInterface == ss.TrueGenerateTopInterface
                   && TrueGenerateBottomInterface == ss.TrueGenerateBottomInterface
                   && TrueTopInterfaceLayerCount == ss.TrueTopInterfaceLayerCount
                   && TrueBottomInterfaceLayerCount == ss.TrueBottomInterfaceLayerCount
                   && Math.Abs(TrueInterfaceExtrusionMultiplierP - ss.TrueInterfaceExtrusionMultiplierP) < double.Epsilon
                   && Math.Abs(TrueExtrusionMultiplierP - ss.TrueExtrusionMultiplierP) < double.Epsilon
                   && TrueGenerateInternalSupport == ss.TrueGenerateInternalSupport
                   && TrueShellLoopsCount == ss.TrueShellLoopsCount
                   && TrueInterfaceShellLoopsCount == ss.TrueInterfaceShellLoopsCount
                   && TrueDoAirGap == ss.TrueDoAirGap
                   && TrueAirGapToUp == ss.TrueAirGapToUp
                   && TrueAirGapToBottom == ss.TrueAirGapToBottom
                   && Math.Abs(TrueSelfSupportDistanceCoeff - ss.TrueSelfSupportDistanceCoeff) < double.Epsilon
                   && Math.Abs(TrueEWCoeff - ss.TrueEWCoeff) < double.Epsilon
                   && Math.Abs(TrueInterfaceEWCoeff - ss.TrueInterfaceEWCoeff) < double.Epsilon
                   && TrueInfillPercent == ss.TrueInfillPercent
                   && TrueInterfaceInfillPercent == ss.TrueInterfaceInfillPercent
                   && TrueInfillStartingAngle == ss.TrueInfillStartingAngle
                   && Math.Abs(TrueXYDistanceFromObject - ss.TrueXYDistanceFromObject) < double.Epsilon
                   && TrueSpeed == ss.TrueSpeed
                   && TrueInterfaceSpeed == ss.TrueInterfaceSpeed
                   && TrueCellularType == ss.TrueCellularType
                   && TrueInterfaceCellularType == ss.TrueInterfaceCellularType;
        }

        /// <summary>
        /// Equal means same runtime type and identical effective values as judged by Valid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool Equals(object? obj)
        {
            //Check for null and compare run-time types.
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;
            
            // The class is sealed, so this accepts only SSMemento instances.
            if (obj.GetType() != GetType()) return false;
            

            // The cast cannot throw after the type check above.
            return Valid((SSMemento)obj);
        }
    }
}
