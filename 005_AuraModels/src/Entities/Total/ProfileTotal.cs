/*
 * Works out, from a profile and the extruder and material assigned to each printed feature, the
 * per-feature widths (the EWUM values) and the filament and fiber feed per millimetre of travel.
 * Every public constructor passes the profile, or a mask or layup rule, to the base class and then
 * runs Calculate once. Calculate calls one method per feature. Each method reads base-class
 * settings, asks ExtrusionCalculator for a width and then for feed rates, and stores them in
 * protected-set properties. Support must be calculated after Inset0 because it reuses Inset0EWUM,
 * and the getters at the end pick the FL variant for layer 0.
 */
using System;

using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Aura2.Aura.Engine.Util;
using Aura.Models.Entities.Project;

namespace Aura.Models.Entities.Total
{
    /// <summary>
    /// All results are set during construction through Calculate, so read them only after
    /// construction has finished.
    /// </summary>
    public class ProfileTotal : ProfileTotalBase
    {
        #region NAV
        /// <summary>
        /// Leaves every calculated property at zero, since Calculate is not called on this path.
        /// </summary>
        protected ProfileTotal()
        { }


        /// <summary>
        /// Main constructor for ProfileTotal when there are no Material.
        /// </summary>
        /// <param name="profile"></param>
        public ProfileTotal(Profile profile, PrinterTotal printerTotal, SEMPlasticTotal inset0SEM, SEMPlasticTotal insetXPSEM , SEMPlasticTotal infillPSEM, SEMPlasticTotal infillPCellularSEM, SEMPlasticTotal supportSEM, SEMPlasticTotal supportInterfaceSEM, SEMPlasticTotal brimSEM, SEMPlasticTotal skirtSEM, SEMCompositeTotal insetXFSEM, SEMCompositeTotal infillFSEM) : base(profile, printerTotal)
        {
            // Calculate is virtual and runs inside the constructor, so an override in a derived
            // class executes before that derived class's own constructor body has run.
            Calculate(inset0SEM, insetXPSEM, infillPSEM, infillPCellularSEM, supportSEM, supportInterfaceSEM, brimSEM, skirtSEM, insetXFSEM, infillFSEM);
        }


        /// <summary>
        /// Takes the printer from the settings set but the profile from the separate argument, so a
        /// profile other than settingsSet.Profile can be combined with the set's extruder and
        /// material assignments.
        /// </summary>
        public ProfileTotal(SettingsSetTotal settingsSet, Profile profile) : base(profile, settingsSet.Printer)
        {
            // InfillPSolidSEM fills the solid plastic infill slot, while InfillFSEM is passed once
            // and later feeds both fiber infill methods.
            Calculate(settingsSet.Inset0SEM, settingsSet.InsetXPSEM, settingsSet.InfillPSolidSEM, settingsSet.InfillPCellularSEM, settingsSet.SupportSEM, settingsSet.SupportInterfaceSEM, settingsSet.BrimSEM, settingsSet.SkirtSEM, settingsSet.InsetXFSEM, settingsSet.InfillFSEM);
        }


        /// <summary>
        /// Constructor to apply Mask to default Profile.
        /// </summary>
        /// <param name="settingsSet"></param>
        /// <param name="mask"></param>
        public ProfileTotal(SettingsSetTotal settingsSet, MaskPart mask) : base(settingsSet.Profile, mask)
        {
            // Uses the same ten feature assignments as the other constructors; only what the base
            // class receives differs, here the set's own profile together with the mask.
            Calculate(settingsSet.Inset0SEM, settingsSet.InsetXPSEM, settingsSet.InfillPSolidSEM, settingsSet.InfillPCellularSEM, settingsSet.SupportSEM, settingsSet.SupportInterfaceSEM, settingsSet.BrimSEM, settingsSet.SkirtSEM, settingsSet.InsetXFSEM, settingsSet.InfillFSEM);
        }

