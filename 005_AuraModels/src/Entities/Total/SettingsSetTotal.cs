/*
 * Holds one complete set of print settings: a printer, a profile, eight plastic semantic material
 * entries and two composite ones. All properties are getters assigned only in constructors. The
 * two derived constructors copy every reference from an existing set and build only a new
 * ProfileTotal, so derived sets share their printer and SEM objects with the source.
 * GetPlasticSEMs and GetCompositeSEMs reduce the slot-bound entries to one per slot index.
 * GetSizesByEntityTypes reads widths and heights from Profile, plus InsetXFSEM's material, to give
 * each entity type its sizes.
 */
using Aura.Models.Entities.Project;
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Entities.Total
{
    /// <summary>
    /// Every property is virtual and the parameterless constructor is protected, as the EF-only
    /// note on that constructor expects; that constructor leaves every property null.
    /// </summary>
    public class SettingsSetTotal
    {
        #region Properties

        /// <summary>
        /// Printer settings
        /// </summary>
        public virtual PrinterTotal Printer { get; }

        /// <summary>
        /// Inset0 semantical material settings connected to profile
        /// </summary>
        public virtual SEMPlasticTotal Inset0SEM { get; }

        /// <summary>
        /// InsetXP semantical material settings connected to profile
        /// </summary>
        public virtual SEMPlasticTotal InsetXPSEM { get; }

        /// <summary>
        /// InfillPSolid semantical material settings connected to profile
        /// </summary>
        public virtual SEMPlasticTotal InfillPSolidSEM { get; }

        /// <summary>
        /// InfillPCellular semantical material settings connected to profile
        /// </summary>
        public virtual SEMPlasticTotal InfillPCellularSEM { get; }

        /// <summary>
        /// Support semantical material settings connected to profile
        /// </summary>
        public virtual SEMPlasticTotal SupportSEM { get; }

        /// <summary>
        /// Support interface semantical material settings connected to profile
        /// </summary>
        public virtual SEMPlasticTotal SupportInterfaceSEM { get; }

        /// <summary>
        /// Brim semantical material settings connected to profile
        /// </summary>
        public virtual SEMPlasticTotal BrimSEM { get; }

        /// <summary>
        /// Skirt semantical material settings connected to profile
        /// </summary>
        public virtual SEMPlasticTotal SkirtSEM { get; }

        /// <summary>
        /// InsetXF semantical material settings connected to profile
        /// </summary>
        public virtual SEMCompositeTotal InsetXFSEM { get; }

        /// <summary>
        /// InfillF semantical material settings connected to profile
        /// </summary>
        public virtual SEMCompositeTotal InfillFSEM { get; }

        #endregion

        #region Inherited properties
        

        /// <summary>
        /// Profile is the only member that differs between a set and the sets derived from it; the
        /// other constructors either take it as given or build a new one.
        /// </summary>
        public virtual ProfileTotal Profile { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates empty object (ONLY FOR EF)
        /// </summary>
        protected SettingsSetTotal() { }

        /// <summary>
        /// Creates new object
        /// </summary>
        public SettingsSetTotal(PrinterTotal printer, 
        ProfileTotal profile, 
        SEMPlasticTotal inset0SEM, 
        SEMPlasticTotal insetXpsem, 
        SEMPlasticTotal infillPSolidSEM, 
        SEMPlasticTotal infillPCellularSEM, 
        SEMPlasticTotal supportSEM, 
        SEMPlasticTotal supportInterfaceSEM, 
        SEMPlasticTotal brimSEM, 
        SEMPlasticTotal skirtSEM, 
        SEMCompositeTotal insetXfsem, 
        SEMCompositeTotal infillFsem)
        {
            // References are stored exactly as passed, with no null checks. The two composite SEMs
            // may be null; GetCompositeSEMs and the FIBER_PREPARATION entry of
            // GetSizesByEntityTypes allow for that, while the plastic SEMs are dereferenced
            // without checks.
            this.Printer = printer;
            this.Profile = profile;
            this.Inset0SEM = inset0SEM;
            this.InsetXPSEM = insetXpsem;
            this.InfillPSolidSEM = infillPSolidSEM;
            this.InfillPCellularSEM = infillPCellularSEM;
            this.SupportSEM = supportSEM;
            this.SupportInterfaceSEM = supportInterfaceSEM;
            this.BrimSEM = brimSEM;
            this.SkirtSEM = skirtSEM;
            this.InsetXFSEM = insetXfsem;
            this.InfillFSEM = infillFsem;
        }

        /// <summary>
        /// Create new
        /// </summary>
        public SettingsSetTotal(SettingsSetTotal settingsSet, LayupRule layupRule)
        {
            // Printer and every SEM are shared with settingsSet, not cloned, so a change made
            // through one of those objects shows up in both sets.
            Printer = settingsSet.Printer;
            // The new profile is built from the source settingsSet, not from this half-built
            // object, combined with the given layup rule.
            Profile = new ProfileTotal(settingsSet, layupRule);
            Inset0SEM = settingsSet.Inset0SEM;
            InsetXPSEM = settingsSet.InsetXPSEM;
            InfillPSolidSEM = settingsSet.InfillPSolidSEM;
            InfillPCellularSEM = settingsSet.InfillPCellularSEM;
            SupportSEM = settingsSet.SupportSEM;
            SupportInterfaceSEM = settingsSet.SupportInterfaceSEM;
            BrimSEM = settingsSet.BrimSEM;
            SkirtSEM = settingsSet.SkirtSEM;
            InsetXFSEM = settingsSet.InsetXFSEM;
            InfillFSEM = settingsSet.InfillFSEM;
        }

        /// <summary>
        /// Create new by MaskPart
        /// </summary>
        public SettingsSetTotal(SettingsSetTotal settingsSet, MaskPart maskPart)
        {
            // Apart from the profile, this works like the LayupRule overload: every other
            // reference is shared with settingsSet.
            Printer = settingsSet.Printer;
            // The profile is derived from the source set and the mask part, so one base set can
            // yield a differently profiled set for each MaskPart.
            Profile = new ProfileTotal(settingsSet, maskPart);
            Inset0SEM = settingsSet.Inset0SEM;
            InsetXPSEM = settingsSet.InsetXPSEM;
            InfillPSolidSEM = settingsSet.InfillPSolidSEM;
            InfillPCellularSEM = settingsSet.InfillPCellularSEM;
            SupportSEM = settingsSet.SupportSEM;
            SupportInterfaceSEM = settingsSet.SupportInterfaceSEM;
            BrimSEM = settingsSet.BrimSEM;
            SkirtSEM = settingsSet.SkirtSEM;
            InsetXFSEM = settingsSet.InsetXFSEM;
            InfillFSEM = settingsSet.InfillFSEM;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets unique list of plastic SEMs
        /// </summary>
        public virtual List<SEMPlasticTotal> GetPlasticSEMs()
        {
            // The list is built anew on each call, so callers may change it without affecting this
            // set.
            List<SEMPlasticTotal> lst = new List<SEMPlasticTotal>();

            //Check if SEM was added to the list already
            bool HasSEM(ISEMTotal sem) => lst.Where(b => b.Slot.Index == sem.Slot.Index).Count() > 0;

            // The order of these checks fixes both the output order and which entry wins a shared
            // slot. For example, if Inset0SEM, SupportSEM and BrimSEM all use slot index 1, only
            // Inset0SEM is returned for that slot. None of the eight may be null: HasSEM reads
            // Slot on the candidate and on the stored entries, so a null one throws
            // NullReferenceException once the list is non-empty.
            if (!HasSEM(Inset0SEM)) lst.Add(Inset0SEM);
            if (!HasSEM(InsetXPSEM)) lst.Add(InsetXPSEM);
            if (!HasSEM(InfillPSolidSEM)) lst.Add(InfillPSolidSEM);
            if (!HasSEM(InfillPCellularSEM)) lst.Add(InfillPCellularSEM);
            if (!HasSEM(SupportSEM)) lst.Add(SupportSEM);
            if (!HasSEM(SupportInterfaceSEM)) lst.Add(SupportInterfaceSEM);
            if (!HasSEM(BrimSEM)) lst.Add(BrimSEM);
            if (!HasSEM(SkirtSEM)) lst.Add(SkirtSEM);

            // The result holds one to eight entries, one for each distinct slot index in use.
            return lst;
        }

        /// <summary>
        /// Gets unique list of composite SEMs
        /// </summary>
        public virtual List<SEMCompositeTotal> GetCompositeSEMs()
        {
            // Uses the same slot-index rule as GetPlasticSEMs, applied to the composite entries
            // only.
            List<SEMCompositeTotal> lst = new List<SEMCompositeTotal>();

            //Check if SEM was added to the list already
            bool HasSEM(SEMCompositeTotal sem) => lst.Where(b => b.Slot.Index == sem.Slot.Index).Count() > 0;

            // Each composite entry is checked for null before HasSEM reads its Slot, so a set
            // without composites returns an empty list. If both entries share a slot index, only
            // InsetXFSEM is kept.
            if ((InsetXFSEM != null) && !HasSEM(InsetXFSEM)) lst.Add(InsetXFSEM);
            if ((InfillFSEM != null) && !HasSEM(InfillFSEM)) lst.Add(InfillFSEM);

            // The list holds zero, one or two entries.
            return lst;
        }

        /// <summary>
        /// Gets a dictionary of sizes by entity type keys <see cref="EntityType"/>
        /// </summary>
        public virtual Dictionary<EntityType, Aura2.Aura.Models.Entities.PrintData.EntityTypeSize> GetSizesByEntityTypes()
        {
            // A new dictionary is built on each call from the current Profile values. Each
            // EntityTypeSize gets four values: FLThickness, a first-layer width, a regular height
            // and a regular width. Widths are divided by 1000d so the division stays floating
            // point; a width of 450 becomes 0.45. Heights are MacroLayerHeight over the entity's
            // ratio: 0.6 with a ratio of 3 gives 0.2. BRIM and SKIRT get 0 for the regular height
            // and width. INSET_XF and INFILL_FIBER use MacroLayerHeight undivided.
            // FIBER_PREPARATION falls back to all zeros when InsetXFSEM is null. Each key may
            // appear only once, since the collection initializer throws ArgumentException on a
            // duplicate key.
            return new Dictionary<EntityType, Aura2.Aura.Models.Entities.PrintData.EntityTypeSize>() {
                {EntityType.Inset0PSolid
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(
                  Profile.FLThickness
                  ,Profile.Inset0EWUMFL/1000d
                  ,(Profile.MacroLayerHeight)/Profile.Inset0RatioToMacro
                  ,Profile.Inset0EWUM/1000d)}
                ,{EntityType.Inset0PCellular
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(
                  Profile.FLThickness
                  ,Profile.Inset0EWUMFL/1000d
                  ,(Profile.MacroLayerHeight)/Profile.Inset0RatioToMacro
                  ,Profile.Inset0EWUM/1000d)}
                ,{EntityType.Inset0PSupport
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(
                  Profile.FLThickness
                  ,Profile.Inset0EWUMFL/1000d
                  ,(Profile.MacroLayerHeight)/Profile.Inset0RatioToMacro
                  ,Profile.Inset0EWUM/1000d)}
                ,{EntityType.INSET0
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(
                  Profile.FLThickness
                  ,Profile.Inset0EWUMFL/1000d
                  ,(Profile.MacroLayerHeight)/Profile.Inset0RatioToMacro
                  ,Profile.Inset0EWUM/1000d)}
                ,{EntityType.INSET_XP
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(Profile.FLThickness
                  ,Profile.InsetXPEWUMFL/1000d
                  ,(Profile.MacroLayerHeight)/Profile.InsetXPRatioToMacro
                  ,Profile.InsetXPEWUM/1000d)}
                ,{EntityType.INFILL_SOLID_P
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(Profile.FLThickness
                  ,Profile.InfillPSolidEWUMFL/1000d
                  ,(Profile.MacroLayerHeight)/Profile.InfillRatioToMacro
                  ,Profile.InfillPSolidEWUM/1000d)}
                ,{EntityType.INFILL_CELLULAR_P
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(Profile.FLThickness
                  ,Profile.InfillPSolidEWUMFL/1000d
                  ,(Profile.MacroLayerHeight)/Profile.InfillRatioToMacro
                  ,Profile.InfillPSolidEWUM/1000d)}
                ,{EntityType.SupportP
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(Profile.FLThickness
                  ,Profile.InfillPCellularEWUM/1000d
                  ,(Profile.MacroLayerHeight)/Profile.InfillRatioToMacro
                  ,Profile.InfillPCellularEWUM/1000d)}
                ,{EntityType.SUPPORT_THICK
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(Profile.FLThickness
                  ,Profile.SupportEWUMFL/1000d,
                  (Profile.MacroLayerHeight)/Profile.SupportThickRatioToMacro
                  ,Profile.SupportEWUMRegular/1000d)}
                ,{EntityType.SUPPORT_THIN
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(Profile.FLThickness
                  ,Profile.SupportEWUMFL/1000d
                  ,(Profile.MacroLayerHeight)/Profile.Inset0RatioToMacro
                  ,Profile.SupportEWUMRegular/1000d)}
                ,{EntityType.SUPPORT_INTERFACE
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(Profile.FLThickness
                  ,Profile.SupportEWUMFL/1000d
                  ,(Profile.MacroLayerHeight)/Profile.Inset0RatioToMacro
                  ,Profile.SupportEWUMInterface/1000d)}
                ,{EntityType.BRIM
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(Profile.FLThickness
                  ,Profile.BrimEWUM/1000d
                  ,0
                  ,0)}
                ,{EntityType.SKIRT
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(Profile.FLThickness
                  ,Profile.SkirtEWUM/1000d
                  ,0
                  ,0)}
                ,{EntityType.INSET_XF
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(Profile.FLThickness,
                 Profile.InsetXFEWUM/1000d,
                (Profile.MacroLayerHeight)
                ,Profile.InsetXFEWUM/1000d)}
                ,{EntityType.FIBER_PREPARATION 
                ,InsetXFSEM != null ? new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(InsetXFSEM.Material.PrimingLineHeight
                  ,Profile.InsetXFEWUM/1000d
                  ,0
                  ,0) : new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(0
                  ,0
                  ,0
                  ,0)}
                ,{EntityType.INFILL_FIBER
                ,new Aura2.Aura.Models.Entities.PrintData.EntityTypeSize(
                  Profile.FLThickness
                  ,Profile.InfillFSolidEWUM/1000d
                  ,(Profile.MacroLayerHeight)
                  ,Profile.InfillFSolidEWUM/1000d)}
            };
        }
    }
    #endregion
}
