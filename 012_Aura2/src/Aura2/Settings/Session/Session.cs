/*
 * Builds a print session's runtime settings from a saved session memento. The constructor first
 * turns the memento's material and extruder pairings into shared material objects and extruder
 * objects. It then asks the factory for each settings group, passing in the extruders and any
 * earlier-built groups that later ones depend on. Once built, the object is only read through
 * ISession. Its layup queries fall back to the global fiber settings when no rule is given, and
 * the region lookup picks the support region that applies at a given height.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Settings.Entities;
using Aura2.Settings.Entities.Brim;
using Aura2.Settings.Entities.Inset;
using Aura2.Settings.Entities.Infill;
using Aura2.Settings.Entities.Overhang;
using Aura2.Settings.Entities.Skirt;
using Aura2.Settings.Entities.Support;
using Aura2.Settings.LayupData;
using Aura2.Settings.Material;
using Aura2.Settings.Memento;
using Aura2.Settings.Printer;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Session
{

#nullable enable

    public sealed class Session : ISession
    {
        // ISession
        public ISessionMemento SessionMemento { get; private set; } = null!;
        public IHolder Holder { get; private set; } = null!;
        public IGlobalSettings GlobalSettings { get; private set; } = null!;
        public IBrimSettings BrimSettings { get; private set; } = null!;
        public IInfillSettings InfillSettings { get; private set; } = null!;
        public IOverhangInfillSettings OverhangInfillSettings { get; private set; } = null!;
        public IOverhangInsetSettings OverhangInsetSettings { get; private set; } = null!;
        public IInfillPlasticSolidSettings InfillPlasticSolidSettings { get; private set; } = null!;
        public IInfillPlasticCellularSettings InfillPlasticCellularSettings { get; private set; } = null!;
        public IInfillFiberSettings InfillFiberSettingsGlobal { get; private set; } = null!;
        public IInfillFiberSettingsBase? InfillFiberSolidSettings { get; private set; }
        public IInfillFiberSettingsBase? InfillFiberCellularSettings { get; private set; }
        public IInsetSettings InsetSettings { get; private set; } = null!;
        public IInset0PlasticSettings Inset0PlasticSettings { get; private set; } = null!;
        public IInsetXPlasticSettings InsetXPlasticSettings { get; private set; } = null!;
        public IInsetFiberSettings InsetFiberSettings { get; private set; } = null!;
        public ISkirtSettings SkirtSettings { get; private set; } = null!;
        public ISupportCalculatedSettings SupportCalculatedSettings { get; private set; } = null!;
        /// <summary>
        /// Get-only, so it can only be assigned in the constructor; the null! initializer is
        /// replaced there only when a factory is supplied.
        /// </summary>
        public List<IExtruderP> ExtruderPs { get; } = null!;
        public List<IExtruderPF> ExtruderPFs { get; } = null!;

        public Session(
            ISessionMemento memento
            , IExtrusionCalculator calculator
            , ISettingsFactory factory)
        {
            // Without a factory the constructor returns at once, and every property keeps its
            // default value.
            if (factory is null)
                return;
            this.SessionMemento = memento;
            this.Holder = factory.GetHolder();

            this.ExtruderPs = new List<IExtruderP>();
            
            // Plastic materials come from both plastic-only and plastic-fiber pairings, so both
            // sources are gathered before building anything.
            var extruderPs1 = memento.ExtruderPMaterials!.Select(o => o.MaterialP);
            var extruderPs2 = memento.ExtruderPFMaterials!.Select(o => o.MaterialP);         
            // Union plus MaterialPComparer removes duplicates, so the factory builds one
            // IMaterialP per material, and every extruder using that material shares it.
            var mementosP = extruderPs1.Union(extruderPs2).Distinct(new MaterialPComparer());
            
            // Entries are added under the memento but later found by memento Id through Single,
            // which throws unless exactly one key has that Id.
            var extruderMaterialsP = new Dictionary<MaterialPMemento, IMaterialP>();
            foreach (var mP in mementosP)
            {
                var materialP = factory.GetMaterialP(mP!);            
                extruderMaterialsP.Add(mP!, materialP);
            }
            
            foreach (var extruder in memento.ExtruderPMaterials!)
            {                                                                                   
                // Matches the pairing to the printer's extruder by Id; SingleOrDefault yields null
                // if the printer has no such extruder and throws if two share the Id, and a null
                // is still passed to the factory.
                var extruderMemento = (from um in this.Holder.Printer.ExtruderPs
                                        where um.Id == extruder.ExtruderPId
                                        select um).SingleOrDefault();
               
                // Reuses the shared material built above rather than asking the factory for a new
                // one.
                KeyValuePair<MaterialPMemento,IMaterialP> materialP = extruderMaterialsP.Single(i=>i.Key.Id==extruder.MaterialP.Id);                    
                IMaterialP material  = materialP.Value;
                
                IExtruderP extruderP = factory.GetExtruderP(material, extruderMemento!);
                this.ExtruderPs.Add(extruderP);
                
            }

            this.ExtruderPFs = new List<IExtruderPF>();

            var extruderPFs1 = memento.ExtruderPFMaterials!.Select(o => o.MaterialF);
           
            var mementosF = extruderPFs1.Distinct(new MaterialFComparer());

            var extruderMaterialsF = new Dictionary<IMaterialFMemento,IMaterialF>();
            // Fiber extruders are built only when TrueAny reports fiber materials; otherwise
            // ExtruderPFs stays empty and every fiber extruder lookup returns null.
            if (mementosF.TrueAny())
            {
                foreach (var mF in mementosF)
                {
                    var materialF = factory.GetMaterialF(mF!);
                    extruderMaterialsF.Add(mF!, materialF);
                }

                foreach (var extruderPF in memento.ExtruderPFMaterials!)
                {
                    var extruderPFMemento = (from um in this.Holder.Printer.ExtruderPFs
                                           where um.Id == extruderPF.ExtruderPFId
                                           select um).SingleOrDefault();

                    // The plastic half of a fiber extruder comes from the same plastic dictionary,
                    // so a material also used by a plastic-only extruder is the same object.
                    KeyValuePair<MaterialPMemento,IMaterialP> first = extruderMaterialsP.Single(i=>i.Key.Id==extruderPF.MaterialP.Id);                    
                    var materialP = first.Value;
                    
                    KeyValuePair<IMaterialFMemento,IMaterialF> second = extruderMaterialsF.Single(i=>i.Key.Id==extruderPF.MaterialF.Id);                    
                    var materialF = second.Value;
                    
                    IExtruderPF extruderPF1 = factory.GetExtruderPF(materialP, materialF, extruderPFMemento);
                    ExtruderPFs.Add(extruderPF1);
                }
            }           
            
            // Order matters from here on: both extruder lists must be filled before GetExtruderP
            // or GetExtruderPF runs. InfillSettings must exist before the two infill plastic
            // groups, and InsetSettings and Inset0PlasticSettings must exist before the support
            // and inset-X groups that take them.
            this.GlobalSettings = factory.GetGlobalSettings(memento);
            this.InfillSettings = factory.GetInfillSettings(
                memento
                , GetExtruderP(memento.Infill!.PrimaryExtruderP)!
                , calculator);
            this.BrimSettings = factory.GetBrimSettings(memento);
            this.InfillPlasticSolidSettings = factory.GetInfillPlasticSolidSettings(
                memento
                , GetExtruderP(memento.InfillPlasticSolid!.PrimaryExtruderP)
                , calculator
                , this.InfillSettings);
            this.InfillPlasticCellularSettings = factory.GetInfillPlasticCellularSettings(
                memento
                , GetExtruderP(memento.InfillPlasticCellular!.PrimaryExtruderP)
                , calculator
                , this.InfillSettings);
            this.InsetFiberSettings = factory.GetInsetFiberSettings(
                memento
                , GetExtruderPF(memento.InsetFiber!.PrimaryExtruderPF));
            // The fiber solid and cellular groups get no extruder, only the memento and
            // calculator, and may be null.
            this.InfillFiberSolidSettings = factory.GetInfillFiberSolidSettings(
                memento
                , calculator);
            this.InfillFiberCellularSettings = factory.GetInfillFiberCellularSettings(
                memento
                , calculator);
            this.InsetSettings = factory.GetInsetSettings();
            this.OverhangInfillSettings = factory.GetOverhangInfillSettings(
                memento
                , GetExtruderP(memento.OverhangInfill!.PrimaryExtruderP)
                , calculator);
            this.OverhangInsetSettings = factory.GetOverhangInsetSettings(
                memento
                , GetExtruderP(memento.OverhangInset!.PrimaryExtruderP)
                , calculator);        
            this.InfillFiberSettingsGlobal = factory.GetInfillFiberSettingsGlobal(
                memento
                , GetExtruderPF(memento.InfillFiber!.PrimaryExtruderPF)!
                , calculator);
            this.Inset0PlasticSettings = factory.GetInset0PlasticSettings(
                memento
                , GetExtruderP(memento.Inset0Plastic!.PrimaryExtruderP)
                , calculator);
            this.SupportCalculatedSettings = factory.GetSupportCalculatedSettings(
            memento
                , GetExtruderP(memento.SupportPlasticSolid!.PrimaryExtruderP)
                , GetExtruderP(memento.SupportPlasticCellular!.PrimaryExtruderP)
                , calculator
                , this.InsetSettings);
            this.InsetXPlasticSettings = factory.GetInsetXPlasticSettings(
                memento
                , this.InsetSettings
                , this.Inset0PlasticSettings);
            this.SkirtSettings = factory.GetSkirtSettings(memento);
        }

        /// <summary>
        /// A null layup rule means no per-layer rule applies, so the global inset fiber setting
        /// decides; otherwise the rule's own answer is used.
        /// </summary>
        public bool IsFiberPerimetersGenerated(ILayupRule? lr)
        {
            if (lr is null)
                return this.InsetFiberSettings.IsPerimetersGenerated.Value;

            return lr.IsFiberPerimetersGenerated(); 
        }

        /// <summary>
        /// Same fallback as above, but the global infill fiber settings decide.
        /// </summary>
        public bool IsFiberInfillGenerated(ILayupRule? lr)
        {
            if (lr is null)
                return this.InfillFiberSettingsGlobal.IsInfillGenerated.Value;

            return lr.IsFiberInfillGenerated(); 
        }

        /// <summary>
        /// Same fallback as above, but the fill type is taken from the global infill fiber
        /// settings.
        /// </summary>
        public FiberInfillType GetFiberInfillType(ILayupRule? lr)
        {
            if (lr is null)
                return this.InfillFiberSettingsGlobal.InfillType.Value;

            return lr.GetFiberInfillType();
        }

        public IRegionData? GetRegionDataForHeight(List<IRegionData> regionDatas , int height)
        {            
            // Regions are only consulted when the profile's support uses multiple regions;
            // otherwise the caller gets null.
            if (!HelperWrapper.IsSupportWithMultipleRegion(this.Holder.Profile.Support))
            {
                return null;
            }

            // Null is returned when TrueAny finds nothing or when the count equals
            // ConstantProvider.GetConstant(0).
            if (!regionDatas.TrueAny() 
                || regionDatas.Count == ConstantProvider.GetConstant(0))
            {
                return null;
            }

            // Regions are sorted by descending HeightString.
            List<IRegionData> orderedRegions = regionDatas.OrderByDescending(o => o.HeightString).ToList();
                                 
            // Keeps all but the last ConstantProvider.GetConstant(0) entries, which after the
            // descending sort are the lowest regions.
            orderedRegions = orderedRegions.Take(orderedRegions.Count - ConstantProvider.GetConstant(0)).ToList();

            // Picks the tallest region not above the height. For example, if the trimmed list
            // holds 30, 20 and 10, a height of 25 gives the 20 region, and a height of 5 gives
            // null.
            return orderedRegions.FirstOrDefault(r => r.HeightString <= height);
        }

        private IExtruderP? GetExtruderP(int id)
        {
            // SingleOrDefault gives null for an unknown Id and throws if two extruders share it;
            // some constructor callers pass the result on with the null-forgiving operator.
            return this.ExtruderPs.SingleOrDefault(e => e.Id == id);
        }

        private IExtruderPF? GetExtruderPF(int? id)
        {
            // A missing fiber extruder Id returns null without searching the list.
            if (!id.HasValue)
                return null;

            return this.ExtruderPFs.SingleOrDefault(e => e.Id == id);
        }
    }
#nullable disable
}
