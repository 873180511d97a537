/*
 * Keeps eight per-extruder settings, each held in a ValueInfo or ValueInfoLimit wrapper whose
 * first constructor argument is an Edition value. The parameterless constructor creates every
 * wrapper, taking the numbers from ConstantProvider and the name text from StringTable. Each
 * property reads or replaces a whole wrapper, and each new instance gets its own newly created
 * wrappers.
 */
using System;
using System.Text.Json.Serialization;
using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Limits
{
    public class ExtruderPLimits
    {
        private ValueInfo<string> aveu;

        private ValueInfoLimit<double> avev;

        private ValueInfoLimit<double> avew;

        private ValueInfoLimit<double> avex;

        private ValueInfoLimit<double> avey;

        private ValueInfoLimit<double> avez;

        private ValueInfo<bool> avfa;

        private ValueInfoLimit<int> avfb;

        public ValueInfo<String> Name { get => aveu; set => aveu = value; }

        public ValueInfoLimit<double> OffsetX { get => avev; set => avev = value; }

        public ValueInfoLimit<double> OffsetY { get => avew; set => avew = value; }

        public ValueInfoLimit<double> OffsetZ { get => avex; set => avex = value; }

        public ValueInfoLimit<double> NozzleDiameter { get => avey; set => avey = value; }

        public ValueInfoLimit<double> HeatupSpeed { get => avez; set => avez = value; }

        public ValueInfo<bool> HasFan { get => avfa; set => avfa = value; }

        public ValueInfoLimit<int> FanIndex { get => avfb; set => avfb = value; }

        /// <summary>The limits with their default entries (a new object each call).</summary>
        public static ExtruderPLimits Default() => new ExtruderPLimits();

        public ExtruderPLimits()
        {
            // Every wrapper here gets the same Edition, cast from GetConstant(12). A C#
            // int-to-enum cast does not check the value, so it succeeds even if that integer names
            // no Edition member. The name's initial text comes from string table entry 19253.
            aveu = new ValueInfo<string>((Edition)ConstantProvider.GetConstant(12), StringTable.GetFormatString(19253));
            // OffsetX, OffsetY and OffsetZ use the same NumericConstants indices (7, 162, 9), and
            // nothing links them. Changing one axis here leaves the other two as they were.
            avev = new ValueInfoLimit<double>((Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(162), ConstantProvider.NumericConstants(9));
            avew = new ValueInfoLimit<double>((Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(162), ConstantProvider.NumericConstants(9));
            avex = new ValueInfoLimit<double>((Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(162), ConstantProvider.NumericConstants(9));
            // NozzleDiameter and HeatupSpeed share the middle index 76 but differ in their other
            // two arguments.
            avey = new ValueInfoLimit<double>((Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(125), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(25));
            avez = new ValueInfoLimit<double>((Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(97), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(27));
            // HasFan starts true only when GetConstant(0) is nonzero. The comparison turns that
            // integer into the bool the wrapper needs.
            avfa = new ValueInfo<bool>((Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(0) != 0);
            // FanIndex passes index 3 as both its second and third arguments and 44 as its last.
            avfb = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(44));
        }
    }
}