        /// <summary>
        /// Constructor to apply LayupRule to default Profile.
        /// </summary>
        /// <param name="settingsSet"></param>
        /// <param name="layupRule"></param>
        public ProfileTotal(SettingsSetTotal settingsSet, LayupRule layupRule) : base(settingsSet.Profile, layupRule)
        {
            // Calculate runs after the base constructor has received the layup rule, so the
            // settings it reads reflect whatever the base did with that rule.
            Calculate(settingsSet.Inset0SEM, settingsSet.InsetXPSEM, settingsSet.InfillPSolidSEM, settingsSet.InfillPCellularSEM, settingsSet.SupportSEM, settingsSet.SupportInterfaceSEM, settingsSet.BrimSEM, settingsSet.SkirtSEM, settingsSet.InsetXFSEM, settingsSet.InfillFSEM);
        }

        #endregion

        #region Calculate
        /// <summary>
        /// Order matters: Inset0PlasticCalculate must come before SupportCalculate, which scales
        /// Inset0EWUM into SelfSupportDistanceUM, and swapping them would compute that distance
        /// from zero. The plastic inset and infill methods dereference their SEM arguments without
        /// a null check. Brim, skirt and support skip entirely when their Generate flag is off.
        /// </summary>
        protected virtual void Calculate(SEMPlasticTotal inset0SEM, SEMPlasticTotal insetXPSEM, SEMPlasticTotal infillPSEM, SEMPlasticTotal infillPCellularSEM, SEMPlasticTotal supportSEM, SEMPlasticTotal supportInterfaceSEM, SEMPlasticTotal brimSEM, SEMPlasticTotal skirtSEM, SEMCompositeTotal insetXFSEM, SEMCompositeTotal infillFSEM)
        {
            Inset0PlasticCalculate(inset0SEM);
            InsetXPlasticCalculate(insetXPSEM);
            InfillPlasticSolidCalculate(infillPSEM);
            InfillPlasticCellularCalculate(infillPCellularSEM);
            SupportCalculate(supportSEM, supportInterfaceSEM);
            BrimCalculate(brimSEM);
            SkirtCalculate(skirtSEM);

            // Fiber values are computed only when fiber perimeters or fiber infill are enabled;
            // otherwise every fiber property stays zero. Each fiber method also returns early when
            // the SEM, its material or its extruder is missing.
            if (GenerateFiberPerimeters || GenerateFiberInfill)
            {
                InsetFiberCalculate(insetXFSEM);
                InfillFiberCellularCalculate(infillFSEM);
                // Cellular and solid fiber infill share the same infillFSEM, so both use one
                // material and differ only in the width and fiber percentage settings they read.
                InfillFiberSolidCalculate(infillFSEM);
            }
            // With fiber perimeters on, InsetXPOuterWithFiberCount replaces InsetXPCount as the
            // loop count.
            LoopsCountForInsetXP = GenerateFiberPerimeters ? InsetXPOuterWithFiberCount : InsetXPCount;
        }

        #endregion

        #region Main Calculation parameters

        /// <summary>
        /// Set only by Calculate, so it stays zero on the parameterless constructor path.
        /// </summary>
        public int LoopsCountForInsetXP { get; private set; }

        #endregion


        #region Brim

        #region FDM Plastic

        public virtual int BrimEWUM { get; protected set; }
        public virtual double BrimExtrusionFilamentPerMM { get; protected set; }

        /// <summary>
        /// When GenerateBrim is false this returns before touching brimSEM, so a null brim
        /// assignment is tolerated and both brim values stay zero. Brim is always fed at
        /// FLThicknessUM, and the brim multiplier is multiplied into the material's own
        /// ExtrusionMultiplier.
        /// </summary>
        protected virtual void BrimCalculate(SEMPlasticTotal brimSEM)
        {
            if (!GenerateBrim) return;
            var extruder = brimSEM.Extruder;
            var material = brimSEM.Material;

            BrimEWUM = ExtrusionCalculator.GetEWPlasticUM(BrimEWCoeff, extruder.NozzleDiameter.ToUM());
            BrimExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * BrimExtrusionMultP, BrimEWUM);
        }

        #endregion

        #endregion Brim


        #region Infill Plastic Cellular

        public virtual int InfillPCellularEWUM { get; protected set; }

