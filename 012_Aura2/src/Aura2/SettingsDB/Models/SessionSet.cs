/*
 * Wraps the print settings of one session and exposes them through ISessionPP, forwarding most
 * members to an inner settings object built by SessionSetFactory. Each public constructor sets a
 * ProfilePP through ProfileFactory, then builds the EntitySizes table from it. The table is built
 * from the full session profile, or from an existing set narrowed by a mask rule or a layup rule.
 * Derived sets reuse the parent's inner settings object and change only the profile and the sizes
 * built from it.
 */
#nullable enable

using System.Collections.Generic;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.LM.Enums;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;
using Edition = Aura2.LM.Enums.Edition;

namespace Aura2.SettingsDB.Models
{
    public partial class SessionSet : ISessionPP
    {
        /// <summary>
        /// Set only by the constructors; EntitySizesPath reads it, so it must be assigned before
        /// that method runs.
        /// </summary>
        public ProfilePP Profile { get; private set; }

        /// <summary>
        /// Source of every forwarded member; sets built from another set hold the same reference,
        /// not a copy.
        /// </summary>
        private readonly ISessionPP _settings;

        public Edition Edition => _settings.Edition;
        public virtual PrinterSettings Printer => _settings.Printer;
        public virtual ISEMPPPlastic Inset0Slot => _settings.Inset0Slot;
        public virtual ISEMPPPlastic InsetPlasticSlot => _settings.InsetPlasticSlot;
        public virtual ISEMPPPlastic InfillSolidSlot => _settings.InfillSolidSlot;
        public virtual ISEMPPPlastic InfillPlasticCellularSlot => _settings.InfillPlasticCellularSlot;
        public virtual ISEMPPPlastic SupportSlot => _settings.SupportSlot;
        public virtual ISEMPPPlastic InterfaceSupportSlot => _settings.InterfaceSupportSlot;
        public virtual ISEMPPPlastic BrimSlot => _settings.BrimSlot;
        public virtual ISEMPPPlastic SkirtSlot => _settings.SkirtSlot;
        public virtual ISEMPPComposite InsetFiberSlot => _settings.InsetFiberSlot;
        public virtual ISEMPPComposite InfillFiberSlot => _settings.InfillFiberSlot;
        public PrintModes CurrentSliceType => _settings.CurrentSliceType;

        /// <summary>
        /// True only for the PostprocessorX4C postprocessor; PPType reads the Total of the
        /// printer's postprocessor type.
        /// </summary>
        public bool AllowsPlasticOutput => PPType == PostprocessorType.PostprocessorX4C;
        public PostprocessorType PPType => _settings.Printer.PostprocessorType.Total;
        public virtual List<ISEMPPComposite> CurrentSessionCSEMs => _settings.CurrentSessionCSEMs;

        public virtual List<ISEMPPPlastic> CurrentSessionPSEMs => _settings.CurrentSessionPSEMs;

        public Dictionary<EntityType, EntityTypeSize>? EntitySizes { get; protected set; }

        /// <summary>
        /// Leaves _settings and Profile unassigned; _settings is private and readonly, so a derived
        /// type must override the virtual forwards, and the non-virtual ones would read a null
        /// field.
        /// </summary>
        protected SessionSet()
        {
        }

        public SessionSet(ISessionModel session, Edition edition, PrintModes currentSliceType)
        {
            // The order matters: the settings must exist before ProfileFactory reads them, and
            // Profile must exist before EntitySizesPath reads it.
            _settings = SessionSetFactory.GetSessionSet(session, edition, currentSliceType);

            Profile = ProfileFactory.GetProfile(_settings, session.Profile);
            EntitySizes = EntitySizesPath();
        }

        public SessionSet(SessionSet set, MaskRule mask)
        {
            // Shares the parent's settings reference, so the printer and material slots stay those
            // of the parent set; only the profile is narrowed by the mask.
            _settings = set._settings;
            Profile = ProfileFactory.GetProfile(set, mask);
            EntitySizes = EntitySizesPath();
        }

