/*
 * Applies pending override values to a profile's live settings. FixChangesSetup walks a fixed list
 * of paired properties. For each override that currently holds a value, it writes that value into
 * the matching setting; an override without a value leaves its setting as it is. The pairs cover
 * fiber perimeters and infill, inset counts, fiber infill patterns, the solid layer count, and the
 * brim, skirt and support switches. Once every pair is handled, it calls ResetChangesSetup.
 */
using System.Text.Json.Serialization;
using Aura2.Aura.Models.Enums;
using System.ComponentModel.DataAnnotations.Schema;

namespace Aura.Models.Entities
{
    public partial class Profile : ISetting
    {
        /// <summary>
        /// Virtual, so a derived profile can replace or extend how overrides are applied.
        /// </summary>
        public virtual void FixChangesSetup()
        {
            // The type pattern matches only a non-null bool, so an override of false is still
            // applied. For example, GenerateFiberPerimetersOver = false sets
            // GenerateFiberPerimeters to false, while null skips the assignment.
            if (GenerateFiberPerimetersOver is bool fiberPerimetersValue)
            {
                GenerateFiberPerimeters = fiberPerimetersValue;
            }
            if (GenerateFiberInfillOver is bool fiberInfillValue)
            {
                GenerateFiberInfill = fiberInfillValue;
            }
            // Inset counts follow the same rule: a set override of 0 replaces the current count
            // with 0.
            if (Inset0CountOver is int inset0Value)
            {
                Inset0Count = inset0Value;
            }
            if (InsetXPCountOver is int insetXPValue)
            {
                InsetXPCount = insetXPValue;
            }
            if (InsetFOuterCountOver is int insetFOuterValue)
            {
                InsetFOuterCount = insetFOuterValue;
            }
            if (InsetFInnerCountOver is int insetFInnerValue)
            {
                InsetFInnerCount = insetFInnerValue;
            }
            if (InsetXPOuterWithFiberCountOver is int insetXPOuterWithFValue)
            {
                InsetXPOuterWithFiberCount = insetXPOuterWithFValue;
            }
            if (InsetXPInnerWithFiberCountOver is int insetXPInnerWithFValue)
            {
                InsetXPInnerWithFiberCount = insetXPInnerWithFValue;
            }
            if (InfillPCellularFillDensityOver is int infillPCellularFillDensityValue)
            {
                InfillPCellularFillDensity = infillPCellularFillDensityValue;
            }
            // The fiber infill type is copied apart from the per-pattern values below. Each
            // pattern's density and angle overrides are therefore applied whether or not that
            // pattern is the selected type.
            if (InfillFTypeOver is FiberInfillType infillFTypeValue)
            {
                InfillFType = infillFTypeValue;
            }
            if (InfillFRhombicFillDensityOver is int fillDensityValue)
            {
                InfillFRhombicFillDensity = fillDensityValue;
            }
            // Rib angle overrides are copied as plain ints with no range check here.
            if (InfillFRhombicFirstRibAngleOver is int firstRibAngleValue)
            {
                InfillFRhombicFirstRibAngle = firstRibAngleValue;
            }
            if (InfillFRhombicSecondRibAngleOver is int secondRibAngleValue)
            {
                InfillFRhombicSecondRibAngle = secondRibAngleValue;
            }
            //Anisogrid
            if (InfillFAnisogridFillDensityOver is int anisogridFDOver)
            {
                InfillFAnisogridFillDensity = anisogridFDOver;
            }
            if (InfillFAnisogridFillAngleOver is int anisogridFAOver)
            {
                InfillFAnisogridFillAngle = anisogridFAOver;
            }
            if (InfillFAnisogridRibsAngleOver is int anisogridRAOver)
            {
                InfillFAnisogridRibsAngle = anisogridRAOver;
            }
            //Isogrid
            if (InfillFIsogridFillDensityOver is int isogridFDOver)
            {
                InfillFIsogridFillDensity = isogridFDOver;
            }
            if (InfillFIsogridFillAngleOver is int isogridFAOver)
            {
                InfillFIsogridFillAngle = isogridFAOver;
            }
            //Tetragrid
            if (InfillFTetragridFillDensityOver is int tetragridFDOver)
            {
                InfillFTetragridFillDensity = tetragridFDOver;
            }
            if (InfillFTetragridFillAngleOver is int tetragridFAOver)
            {
                InfillFTetragridFillAngle = tetragridFAOver;
            }
            if (InfillFTetragridRibsAngleOver is int tetragridRAOver)
            {
                InfillFTetragridRibsAngle = tetragridRAOver;
            }
            if (InfillFTetragridSideAngleOver is int tetragridSAOver)
            {
                InfillFTetragridSideAngle = tetragridSAOver;
            }
            //Solid
            if (InfillFSolidAngleListOver is string buffer && buffer != null)
            {
                InfillFSolidAngleList = InfillFSolidAngleListOver;
            }
            if (InfillSBottomTopLayerCountOver is int infillSBottomLCOV)
            {
                InfillSBottomTopLayerCount = infillSBottomLCOV;
            }
            if (GenerateBrimOver is bool genBrimOver)
            {
                GenerateBrim = genBrimOver;
            }
            if (GenerateSkirtOver is bool genSkirtOver)
            {
                GenerateSkirt = genSkirtOver;
            }
            if (GenerateSupportOver is bool genSupportOver)
            {
                GenerateSupport = genSupportOver;
            }
            // Called only after all pairs above have been copied, so the settings already hold the
            // applied overrides when it runs.
            ResetChangesSetup();
        }
    }
}
