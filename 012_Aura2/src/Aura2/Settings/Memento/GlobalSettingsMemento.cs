/*
 * Holds the global slicing settings as a memento that can be copied, reset to defaults, serialized
 * with Newtonsoft.Json and observed through INotifyPropertyChanged. Each setting is stored in a
 * non-nullable True* property with a private setter and exposed through a nullable property that
 * JSON reads and writes. That nullable setter turns null into the RC default, swaps a numeric
 * value outside its RC range for that default, and returns early without notifying when the result
 * already matches the stored value. Numeric settings make that decision in a private Check*
 * helper. The copying constructors and SetDefault assign through these public setters, so the same
 * substitution and notification apply there, and equality compares the stored values one by one.
 */
using System;
using Aura2.Settings;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Aura2.Settings.Memento
{
    /// <summary>
    /// Setters raise PropertyChanged only when the stored value actually changes, so listeners see
    /// one event per real change and none for a repeated assignment.
    /// </summary>
    public class GlobalSettingsMemento : IGlobalSettingsMemento, INotifyPropertyChanged {
        #region Mode
        #region AllowGenerateFiber

        /// <summary>
        /// The True* property is the single backing store for the setting. [JsonIgnore] keeps it
        /// out of JSON, so only the nullable wrapper below is written and read.
        /// </summary>
        [JsonIgnore]
        public bool TrueAllowGenerateFiber { get; private set; }

        /// <summary>
        /// The nullable type lets JSON carry a missing or null value, which the setter maps to the
        /// default. The getter never returns null, because it reads the non-nullable store, so
        /// serialization always writes the effective value.
        /// </summary>
        [JsonProperty]
        public bool? AllowGenerateFiber
        {
            get => TrueAllowGenerateFiber;
            set
            {
                // The bool is lifted to bool? for this comparison. A null value never matches, so
                // it always reaches the assignment and raises a notification, even when the
                // default equals the stored value. A non-null value equal to the stored one
                // returns here silently.
                if (TrueAllowGenerateFiber == value)
                    return;
                // Only null is replaced here. Both true and false are accepted as given, so bool
                // settings have no range check.
                TrueAllowGenerateFiber = value ?? RC.Default_AllowGenerateFiber;
                // With no argument, CallerMemberName supplies the property name, here
                // "AllowGenerateFiber", as the event's PropertyName.
                OnPropertyChanged();
            }
        }
        #endregion //AllowGenerateFiber
        #region EnableArcFitting
        
        [JsonIgnore]
        public bool TrueEnableArcFitting { get; private set; }

        [JsonProperty]
        public bool? EnableArcFitting
        {
            get => TrueEnableArcFitting;
            set
            {
                // Same lifted comparison as AllowGenerateFiber: null always passes on to store the
                // default and notify.
                if (TrueEnableArcFitting == value)
                    return;
                TrueEnableArcFitting = value ?? RC.Default_EnableArcFitting;
                OnPropertyChanged();
            }
        }
        #endregion //EnableArcFitting
        #region IsSpiralVase

        [JsonIgnore]
        public bool TrueIsSpiralVase { get; private set; }

        /// <summary>
        /// 是否开启花瓶打印
        /// </summary>
        [JsonProperty]
        public bool? IsSpiralVase
        {
            get => TrueIsSpiralVase;
            set
            {
                // A null assignment always notifies, even if the default equals the current value.
                if (TrueIsSpiralVase == value)
                    return;
                TrueIsSpiralVase = value ?? RC.Default_IsSpiralVase;
                OnPropertyChanged();
            }
        }
        #endregion //IsSpiralVase
        #endregion //Mode

        #region Layers
        #region MacroLayerHeight

        /// <summary>
        /// Holds the validated layer height. It starts at 0 on a default-constructed instance until
        /// a setter or SetDefault stores a value.
        /// </summary>
        [JsonIgnore]
        public double TrueMacroLayerHeight { get; private set; }

        [JsonProperty]
        public double? MacroLayerHeight
        {
            get => TrueMacroLayerHeight;
            set
            {
                // The Check helper returns true when the validated value equals the stored one, so
                // true here means "no change" and the setter exits without notifying.
                if (CheckMacroLayerHeight(value, out var validated))
                    return;
                
                TrueMacroLayerHeight = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Computes the value to store and reports whether it differs from the current one. Null
        /// becomes RC.Default_MacroLayerHeight. Any value below RC.ABS_Min_MacroLayerHeight or
        /// above RC.ABS_Max_MacroLayerHeight is replaced by that default, not clamped to the nearer
        /// bound. For example, with bounds 0.1 and 0.4, an input of 0.5 yields the default, not
        /// 0.4. The bounds themselves are accepted.
        /// </summary>
        private bool CheckMacroLayerHeight(double? value, out double validated)
        {
            validated = value ?? RC.Default_MacroLayerHeight;
            if (validated < RC.ABS_Min_MacroLayerHeight || validated > RC.ABS_Max_MacroLayerHeight)
                validated = RC.Default_MacroLayerHeight;
            // Doubles are compared within RC.LF_EPS instead of exactly. A new value closer than
            // that to the stored one counts as unchanged, so the stored value and the event both
            // stay as they were.
            return Math.Abs(TrueMacroLayerHeight - validated) < RC.LF_EPS;
        }
        #endregion //MacroLayerHeight
        #region Inset0RatioToMacro

        /// <summary>
        /// Integer ratio setting, validated by CheckInset0RatioToMacro below.
        /// </summary>
        [JsonIgnore]
        public int TrueInset0RatioToMacro { get; private set; }

        [JsonProperty]
        public int? Inset0RatioToMacro
        {
            get => TrueInset0RatioToMacro;
            set
            {
                if (CheckInset0RatioToMacro(value, out var validated))
                    return;

                TrueInset0RatioToMacro = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Same pattern as the double helpers, but integers are compared exactly. The comparison
        /// reads the public getter, which returns the stored int, so it equals comparing with
        /// TrueInset0RatioToMacro.
        /// </summary>
        private bool CheckInset0RatioToMacro(int? value, out int validated)
        {
            validated = value ?? RC.Default_Inset0RatioToMacro;
            // An out-of-range value falls back to the default rather than to the nearest bound.
            // For example, with range 1 to 4, an input of 7 stores the default.
            if (validated < RC.Min_Inset0RatioToMacro || validated > RC.Max_Inset0RatioToMacro)
                validated = RC.Default_Inset0RatioToMacro;
            return Inset0RatioToMacro == validated;
        }
        #endregion //Inset0RatioToMacro
        #region InsetXPRatioToMacro

        [JsonIgnore]
        public int TrueInsetXPRatioToMacro { get; private set; }

        [JsonProperty]
        public int? InsetXPRatioToMacro
        {
            get => TrueInsetXPRatioToMacro;
            set
            {
                // The helper name carries a "0" that the property lacks. It reads the
                // Default/Min/Max_Inset0XPRatioToMacro constants and writes
                // TrueInsetXPRatioToMacro.
                if (CheckInset0XPRatioToMacro(value, out var validated))
                    return;

                TrueInsetXPRatioToMacro = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Null or an out-of-range value becomes RC.Default_Inset0XPRatioToMacro. The method
        /// returns true only when that result equals the stored InsetXPRatioToMacro.
        /// </summary>
        private bool CheckInset0XPRatioToMacro(int? value, out int validated)
        {
            validated = value ?? RC.Default_Inset0XPRatioToMacro;
            if (validated < RC.Min_Inset0XPRatioToMacro || validated > RC.Max_Inset0XPRatioToMacro)
                validated = RC.Default_Inset0XPRatioToMacro;
            return InsetXPRatioToMacro == validated;
        }
        #endregion //InsetXPRatioToMacro
        #region InfillRatioToMacro

        [JsonIgnore]
        public int TrueInfillRatioToMacro { get; private set; }

        [JsonProperty]
        public int? InfillRatioToMacro
        {
            get => TrueInfillRatioToMacro;
            set
            {
                if (CheckInfillRatioToMacro(value, out var validated))
                    return;

                TrueInfillRatioToMacro = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Null or an out-of-range value becomes RC.Default_InfillRatioToMacro. The result is
        /// compared exactly with the stored value.
        /// </summary>
        private bool CheckInfillRatioToMacro(int? value, out int validated)
        {
            validated = value ?? RC.Default_InfillRatioToMacro;
            if (validated < RC.Min_InfillRatioToMacro || validated > RC.Max_InfillRatioToMacro)
                validated = RC.Default_InfillRatioToMacro;
            return InfillRatioToMacro == validated;
        }
        #endregion //InfillRatioToMacro
        #region SupportThickRatioToMacro

        [JsonIgnore]
        public int TrueSupportThickRatioToMacro { get; private set; }

        [JsonProperty]
        public int? SupportThickRatioToMacro
        {
            get => TrueSupportThickRatioToMacro;
            set
            {
                if (CheckSupportThickRatioToMacro(value, out var validated))
                    return;

                TrueSupportThickRatioToMacro = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Same validation for the support-thickness ratio. The JSON constructor feeds it from the
        /// parameter named ssThickRatioToMacro.
        /// </summary>
        private bool CheckSupportThickRatioToMacro(int? value, out int validated)
        {
            validated = value ?? RC.Default_SupportThickRatioToMacro;
            if (validated < RC.Min_SupportThickRatioToMacro || validated > RC.Max_SupportThickRatioToMacro)
                validated = RC.Default_SupportThickRatioToMacro;
            return SupportThickRatioToMacro == validated;
        }
        #endregion //SupportThickRatioToMacro
        #endregion //Layers

        #region First Layer
        #region FLEWCoeffToNormal

        /// <summary>
        /// Stored first-layer coefficient. It is set only through FLEWCoeffToNormal so that range
        /// checking always applies.
        /// </summary>
        [JsonIgnore]
        public double TrueFLEWCoeffToNormal { get; private set; }

        [JsonProperty]
        public double? FLEWCoeffToNormal
        {
            get => TrueFLEWCoeffToNormal;
            set
            {
                if (CheckFLEWCoeffToNormal(value, out var validated))
                    return;
                
                TrueFLEWCoeffToNormal = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Null or an out-of-range value becomes RC.Default_FLEWCoeffToNormal. The method returns
        /// true when the result lies within RC.LF_EPS of the stored value.
        /// </summary>
        private bool CheckFLEWCoeffToNormal(double? value, out double validated)
        {
            validated = value ?? RC.Default_FLEWCoeffToNormal;
            if (validated < RC.Min_FLEWCoeffToNormal || validated > RC.Max_FLEWCoeffToNormal)
                validated = RC.Default_FLEWCoeffToNormal;
            return Math.Abs(TrueFLEWCoeffToNormal - validated) < RC.LF_EPS;
        }
        #endregion //FLEWCoeffToNormal
        #region FLThickness
        
        [JsonIgnore]
        public double TrueFLThickness { get; private set; }

        [JsonProperty]
        public double? FLThickness
        {
            get => TrueFLThickness;
            set
            {
                if (CheckFLThickness(value, out var validated))
                    return;
                
                TrueFLThickness = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Validates the first-layer thickness against RC.Min_FLThickness and RC.Max_FLThickness,
        /// with the same default fallback and LF_EPS comparison.
        /// </summary>
        private bool CheckFLThickness(double? value, out double validated)
        {
            validated = value ?? RC.Default_FLThickness;
            if (validated < RC.Min_FLThickness || validated > RC.Max_FLThickness)
                validated = RC.Default_FLThickness;
            return Math.Abs(TrueFLThickness - validated) < RC.LF_EPS;
        }
        #endregion //FLThickness
        #region FLSpeed

        /// <summary>
        /// Integer speed. Unlike the other integer settings, its Check helper compares through
        /// Math.Abs against RC.LF_EPS.
        /// </summary>
        [JsonIgnore]
        public int TrueFLSpeed { get; private set; }
        
        [JsonProperty]
        public int? FLSpeed
        {
            get => TrueFLSpeed;
            set
            {
                if (CheckFLSpeed(value, out var validated))
                    return;
                
                TrueFLSpeed = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Null or an out-of-range value becomes RC.Default_FLSpeed. The integer difference is
        /// compared with the double tolerance RC.LF_EPS, so the meaning of "unchanged" depends on
        /// that constant.
        /// </summary>
        private bool CheckFLSpeed(int? value, out int validated)
        {
            validated = value ?? RC.Default_FLSpeed;
            if (validated < RC.Min_FLSpeed || validated > RC.Max_FLSpeed)
                validated = RC.Default_FLSpeed;
            return Math.Abs(TrueFLSpeed - validated) < RC.LF_EPS;
        }
        #endregion //FLSpeed
        #region FLExtrusionMultiplierP

        /// <summary>
        /// This store reads its default and range from the RC constants named without the FL prefix
        /// (Default/Min/Max_ExtrusionMultiplierP), as CheckFLExtrusionMultiplierP below shows.
        /// </summary>
        public double TrueFLExtrusionMultiplierP { get; private set; }
        
        [JsonProperty]
        public double? FLExtrusionMultiplierP
        {
            get => TrueFLExtrusionMultiplierP;
            set
            {
                if (CheckFLExtrusionMultiplierP(value, out var validated))
                    return;
                
                TrueFLExtrusionMultiplierP = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Null or an out-of-range value becomes RC.Default_ExtrusionMultiplierP. SetDefault resets
        /// this property with the same constant.
        /// </summary>
        private bool CheckFLExtrusionMultiplierP(double? value, out double validated)
        {
            validated = value ?? RC.Default_ExtrusionMultiplierP;
            if (validated < RC.Min_ExtrusionMultiplierP || validated > RC.Max_ExtrusionMultiplierP)
                validated = RC.Default_ExtrusionMultiplierP;
            return Math.Abs(TrueFLExtrusionMultiplierP - validated) < RC.LF_EPS;
        }
        #endregion //FLExtrusionMultiplierP
        #endregion //First Layer
        
        #region Fiber First Layer
        #region FiberFLEWCoeffToNormal
        
        /// <summary>
        /// First-layer coefficient for fiber. Its RC constants use the longer
        /// FiberFirstLayerEWCoeff names.
        /// </summary>
        [JsonIgnore]
        public double TrueFiberFLEWCoeffToNormal { get; private set; }

        [JsonProperty]
        public double? FiberFLEWCoeffToNormal
        {
            get => TrueFiberFLEWCoeffToNormal;
            set
            {
                if (CheckFiberFirstLayerEWCoeff(value, out var validated))
                    return;
                
                TrueFiberFLEWCoeffToNormal = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Null or an out-of-range value becomes RC.Default_FiberFirstLayerEWCoeff. The method
        /// returns true when the result lies within RC.LF_EPS of TrueFiberFLEWCoeffToNormal.
        /// </summary>
        private bool CheckFiberFirstLayerEWCoeff(double? value, out double validated)
        {
            validated = value ?? RC.Default_FiberFirstLayerEWCoeff;
            if (validated < RC.Min_FiberFirstLayerEWCoeff || validated > RC.Max_FiberFirstLayerEWCoeff)
                validated = RC.Default_FiberFirstLayerEWCoeff;
            return Math.Abs(TrueFiberFLEWCoeffToNormal - validated) < RC.LF_EPS;
        }
        #endregion //FiberFLEWCoeffToNormal
        #region FiberFLThickness

        [JsonIgnore]
        public double TrueFiberFLThickness { get; private set; }

        [JsonProperty]
        public double? FiberFLThickness
        {
            get => TrueFiberFLThickness;
            set
            {
                if (CheckFiberFLThickness(value, out var validated))
                    return;
                
                TrueFiberFLThickness = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Validates the fiber first-layer thickness with its own Min/Max/Default constants and the
        /// LF_EPS comparison.
        /// </summary>
        private bool CheckFiberFLThickness(double? value, out double validated)
        {
            validated = value ?? RC.Default_FiberFLThickness;
            if (validated < RC.Min_FiberFLThickness || validated > RC.Max_FiberFLThickness)
                validated = RC.Default_FiberFLThickness;
            return Math.Abs(TrueFiberFLThickness - validated) < RC.LF_EPS;
        }
        #endregion //FiberFLThickness
        #region FiberFLSpeedCoeff
        
        [JsonIgnore]
        public double TrueFiberFLSpeedCoeff { get; private set; }
        
        [JsonProperty]
        public double? FiberFLSpeedCoeff
        {
            get => TrueFiberFLSpeedCoeff;
            set
            {
                if (CheckFiberFLPSpeedCoeff(value, out var validated))
                    return;
                
                TrueFiberFLSpeedCoeff = (double)validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Null or an out-of-range value becomes RC.Default_FiberFLSpeedCoeff. A true result means
        /// the stored coefficient already matches within RC.LF_EPS.
        /// </summary>
        private bool CheckFiberFLPSpeedCoeff(double? value, out double validated)
        {
            validated = value ?? RC.Default_FiberFLSpeedCoeff;
            if (validated < RC.Min_FiberFLSpeedCoeff || validated > RC.Max_FiberFLSpeedCoeff)
                validated = RC.Default_FiberFLSpeedCoeff;
            return Math.Abs(TrueFiberFLSpeedCoeff - validated) < RC.LF_EPS;
        }
        #endregion //FiberFLSpeedCoeff
        #region FiberFLExtrusionMultiplierP

        public double TrueFiberFLExtrusionMultiplierP { get; private set; }
        
        [JsonProperty]
        public double? FiberFLExtrusionMultiplierP
        {
            get => TrueFiberFLExtrusionMultiplierP;
            set
            {
                if (CheckFiberFLExtrusionMultiplierP(value, out var validated))
                    return;
                
                TrueFiberFLExtrusionMultiplierP = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Null or an out-of-range value becomes RC.Default_FiberFLExtrusionMultiplierP. The result
        /// is compared with the stored value within RC.LF_EPS.
        /// </summary>
        private bool CheckFiberFLExtrusionMultiplierP(double? value, out double validated)
        {
            validated = value ?? RC.Default_FiberFLExtrusionMultiplierP;
            if (validated < RC.Min_FiberFLExtrusionMultiplierP || validated > RC.Max_FiberFLExtrusionMultiplierP)
                validated = RC.Default_FiberFLExtrusionMultiplierP;
            return Math.Abs(TrueFiberFLExtrusionMultiplierP - validated) < RC.LF_EPS;
        }
        #endregion //FiberFLExtrusionMultiplierP
        #endregion //Fiber First Layer
        
        #region Retraction
        #region TrimGapRatio

        /// <summary>
        /// Stored trim gap ratio, written only after CheckTrimGapRatio has validated it.
        /// </summary>
        [JsonIgnore]
        public double TrueTrimGapRatio { get; private set; }

        [JsonProperty]
        public double? TrimGapRatio
        {
            get => TrueTrimGapRatio;
            set
            {
                if (CheckTrimGapRatio(value, out var validated))
                    return;
                
                TrueTrimGapRatio = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Null or an out-of-range value becomes RC.Default_TrimGapRatio. The method returns true
        /// when nothing would change within RC.LF_EPS.
        /// </summary>
        private bool CheckTrimGapRatio(double? value, out double validated)
        {
            validated = value ?? RC.Default_TrimGapRatio;
            if (validated < RC.Min_TrimGapRatio || validated > RC.Max_TrimGapRatio)
                validated = RC.Default_TrimGapRatio;
            return Math.Abs(TrueTrimGapRatio - validated) < RC.LF_EPS;
        }
        #endregion //TrimGapRatio
        #region DoZHop

        [JsonIgnore]
        public bool TrueDoZHop { get; private set; }

        [JsonProperty]
        public bool? DoZHop
        {
            get => TrueDoZHop;
            set
            {
                // A null value never equals the stored bool, so it always stores RC.Default_DoZHop
                // and raises PropertyChanged.
                if (TrueDoZHop == value)
                    return;
                TrueDoZHop = value ?? RC.Default_DoZHop;
                OnPropertyChanged();
            }
        }
        #endregion //DoZHop
        #region DoAvoidCrossingPerimeters

        [JsonIgnore]
        public bool TrueDoAvoidCrossingPerimeters { get; private set; }

        [JsonProperty]
        public bool? DoAvoidCrossingPerimeters
        {
            get => TrueDoAvoidCrossingPerimeters;
            set
            {
                // Same null rule: assigning null always notifies, even when the default equals the
                // current value.
                if (TrueDoAvoidCrossingPerimeters == value)
                    return;
                TrueDoAvoidCrossingPerimeters = value ?? RC.Default_DoAvoidCrossingPerimeters;
                OnPropertyChanged();
            }
        }
        #endregion //DoAvoidCrossingPerimeters
        #region AvoidCrossingInnerOffsetCoeff

        [JsonIgnore]
        public double TrueAvoidCrossingInnerOffsetCoeff { get; private set; }

        [JsonProperty]
        public double? AvoidCrossingInnerOffsetCoeff
        {
            get => TrueAvoidCrossingInnerOffsetCoeff;
            set
            {
                if (CheckAvoidCrossingInnerOffsetCoeff(value, out var validated))
                    return;
                
                TrueAvoidCrossingInnerOffsetCoeff = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Null or an out-of-range value becomes RC.Default_AvoidCrossingInnerOffsetCoeff. The
        /// result is compared within RC.LF_EPS.
        /// </summary>
        private bool CheckAvoidCrossingInnerOffsetCoeff(double? value, out double validated)
        {
            validated = value ?? RC.Default_AvoidCrossingInnerOffsetCoeff;
            if (validated < RC.Min_AvoidCrossingInnerOffsetCoeff || validated > RC.Max_AvoidCrossingInnerOffsetCoeff)
                validated = RC.Default_AvoidCrossingInnerOffsetCoeff;
            return Math.Abs(TrueAvoidCrossingInnerOffsetCoeff - validated) < RC.LF_EPS;
        }
        #endregion //AvoidCrossingInnerOffsetCoeff
        #region AvoidCrossingOuterOffsetCoeff

        [JsonIgnore]
        public double TrueAvoidCrossingOuterOffsetCoeff { get; private set; }

        [JsonProperty]
        public double? AvoidCrossingOuterOffsetCoeff
        {
            get => TrueAvoidCrossingOuterOffsetCoeff;
            set
            {
                if (CheckAvoidCrossingOuterOffsetCoeff(value, out var validated))
                    return;
                
                TrueAvoidCrossingOuterOffsetCoeff = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// The range test reads the Min/Max_AvoidCrossingInnerOffsetCoeff constants, while the
        /// fallback and null default use RC.Default_AvoidCrossingOuterOffsetCoeff.
        /// </summary>
        private bool CheckAvoidCrossingOuterOffsetCoeff(double? value, out double validated)
        {
            validated = value ?? RC.Default_AvoidCrossingOuterOffsetCoeff;
            if (validated < RC.Min_AvoidCrossingInnerOffsetCoeff || validated > RC.Max_AvoidCrossingInnerOffsetCoeff)
                validated = RC.Default_AvoidCrossingOuterOffsetCoeff;
            // A true result means the stored outer coefficient already lies within RC.LF_EPS of
            // the validated value.
            return Math.Abs(TrueAvoidCrossingOuterOffsetCoeff - validated) < RC.LF_EPS;
        }
        #endregion //AvoidCrossingOuterOffsetCoeff
        #region DoRetractOnlyWhenCrossingPerimeters

        [JsonIgnore]
        public bool TrueDoRetractOnlyWhenCrossingPerimeters { get; private set; }

        [JsonProperty]
        public bool? DoRetractOnlyWhenCrossingPerimeters
        {
            get => TrueDoRetractOnlyWhenCrossingPerimeters;
            set
            {
                // A null value always falls through to store
                // RC.Default_DoRetractOnlyWhenCrossingPerimeters and notify.
                if (TrueDoRetractOnlyWhenCrossingPerimeters == value)
                    return;
                TrueDoRetractOnlyWhenCrossingPerimeters = value ?? RC.Default_DoRetractOnlyWhenCrossingPerimeters;
                OnPropertyChanged();
            }
        }
        #endregion //DoRetractOnlyWhenCrossingPerimeters
        #region DoRetractOnLayerChange

        [JsonIgnore]
        public bool TrueDoRetractOnLayerChange { get; private set; }

        [JsonProperty]
        public bool? DoRetractOnLayerChange
        {
            get => TrueDoRetractOnLayerChange;
            set
            {
                // Only a non-null value equal to the stored flag skips the assignment and the
                // event.
                if (TrueDoRetractOnLayerChange == value)
                    return;
                TrueDoRetractOnLayerChange = value ?? RC.Default_DoRetractOnLayerChange;
                OnPropertyChanged();
            }
        }
        #endregion //DoRetractOnLayerChange
        #region DoCoastAtEnd

        [JsonIgnore]
        public bool TrueDoCoastAtEnd { get; private set; }

        [JsonProperty]
        public bool? DoCoastAtEnd
        {
            get => TrueDoCoastAtEnd;
            set
            {
                // A null assignment always stores RC.Default_DoCoastAtEnd and notifies.
                if (TrueDoCoastAtEnd == value)
                    return;
                TrueDoCoastAtEnd = value ?? RC.Default_DoCoastAtEnd;
                OnPropertyChanged();
            }
        }
        #endregion //DoCoastAtEnd
        #endregion //Retraction
        
        #region Others
        #region DoWipeNozzle

        [JsonIgnore]
        public bool TrueDoWipeNozzle { get; private set; }

        [JsonProperty]
        public bool? DoWipeNozzle
        {
            get => TrueDoWipeNozzle;
            set
            {
                // A null assignment always stores RC.Default_DoWipeNozzle and notifies.
                if (TrueDoWipeNozzle == value)
                    return;
                TrueDoWipeNozzle = value ?? RC.Default_DoWipeNozzle;
                OnPropertyChanged();
            }
        }
        #endregion //DoWipeNozzle
        #region MinLayerTimeForSlowing
        
        [JsonIgnore]
        public int TrueMinLayerTimeForSlowing { get; private set; }
        
        [JsonProperty]
        public int? MinLayerTimeForSlowing
        {
            get => TrueMinLayerTimeForSlowing;
            set
            {
                if (CheckMinLayerTimeForSlowing(value, out var validated))
                    return;
                
                TrueMinLayerTimeForSlowing = validated;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Null or an out-of-range value becomes RC.Default_MinLayerTimeForSlowing. The result is
        /// compared exactly with the stored integer through the public getter.
        /// </summary>
        private bool CheckMinLayerTimeForSlowing(int? value, out int validated)
        {
            validated = value ?? RC.Default_MinLayerTimeForSlowing;
            if (validated < RC.Min_MinLayerTimeForSlowing || validated > RC.Max_MinLayerTimeForSlowing)
                validated = RC.Default_MinLayerTimeForSlowing;
            return MinLayerTimeForSlowing == validated;
        }
        #endregion //MinLayerTimeForSlowing
        #endregion //Others
        
        /// <summary>
        /// Leaves every stored value at its CLR default (false or 0), not at the RC defaults.
        /// Callers that need defaults must call SetDefault afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GlobalSettingsMemento()
        {
        }

        /// <summary>
        /// The memento argument must not be null, because the first assignment dereferences it.
        /// Each value passes through the public setters, so a null or out-of-range value in the
        /// source arrives here as the RC default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GlobalSettingsMemento(IGlobalSettingsMemento memento)
        {
            // The four fiber first-layer settings are copied along with the rest.
            AllowGenerateFiber = memento.AllowGenerateFiber;
            // Each setter compares against the fresh false/0 store, so copying a value that
            // differs from false or 0 raises PropertyChanged during construction. Handlers
            // subscribe only afterwards, so nobody receives these events.
            EnableArcFitting = memento.EnableArcFitting;
            IsSpiralVase = memento.IsSpiralVase;
            MacroLayerHeight = memento.MacroLayerHeight;
            Inset0RatioToMacro = memento.Inset0RatioToMacro;
            InsetXPRatioToMacro = memento.InsetXPRatioToMacro;
            InfillRatioToMacro = memento.InfillRatioToMacro;
            SupportThickRatioToMacro = memento.SupportThickRatioToMacro;
            FLEWCoeffToNormal = memento.FLEWCoeffToNormal;
            FLThickness = memento.FLThickness;
            FLSpeed = memento.FLSpeed;
            FLExtrusionMultiplierP = memento.FLExtrusionMultiplierP;
            FiberFLEWCoeffToNormal = memento.FiberFLEWCoeffToNormal;
            FiberFLThickness = memento.FiberFLThickness;
            FiberFLSpeedCoeff = memento.FiberFLSpeedCoeff;
            FiberFLExtrusionMultiplierP = memento.FiberFLExtrusionMultiplierP;
            TrimGapRatio = memento.TrimGapRatio;
            DoZHop = memento.DoZHop;
            DoAvoidCrossingPerimeters = memento.DoAvoidCrossingPerimeters;
            AvoidCrossingInnerOffsetCoeff = memento.AvoidCrossingInnerOffsetCoeff;
            AvoidCrossingOuterOffsetCoeff = memento.AvoidCrossingOuterOffsetCoeff;
            DoRetractOnlyWhenCrossingPerimeters = memento.DoRetractOnlyWhenCrossingPerimeters;
            DoRetractOnLayerChange = memento.DoRetractOnLayerChange;
            DoCoastAtEnd = memento.DoCoastAtEnd;
            DoWipeNozzle = memento.DoWipeNozzle;
            MinLayerTimeForSlowing = memento.MinLayerTimeForSlowing;
        }

        /// <summary>
        /// Newtonsoft.Json calls this constructor while deserializing and passes the JSON values,
        /// or null for absent ones, as arguments. Every argument goes through the matching setter,
        /// so a null or out-of-range value is stored as its RC default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public GlobalSettingsMemento(
            bool? allowGenerateFiber, 
            bool? enableArcFitting,
            bool? isSpiralVase, 
            double? macroLayerHeight, 
            int? inset0RatioToMacro, 
            int? insetXPRatioToMacro, 
            int? infillRatioToMacro, 
            int? ssThickRatioToMacro, 
            double? flEWCoeffNormal, 
            double? flThickness, 
            int? flSpeed, 
            double? flExtrusionMultiplierP, 
            double? trimGapRatio, 
            bool? doZHop, 
            bool? doAvoidCrossingPerimeters, 
            double? avoidCrossingInnerOffsetCoeff,
            double? avoidCrossingOuterOffsetCoeff, 
            bool? doRetractOnlyWhenCrossingPerimeters, 
            bool? doRetractOnLayerChange,
            bool? doCoastAtEnd,
            bool? doWipeNozzle,
            int? minLayerTimeForSlowing)
        {
            // The assignments start from the false/0 state left by field initialization, so each
            // setter's comparison runs against that state.
            AllowGenerateFiber = allowGenerateFiber;
            EnableArcFitting = enableArcFitting;
            IsSpiralVase = isSpiralVase;
            MacroLayerHeight = macroLayerHeight;
            Inset0RatioToMacro = inset0RatioToMacro;
            InsetXPRatioToMacro = insetXPRatioToMacro;
            InfillRatioToMacro = infillRatioToMacro;
            // The ssThickRatioToMacro parameter feeds SupportThickRatioToMacro.
            SupportThickRatioToMacro = ssThickRatioToMacro;
            FLEWCoeffToNormal = flEWCoeffNormal;
            FLThickness = flThickness;
            FLSpeed = flSpeed;
            FLExtrusionMultiplierP = flExtrusionMultiplierP;
            TrimGapRatio = trimGapRatio;
            DoZHop = doZHop;
            DoAvoidCrossingPerimeters = doAvoidCrossingPerimeters;
            AvoidCrossingInnerOffsetCoeff = avoidCrossingInnerOffsetCoeff;
            AvoidCrossingOuterOffsetCoeff = avoidCrossingOuterOffsetCoeff;
            DoRetractOnlyWhenCrossingPerimeters = doRetractOnlyWhenCrossingPerimeters;
            DoRetractOnLayerChange = doRetractOnLayerChange;
            DoCoastAtEnd = doCoastAtEnd;
            DoWipeNozzle = doWipeNozzle;
            MinLayerTimeForSlowing = minLayerTimeForSlowing;
        }

        /// <summary>
        /// Raised by the setters after a stored value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills caller with the name of the property whose setter made the call,
        /// so each setter calls this method without an argument.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            // Copying the delegate into a local means a handler that unsubscribes between the null
            // check and the call cannot leave a null delegate to invoke.
            var puff = PropertyChanged;
            if (puff == null)
                return;

            // Passes this instance as the sender, so one handler can serve several mementos.
            puff(this, new PropertyChangedEventArgs(caller));
        }

        /// <summary>
        /// Assigns every setting its RC default through the public setters. Settings that already
        /// hold their default stay silent, because non-null inputs go through the usual equality
        /// check, while the rest raise PropertyChanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            // The fiber first-layer settings are reset here as well.
            AllowGenerateFiber = RC.Default_AllowGenerateFiber;
            EnableArcFitting = RC.Default_EnableArcFitting;
            IsSpiralVase = RC.Default_IsSpiralVase;
            // Even a default constant passes through CheckMacroLayerHeight, so a default outside
            // its own range would still come back as itself.
            MacroLayerHeight = RC.Default_MacroLayerHeight;
            Inset0RatioToMacro = RC.Default_Inset0RatioToMacro;
            InsetXPRatioToMacro = RC.Default_Inset0XPRatioToMacro;
            InfillRatioToMacro = RC.Default_InfillRatioToMacro;
            SupportThickRatioToMacro = RC.Default_SupportThickRatioToMacro;
            FLEWCoeffToNormal = RC.Default_FLEWCoeffToNormal;
            FLThickness = RC.Default_FLThickness;
            FLSpeed = RC.Default_FLSpeed;
            // FLExtrusionMultiplierP uses the same RC.Default_ExtrusionMultiplierP constant that
            // its Check helper falls back to.
            FLExtrusionMultiplierP = RC.Default_ExtrusionMultiplierP;
            FiberFLEWCoeffToNormal = RC.Default_FiberFirstLayerEWCoeff;
            FiberFLThickness = RC.Default_FiberFLThickness;
            FiberFLSpeedCoeff = RC.Default_FiberFLSpeedCoeff;
            FiberFLExtrusionMultiplierP = RC.Default_FiberFLExtrusionMultiplierP;
            TrimGapRatio = RC.Default_TrimGapRatio;
            DoZHop = RC.Default_DoZHop;
            DoAvoidCrossingPerimeters = RC.Default_DoAvoidCrossingPerimeters;
            AvoidCrossingInnerOffsetCoeff = RC.Default_AvoidCrossingInnerOffsetCoeff;
            AvoidCrossingOuterOffsetCoeff = RC.Default_AvoidCrossingOuterOffsetCoeff;
            DoRetractOnlyWhenCrossingPerimeters = RC.Default_DoRetractOnlyWhenCrossingPerimeters;
            DoRetractOnLayerChange = RC.Default_DoRetractOnLayerChange;
            DoCoastAtEnd = RC.Default_DoCoastAtEnd;
            DoWipeNozzle = RC.Default_DoWipeNozzle;
            MinLayerTimeForSlowing = RC.Default_MinLayerTimeForSlowing;
        }

        /// <summary>
        /// Compares two mementos setting by setting. other must not be null; the public
        /// Equals(object) overload checks this before calling.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected bool Equals(GlobalSettingsMemento other)
        {
            // Nullable properties are compared through the lifted == operator. Their getters never
            // return null, so this amounts to comparing the stored values.
            if (AllowGenerateFiber == other.AllowGenerateFiber &&
                EnableArcFitting == other.EnableArcFitting &&
                IsSpiralVase == other.IsSpiralVase &&
                TrueMacroLayerHeight.Equals(other.TrueMacroLayerHeight) && 
                Inset0RatioToMacro == other.Inset0RatioToMacro &&
                InsetXPRatioToMacro == other.InsetXPRatioToMacro &&
                InfillRatioToMacro == other.InfillRatioToMacro &&
                SupportThickRatioToMacro == other.SupportThickRatioToMacro &&
                TrueFLEWCoeffToNormal.Equals(other.TrueFLEWCoeffToNormal) &&
                TrueFLThickness.Equals(other.TrueFLThickness) &&
                FLSpeed == other.FLSpeed &&
                TrueFLExtrusionMultiplierP.Equals(other.TrueFLExtrusionMultiplierP) &&
                TrueFiberFLEWCoeffToNormal.Equals(other.TrueFiberFLEWCoeffToNormal) &&
                TrueFiberFLThickness.Equals(other.TrueFiberFLThickness) &&
                TrueFiberFLSpeedCoeff.Equals(other.TrueFiberFLSpeedCoeff) &&
                TrueFiberFLExtrusionMultiplierP.Equals(other.TrueFiberFLExtrusionMultiplierP) &&
                TrueTrimGapRatio.Equals(other.TrueTrimGapRatio) &&
                DoZHop == other.DoZHop &&
                DoAvoidCrossingPerimeters == other.DoAvoidCrossingPerimeters &&
                TrueAvoidCrossingInnerOffsetCoeff.Equals(other.TrueAvoidCrossingInnerOffsetCoeff) &&
                TrueAvoidCrossingOuterOffsetCoeff.Equals(other.TrueAvoidCrossingOuterOffsetCoeff) &&
                DoRetractOnlyWhenCrossingPerimeters == other.DoRetractOnlyWhenCrossingPerimeters &&
                DoRetractOnLayerChange == other.DoRetractOnLayerChange &&
                DoCoastAtEnd == other.DoCoastAtEnd &&
                DoWipeNozzle == other.DoWipeNozzle &&
                MinLayerTimeForSlowing == other.MinLayerTimeForSlowing)
                return true;

            // Any single differing setting makes the whole comparison false.
            return false;
        }

        /// <summary>
        /// Follows the usual Equals(object) order: reject null, accept the same reference, then
        /// require the exact same runtime type before comparing values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // An exact GetType comparison means a GlobalSettingsMemento never equals an instance
            // of a derived class, even one holding the same values.
            if (obj.GetType() != GetType())
                return false;

            // The cast cannot fail, because the type check above has already confirmed the runtime
            // type.
            return Equals((GlobalSettingsMemento)obj);
        }
    }
}
