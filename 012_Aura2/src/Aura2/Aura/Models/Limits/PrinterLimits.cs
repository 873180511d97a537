using System;
using System.Linq;
using System.IO.Compression;
using System.Drawing.Drawing2D;
using Aura2.Aura.Models;
using Aura2.Aura.Models.Enums;
using Aura2.Aura.Models.Limits;
using Newtonsoft.Json;
using g3;
using System.Collections.Concurrent;
using static System.Math;
using System.IO;

namespace Aura2.Aura.Models.Limits
{
    public class PrinterLimits
    {
        /// <summary>
        /// Edition, for which these settings are.
        /// </summary>
        private ValueInfo<Edition> avis;
        public ValueInfo<Edition> Edition
        {
            get { return avis; }
            set { avis = value; }
        }
        /// <summary>
        /// Machine friendly name.
        /// </summary>
        private ValueInfo<string> avit;
        public ValueInfo<string> Name
        {
            get { return avit; }
            set { avit = value; }
        }
        /// <summary>
        /// Default travel speed when moving in XY plane [mm/s].
        /// </summary>
        private ValueInfoLimit<int> aviu;
        public ValueInfoLimit<int> TravelSpeedXY
        {
            get { return aviu; }
            set { aviu = value; }
        }
        /// <summary>
        /// Default Z axis speed [mm/s].
        /// </summary>
        private ValueInfoLimit<int> aviv;
        public ValueInfoLimit<int> TravelSpeedZ
        {
            get { return aviv; }
            set { aviv = value; }
        }
        /// <summary>
        /// X axis size of the printing area [mm].
        /// </summary>
        private ValueInfoLimit<double> aviw;
        public ValueInfoLimit<double> AreaSizeX
        {
            get { return aviw; }
            set { aviw = value; }
        }
        /// <summary>
        /// Y axis size of the printing area [mm].
        /// </summary>
        private ValueInfoLimit<double> avix;
        public ValueInfoLimit<double> AreaSizeY
        {
            get { return avix; }
            set { avix = value; }
        }
        /// <summary>
        /// Z axis size of the printing area [mm].
        /// </summary>
        private ValueInfoLimit<double> aviy;
        public ValueInfoLimit<double> AreaSizeZ
        {
            get { return aviy; }
            set { aviy = value; }
        }
        /// <summary>
        /// Machine X axis home position [mm]. Diferent from the printing area.
        /// </summary>
        private ValueInfoLimit<double> aviz;
        public ValueInfoLimit<double> HomeXPosition
        {
            get { return aviz; }
            set { aviz = value; }
        }
        /// <summary>
        /// Machine Y axis home position [mm]. Diferent from the printing area.
        /// </summary>
        private ValueInfoLimit<double> avja;
        public ValueInfoLimit<double> HomeYPosition
        {
            get { return avja; }
            set { avja = value; }
        }
        /// <summary>
        /// Machine Z axis home position [mm]. Diferent from the printing area.
        /// </summary>
        private ValueInfoLimit<double> avjb;
        public ValueInfoLimit<double> HomeZPosition
        {
            get { return avjb; }
            set { avjb = value; }
        }
        /// <summary>
        /// Flag, if there is a chamber heater.
        /// </summary>
        private ValueInfo<bool> avjc;
        public ValueInfo<bool> HasHeatedChamber
        {
            get { return avjc; }
            set { avjc = value; }
        }
        /// <summary>
        /// Index of the chamber heater in the system.
        /// </summary>
        private ValueInfoLimit<int> avjd;
        public ValueInfoLimit<int> HeatedChamberIndex
        {
            get { return avjd; }
            set { avjd = value; }
        }
        /// <summary>
        /// Chamber heatup rate in Celsius per second.
        /// Needed to calculate the preheat on machine start.
        /// </summary>
        private ValueInfoLimit<double> avje;
        public ValueInfoLimit<double> ChamberHeatupSpeed
        {
            get { return avje; }
            set { avje = value; }
        }
        /// <summary>
        /// Tells, if there is a heating table in the machine.
        /// </summary>
        private ValueInfo<bool> avjf;
        public ValueInfo<bool> HasHeatedTable
        {
            get { return avjf; }
            set { avjf = value; }
        }
        /// <summary>
        /// Table heatup rate in Celsius per second.
        /// Needed to calculate the preheat on machine start.
        /// </summary>
        private ValueInfoLimit<double> avjg;
        public ValueInfoLimit<double> TableHeatupSpeed
        {
            get { return avjg; }
            set { avjg = value; }
        }
        /// <summary>
        /// Additional retraction distance [mm].
        /// </summary>
        private ValueInfoLimit<double> avjh;
        public ValueInfoLimit<double> AdditionalRetract
        {
            get { return avjh; }
            set { avjh = value; }
        }
        /// <summary>
        /// Last chance to unretract before loading a head in a multiple head machine.
        /// </summary>
        private ValueInfo<bool> avji;
        public ValueInfo<bool> DoUnretractBeforeToolChange
        {
            get { return avji; }
            set { avji = value; }
        }
        /// <summary>
        /// Before loading a new head, this value is used to increase
        /// the Z axis height.
        /// </summary>
        private ValueInfoLimit<double> avjj;
        public ValueInfoLimit<double> ZLiftOnToolChange
        {
            get { return avjj; }
            set { avjj = value; }
        }
        /// <summary>
        /// Use custom machine acceleration?
        /// </summary>
        private ValueInfo<bool> avjk;
        public ValueInfo<bool> UseAccelerations
        {
            get { return avjk; }
            set { avjk = value; }
        }
        /// <summary>
        /// Contour printing acceleration. [mm/s^2]
        /// </summary>
        private ValueInfoLimit<int> avjl;
        public ValueInfoLimit<int> Inset0Acceleration
        {
            get { return avjl; }
            set { avjl = value; }
        }
        /// <summary>
        /// Regular printing acceleration [mm/s^2]
        /// </summary>
        private ValueInfoLimit<int> avjm;
        public ValueInfoLimit<int> RegularAcceleration
        {
            get { return avjm; }
            set { avjm = value; }
        }
        /// <summary>
        /// Use custom machine jerk values?
        /// </summary>
        private ValueInfo<bool> avjn;
        public ValueInfo<bool> UseJerks
        {
            get { return avjn; }
            set { avjn = value; }
        }
        /// <summary>
        /// Contour printing jerk [mm/s]
        /// </summary>
        private ValueInfoLimit<int> avjo;
        public ValueInfoLimit<int> Inset0Jerk
        {
            get { return avjo; }
            set { avjo = value; }
        }
        /// <summary>
        /// Regular printing jerk [mm/s]
        /// </summary>
        private ValueInfoLimit<int> avjp;
        public ValueInfoLimit<int> RegularJerk
        {
            get { return avjp; }
            set { avjp = value; }
        }
        /// <summary>
        /// Machine kinematics type.
        /// </summary>
        private ValueInfo<KinematicsType> avjq;
        public ValueInfo<KinematicsType> KinematicsType
        {
            get { return avjq; }
            set { avjq = value; }
        }
        /// <summary>
        /// Defines a number of GCode lines, stored as a cache in 
        /// the machine firmware.
        /// </summary>
        private ValueInfoLimit<int> avjr;
        public ValueInfoLimit<int> BlocksBufferSize
        {
            get { return avjr; }
            set { avjr = value; }
        }
        /// <summary>
        /// Retraction acceleration. [mm/s^2]
        /// </summary>
        private ValueInfoLimit<double> avjs;
        public ValueInfoLimit<double> DefaultAccelerationRetract
        {
            get { return avjs; }
            set { avjs = value; }
        }
        /// <summary>
        /// Movement acceleration in X axis [mm/s^2]
        /// </summary>
        private ValueInfoLimit<double> avjt;
        public ValueInfoLimit<double> DefaultAccelerationX
        {
            get { return avjt; }
            set { avjt = value; }
        }
        /// <summary>
        /// Movement acceleration in Y axis [mm/s^2]
        /// </summary>
        private ValueInfoLimit<double> avju;
        public ValueInfoLimit<double> DefaultAccelerationY
        {
            get { return avju; }
            set { avju = value; }
        }
        /// <summary>
        /// Movement acceleration in Z axis [mm/s^2]
        /// </summary>
        private ValueInfoLimit<double> avjv;
        public ValueInfoLimit<double> DefaultAccelerationZ
        {
            get { return avjv; }
            set { avjv = value; }
        }
        /// <summary>
        /// Extrusion acceleration [mm/s^2]
        /// </summary>
        private ValueInfoLimit<double> avjw;
        public ValueInfoLimit<double> DefaultAccelerationE
        {
            get { return avjw; }
            set { avjw = value; }
        }
        /// <summary>
        /// Maximum instant feedrate change in X axis [mm/s]
        /// </summary>
        private ValueInfoLimit<double> avjx;
        public ValueInfoLimit<double> DefaultJerkX
        {
            get { return avjx; }
            set { avjx = value; }
        }
        /// <summary>
        /// Maximum instant feerate change in Y axis [mm/s]
        /// </summary>
        private ValueInfoLimit<double> avjy;
        public ValueInfoLimit<double> DefaultJerkY
        {
            get { return avjy; }
            set { avjy = value; }
        }
        /// <summary>
        /// Maximum instant feerate change in Z axis [mm/s]
        /// </summary>
        private ValueInfoLimit<double> avjz;
        public ValueInfoLimit<double> DefaultJerkZ
        {
            get { return avjz; }
            set { avjz = value; }
        }
        /// <summary>
        /// Maximum instant feedrate change in extrusion [mm/s]
        /// </summary>
        private ValueInfoLimit<double> avka;
        public ValueInfoLimit<double> DefaultJerkE
        {
            get { return avka; }
            set { avka = value; }
        }
        /// <summary>
        /// Machine postprocessor type. For software support of
        /// various infills, that use gcode splitting.
        /// </summary>
        private ValueInfo<PostprocessorType> avkb;
        public ValueInfo<PostprocessorType> PostprocessorType
        {
            get { return avkb; }
            set { avkb = value; }
        }
        /// <summary>
        /// If a machine supports relative coordinates in E axis, this
        /// ValueInfo should be set to true.
        /// </summary>
        private ValueInfo<bool> avkc;
        public ValueInfo<bool> UseRelativeExtrusionDistances
        {
            get { return avkc; }
            set { avkc = value; }
        }
        /// <summary>
        /// A free GCode space for machine specific configuration.
        /// </summary>
        private ValueInfo<string> avkd;
        public ValueInfo<string> StartGCode
        {
            get { return avkd; }
            set { avkd = value; }
        }
        /// <summary>
        /// A free GCode zone for machine specific actions on
        /// print end.
        /// </summary>
        private ValueInfo<string> avke;
        public ValueInfo<string> EndGCode
        {
            get { return avke; }
            set { avke = value; }
        }
        /// <summary>
        /// Possible optional setting description.
        /// </summary>
        private ValueInfo<string> avkf;
        public ValueInfo<string> Description
        {
            get { return avkf; }
            set { avkf = value; }
        }
        /// <summary>
        /// Setting version. Can be increased independently.
        /// </summary>
        private ValueInfoLimit<int> avkg;
        public ValueInfoLimit<int> Version
        {
            get { return avkg; }
            set { avkg = value; }
        }
        /// <summary>
        /// Every field gets its value here, so no ValueInfo property is null right after
        /// construction. Each numeric setting is built from an edition, a default and two more
        /// bounds, all looked up by index in ConstantProvider. The same index always yields the
        /// same value, so settings sharing indices share numbers.
        /// </summary>
        public PrinterLimits()
        {
            // Both the edition of this setting and the value it holds come from constant index 12.
            // That index is also the edition passed to most other settings below, so changing it
            // moves all of them together.
            avis = EditionInfoFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), (Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12));
            // The name is tied to the edition at index 17, not 12, and only Description and
            // Version share it. Its default text is read from the string table at runtime rather
            // than written inline.
            avit = StringValueFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(17), StringTable.GetFormatString(19319));
            // The XY and Z travel speeds share the bounds at indices 0 and 9 and differ only in
            // their default. If the bounds are narrowed, both defaults must still fall inside
            // them.
            aviu = IntLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(45), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            aviv = IntLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(77), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            // The X, Y and Z area sizes are built with the same four arguments. All three axes
            // start equal, and changing any of these indices changes the whole print volume.
            aviw = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(172), ConstantProvider.NumericConstants(18), ConstantProvider.NumericConstants(71));
            avix = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(172), ConstantProvider.NumericConstants(18), ConstantProvider.NumericConstants(71));
            aviy = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(172), ConstantProvider.NumericConstants(18), ConstantProvider.NumericConstants(71));
            // The three home positions share one set of arguments. Index 71 is also used by the
            // area sizes, so altering it affects both the area and the home limits.
            aviz = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(162), ConstantProvider.NumericConstants(71));
            avja = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(162), ConstantProvider.NumericConstants(71));
            avjb = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(162), ConstantProvider.NumericConstants(71));
            // The factory takes a bool, so the integer constant is turned into one by comparing it
            // with zero. The same index 3 also feeds the other flags, the chamber heater index
            // default, and the kinematics and postprocessor enum casts below.
            avjc = BoolValueFactory2.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
            // This uses the same index 3 as the HasHeatedChamber flag above, so the flag and the
            // heater index move together if that constant changes.
            avjd = IntLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(232));
            // The chamber and table heatup rates share the bound at index 27 but use different
            // values at the other two positions. A change to the chamber range does not carry over
            // to the table.
            avje = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(73), ConstantProvider.NumericConstants(27));
            avjf = BoolValueFactory2.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
            avjg = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(173), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(27));
            // AdditionalRetract passes index 7 in two positions, so two of its three values are
            // equal. Changing either argument alone breaks that equality.
            avjh = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(9));
            avji = BoolValueFactory2.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
            // ZLiftOnToolChange reuses index 18, which is also the area size bound and the X and Y
            // jerk default. Keep this in mind before editing that constant.
            avjj = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(18), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(9));
            // UseAccelerations is the only flag built from index 0 instead of 3, so its default
            // can differ from every other flag here.
            avjk = BoolValueFactory2.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(0) != 0);
            // The two acceleration settings share the bounds at indices 11 and 196 and differ only
            // in their default. The same holds for the two jerk settings below, which share
            // indices 0 and 45.
            avjl = IntLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(226), ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(196));
            avjm = IntLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(233), ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(196));
            avjn = BoolValueFactory2.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
            // Index 45 is also the XY travel speed default, so an edit there shifts this jerk
            // bound as well.
            avjo = IntLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(13), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(45));
            avjp = IntLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(77), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(45));
            // The enum value is whatever integer sits at index 3 cast to KinematicsType. No check
            // runs here, so a constant outside the enum's defined members still yields an enum
            // value. The postprocessor default below is built the same way.
            avjq = KinematicsValueFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), (Aura2.Aura.Models.Enums.KinematicsType)ConstantProvider.GetConstant(3));
            // This uses index 0 like several other ranges, so editing that constant changes this
            // range too.
            avjr = IntLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(36), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(234));
            // All five default accelerations share the bounds at indices 2 and 174. X and Y share
            // their default, while Z, E and retraction each have their own.
            avjs = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(22), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(174));
            avjt = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(9), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(174));
            avju = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(9), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(174));
            avjv = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(128), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(174));
            avjw = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(175), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(174));
            // The jerks for X, Y and Z share the bounds at indices 81 and 139. Extrusion jerk uses
            // 2 in place of 81, so its range can differ from the axis jerks.
            avjx = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(18), ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(139));
            avjy = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(18), ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(139));
            avjz = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(125), ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(139));
            avka = DoubleLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(23), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(139));
            avkb = PostprocessorValueFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), (Aura2.Aura.Models.Enums.PostprocessorType)ConstantProvider.GetConstant(3));
            avkc = BoolValueFactory2.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
            // The start and end G-code are tied to the edition at index 14, unlike the other
            // settings. Their text templates come from the string table.
            avkd = StringValueFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(14), StringTable.GetFormatString(19308));
            avke = StringValueFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(14), StringTable.GetFormatString(19295));
            // Description is the only value given inline rather than through a table lookup.
            avkf = StringValueFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(17), "");
            // Version uses the edition at index 17 like Name and Description. Its default comes
            // from index 0 while the other two arguments are indices 3 and 229.
            avkg = IntLimitFactory.Create((Aura2.Aura.Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(229));
        }
    }
}