        public SessionSet(SessionSet set, LayupRule layupRule)
        {
            // Like the mask constructor, but the profile comes from the layup rule.
            _settings = set._settings;
            Profile = ProfileFactory.GetProfile(set, layupRule);
            EntitySizes = EntitySizesPath();
        }

        /// <summary>
        /// Builds one size entry per entity type from the current Profile. Most multipliers and Z
        /// widths are divided by 3.0, which forces floating-point division; for example, an
        /// InfillWidthMultiplier of 6 gives 2.0. Dictionary.Add throws on a repeated key, so each
        /// type must be added once on each path.
        /// </summary>
        private Dictionary<EntityType, EntityTypeSize> EntitySizesPath()
        {
            Dictionary<EntityType, EntityTypeSize> dict = new();
            // A non-zero Level1ID gives a reduced table: only Infill here plus the shared entries
            // below, 9 in all, against 26 on the other branch.
            if (Profile.Level1ID != 0)
            {
                // On this path infill's layer value is scaled by Level1LayerHeight instead of
                // InsetLayerHeight.
                dict.Add(EntityType.Infill, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.InfillWidthMultiplier / 3.0
                    , Profile.LayerHeight / Profile.Level1LayerHeight
                    , Profile.InfillZWidth / 3.0));
            }
            else
            {
                // Plastic outline types use the profile layer height directly, while support and
                // infill-like types divide it by InsetLayerHeight.
                dict.Add(EntityType.Inset0, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.PlasticWidthMultiplier / 3.0
                    , Profile.LayerHeight
                    , Profile.Inset0ZWidth / 3.0));

                dict.Add(EntityType.Inset, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.PlasticWidthMultiplier / 3.0
                    , Profile.LayerHeight
                    , Profile.InsetZWidth / 3.0));

