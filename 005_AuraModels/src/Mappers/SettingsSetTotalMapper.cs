/*
 * Builds a SettingsSetTotal from a settings set DTO and its related printer, profile, slot,
 * material and extruder DTOs. A dedicated injected mapper turns each DTO into its entity. The
 * settings set itself goes through the inherited SettingsSetMapper overload. Everything is then
 * handed to TotalBuilder.BuildSessionSetTotal.
 */
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.Entities;
using Aura.Models.Entities.Project;
using Aura.Models.Entities.Total;
using System.Collections.Generic;
using System.Linq;

namespace Aura.Models.Mappers
{
    public class SettingsSetTotalMapper : SettingsSetMapper
    {
        private readonly PrinterMapper _printerMapper;
        private readonly ProfileMapper _profileMapper;
        private readonly SlotExtruderMaterialMapper _semMapper;
        private readonly SlotMapper _slotMapper;
        private readonly ExtruderPMapper _extruderPMapper;
        private readonly ExtruderCMapper _extruderCMapper;
        private readonly PlasticMapper _plasticMapper;
        private readonly CompositeMapper _compositeMapper;
        /// <summary>
        /// Leaves every mapper field null, so the nine-argument Map would reach a null mapper on
        /// such an instance unless a subclass overrides it.
        /// </summary>
        protected SettingsSetTotalMapper()
        {
        }

        public SettingsSetTotalMapper(PrinterMapper printerMapper, ProfileMapper profileMapper, SlotExtruderMaterialMapper semMapper, SlotMapper slotMapper, ExtruderPMapper extruderPMapper, ExtruderCMapper extruderCMapper, PlasticMapper plasticMapper, CompositeMapper compositeMapper)
        {
            _printerMapper = printerMapper;
            _profileMapper = profileMapper;
            _semMapper = semMapper;
            _slotMapper = slotMapper;
            _extruderPMapper = extruderPMapper;
            _extruderCMapper = extruderCMapper;
            _plasticMapper = plasticMapper;
            _compositeMapper = compositeMapper;
        }

        /// <summary>
        /// Printer and profile are mapped eagerly. The sequence arguments are wrapped in deferred
        /// Select queries, so each DTO is mapped only when TotalBuilder enumerates it, and again on
        /// every further enumeration. A null sequence makes Select throw ArgumentNullException
        /// before the builder is called.
        /// </summary>
        public virtual SettingsSetTotal Map(IEnumerable<SlotExtruderMaterialDTO> slotExtruderMaterials, SettingsSetDTO settingsSet, IEnumerable<PlasticDTO> plastics, IEnumerable<CompositeDTO> composites, IEnumerable<ExtruderPDTO> extruderPs, IEnumerable<ExtruderCDTO> extruderCs, IEnumerable<SlotDTO> slots, PrinterDTO printer, ProfileDTO profile)
        {
            return TotalBuilder.BuildSessionSetTotal(
                _printerMapper.Map(printer),
                _profileMapper.Map(profile),
                Map(settingsSet),
                slots.Select(slot => _slotMapper.Map(slot)),
                slotExtruderMaterials.Select(sem => _semMapper.Map(sem)),
                plastics.Select(plastic => _plasticMapper.Map(plastic)),
                composites.Select(composite => _compositeMapper.Map(composite)),
                extruderPs.Select(extruderP => _extruderPMapper.Map(extruderP)),
                extruderCs.Select(extruderC => _extruderCMapper.Map(extruderC)));
        }
    }
}
