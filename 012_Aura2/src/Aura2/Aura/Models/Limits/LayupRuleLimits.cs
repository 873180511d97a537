/*
 * Keeps twenty-six layup rule settings, each wrapped in a ValueInfo or ValueInfoLimit with an
 * Edition as the first argument. They cover inset counts, switches for fiber perimeters and fiber
 * infill, density and angle values for each fiber infill pattern, a solid-angle list string, and
 * cellular infill settings. The constructor creates every wrapper, taking integers, doubles, bools
 * and enum values from ConstantProvider and the string from StringTable. Properties hand out the
 * wrappers directly for reading or wholesale replacement. Similarly named settings across patterns
 * reuse the same constant indices, so those groups stay matched only if they are edited together.
 */
using System;
using System.Text.Json.Serialization;
using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Limits
{
    public class LayupRuleLimits
    {
        private ValueInfoLimit<int> avfc;

        private ValueInfoLimit<int> avfd;
        
        private ValueInfo<bool> avfe;
        
        private ValueInfoLimit<int> avff;
        
        private ValueInfoLimit<int> avfg;
        
        private ValueInfoLimit<int> avfh;
        
        private ValueInfoLimit<int> avfi;
        
        private ValueInfo<bool> avfj;

        /// <summary>
        /// The two enum-typed settings, this one and avfz, get their initial values by casting an
        /// integer constant to the enum type.
        /// </summary>
        private ValueInfo<FiberInfillType> avfk;

        private ValueInfoLimit<int> avfl;

        private ValueInfoLimit<int> avfm;
        
        private ValueInfoLimit<int> avfn;
        
        private ValueInfoLimit<int> avfo;
        
        private ValueInfoLimit<int> avfp;
        
        private ValueInfoLimit<int> avfq;

        private ValueInfoLimit<int> avfr;
        
        private ValueInfoLimit<int> avfs;
        
        private ValueInfoLimit<int> avft;
        
        private ValueInfoLimit<int> avfu;

        private ValueInfoLimit<int> avfv;

        private ValueInfoLimit<int> avfw;

        private ValueInfo<String> avfx;

        private ValueInfoLimit<int> avfy;

        private ValueInfo<InfillType> avfz;

        private ValueInfoLimit<double> avga;

        private ValueInfoLimit<double> avgb;

        public ValueInfoLimit<int> Inset0Count { get => avfc; set => avfc = value; }

        public ValueInfoLimit<int> InsetXPCount { get => avfd; set => avfd = value; }

        public ValueInfo<bool> GenerateFiberPerimeters { get => avfe; set => avfe = value; }

        public ValueInfoLimit<int> InsetFOuterCount { get => avff; set => avff = value; }

        public ValueInfoLimit<int> InsetFInnerCount { get => avfg; set => avfg = value; }

        public ValueInfoLimit<int> InsetXPOuterWithFiberCount { get => avfh; set => avfh = value; }

        public ValueInfoLimit<int> InsetXPInnerWithFiberCount { get => avfi; set => avfi = value; }

        public ValueInfo<bool> GenerateFiberInfill { get => avfj; set => avfj = value; }

        public ValueInfo<FiberInfillType> InfillFType { get => avfk; set => avfk = value; }

        public ValueInfoLimit<int> InfillFRhombicFillDensity { get => avfl; set => avfl = value; }

        public ValueInfoLimit<int> InfillFRhombicFirstRibAngle { get => avfm; set => avfm = value; }

        public ValueInfoLimit<int> InfillFRhombicSecondRibAngle { get => avfn; set => avfn = value; }

        public ValueInfoLimit<int> InfillFAnisogridFillDensity { get => avfo; set => avfo = value; }

        public ValueInfoLimit<int> InfillFAnisogridFillAngle { get => avfp; set => avfp = value; }
        

        public ValueInfoLimit<int> InfillFAnisogridRibsAngle { get => avfq; set => avfq = value; }
        

        public ValueInfoLimit<int> InfillFIsogridFillDensity { get => avfr; set => avfr = value; }

        public ValueInfoLimit<int> InfillFIsogridFillAngle { get => avfs; set => avfs = value; }

        public ValueInfoLimit<int> InfillFTetragridFillDensity { get => avft; set => avft = value; }

        public ValueInfoLimit<int> InfillFTetragridFillAngle { get => avfu; set => avfu = value; }

        public ValueInfoLimit<int> InfillFTetragridRibsAngle { get => avfv; set => avfv = value; }

        public ValueInfoLimit<int> InfillFTetragridSideAngle { get => avfw; set => avfw = value; }

        /// <summary>
        /// The solid-angle list uses the plain ValueInfo wrapper around a string, so its content
        /// comes as text rather than as numeric arguments.
        /// </summary>
        public ValueInfo<string> InfillFSolidAngleList { get => avfx; set => avfx = value; }

        public ValueInfoLimit<int> InfillPCellularFillDensity { get => avfy; set => avfy = value; }

        public ValueInfo<InfillType> InfillPCellularFillType { get => avfz; set => avfz = value; }

        public ValueInfoLimit<double> InfillPCellularFillAngle { get => avga; set => avga = value; }

        public ValueInfoLimit<double> InfillPCellularFillAngleStep { get => avgb; set => avgb = value; }

        public LayupRuleLimits()
        {
            // Inset0Count is the only wrapper here whose Edition comes from GetConstant(12). Every
            // other wrapper uses GetConstant(17), so moving a setting between the two means
            // changing this first argument.
            avfc = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            // All six inset counts end with indices 3 and 196 and differ only in the second
            // argument. Inset0 and the fiber outer and inner counts use 5, and the remaining three
            // use 0.
            avfd = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            // Both fiber generation switches start from GetConstant(3) != 0. They therefore start
            // true only if that constant is nonzero, and they always start equal to each other.
            avfe = new ValueInfo<bool>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3) != 0);
            avff = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            avfg = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            avfh = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            avfi = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            avfj = new ValueInfo<bool>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3) != 0);
            // The int-to-enum cast does not check the value, so a constant that matches no
            // FiberInfillType member still produces a value without an error.
            avfk = new ValueInfo<FiberInfillType>((Edition)ConstantProvider.GetConstant(17), (FiberInfillType)ConstantProvider.GetConstant(5));

            // The fill densities of the rhombic, anisogrid, isogrid and tetragrid patterns all use
            // indices 79, 3 and 60. Editing one of these four triples leaves the other three
            // unchanged.
            avfl = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(60));
            // The first rib angle and every pattern's fill angle use 3, 3 and 227. The second rib
            // angle keeps the same last two arguments but takes 207 as its second.
            avfm = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));
            avfn = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(207), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));

            avfo = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(60));
            avfp = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));
            // The anisogrid and tetragrid rib angles share 79, 13 and 230, which differ from the
            // fill angles' 3, 3 and 227.
            avfq = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(13), ConstantProvider.GetConstant(230));

            avfr = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(60));
            avfs = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));

            avft = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(60));
            avfu = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));
            avfv = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(13), ConstantProvider.GetConstant(230));
            // The tetragrid side angle is the only setting built from 42, 2 and 231.
            avfw = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(42), ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(231));

            // The solid-angle list takes its initial text from string table entry 19232 rather
            // than from ConstantProvider.
            avfx = new ValueInfo<string>((Edition)ConstantProvider.GetConstant(17), StringTable.GetFormatString(19232));

            // Cellular fill density uses 11, 3 and 45, a different triple from the 79, 3 and 60
            // shared by the fiber pattern densities.
            avfy = new ValueInfoLimit<int>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(45));
            // As with the fiber infill type, the cast from GetConstant(0) to InfillType produces a
            // value whether or not a matching member exists.
            avfz = new ValueInfo<InfillType>((Edition)ConstantProvider.GetConstant(17), (InfillType)ConstantProvider.GetConstant(0));
            // The two cellular angle settings are doubles from NumericConstants and both end with
            // index 133. The angle passes index 7 as its second and third arguments, while the
            // angle step passes 7 and then 152.
            avga = new ValueInfoLimit<double>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(133));
            avgb = new ValueInfoLimit<double>((Edition)ConstantProvider.GetConstant(17), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(152), ConstantProvider.NumericConstants(133));
        }
    }
}
