/*
 * Assembles a SessionModel from settings DTOs. The settings set becomes the session's printer,
 * profile and slot ids, and the printer and profile DTOs become settings objects. Each
 * slot-extruder-material DTO is then joined with its slot, extruder and material by GUID.
 */
namespace Aura.Model.Compat
{
    using System.Collections.Generic;
    using System.Linq;
    using Aura.Models.DTO.Project;
    using Aura.Models.DTO.Settings;
    using Aura2.SettingsDB.Models;
    using Aura2.SettingsDB.Settings;
    using Aura2.SettingsDB.Settings.Profile;

    public static class SessionModelMapper
    {
        public static SessionModel Map(SettingsSetDTO settingsSetDTO, PrinterDTO printerDTO, ProfileDTO profileDTO, IEnumerable<SlotExtruderMaterialDTO> semDTOs, IEnumerable<SlotDTO> slotDTOs, IEnumerable<PlasticDTO> plasticDTOs, IEnumerable<CompositeDTO> compositeDTOs, IEnumerable<ExtruderPDTO> extruderPDTOs, IEnumerable<ExtruderCDTO> extruderCDTOs)
        {
            var session = Map(settingsSetDTO);

            var printerSettings = new PrinterMapper(printerDTO);
            var profile = new ProfileMapper(profileDTO);

            // Deferred query: each Single lookup below enumerates it again and builds new
            // SlotMapper objects.
            var slots = slotDTOs.Select(a => new SlotMapper(a));

            var extruders = new List<IExtruder>();
            extruders.AddRange(extruderPDTOs.Select(a => new ExtruderPMapper(a)));
            extruders.AddRange(extruderCDTOs.Select(a => new ExtruderCMapper(a)));

            var materials = new List<IMaterial>();
            materials.AddRange(plasticDTOs.Select(a => new PlasticMapper(a))); 
            materials.AddRange(compositeDTOs.Select(a => new CompositeMapper(a)));

            var semModels = new List<ISEMModel>();
            // Each lookup uses Single, which throws when no item or more than one item matches. An
            // extruder must belong to this printer and carry either the C or the P extruder id. A
            // material must carry the plastic or the composite id.
            semModels.AddRange(semDTOs.Select(a => new SEMModel(new SlotExtruderMaterialMapper(a),
                slots.Single(b => a.SlotId == b.GUID),
                extruders.Single(b => b.ParentGUID == printerSettings.GUID && (b.GUID == a.ExtruderCId || b.GUID == a.ExtruderPId)),
                materials.Single(b => b.GUID == a.PlasticId || b.GUID == a.CompositeId))));

            return new SessionModel(session, printerSettings, profile, semModels);
        }

        /// <summary>
        /// This overload copies ids only and builds no printer, profile or slot objects.
        /// </summary>
        public static SessionSettings Map(SettingsSetDTO settingsSet)
        {
            return new SessionSettings(false)
            {
                PrinterGuid = settingsSet.PrinterId,
                ProfileGuid = settingsSet.ProfileId,
                Inset0SlotGuid = settingsSet.Inset0SemId,
                InsetPlasticSlotGuid = settingsSet.InsetXPSemId,
                InfillSolidSlotGuid = settingsSet.InfillPSolidSemId,
                InfillPlasticCellularSlotGuid = settingsSet.InfillPCellularSemId,
                SupportSlotGuid = settingsSet.SupportSemId,
                InterfaceSupportSlotGuid = settingsSet.SupportInterfaceSemId,
                BrimSlotGuid = settingsSet.BrimSemId,
                SkirtSlotGuid = settingsSet.SkirtSemId,
                InsetFiberSlotGuid = settingsSet.InsetXFSemId,
                InfillFiberSlotGuid = settingsSet.InfillFSemId,
            };
        }
    }
}