        public virtual double InfillPCellularExtrusionFilamentPerMM { get; protected set; }
        public virtual double InfillPCellularExtrusionFilamentPerMMFL { get; protected set; }
        /// <summary>
        /// The cellular feed divides the macro layer height by InfillRatioToMacro, so with a ratio
        /// of 2 each pass uses half the macro height. The FL feed reuses InfillPCellularEWUM rather
        /// than an FL-adjusted width, unlike solid infill and the insets.
        /// </summary>
        protected virtual void InfillPlasticCellularCalculate(SEMPlasticTotal infillPCellularSEM)
        {
            var extruder = infillPCellularSEM.Extruder;
            var material = infillPCellularSEM.Material;


            InfillPCellularEWUM = ExtrusionCalculator.GetEWPlasticUM(InfillPCellularEWCoeff, extruder.NozzleDiameter.ToUM());
            InfillPCellularExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeightUM / InfillRatioToMacro, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * InfillPCellularExtrusionMultP, InfillPCellularEWUM);
            InfillPCellularExtrusionFilamentPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, InfillPCellularEWUM);//Its ok we are using InfillPCellularEW as dependant.


        }


        #endregion Infill Plastic Cellular


        #region Infill Plastic Solid

        public virtual int InfillPSolidEWUM { get; protected set; }

        public virtual int InfillPSolidEWUMFL { get; protected set; }
        public virtual double InfillPSolidExtrusionFilamentPerMM { get; protected set; }
        public virtual double InfillPSolidExtrusionFilamentPerMMFL { get; protected set; }

        /// <summary>
        /// Solid infill derives a separate FL width from InfillPSolidEWUM through FLEWCoeff and
        /// feeds the FL layer at that width. The macro-layer feed uses the regular width, with
        /// InfillRatioToMacro as the divisor.
        /// </summary>
        protected virtual void InfillPlasticSolidCalculate(SEMPlasticTotal infillPSEM)
        {
            var extruder = infillPSEM.Extruder;
            var material = infillPSEM.Material;

            InfillPSolidEWUM = ExtrusionCalculator.GetEWPlasticUM(InfillPSolidEWCoeff, extruder.NozzleDiameter.ToUM());//not dependant since it can be less than MacroLayerThickness
            InfillPSolidEWUMFL = ExtrusionCalculator.GetEWUMFL(FLEWCoeff, InfillPSolidEWUM);

            InfillPSolidExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeight.ToUM() / InfillRatioToMacro, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * InfillPSolidExtrusionMultP, InfillPSolidEWUM);

            InfillPSolidExtrusionFilamentPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, InfillPSolidEWUMFL);
        }


        #endregion Infill Plastic Solid


        #region Infill Fiber Cellular

        public virtual int InfillFCellularEWUM { get; protected set; }

        public virtual double InfillFCellularExtrusionFilamentPerMM { get; protected set; }

        public virtual double InfillFCellularExtrusionFilamentPerMMFL { get; protected set; }

        public virtual double InfillFCellularExtrusionFiberPerMM { get; protected set; }

        /// <summary>
        /// A missing SEM, material or extruder returns early and leaves all four cellular fiber
        /// values unset, so they are zero after construction. The width ignores the nozzle:
        /// InfillFCellularEW is scaled by 1000 and truncated, so 1.2345 becomes 1234. Fiber feed
        /// per mm is the percentage divided by 100, so 50 gives 0.5.
        /// </summary>
        protected virtual void InfillFiberCellularCalculate(SEMCompositeTotal infillFSEM)
        {
            var material = infillFSEM?.Material;
            var extruder = infillFSEM?.Extruder;
            if (material == null || extruder == null) return;

            InfillFCellularEWUM = (int)(InfillFCellularEW * 1000.0);
            InfillFCellularExtrusionFiberPerMM = (InfillFCellularExtrusionFPercent / 100.0);

            // Uses the full macro layer height with no ratio divisor, unlike the plastic infill
            // paths. It also uses the composite material's own ExtrusionMultiplierP with no
            // per-feature multiplier.
            InfillFCellularExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(MacroLayerHeightUM, material.FiberDiameter.ToUM(), material.PlasticDiameter.ToUM(), material.ExtrusionMultiplierP, InfillFCellularEWUM);
            // The 1.35 factor is applied after the calculator returns, so a plain FL-thickness
            // result of 0.040 becomes 0.054.
            InfillFCellularExtrusionFilamentPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(FLThicknessUM, material.FiberDiameter.ToUM(), material.PlasticDiameter.ToUM(), material.ExtrusionMultiplierP, InfillFCellularEWUM) * 1.35; // Additional plastic for better adhesion
        }


        #endregion Infill Fiber Cellular


        #region Infill Fiber Solid

        public virtual int InfillFSolidEWUM { get; protected set; }

        public virtual double InfillFSolidExtrusionFilamentPerMM { get; protected set; }

        public virtual double InfillFSolidExtrusionFilamentPerMMFL { get; protected set; }

        public virtual double InfillFSolidExtrusionFiberPerMM { get; protected set; }

        /// <summary>
        /// Mirrors the cellular fiber method but reads the solid width and percentage settings. The
        /// same truncation applies, so an InfillFSolidEW of 0.5 gives 500.
        /// </summary>
        protected virtual void InfillFiberSolidCalculate(SEMCompositeTotal infillFSEM)
        {
            var material = infillFSEM?.Material;
            var extruder = infillFSEM?.Extruder;
            if (material == null || extruder == null) return;

            InfillFSolidEWUM = (int)(InfillFSolidEW * 1000.0);
            InfillFSolidExtrusionFiberPerMM = (InfillFSolidExtrusionFPercent / 100.0);

            InfillFSolidExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(MacroLayerHeightUM, material.FiberDiameter.ToUM(), material.PlasticDiameter.ToUM(), material.ExtrusionMultiplierP, InfillFSolidEWUM);
            InfillFSolidExtrusionFilamentPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(FLThicknessUM, material.FiberDiameter.ToUM(), material.PlasticDiameter.ToUM(), material.ExtrusionMultiplierP, InfillFSolidEWUM) * 1.35; // Additional plastic for better adhesion
        }

        #endregion Infill Fiber Solid


        #region Inset0 Plastic

        public virtual int Inset0EWUM { get; protected set; }

        public virtual int Inset0EWUMFL { get; protected set; }
        public virtual double Inset0ExtrusionFilamentPerMM { get; protected set; }

        public virtual double Inset0ExtrusionFilamentNoSolidPerMMFL { get; protected set; }

        public virtual double Inset0ExtrusionFilamentPerMMFL { get; protected set; }

        /// <summary>
        /// Produces a regular width and an FL width derived from it through FLEWCoeff, then three
        /// feeds. The macro-layer feed is divided by Inset0RatioToMacro. The two FL-thickness feeds
        /// differ only in width: the NoSolid one uses Inset0EWUM and the other uses Inset0EWUMFL.
        /// </summary>
        protected virtual void Inset0PlasticCalculate(SEMPlasticTotal inset0SEM)
        {
            var extruder = inset0SEM.Extruder;
            var material = inset0SEM.Material;

            Inset0EWUM = ExtrusionCalculator.GetEWPlasticUM(Inset0EWCoeff, extruder.NozzleDiameter.ToUM());
            Inset0EWUMFL = ExtrusionCalculator.GetEWUMFL(FLEWCoeff, Inset0EWUM);

            Inset0ExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeight.ToUM() / Inset0RatioToMacro, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * Inset0ExtrusionMultP, Inset0EWUM);
            Inset0ExtrusionFilamentNoSolidPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, Inset0EWUM);
            Inset0ExtrusionFilamentPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, Inset0EWUMFL);

        }



        #endregion Inset0 Plastic


        #region InsetXF

        public virtual int InsetXFEWUM { get; protected set; }

        public virtual double InsetXFExtrusionFilamentPerMM { get; protected set; }
        public virtual double InsetXFExtrusionFilamentPerMMFL { get; protected set; }
        public virtual double InsetXFExtrusionFiberPerMM { get; protected set; }

        /// <summary>
        /// Uses the same early return and truncating width scale as the fiber infill methods. The
        /// FL feed here is also rounded to three decimals, so 0.12345 becomes 0.123; the fiber
        /// infill FL feeds are not rounded.
        /// </summary>
        protected virtual void InsetFiberCalculate(SEMCompositeTotal insetXFSEM)
        {
            var material = insetXFSEM?.Material;
            var extruder = insetXFSEM?.Extruder;
            if (material == null || extruder == null) return;

            InsetXFEWUM = (int)(InsetXFEW * 1000.0);
            InsetXFExtrusionFiberPerMM = (InsetXFExtrusionFPercent / 100.0);

            InsetXFExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(MacroLayerHeightUM, material.FiberDiameter.ToUM(), material.PlasticDiameter.ToUM(), material.ExtrusionMultiplierP, InsetXFEWUM);
            InsetXFExtrusionFilamentPerMMFL = Math.Round(ExtrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(FLThicknessUM, material.FiberDiameter.ToUM(), material.PlasticDiameter.ToUM(), material.ExtrusionMultiplierP, InsetXFEWUM) * 1.35, 3); // Additional plastic for better adhesion
        }


        #endregion InsetXF

        #region InsetXP

        public virtual int InsetXPEWUM { get; protected set; }

        public virtual int InsetXPEWUMFL { get; protected set; }
        public virtual double InsetXPExtrusionFilamentPerMM { get; protected set; }
        public virtual double InsetXPExtrusionFilamentPerMMFL { get; protected set; }
        public virtual double InsetXPExtrusionFilamentNoSolidPerMMFL { get; protected set; }

        /// <summary>
        /// Follows the Inset0 pattern with the InsetXP coefficient, multiplier and
        /// InsetXPRatioToMacro, giving one regular width, one FL width and three feeds.
        /// </summary>
        protected virtual void InsetXPlasticCalculate(SEMPlasticTotal insetXPSEM)
        {
            var extruder = insetXPSEM.Extruder;
            var material = insetXPSEM.Material;

            InsetXPEWUM = ExtrusionCalculator.GetEWPlasticUM(InsetXPEWCoeff, extruder.NozzleDiameter.ToUM());
            InsetXPEWUMFL = ExtrusionCalculator.GetEWUMFL(FLEWCoeff, InsetXPEWUM);

            InsetXPExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeight.ToUM() / InsetXPRatioToMacro, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * InsetXPExtrusionMultP, InsetXPEWUM);

            InsetXPExtrusionFilamentNoSolidPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, InsetXPEWUM);
            InsetXPExtrusionFilamentPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, InsetXPEWUMFL);
        }


        #endregion InsetXP

        #region Skirt


        #region Plastic

        public virtual int SkirtEWUM { get; protected set; }
        public virtual double SkirtExtrusionFilamentPerMM { get; protected set; }

        /// <summary>
        /// Skipped entirely when GenerateSkirt is false, so skirtSEM may then be null. The width
        /// uses the fixed coefficient 1.35 where other features pass a profile coefficient, and the
        /// feed always uses FLThicknessUM.
        /// </summary>
        protected virtual void SkirtCalculate(SEMPlasticTotal skirtSEM)
        {
            if (!GenerateSkirt) return;
            var extruder = skirtSEM.Extruder;
            var material = skirtSEM.Material;

            SkirtEWUM = ExtrusionCalculator.GetEWPlasticUM(1.35, extruder.NozzleDiameter.ToUM());
            SkirtExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * SkirtExtrusionMultP, SkirtEWUM);
        }
        #endregion Plastic

        #endregion Skirt


        #region Support

        #region General
        public virtual int SelfSupportDistanceUM { get; protected set; }
        #endregion General

        #region FDM Plastic

        public virtual int SupportEWUMRegular { get; protected set; }
        public virtual int SupportEWUMInterface { get; protected set; }
        public virtual int SupportEWUMFL { get; protected set; }
        public virtual double SupportExtrusionFilamentThinPerMM { get; protected set; }
        public virtual double SupportExtrusionFilamentThickPerMM { get; protected set; }
        public virtual double SupportExtrusionFilamentInterfacePerMM { get; protected set; }
        public virtual double SupportExtrusionFilamentPerMMFL { get; protected set; }//we use layer height but same as floor layer

        /// <summary>
        /// SelfSupportDistanceUM is set before the GenerateSupport check, so it is always computed.
        /// The coefficient is clamped to 0..1, multiplied by Inset0EWUM and rounded half to even.
        /// For example, 0.5 with a width of 405 gives 202.5, which rounds to 202; a coefficient of
        /// 1.3 is clamped to 1 and gives the full width.
        /// </summary>
        protected virtual void SupportCalculate(SEMPlasticTotal supportSEM, SEMPlasticTotal supportInterfaceSEM)
        {
            // self support distance
            var dist = Math.Clamp(SelfSupportDistanceCoeff, 0.0, 1.0);
            SelfSupportDistanceUM = (int)Math.Round(dist * Inset0EWUM, MidpointRounding.ToEven);

            // With support off, neither support SEM argument is read, and all support widths and
            // feeds stay zero.
            if (!GenerateSupport) return;
            var extruder = supportSEM.Extruder;
            var material = supportSEM.Material;
            var extruderInterface = supportInterfaceSEM.Extruder;
            var materialInterface = supportInterfaceSEM.Material;

            // Regular and interface widths can come from different extruders, and the FL width is
            // derived from the regular one.
            SupportEWUMRegular = ExtrusionCalculator.GetEWPlasticUM(SupportEWCoeff, extruder.NozzleDiameter.ToUM());
            SupportEWUMInterface = ExtrusionCalculator.GetEWPlasticUM(SupportInterfaceEWCoeff, extruderInterface.NozzleDiameter.ToUM());
            SupportEWUMFL = ExtrusionCalculator.GetEWUMFL(FLEWCoeff, SupportEWUMRegular);

            SupportExtrusionFilamentPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, SupportEWUMFL);
            // Thin and interface feeds divide the macro height by Inset0RatioToMacro, while the
            // thick feed uses SupportThickRatioToMacro. Only the interface feed uses the interface
            // material's diameter and multiplier; all other support feeds use the regular support
            // material.
            SupportExtrusionFilamentThinPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeight.ToUM() / Inset0RatioToMacro, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * SupportExtrusionMultP, SupportEWUMRegular);
            SupportExtrusionFilamentThickPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeight.ToUM() / SupportThickRatioToMacro, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * SupportExtrusionMultP, SupportEWUMRegular);
            SupportExtrusionFilamentInterfacePerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeight.ToUM() / Inset0RatioToMacro, materialInterface.FilamentDiameter.ToUM(), materialInterface.ExtrusionMultiplier * SupportInterfaceExtrusionMultrP, SupportEWUMInterface);
        }

        #endregion FDM Plastic
        #endregion Support


        #region Getters

        /// <summary>
        /// Layer 0 gets the FL width only when InfillSBottomTopLayerCount is positive. With zero
        /// bottom/top layers, on any other layer, or with a negative index, the regular width is
        /// returned.
        /// </summary>
        public virtual int GetEWUMInset0(int layerIndex)
        {
            if (layerIndex == 0 && InfillSBottomTopLayerCount > 0) return Inset0EWUMFL;
            return Inset0EWUM;
        }

        /// <summary>
        /// Applies the same layer-0 rule as GetEWUMInset0, to the InsetXP widths.
        /// </summary>
        public virtual int GetInsetXPlasticEWUM(int layerIndex)
        {
            return layerIndex == 0 && InfillSBottomTopLayerCount > 0 ? InsetXPEWUMFL : InsetXPEWUM;
        }

        /// <summary>
        /// With a top interface the base fill angle is returned unchanged; without one it is turned
        /// by 90, so 45 becomes 135. The result is not wrapped, so 300 becomes 390.
        /// </summary>
        public virtual double GetOverhangInfillAngle()
        {
            if (GenerateSupportTopInterface)
            {
                return ClassicSupportBaseFillAngle;
            }

            return ClassicSupportBaseFillAngle + 90;
        }

        //FL infill if Bottom Top Layers
        public virtual int GetInfillPSolidEWUM(int layerIndex)
        {
            // Returns the same FL width that InfillPSolidExtrusionFilamentPerMMFL was computed
            // from, so the layer-0 width and feed match.
            if (layerIndex == 0 && InfillSBottomTopLayerCount > 0) return InfillPSolidEWUMFL;
            return InfillPSolidEWUM;
        }



        #endregion Getters
    }
}
