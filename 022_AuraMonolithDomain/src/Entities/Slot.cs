/*
 * Extends the shared Slot model with scope: a fixed company id, a changeable user id, a fixed
 * project id, integer Key and PrinterKey values, and a list of extruder material entries. Create
 * and DeepCopy both build instances through FromAuraModel, which spreads a ScopedId into the
 * constructor. ToAuraModel goes the other way and returns a base model carrying a caller-chosen
 * id. DeepCopy also rebuilds every extruder material entry in the target scope.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Linq;
using Aura.API.Contract;
using Aura.Models.Entities;
using Aura.Monolith.Domain.Entitites;
using SlotExtruderMaterialEntity = Aura.Monolith.Domain.Entitites.SlotExtruderMaterialEntity;

namespace Aura.Monolith.Domain.Entities;

public class Slot : Aura.Models.Entities.Slot, IScopedEntity
{
    private readonly Guid _companyId;
    private Guid? _userId;
    private readonly Guid? _projectId;
    
    public int Key { get; set; }
    public int PrinterKey { get; set; }
    
    public virtual Guid CompanyId
    {
        get => _companyId;
        init => _companyId = value;
    }

    public virtual Guid? UserId
    {
        get => _userId;
        set => _userId = value;
    }

    public virtual Guid? ProjectId
    {
        get => _projectId;
        init => _projectId = value;
    }
    
    /// <summary>
    /// A public field that starts as an empty list; DeepCopy assigns a new list of copied entries
    /// to the copy rather than sharing this one.
    /// </summary>
    public IEnumerable<SlotExtruderMaterialEntity> SlotExtruderMaterials = new List<SlotExtruderMaterialEntity>();

    public Slot(Guid id, Guid companyId, Guid? userId, Guid? projectId, Guid printerId, int printerKey, int index,
        int? indexOver, Aura2.Aura.Models.Enums.SlotType type, Aura2.Aura.Models.Enums.SlotType? typeOver) 
        : base(id, printerId, index, indexOver, type, typeOver)
    {
        _companyId = companyId;
        _userId = userId;
        _projectId = projectId;
        PrinterKey = printerKey;
    }
    
    public Slot DeepCopy(ScopedId targetId, Guid printerId, int printKey)
    {
        // If the target id equals this slot's id, each material copy keeps its own id. Otherwise
        // each material gets a new Guid, so a copy into another scope never reuses material ids.
        var keepIds = targetId.Id == this.Id;
        // FromAuraModel does not set Key, so the copy's Key keeps its default value, and that
        // value is what each material copy receives.
        var slot = FromAuraModel(targetId, this, printKey, printerId);
        slot.SlotExtruderMaterials = SlotExtruderMaterials
            .Select(sm => sm.DeepCopy(targetId with { Id = keepIds ? sm.Id : Guid.NewGuid() }, printerId, slot.Id,
                slot.Key))
            .ToList();
        return slot;
    }

    public static Slot Create(ScopedId targetId, Guid printerId, int index, int printerKey)
    {
        var slot = Aura.Models.Entities.Slot.Create(printerId, index);
        return FromAuraModel(targetId, slot, printerKey);
    }

    public static Slot FromAuraModel(ScopedId targetId, Aura.Models.Entities.Slot slot, int printerKey, Guid? printerId = null)
    {
        var (id, companyId, userId, projectId) = targetId;
        // The printerId argument replaces the source's PrinterId only when it is given. Create
        // leaves it out, while DeepCopy always passes it.
        return new Slot(id, companyId, userId, projectId, printerId ?? slot.PrinterId, printerKey,
            slot.Index, slot.IndexOver, slot.Type, slot.TypeOver);
    }

    public static Aura.Models.Entities.Slot ToAuraModel(Guid id, Slot slot)
    {
        return new Aura.Models.Entities.Slot(id, slot.PrinterId, slot.Index, slot.IndexOver, slot.Type, slot.TypeOver);
    }

}
