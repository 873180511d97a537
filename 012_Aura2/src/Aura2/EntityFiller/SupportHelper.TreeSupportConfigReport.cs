/*
 * TreeSupportConfig gets its defaults in the constructor, using indexed lookups in
 * ConstantProvider and StringTable rather than literals. GetDetailedReport builds a sectioned text
 * report from StringTable fragments and from values returned by InstanceHolder calls that receive
 * this instance. It then appends the errors and warnings of one ValidationResult and a closing
 * rule line. ToString delegates elsewhere instead of returning that report. ValidationResult
 * carries a validity flag and two message lists, and condenses them into a one-line summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// tree支撑配置（将所有参数集成到一个配置类中）
    /// </summary>
    public partial class TreeSupportConfig : ICloneable
    {
        /// <summary>
        /// Many fields share a lookup index (index 29 alone feeds nine fields, index 125 six), so
        /// changing the value at one index changes the defaults of every field that uses it.
        /// </summary>
        public TreeSupportConfig()
        {
            // Each boolean default is made by comparing an integer constant with zero. Every
            // boolean here reads index 0, so all of them start with the same value.
            isSupportEnabled = ConstantProvider.GetConstant(0) != 0;
            minimumRadius = ConstantProvider.NumericConstants(17);
            layerHeight = ConstantProvider.NumericConstants(11);
            firstLayerHeight = ConstantProvider.NumericConstants(29);
            layerHeightMM = ConstantProvider.NumericConstants(29);
            supportExtrusionWidthMM = ConstantProvider.NumericConstants(125);
            firstLayerSupportExtrusionWidthMM = ConstantProvider.NumericConstants(125);
            ayzo = ConstantProvider.NumericConstants(125);
            supportAngleDegree = ConstantProvider.NumericConstants(128);
            minimumAngle = ConstantProvider.NumericConstants(125);
            avoidDistanceMM = ConstantProvider.NumericConstants(29);
            firstLayerExpansionMM = ConstantProvider.NumericConstants(3);
            bottomOffset = ConstantProvider.NumericConstants(29);
            minRadiusMM = ConstantProvider.NumericConstants(16);
            baseRadiusMM = ConstantProvider.NumericConstants(3);
            ayzy = ConstantProvider.NumericConstants(97);
            ayzz = ConstantProvider.NumericConstants(2);
            maximumWeight = ConstantProvider.NumericConstants(181);
            azab = ConstantProvider.NumericConstants(17);
            azac = ConstantProvider.NumericConstants(18);
            azad = ConstantProvider.NumericConstants(3);
            extraRadius = ConstantProvider.NumericConstants(76);
            // These two, like the counts below, come from GetConstant rather than
            // NumericConstants.
            azaf = ConstantProvider.GetConstant(5);
            azag = ConstantProvider.GetConstant(5);
            bodyDensity = ConstantProvider.NumericConstants(16);
            interfaceLineDensityRatio = ConstantProvider.NumericConstants(2);
            azal = ConstantProvider.NumericConstants(125);
            azam = ConstantProvider.NumericConstants(125);
            azan = ConstantProvider.NumericConstants(29);
            minimumXYDistanceMM = ConstantProvider.NumericConstants(29);
            azap = ConstantProvider.NumericConstants(29);
            shrinkFactor = ConstantProvider.NumericConstants(29);
            azar = ConstantProvider.NumericConstants(29);
            azas = ConstantProvider.GetConstant(0) != 0;
            azat = ConstantProvider.NumericConstants(29);
            bottomExpansionWidthMM = ConstantProvider.NumericConstants(185);
            azav = ConstantProvider.NumericConstants(186);
            azax = ConstantProvider.GetConstant(0) != 0;
            maximumIterations = ConstantProvider.GetConstant(8);
            bodyFillLayerCount = ConstantProvider.GetConstant(5);
            enableCollisionCheck = ConstantProvider.GetConstant(0) != 0;
            enableSmoothing = ConstantProvider.GetConstant(0) != 0;
            contactOffset = ConstantProvider.NumericConstants(170);
            contactRadius = ConstantProvider.NumericConstants(19);
            contactGap = ConstantProvider.NumericConstants(2);
            organicBranchDiameterMM = ConstantProvider.NumericConstants(3);
            platformThickness = ConstantProvider.NumericConstants(97);
            platformCount = ConstantProvider.GetConstant(79);
            anchorDistance = ConstantProvider.NumericConstants(128);
            anchorRadius = ConstantProvider.NumericConstants(108);
            anchorCount = ConstantProvider.GetConstant(6);
            bodyFillAngleDegree = ConstantProvider.NumericConstants(128);
            bodyFillAngleStepDegree = ConstantProvider.NumericConstants(108);
            optimizationOn = ConstantProvider.GetConstant(0) != 0;
            mergingOn = ConstantProvider.GetConstant(0) != 0;
            pruningOn = ConstantProvider.GetConstant(0) != 0;
            smoothingOn = ConstantProvider.GetConstant(0) != 0;
            bridgeLayerCount = ConstantProvider.GetConstant(5);
            polygonSupportOn = ConstantProvider.GetConstant(0) != 0;
            densityRatioValue = ConstantProvider.NumericConstants(39);
            // The profile name is the only default taken from StringTable instead of
            // ConstantProvider.
            profileName = StringTable.GetFormatString(36001);
            // Math.Tan takes radians, so the value at index 215 is treated as an angle in radians.
            // Only its tangent is stored.
            diameterAngleCoefficient = Math.Tan(ConstantProvider.NumericConstants(215));
            minAreaValue = ConstantProvider.NumericConstants(2);
            maxAreaValue = ConstantProvider.NumericConstants(9);
            layerCountLimit = ConstantProvider.GetConstant(192);
            azce = ConstantProvider.NumericConstants(11);
            branchSpacingMM = ConstantProvider.NumericConstants(23);
            branchMergeDistanceValue = ConstantProvider.NumericConstants(3);
            parallelOn = ConstantProvider.GetConstant(0) != 0;
            branchSubdivisionCount = ConstantProvider.GetConstant(45);
            azck = ConstantProvider.GetConstant(0) != 0;
            chunkLength = ConstantProvider.GetConstant(9);
        }

        /// <summary>
        /// 获取详细报告
        /// </summary>
        public string GetDetailedReport()
        {
            // Text resolves a report fragment by id. Flag turns a boolean into one of two fixed
            // fragments, and fragment 32831 is reused below as the "absent" text for the optional
            // value.
            string Text(int id) => StringTable.GetFormatString(id);
            string Flag(bool value) => value ? Text(32821) : Text(32831);

            var sb = new StringBuilder();

            // Each section starts with a header fragment, followed by lines of label fragment,
            // value and usually a unit-suffix fragment. The values come from InstanceHolder calls
            // given this config, so the report shows whatever those calls compute.
            sb.AppendLine(Text(34652));
            sb.AppendLine(Text(34483));
            sb.AppendLine($"{Text(34324)}{InstanceHolder0052.cycy(this)}{Text(34445)}");
            sb.AppendLine($"{Text(33046)}{InstanceHolder0232.cyei(this)}{Text(34445)}");
            sb.AppendLine($"{Text(34508)}{InstanceHolder0042.cycw(this)}{Text(34355)}");
            sb.AppendLine($"{Text(34329)}{InstanceHolder0142.cydq(this)}{Text(34445)}");
            sb.AppendLine($"{Text(33112)}{InstanceHolder0682.cyhu(this)}{Text(34445)}");
            sb.AppendLine($"{Text(33029)}{InstanceHolder0692.cyhw(this)}{Text(34445)}");
            sb.AppendLine($"{Text(33153)}{InstanceHolder0702.cyhy(this)}{Text(34445)}");
            sb.AppendLine($"{Text(34305)}{InstanceHolder0722.cyic(this)}{Text(34355)}");

            sb.AppendLine(Text(33140));
            sb.AppendLine($"{Text(33255)}{InstanceHolder0082.cyde(this)}{Text(33238)}");
            sb.AppendLine($"{Text(33187)}{InstanceHolder0422.cyfu(this)}{Text(34445)}");
            sb.AppendLine($"{Text(33170)}{InstanceHolder0432.cyfw(this)}{Text(34445)}");
            sb.AppendLine($"{Text(34557)}{InstanceHolder0442.cyfy(this)}{Text(34445)}");
            sb.AppendLine($"{Text(34416)}{InstanceHolder0252.cyem(this)}{Text(34445)}");

            sb.AppendLine(Text(34402));
            sb.AppendLine($"{Text(34352)}{InstanceHolder0522.cygo(this)}{Text(34445)}");
            sb.AppendLine($"{Text(34390)}{InstanceHolder0032.cycu(this)}{Text(34445)}");
            sb.AppendLine($"{Text(33064)}{InstanceHolder0452.cyga(this)}{Text(34445)}");

            sb.AppendLine(Text(33220));
            // These two values have no suffix fragment appended.
            sb.AppendLine($"{Text(33215)}{InstanceHolder0102.cydi(this)}");
            sb.AppendLine($"{Text(33267)}{InstanceHolder0122.cydm(this)}");
            sb.AppendLine($"{Text(34471)}{InstanceHolder0462.cygc(this)}{Text(34445)}");
            sb.AppendLine($"{Text(33103)}{Flag(InstanceHolder0742.cyig(this))}");
            // The number is formatted with a format string that is itself looked up in
            // StringTable.
            sb.AppendLine($"{Text(32792)}{InstanceHolder0752.cyii(this).ToString(Text(32780))}");

            sb.AppendLine(Text(33711));
            sb.AppendLine($"{Text(32809)}{InstanceHolder0062.cyda(this)}");
            sb.AppendLine($"{Text(32769)}{InstanceHolder0762.cyik(this)}{Text(34445)}");
            sb.AppendLine($"{Text(33720)}{InstanceHolder0772.cyim(this)}{Text(34445)}");

            sb.AppendLine(Text(32870));
            sb.AppendLine($"{Text(32842)}{InstanceHolder0782.cyio(this)}{Text(34445)}");
            sb.AppendLine($"{Text(32880)}{InstanceHolder0792.cyiq(this)}{Text(34445)}");
            sb.AppendLine($"{Text(33683)}{InstanceHolder0802.cyis(this)}{Text(34445)}");
            // When cygg returns true, the line shows the cyiu value with the usual suffix.
            // Otherwise it shows the same fragment that Flag prints for false.
            string optionalValue = InstanceHolder0482.cygg(this)
                ? $"{InstanceHolder0812.cyiu(this)}{Text(34445)}"
                : Text(32831);
            sb.AppendLine($"{Text(33665)}{optionalValue}");

            sb.AppendLine(Text(33770));
            sb.AppendLine($"{Text(33744)}{Flag(InstanceHolder0882.cyji(this))}");
            sb.AppendLine($"{Text(33562)}{Flag(InstanceHolder1202.cylu(this))}");
            sb.AppendLine($"{Text(33545)}{InstanceHolder0492.cygi(this).ToString(Text(33656))}");
            sb.AppendLine($"{Text(33661)}{Flag(InstanceHolder1052.cykq(this))}");
            sb.AppendLine($"{Text(33644)}{Flag(InstanceHolder1062.cyks(this))}");
            sb.AppendLine($"{Text(33619)}{Flag(InstanceHolder1072.cyku(this))}");

            sb.AppendLine(Text(33602));
            // A density of 0 is printed as fragment 33445 instead of "0". Any other value is
            // printed as its plain integer text.
            int density = InstanceHolder0202.cyec(this);
            sb.AppendLine($"{Text(33462)}{(density != 0 ? density.ToString() : Text(33445))}");
            sb.AppendLine($"{Text(33438)}{Flag(InstanceHolder1162.cylm(this))}");
            sb.AppendLine($"{Text(33421)}{InstanceHolder1172.cylo(this)}{Text(33532)}");

            // Validation runs once, and both the error and the warning blocks use its result.
            // Errors are listed only when IsValid is false, so messages in ErrorMessages stay
            // hidden if IsValid is true. Warnings are listed whenever any exist, valid or not.
            ValidationResult validation = InstanceHolder0552.cygu(this);
            if (!validation.IsValid)
            {
                sb.AppendLine(Text(33520));
                foreach (var error in validation.ErrorMessages)
                {
                    sb.AppendLine($"{Text(33501)}{error}");
                }
            }
            if (validation.WarningMessages.Any())
            {
                sb.AppendLine(Text(33494));
                foreach (var warning in validation.WarningMessages)
                {
                    sb.AppendLine($"{Text(33331)}{warning}");
                }
            }

            sb.AppendLine(Text(33321));
            // cyly is called twice with different constants (indices 18 and 167). Both results use
            // the same format and suffix fragments.
            sb.AppendLine($"{Text(33309)}{InstanceHolder1222.cyly(this, ConstantProvider.NumericConstants(18)).ToString(Text(33285))}{Text(34445)}");
            sb.AppendLine($"{Text(33402)}{InstanceHolder1222.cyly(this, ConstantProvider.NumericConstants(167)).ToString(Text(33285))}{Text(34445)}");
            // The second argument is the same cyfu value the report prints earlier, so this line
            // depends on that value.
            sb.AppendLine($"{Text(33355)}{InstanceHolder1232.cyma(this, InstanceHolder0422.cyfu(this)).ToString(Text(33285))}{Text(34445)}");
            // The report closes with a fragment followed by a run of one repeated character. Both
            // the character code and the repeat count come from GetConstant.
            sb.AppendLine(Text(36234) + new string((char)ConstantProvider.GetConstant(47), ConstantProvider.GetConstant(156)));

            // The report ends with a line break, because every line is added with AppendLine.
            return sb.ToString();
        }

        public override string ToString()
        {
            // String conversion, for example in interpolation or logging, goes through cymc and
            // does not produce the detailed report.
            return InstanceHolder1242.cymc(this);
        }

        /// <summary>
        /// 配置验证结果类
        /// </summary>
        public class ValidationResult
        {
            /// <summary>
            /// IsValid is set independently of ErrorMessages. Nothing in this class keeps the flag
            /// consistent with the list contents.
            /// </summary>
            public bool IsValid { get; set; }
            /// <summary>
            /// Both lists start empty, so a freshly created result reports no errors or warnings.
            /// </summary>
            public List<string> ErrorMessages { get; set; } = new List<string>();
            public List<string> WarningMessages { get; set; } = new List<string>();
            /// <summary>
            /// HasWarnings and HasErrors are recomputed from the lists on every access, so they
            /// follow later additions.
            /// </summary>
            public bool HasWarnings => WarningMessages.Any();
            public bool HasErrors => ErrorMessages.Any();
            
            /// <summary>
            /// There are three outcomes. Valid with no warnings gives the pass text. Valid with,
            /// say, 2 warnings gives the warning text with count 2. Any invalid result gives the
            /// error text with the error count, whatever warnings exist. An invalid result with an
            /// empty error list therefore reports 0 errors.
            /// </summary>
            public string GetSummary()
            {
                if (IsValid && !HasWarnings) return "配置验证通过";
                if (IsValid && HasWarnings)
                    return $"验证通过存在警告：{WarningMessages.Count}个";
                return $"验证通过存在失败：{ErrorMessages.Count}个错误";
            }

            public override string ToString()
            {
                // Returns the same one-line summary, so interpolating a ValidationResult prints
                // its summary and not its messages.
                return GetSummary();
            }
        }
    }
}
