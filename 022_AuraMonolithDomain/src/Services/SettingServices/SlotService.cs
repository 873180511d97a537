/*
 * Changes a printer's slot records through the slot repository and reports each change to the
 * settings hub. Every operation first reads the slot and throws when it is missing, then changes
 * it and saves it, and tells the hub only after saving. A slot has a committed Index and Type plus
 * optional IndexOver and TypeOver overrides. The Update methods set or clear an override, and the
 * Commit methods move it into the committed value. Creation appends a slot after the highest
 * index, and deletion shifts the later slots down by one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Aura.API.Contract;
using Aura.Models.Limits;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;

namespace Aura.Monolith.Domain.Services.SettingServices
{
    public class SlotService
    {
        protected virtual ISettingsHubService _hubService { get; }
        protected virtual SlotLimits _slotLimits { get; }
        protected virtual ISlotRepository _slotRepository { get; }
        protected virtual IPrinterPropertiesRepository _printerPropertiesRepository { get; }

        /// <summary>
        /// Leaves every dependency unset. The getter-only properties can then get values only from
        /// a subclass that overrides them, so this constructor is usable only by derived types.
        /// </summary>
        protected SlotService()
        {
        }

        public SlotService(ISettingsHubService hubService, SlotLimits slotLimits, ISlotRepository slotRepository,
            IPrinterPropertiesRepository printerPropertiesRepository)
        {
            _hubService = hubService;
            _slotLimits = slotLimits;
            _slotRepository = slotRepository;
            _printerPropertiesRepository = printerPropertiesRepository;
        }

        public virtual SlotLimits GetSlotLimits()
        {
            return _slotLimits;
        }

        public virtual async Task ApplyHardAsync(ScopedId id)
        {
            var slot = await Task.Run(() => _slotRepository.ReadByIdAsync(id));
            if (slot == null) throw new Exception("Can't read slot");
            // The loaded entity is changed in memory and then saved before the hub is told;
            // ResetHardAsync follows the same order with ResetChanges.
            slot.FixChanges();
            await _slotRepository.UpdateAsync(slot);
            _hubService.OnUpdateSlotAsync(slot);
        }

        public virtual async Task ResetHardAsync(ScopedId id)
        {
            var slot = await Task.Run(() => _slotRepository.ReadByIdAsync(id));
            if (slot == null) throw new Exception("Can't read slot");
            slot.ResetChanges();
            await _slotRepository.UpdateAsync(slot);
            _hubService.OnUpdateSlotAsync(slot);
        }


        public virtual async Task CreateAsync(ScopedId printerId)
        {
            var printer = await _printerPropertiesRepository.ReadByIdAsync(printerId, false);
            if (printer == null) throw new Exception("Can't find printer");
            var printerSlots = _slotRepository.ReadByPrinterId(printerId);
            // The next index is one past the highest existing index, or 0 for a printer with no
            // slots; indexes 0, 1 and 4 give 5, and gaps are not filled.
            var index = (printerSlots.Any() ? printerSlots.Select(a => a.Index).Max() : -1) + 1;
            // The new slot keeps the printer id's scope fields but gets a fresh Id, and the
            // printer's own Id and Key are passed alongside.
            var slot =
                await _slotRepository.CreateAsync(printerId with { Id = Guid.NewGuid() }, printerId.Id, index, printer.Key);

            _hubService.OnCreateSlotAsync(slot);
        }

        public virtual async Task DeleteAsync(ScopedId id)
        {
            var slot = await _slotRepository.ReadByIdAsync(id);
            if (slot == null) throw new Exception("Can't read slot");
            // The index is captured before the delete, because it decides which sibling slots
            // shift.
            var deletedIndex = slot.Index;
            // Siblings are read with the same scope but the slot's PrinterId, and only those above
            // the deleted index shift down; deleting index 1 from 0..3 turns 2 and 3 into 1 and 2.
            var toDecreaseIndexSlots = _slotRepository.ReadByPrinterId(id with { Id = slot.PrinterId })
                .Where(a => a.Index > deletedIndex).ToList();
            foreach (var slotToDecreaseIndex in toDecreaseIndexSlots)
                slotToDecreaseIndex.Index -= 1;
            await _slotRepository.DeleteAsync(slot);
            await _slotRepository.UpdateAsync(toDecreaseIndexSlots);

            // The hub hears of the deletion first, then gets one index update per shifted slot,
            // each carrying that slot's still-pending IndexOver.
            _hubService.OnDeleteSlotAsync(id);
            foreach (var slotToDecreaseIndex in toDecreaseIndexSlots)
                _hubService.OnUpdateSlotIndexAsync(id with { Id = slotToDecreaseIndex.Id }, slotToDecreaseIndex.Index,
                    slotToDecreaseIndex.IndexOver);
        }

        public virtual async Task UpdateIndexAsync(ScopedId id, int? value)
        {
            var slot = await _slotRepository.ReadByIdAsync(id);
            if (slot == null) throw new Exception("Can't read slot");
            // An override equal to the committed index is stored as null, and passing null also
            // clears it; with Index 2, a value of 2 clears the override while 5 records it.
            slot.IndexOver = value == slot.Index ? null : value;
            await _slotRepository.UpdateAsync(slot);

            _hubService.OnUpdateSlotIndexAsync(id, slot.Index, slot.IndexOver);
        }

        public virtual async Task UpdateTypeAsync(ScopedId id, global::Aura2.Aura.Models.Enums.SlotType? value)
        {
            var slot = await _slotRepository.ReadByIdAsync(id);
            if (slot == null) throw new Exception("Can't read slot");
            // Same rule as for the index: a type equal to the committed Type, or null, leaves no
            // override.
            slot.TypeOver = value == slot.Type ? null : value;
            await _slotRepository.UpdateAsync(slot);

            _hubService.OnUpdateSlotTypeAsync(id, slot.Type, slot.TypeOver);
        }

        public virtual async Task CommitIndexAsync(ScopedId id)
        {
            var slot = await _slotRepository.ReadByIdAsync(id);
            if (slot == null) throw new Exception("Can't read slot");
            // Without a pending override, nothing is saved and no notification is sent.
            if (!slot.IndexOver.HasValue) return;
            slot.Index = slot.IndexOver.Value;
            slot.IndexOver = null;
            await _slotRepository.UpdateAsync(slot);

            // IndexOver is null at this point, so listeners receive the committed index with no
            // override.
            _hubService.OnUpdateSlotIndexAsync(id, slot.Index, slot.IndexOver);
        }

        public virtual async Task CommitTypeAsync(ScopedId id)
        {
            var slot = await _slotRepository.ReadByIdAsync(id);
            if (slot == null) throw new Exception("Can't read slot");
            if (!slot.TypeOver.HasValue) return;

            slot.Type = slot.TypeOver.Value;
            slot.TypeOver = null;
            await _slotRepository.UpdateAsync(slot);

            _hubService.OnUpdateSlotTypeAsync(id, slot.Type, slot.TypeOver);
        }

        /// <summary>
        /// Exposes the protected member names as strings through nameof, so the text stays in step
        /// if a member is renamed.
        /// </summary>
        public static class PrivateNames
        {
            public static string _hubService => nameof(_hubService);
            public static string _slotLimits => nameof(_slotLimits);
            public static string _slotRepository => nameof(_slotRepository);
            public static string _printerPropertiesRepository => nameof(_printerPropertiesRepository);
        }
    }
}