                dict.Add(EntityType.Infill, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.InfillWidthMultiplier / 3.0
                    , Profile.LayerHeight / Profile.InsetLayerHeight
                    , Profile.InfillZWidth / 3.0));

                dict.Add(EntityType.Support, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.SupportWidthMultiplier / 3.0
                    , Profile.LayerHeight / Profile.InsetLayerHeight
                    , Profile.SupportZWidth / 3.0));

                dict.Add(EntityType.Top, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.PlasticWidthMultiplier / 3.0
                    , Profile.LayerHeight
                    , Profile.TopZWidth / 3.0));

                dict.Add(EntityType.SupportInterface, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.SupportWidthMultiplier / 3.0
                    , Profile.LayerHeight / Profile.InsetLayerHeight
                    , Profile.SupportZWidth / 3.0));

                dict.Add(EntityType.Bottom, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.PlasticWidthMultiplier / 3.0
                    , Profile.LayerHeight
                    , Profile.BottomZWidth / 3.0));

                dict.Add(EntityType.WipeTower, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.SupportWidthMultiplier / 3.0
                    , Profile.LayerHeight / Profile.InsetLayerHeight
                    , Profile.SupportZWidth / 3.0));

                dict.Add(EntityType.Brim, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.PlasticWidthMultiplier / 3.0
                    , Profile.LayerHeight
                    , Profile.OutlineZWidth / 3.0));

                // Fiber insets divide the layer height by FiberLayerDensity and take their Z width
                // from OutlineZWidth.
                dict.Add(EntityType.InsetFiber, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.PlasticWidthMultiplier / 3.0
                    , Profile.LayerHeight / Profile.FiberLayerDensity
                    , Profile.OutlineZWidth / 3.0));

                dict.Add(EntityType.Raft, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.PlasticWidthMultiplier / 3.0
                    , Profile.LayerHeight
                    , Profile.RaftZWidth / 3.0));

                dict.Add(EntityType.Ironing, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.PlasticWidthMultiplier / 3.0
                    , Profile.LayerHeight
                    , Profile.IroningZWidth / 3.0));

                dict.Add(EntityType.Bridge, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.PlasticWidthMultiplier / 3.0
                    , Profile.LayerHeight
                    , Profile.BridgeZWidth / 3.0));

                // InfillFiber uses FiberWidthMultiplier / 3.0 for both its width value and its Z
                // value.
                dict.Add(EntityType.InfillFiber, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.FiberWidthMultiplier / 3.0
                    , Profile.LayerHeight / Profile.FiberLayerDensity
                    , Profile.FiberWidthMultiplier / 3.0));

                dict.Add(EntityType.InfillFiberCellular, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.CellularFiberWidthMultiplier / 3.0
                    , Profile.LayerHeight / Profile.CellularFiberDensity
                    , Profile.CellularFiberZWidth / 3.0));

                dict.Add(EntityType.Skirt, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.PlasticWidthMultiplier / 3.0
                    , Profile.LayerHeight
                    , Profile.OutlineZWidth / 3.0));

                dict.Add(EntityType.SupportBase, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.SupportWidthMultiplier / 3.0
                    , Profile.LayerHeight / Profile.InsetLayerHeight
                    , Profile.SupportZWidth / 3.0));

                dict.Add(EntityType.Seam, new EntityTypeSize(
                    Profile.XYWidth,
                    Profile.PlasticWidthMultiplier / 3.0
                    , Profile.LayerHeight
                    , Profile.SeamZWidth / 3.0));
            }

            // Entries from here on are added on both paths.
            dict.Add(EntityType.InfillSolid, new EntityTypeSize(
                Profile.XYWidth,
                Profile.InfillWidthMultiplier / 3.0
                , Profile.LayerHeight / Profile.InsetLayerHeight
                , Profile.InfillZWidth / 3.0));

            // Travel uses TravelWidth, and its multiplier and Z width are not divided by 3.0.
            dict.Add(EntityType.Travel, new EntityTypeSize(
                Profile.TravelWidth,
                Profile.TravelWidthMultiplier
                , Profile.LayerHeight
                , Profile.TravelZWidth));

            // Retract takes its second value from the distance DistanceProvider computes for the
            // profile, divided by 3.0, with 1 for both remaining values.
            dict.Add(EntityType.Retract, new EntityTypeSize(
                Profile.XYWidth,
                DistanceProvider.GetDistance(Profile) / 3.0
                , 1, 1));

            dict.Add(EntityType.InfillCellular, new EntityTypeSize(
                Profile.XYWidth,
                Profile.InfillWidthMultiplier / 3.0
                , Profile.LayerHeight / Profile.InsetLayerHeight
                , Profile.CellularZWidth / 3.0));

            dict.Add(EntityType.InfillTransition, new EntityTypeSize(
                Profile.XYWidth,
                Profile.InfillWidthMultiplier / 3.0
                , Profile.LayerHeight / Profile.InsetLayerHeight
                , Profile.InfillZWidth / 3.0));

            dict.Add(EntityType.Wipe, new EntityTypeSize(
                Profile.XYWidth,
                Profile.WipeDistance / 3.0
                , 1, 1));

            // CreateComposite receives this set while it is still being built: Profile is set, but
            // EntitySizes is still null until this method returns.
            var combination = CompositeFactory.CreateComposite(this);

            if (combination != null)
            {
                // With a composite present, the first value comes from the material's NewCellSize
                // total and the multiplier from TravelWidthMultiplier.
                dict.Add(EntityType.InfillCombinationSpecial, new EntityTypeSize(
                    combination.Material.NewCellSize.Total,
                    Profile.TravelWidthMultiplier,
                    1, 1));
            }
            else
            {
                // Without a composite, the key still gets an all-ones entry, so lookups for this
                // type always find a value.
                dict.Add(EntityType.InfillCombinationSpecial, new EntityTypeSize(1, 1, 1, 1));
            }

            // Combing is sized like Travel, but its Z value is CombingZWidth.
            dict.Add(EntityType.Combing, new EntityTypeSize(
                Profile.TravelWidth,
                Profile.TravelWidthMultiplier
                , Profile.LayerHeight, Profile.CombingZWidth));

            return dict;
        }
    }
}
