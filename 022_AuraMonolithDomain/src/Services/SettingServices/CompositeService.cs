/*
 * Manages composites and their settings, where most settings are held as a pair: a stored base
 * value and an optional pending override. Every operation first reads the composite from the
 * composite repository by its ScopedId. It then changes the loaded entity in memory, writes it
 * back through the repository, and only then notifies the settings hub, so listeners hear about
 * state that has already been persisted. Update methods stage a value in a setting's override
 * slot, or empty that slot when the value matches the base. Commit methods move a staged override
 * into the base and empty the slot. Apply and reset act on all changes at once through the entity
 * itself, and deletion also removes the composite's profile materials through the profile material
 * service.
 */
using Aura.API.Contract;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Services.SettingServices;

/// <summary>
/// The class is not sealed and every member is virtual, so a subclass can replace any dependency or
/// operation. The only instance state is the five dependencies, so each call works from a fresh
/// repository read rather than from anything cached here.
/// </summary>
public class CompositeService
{
    /// <summary>
    /// Receives a notification after each successful write. The notification carries either the
    /// whole composite, just an id, or an id with a base and override value, depending on the
    /// operation.
    /// </summary>
    protected virtual ISettingsHubService _hubService { get; }
    /// <summary>
    /// This object is handed out as is by GetCompositeLimits. None of the update methods below
    /// consult it, so values passed to them are not range-checked by this class.
    /// </summary>
    protected virtual CompositeLimits _compositeLimits { get; }
    /// <summary>
    /// Used only by DeleteAsync, to remove the profile materials that belong to a deleted
    /// composite's id.
    /// </summary>
    protected virtual ProfileMaterialService _profileMaterialService { get; }
    /// <summary>
    /// Every read and write in this class goes through this repository. Each operation starts with
    /// ReadByIdAsync and turns a null result into an exception.
    /// </summary>
    protected virtual ICompositeRepository _compositeRepository { get; }
    protected virtual IProjectRepository _projectRepository { get; }

    /// <summary>
    /// Leaves all five dependency properties null. A subclass using this constructor has to supply
    /// the dependencies by overriding the virtual properties; otherwise the first method that
    /// touches a dependency throws a NullReferenceException.
    /// </summary>
    protected CompositeService()
    {
    }

    /// <summary>
    /// Stores each dependency exactly as passed, with no null checks. A null argument therefore
    /// only surfaces when a method first uses that dependency.
    /// </summary>
    public CompositeService(
        ISettingsHubService hubService,
        CompositeLimits compositeLimits,
        ProfileMaterialService profileMaterialService,
        ICompositeRepository composteRepository,
        IProjectRepository projectRepository)
    {
        _hubService = hubService;
        _compositeLimits = compositeLimits;
        _profileMaterialService = profileMaterialService;
        _compositeRepository = composteRepository;
        _projectRepository = projectRepository;
    }

    /// <summary>
    /// Does no lookup or computation; callers receive the limits object this service was
    /// constructed with.
    /// </summary>
    public virtual CompositeLimits GetCompositeLimits() => _compositeLimits;

    #region Apply and Reset

    /// <summary>
    /// Lets the entity settle all of its pending changes through FixChanges, then persists the
    /// result and broadcasts the whole composite. This covers every setting at once, whereas the
    /// per-field Commit methods below settle one setting each.
    /// </summary>
    public async virtual Task ApplyHardAsync(ScopedId id)
    {
        // A missing composite becomes a plain System.Exception. Every method in this class uses
        // that base type, so callers can tell the failures apart only by their message text.
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        // FixChanges must run before UpdateAsync. Otherwise the repository would store the entity
        // as it was before the changes were settled, and the hub would broadcast an object that
        // differs from the stored one.
        composite.FixChanges();
        await _compositeRepository.UpdateAsync(composite);
        // The hub receives the full entity rather than one field, because FixChanges may have
        // altered any number of settings.
        _hubService.OnUpdateCompositeAsync(composite);
    }

    /// <summary>
    /// Follows the same read, change, write and notify sequence as ApplyHardAsync, but calls
    /// ResetChanges on the entity instead of FixChanges. It also broadcasts the whole composite,
    /// since the reset can touch any setting.
    /// </summary>
    public async virtual Task ResetHardAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        // ResetChanges runs on the loaded instance before it is saved, so the stored row reflects
        // the reset. Calling UpdateAsync first would persist the unreset state.
        composite.ResetChanges();
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeAsync(composite);
    }

    #endregion

    #region CreateReadDeleteUpdateModels

    /// <summary>
    /// Delegates the whole creation to the repository and sends no hub event. Listeners therefore
    /// learn about duplicated composites but not about composites made here. The optional template
    /// id is passed through untouched, and null is allowed.
    /// </summary>
    public async virtual Task<Composite> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = null)
    {
        return await _compositeRepository.CreateAsync(targetId, originalApTemplateId);
    }

    /// <summary>
    /// The repository builds the copy from originId under targetId. Only after the copy exists is
    /// it announced through OnCreateCompositeAsync, and the same instance that was announced is
    /// then returned to the caller.
    /// </summary>
    public async virtual Task<Composite> DuplicateAsync(ScopedId originId, ScopedId targetId, Guid? originalApTemplateId = null)
    {
        var composite = await _compositeRepository.DuplicateAsync(originId, targetId, originalApTemplateId);
        _hubService.OnCreateCompositeAsync(composite);
        return composite;
    }

    /// <summary>
    /// Deletion is refused for IsBelmetoApproved composites. The check runs before any deletion,
    /// so a refused call removes nothing, neither the composite nor its profile materials.
    /// </summary>
    public async virtual Task DeleteAsync(ScopedId id)
    {
        // The composite is loaded first so that its approval flag can be checked. The same read
        // also fails fast with an exception when the id does not exist.
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.IsBelmetoApproved) throw new Exception("Deleting IsBelmetoApproved composite is not allowed");
        // Order matters here: the composite row goes first, then its profile materials by id. If
        // DeletePMsByCompositeIdAsync throws, the composite is already gone and the hub never
        // hears of the deletion.
        await _compositeRepository.DeleteAsync(composite);
        await _profileMaterialService.DeletePMsByCompositeIdAsync(id);
        // Only the id is sent, because the entity no longer exists in the repository.
        _hubService.OnDeleteCompositeAsync(id);
    }

    /// <summary>
    /// Merges a caller-supplied composite into the stored one. The id comes from the incoming
    /// object through GetScopedId, so the incoming object must carry the scope and id of an
    /// existing composite, or the read fails with an exception.
    /// </summary>
    public async virtual Task UpdateAsync(Composite composite)
    {
        var existingComposite = await _compositeRepository.ReadByIdAsync(composite.GetScopedId()) ?? throw new Exception("Can't find composite");
        // Before the merge, the incoming object takes on the stored Key. Whatever Key the caller
        // sent is overwritten, so the key cannot be changed through this method.
        composite.Key = existingComposite.Key;
        // The stored and incoming objects are both passed, and the repository decides how the
        // changes are applied. Afterwards the hub broadcasts the incoming object, not the stored
        // one.
        await _compositeRepository.ApplyChangesAsync(existingComposite, composite);
        _hubService.OnUpdateCompositeAsync(composite);
    }

    #endregion

    #region Fields

    /// <summary>
    /// Version has no override slot, so this writes the value straight into the base field. It
    /// stores whatever int is passed, with no comparison against the current value and no limit
    /// check.
    /// </summary>
    public async virtual Task UpdateVersionAsync(ScopedId id, int value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.Version = value;
        await _compositeRepository.UpdateAsync(composite);
        // Only the id and the new version travel to the hub, rather than a base and override pair.
        _hubService.OnUpdateCompositeVersionAsync(id, composite.Version);
    }

    /// <summary>
    /// Staging an override for Name. The same pattern recurs in every Update method below: compare
    /// with the base value, store either null or the value, persist, and announce both values.
    /// </summary>
    public async virtual Task UpdateNameAsync(ScopedId id, string value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        // The string comparison is ordinal and case-sensitive. With Name "PLA", passing "PLA"
        // stores null (no override) and "pla" stores "pla". Passing null also stores null, which
        // clears any staged override. Because the comparison is always made against the base,
        // sending the base value back discards a pending edit.
        composite.NameOver = value == composite.Name ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        // Both the unchanged base and the new override go to the hub, so a listener can display
        // the pending value next to the stored one.
        _hubService.OnUpdateCompositeNameAsync(id, composite.Name, composite.NameOver);
    }

    /// <summary>
    /// Works like UpdateNameAsync but for FiberName. An existing FiberNameOver is replaced or
    /// cleared outright, never merged with the new value.
    /// </summary>
    public async virtual Task UpdateFiberNameAsync(ScopedId id, string value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        // An empty string is a real override unless FiberName is also empty; only null or a string
        // equal to the base leaves the slot empty.
        composite.FiberNameOver = value == composite.FiberName ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeFiberNameAsync(id, composite.FiberName, composite.FiberNameOver);
    }

    /// <summary>
    /// String override for FiberType. Sending the current FiberType is the way to withdraw a staged
    /// change without committing it.
    /// </summary>
    public async virtual Task UpdateFiberTypeAsync(ScopedId id, string value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.FiberTypeOver = value == composite.FiberType ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeFiberTypeAsync(id, composite.FiberType, composite.FiberTypeOver);
    }

    /// <summary>
    /// String override for FiberManufacturer. The base FiberManufacturer is never changed here;
    /// only CommitFiberManufacturerAsync writes it.
    /// </summary>
    public async virtual Task UpdateFiberManufacturerAsync(ScopedId id, string value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.FiberManufacturerOver = value == composite.FiberManufacturer ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeFiberManufacturerAsync(id, composite.FiberManufacturer, composite.FiberManufacturerOver);
    }

    /// <summary>
    /// String override for PlasticName, following the same equality rule. A value that differs only
    /// in letter case counts as a change.
    /// </summary>
    public async virtual Task UpdatePlasticNameAsync(ScopedId id, string value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.PlasticNameOver = value == composite.PlasticName ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositePlasticNameAsync(id, composite.PlasticName, composite.PlasticNameOver);
    }

    /// <summary>
    /// String override for PlasticType. After this call, the repository holds the base plus at most
    /// one pending value for this field.
    /// </summary>
    public async virtual Task UpdatePlasticTypeAsync(ScopedId id, string value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.PlasticTypeOver = value == composite.PlasticType ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositePlasticTypeAsync(id, composite.PlasticType, composite.PlasticTypeOver);
    }

    /// <summary>
    /// String override for PlasticManufacturer. Each call performs a full read and write of the
    /// composite, even when it only clears the slot.
    /// </summary>
    public async virtual Task UpdatePlasticManufacturerAsync(ScopedId id, string value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.PlasticManufacturerOver = value == composite.PlasticManufacturer ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositePlasticManufacturerAsync(id, composite.PlasticManufacturer, composite.PlasticManufacturerOver);
    }

    /// <summary>
    /// String override for Color. Equal text, including null, empties ColorOver; any other text is
    /// stored as the pending color.
    /// </summary>
    public async virtual Task UpdateColorAsync(ScopedId id, string value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.ColorOver = value == composite.Color ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeColorAsync(id, composite.Color, composite.ColorOver);
    }

    /// <summary>
    /// Numeric fields of type double use a tolerance rather than exact equality. This absorbs small
    /// floating-point differences, for example from values that travelled through text or JSON.
    /// </summary>
    public async virtual Task UpdateFiberDiameterAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        // Worked example: with FiberDiameter 1.75, the value 1.75005 differs by 0.00005, which is
        // under 0.0001, so null is stored. The value 1.8 differs by 0.05, so 1.8 is stored. A null
        // value fails HasValue and also stores null, which clears the override.
        composite.FiberDiameterOver = (value.HasValue && Math.Abs(value.Value - composite.FiberDiameter) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeFiberDiameterAsync(id, composite.FiberDiameter, composite.FiberDiameterOver);
    }

    /// <summary>
    /// Same tolerance rule as FiberDiameter, applied to PlasticDiameter. A value within 0.0001 of
    /// the base counts as no change.
    /// </summary>
    public async virtual Task UpdatePlasticDiameterAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        // An exact difference of 0.0001 is not below the threshold, so it is stored as an
        // override. Only strictly smaller differences are treated as equal.
        composite.PlasticDiameterOver = (value.HasValue && Math.Abs(value.Value - composite.PlasticDiameter) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositePlasticDiameterAsync(id, composite.PlasticDiameter, composite.PlasticDiameterOver);
    }

    /// <summary>
    /// Multiplier override with the 0.0001 tolerance. With a base of 1.0, the value 0.99995 clears
    /// the slot, while 0.9999 is kept as an override.
    /// </summary>
    public async virtual Task UpdateExtrusionMultiplierPAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.ExtrusionMultiplierPOver = (value.HasValue && Math.Abs(value.Value - composite.ExtrusionMultiplierP) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeExtrusionMultiplierPAsync(id, composite.ExtrusionMultiplierP, composite.ExtrusionMultiplierPOver);
    }

    /// <summary>
    /// The int? comparison uses C# lifted equality: null never equals a non-null int. With
    /// TemperaturePrint 200, passing 200 or null stores null, and passing 210 stores 210.
    /// </summary>
    public async virtual Task UpdateTemperaturePrintAsync(ScopedId id, int? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.TemperaturePrintOver = value == composite.TemperaturePrint ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeTemperaturePrintAsync(id, composite.TemperaturePrint, composite.TemperaturePrintOver);
    }

    /// <summary>
    /// bool? with lifted equality. With EnablePreheat true, passing true or null empties the slot,
    /// and only false is staged as an override.
    /// </summary>
    public async virtual Task UpdateEnablePreheatAsync(ScopedId id, bool? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.EnablePreheatOver = value == composite.EnablePreheat ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeEnablePreheatAsync(id, composite.EnablePreheat, composite.EnablePreheatOver);
    }

    /// <summary>
    /// Integer override for TemperaturePreheat, using exact equality with no tolerance; 0 is a
    /// valid override whenever the base is non-zero.
    /// </summary>
    public async virtual Task UpdateTemperaturePreheatAsync(ScopedId id, int? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.TemperaturePreheatOver = value == composite.TemperaturePreheat ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeTemperaturePreheatAsync(id, composite.TemperaturePreheat, composite.TemperaturePreheatOver);
    }

    /// <summary>
    /// Integer override for BedTemperature. Negative or very large values are stored as given,
    /// because no limit check takes place in this method.
    /// </summary>
    public async virtual Task UpdateBedTemperatureAsync(ScopedId id, int? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.BedTemperatureOver = value == composite.BedTemperature ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeBedTemperatureAsync(id, composite.BedTemperature, composite.BedTemperatureOver);
    }

    /// <summary>
    /// Integer override for ChamberTemperature, following the same rule as the other int fields:
    /// staged when different, cleared when equal or null.
    /// </summary>
    public async virtual Task UpdateChamberTemperatureAsync(ScopedId id, int? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.ChamberTemperatureOver = value == composite.ChamberTemperature ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeChamberTemperatureAsync(id, composite.ChamberTemperature, composite.ChamberTemperatureOver);
    }

    /// <summary>
    /// Integer override for TemperatureWait. The new value never touches the base until
    /// CommitTemperatureWaitAsync runs.
    /// </summary>
    public async virtual Task UpdateTemperatureWaitAsync(ScopedId id, int? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.TemperatureWaitOver = value == composite.TemperatureWait ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeTemperatureWaitAsync(id, composite.TemperatureWait, composite.TemperatureWaitOver);
    }

    /// <summary>
    /// Double override for FirstLayersHeight with the 0.0001 tolerance. With a base of 0.2, the
    /// value 0.20003 clears the slot, while 0.25 is staged.
    /// </summary>
    public async virtual Task UpdateFirstLayersHeightAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.FirstLayersHeightOver = (value.HasValue && Math.Abs(value.Value - composite.FirstLayersHeight) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeFirstLayersHeightAsync(id, composite.FirstLayersHeight, composite.FirstLayersHeightOver);
    }

    /// <summary>
    /// Integer override for TemperatureOnFLs. Clearing it leaves only the base, so listeners
    /// receive null as the override.
    /// </summary>
    public async virtual Task UpdateTemperatureOnFLsAsync(ScopedId id, int? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.TemperatureOnFLsOver = value == composite.TemperatureOnFLs ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeTemperatureOnFLsAsync(id, composite.TemperatureOnFLs, composite.TemperatureOnFLsOver);
    }

    /// <summary>
    /// Integer override for BedTemperatureOnFLs, which is independent of BedTemperature; each has
    /// its own base and slot.
    /// </summary>
    public async virtual Task UpdateBedTemperatureOnFLsAsync(ScopedId id, int? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.BedTemperatureOnFLsOver = value == composite.BedTemperatureOnFLs ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeBedTemperatureOnFLsAsync(id, composite.BedTemperatureOnFLs, composite.BedTemperatureOnFLsOver);
    }

    /// <summary>
    /// Boolean override for EnablePrintCooling. Like EnablePreheat, only the opposite of the base
    /// value survives as a staged override.
    /// </summary>
    public async virtual Task UpdateEnablePrintCoolingAsync(ScopedId id, bool? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.EnablePrintCoolingOver = value == composite.EnablePrintCooling ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeEnablePrintCoolingAsync(id, composite.EnablePrintCooling, composite.EnablePrintCoolingOver);
    }

    /// <summary>
    /// Integer override for RegularFanSpeed using exact comparison; any differing int, including 0,
    /// is kept.
    /// </summary>
    public async virtual Task UpdateRegularFanSpeedAsync(ScopedId id, int? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.RegularFanSpeedOver = value == composite.RegularFanSpeed ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeRegularFanSpeedAsync(id, composite.RegularFanSpeed, composite.RegularFanSpeedOver);
    }

    /// <summary>
    /// Double override for FirstLayersFanHeight; values within 0.0001 of the base leave the slot
    /// empty.
    /// </summary>
    public async virtual Task UpdateFirstLayersFanHeightAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.FirstLayersFanHeightOver = (value.HasValue && Math.Abs(value.Value - composite.FirstLayersFanHeight) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeFirstLayersFanHeightAsync(id, composite.FirstLayersFanHeight, composite.FirstLayersFanHeightOver);
    }

    /// <summary>
    /// Integer override for FirstLayersFanSpeed, kept separate from RegularFanSpeed. Changing one
    /// has no effect on the other.
    /// </summary>
    public async virtual Task UpdateFirstLayersFanSpeedAsync(ScopedId id, int? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.FirstLayersFanSpeedOver = value == composite.FirstLayersFanSpeed ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeFirstLayersFanSpeedAsync(id, composite.FirstLayersFanSpeed, composite.FirstLayersFanSpeedOver);
    }

    /// <summary>
    /// Double override for RetractionLengthOnTravel. With a base of 1.5, passing 1.50009 clears the
    /// slot, because the difference of 0.00009 is under the threshold.
    /// </summary>
    public async virtual Task UpdateRetractionLengthOnTravelAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.RetractionLengthOnTravelOver = (value.HasValue && Math.Abs(value.Value - composite.RetractionLengthOnTravel) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeRetractionLengthOnTravelAsync(id, composite.RetractionLengthOnTravel, composite.RetractionLengthOnTravelOver);
    }

    /// <summary>
    /// Double override for RetractionLengthOnToolChange, which is separate from the travel
    /// retraction above.
    /// </summary>
    public async virtual Task UpdateRetractionLengthOnToolChangeAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.RetractionLengthOnToolChangeOver = (value.HasValue && Math.Abs(value.Value - composite.RetractionLengthOnToolChange) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeRetractionLengthOnToolChangeAsync(id, composite.RetractionLengthOnToolChange, composite.RetractionLengthOnToolChangeOver);
    }

    /// <summary>
    /// Integer override for ExtrusionSpeedP, using exact equality.
    /// </summary>
    public async virtual Task UpdateExtrusionSpeedPAsync(ScopedId id, int? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.ExtrusionSpeedPOver = value == composite.ExtrusionSpeedP ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeExtrusionSpeedPAsync(id, composite.ExtrusionSpeedP, composite.ExtrusionSpeedPOver);
    }

    /// <summary>
    /// Double override for ExtraLengthP with the 0.0001 tolerance; null or a near-equal value
    /// removes a pending edit.
    /// </summary>
    public async virtual Task UpdateExtraLengthPAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.ExtraLengthPOver = (value.HasValue && Math.Abs(value.Value - composite.ExtraLengthP) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeExtraLengthPAsync(id, composite.ExtraLengthP, composite.ExtraLengthPOver);
    }

    /// <summary>
    /// Double override for ExtraLengthPOnToolChange, with the same tolerance rule as ExtraLengthP.
    /// </summary>
    public async virtual Task UpdateExtraLengthPOnToolChangeAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.ExtraLengthPOnToolChangeOver = (value.HasValue && Math.Abs(value.Value - composite.ExtraLengthPOnToolChange) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeExtraLengthPOnToolChangeAsync(id, composite.ExtraLengthPOnToolChange, composite.ExtraLengthPOnToolChangeOver);
    }

    /// <summary>
    /// Integer override for RetractionSpeed. Both the base and the staged value are broadcast after
    /// the write.
    /// </summary>
    public async virtual Task UpdateRetractionSpeedAsync(ScopedId id, int? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.RetractionSpeedOver = value == composite.RetractionSpeed ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeRetractionSpeedAsync(id, composite.RetractionSpeed, composite.RetractionSpeedOver);
    }

    /// <summary>
    /// Integer override for ExtrusionSpeedF, kept apart from ExtrusionSpeedP.
    /// </summary>
    public async virtual Task UpdateExtrusionSpeedFAsync(ScopedId id, int? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.ExtrusionSpeedFOver = value == composite.ExtrusionSpeedF ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeExtrusionSpeedFAsync(id, composite.ExtrusionSpeedF, composite.ExtrusionSpeedFOver);
    }

    /// <summary>
    /// Double override for ZHopF. The tolerance comparison uses Math.Abs, so values just above or
    /// just below the base are treated alike.
    /// </summary>
    public async virtual Task UpdateZHopFAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.ZHopFOver = (value.HasValue && Math.Abs(value.Value - composite.ZHopF) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeZHopFAsync(id, composite.ZHopF, composite.ZHopFOver);
    }

    /// <summary>
    /// Double override for ZHopFPauseAdhesion, with its own base and slot independent of ZHopF.
    /// </summary>
    public async virtual Task UpdateZHopFPauseAdhesionAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.ZHopFPauseAdhesionOver = (value.HasValue && Math.Abs(value.Value - composite.ZHopFPauseAdhesion) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeZHopFPauseAdhesionAsync(id, composite.ZHopFPauseAdhesion, composite.ZHopFPauseAdhesionOver);
    }

    /// <summary>
    /// Double override for FinishIroningDistance under the 0.0001 tolerance.
    /// </summary>
    public async virtual Task UpdateFinishIroningDistanceAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.FinishIroningDistanceOver = (value.HasValue && Math.Abs(value.Value - composite.FinishIroningDistance) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeFinishIroningDistanceAsync(id, composite.FinishIroningDistance, composite.FinishIroningDistanceOver);
    }

    /// <summary>
    /// Double override for LinearDensity. Because the tolerance is absolute rather than relative,
    /// very small densities below 0.0001 cannot be distinguished from the base.
    /// </summary>
    public async virtual Task UpdateLinearDensityAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.LinearDensityOver = (value.HasValue && Math.Abs(value.Value - composite.LinearDensity) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeLinearDensityAsync(id, composite.LinearDensity, composite.LinearDensityOver);
    }

    /// <summary>
    /// Double override for CostPerSpool. With a base of 25.0, passing 25.00001 clears the slot and
    /// passing 24.99 stages 24.99.
    /// </summary>
    public async virtual Task UpdateCostPerSpoolAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.CostPerSpoolOver = (value.HasValue && Math.Abs(value.Value - composite.CostPerSpool) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeCostPerSpoolAsync(id, composite.CostPerSpool, composite.CostPerSpoolOver);
    }

    /// <summary>
    /// Double override for FiberSpoolLength, using the same absolute tolerance as the other
    /// doubles.
    /// </summary>
    public async virtual Task UpdateFiberSpoolLengthAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.FiberSpoolLengthOver = (value.HasValue && Math.Abs(value.Value - composite.FiberSpoolLength) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeFiberSpoolLengthAsync(id, composite.FiberSpoolLength, composite.FiberSpoolLengthOver);
    }

    /// <summary>
    /// Double override for PrimingLineHeight; a null value always empties PrimingLineHeightOver.
    /// </summary>
    public async virtual Task UpdatePrimingLineHeightAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.PrimingLineHeightOver = (value.HasValue && Math.Abs(value.Value - composite.PrimingLineHeight) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositePrimingLineHeightAsync(id, composite.PrimingLineHeight, composite.PrimingLineHeightOver);
    }

    /// <summary>
    /// Double override for PlasticDensity. Like LinearDensity, it is compared with an absolute
    /// 0.0001 margin.
    /// </summary>
    public async virtual Task UpdatePlasticDensityAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.PlasticDensityOver = (value.HasValue && Math.Abs(value.Value - composite.PlasticDensity) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositePlasticDensityAsync(id, composite.PlasticDensity, composite.PlasticDensityOver);
    }

    /// <summary>
    /// Double override for PlasticCostPerSpool, tracked separately from the fiber CostPerSpool.
    /// </summary>
    public async virtual Task UpdatePlasticCostPerSpoolAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.PlasticCostPerSpoolOver = (value.HasValue && Math.Abs(value.Value - composite.PlasticCostPerSpool) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositePlasticCostPerSpoolAsync(id, composite.PlasticCostPerSpool, composite.PlasticCostPerSpoolOver);
    }

    /// <summary>
    /// Double override for PlasticSpoolWeight under the 0.0001 tolerance.
    /// </summary>
    public async virtual Task UpdatePlasticSpoolWeightAsync(ScopedId id, double? value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.PlasticSpoolWeightOver = (value.HasValue && Math.Abs(value.Value - composite.PlasticSpoolWeight) < 0.0001) ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositePlasticSpoolWeightAsync(id, composite.PlasticSpoolWeight, composite.PlasticSpoolWeightOver);
    }

    /// <summary>
    /// String override for Description. A description that matches the base exactly, including
    /// whitespace, counts as no change.
    /// </summary>
    public async virtual Task UpdateDescriptionAsync(ScopedId id, string value)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read composite");
        composite.DescriptionOver = value == composite.Description ? null : value;
        await _compositeRepository.UpdateAsync(composite);
        _hubService.OnUpdateCompositeDescriptionAsync(id, composite.Description, composite.DescriptionOver);
    }

    /// <summary>
    /// Promotes a staged override into the base value. The same shape recurs in every Commit method
    /// below; when nothing is staged, it performs no write and sends no notification.
    /// </summary>
    public async virtual Task CommitNameAsync(ScopedId id)
    {
        // The read and its exception happen before the override check, so committing on an unknown
        // id throws even though there may be nothing to commit.
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        // The null check is the only guard. A composite with no pending Name is left untouched,
        // and the repository is not written.
        if (composite.NameOver != null)
        {
            // Copy first, then clear: swapping these two lines would write null into Name.
            composite.Name = composite.NameOver;
            composite.NameOver = null;
            await _compositeRepository.UpdateAsync(composite);
            // After a commit, the hub receives the new base and a null override, which listeners
            // can read as "no pending edit".
            _hubService.OnUpdateCompositeNameAsync(id, composite.Name, composite.NameOver);
        }
    }
    /// <summary>
    /// Commits FiberNameOver into FiberName. Once committed, a later UpdateFiberNameAsync compares
    /// against this new base.
    /// </summary>
    public async virtual Task CommitFiberNameAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.FiberNameOver != null)
        {
            composite.FiberName = composite.FiberNameOver;
            composite.FiberNameOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeFiberNameAsync(id, composite.FiberName, composite.FiberNameOver);
        }
    }
    /// <summary>
    /// Commits FiberTypeOver into FiberType, then clears the slot so the two values cannot
    /// disagree.
    /// </summary>
    public async virtual Task CommitFiberTypeAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.FiberTypeOver != null)
        {
            composite.FiberType = composite.FiberTypeOver;
            composite.FiberTypeOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeFiberTypeAsync(id, composite.FiberType, composite.FiberTypeOver);
        }
    }
    /// <summary>
    /// Commits FiberManufacturerOver. When nothing is staged, this call returns after a single
    /// repository read.
    /// </summary>
    public async virtual Task CommitFiberManufacturerAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.FiberManufacturerOver != null)
        {
            composite.FiberManufacturer = composite.FiberManufacturerOver;
            composite.FiberManufacturerOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeFiberManufacturerAsync(id, composite.FiberManufacturer, composite.FiberManufacturerOver);
        }
    }
    /// <summary>
    /// Commits PlasticNameOver into PlasticName, then persists and announces the result.
    /// </summary>
    public async virtual Task CommitPlasticNameAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.PlasticNameOver != null)
        {
            composite.PlasticName = composite.PlasticNameOver;
            composite.PlasticNameOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositePlasticNameAsync(id, composite.PlasticName, composite.PlasticNameOver);
        }
    }
    /// <summary>
    /// Commits PlasticTypeOver, with the same guard, copy, clear, write and notify order as the
    /// other commits.
    /// </summary>
    public async virtual Task CommitPlasticTypeAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.PlasticTypeOver != null)
        {
            composite.PlasticType = composite.PlasticTypeOver;
            composite.PlasticTypeOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositePlasticTypeAsync(id, composite.PlasticType, composite.PlasticTypeOver);
        }
    }
    /// <summary>
    /// Commits PlasticManufacturerOver into the base.
    /// </summary>
    public async virtual Task CommitPlasticManufacturerAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.PlasticManufacturerOver != null)
        {
            composite.PlasticManufacturer = composite.PlasticManufacturerOver;
            composite.PlasticManufacturerOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositePlasticManufacturerAsync(id, composite.PlasticManufacturer, composite.PlasticManufacturerOver);
        }
    }
    /// <summary>
    /// Commits ColorOver. An override of an empty string is non-null, so it is committed and leaves
    /// Color empty.
    /// </summary>
    public async virtual Task CommitColorAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.ColorOver != null)
        {
            composite.Color = composite.ColorOver;
            composite.ColorOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeColorAsync(id, composite.Color, composite.ColorOver);
        }
    }
    /// <summary>
    /// Numeric commits read .Value from the nullable override, which cannot throw here because the
    /// null check just above guarantees a value.
    /// </summary>
    public async virtual Task CommitFiberDiameterAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.FiberDiameterOver != null)
        {
            // Worked example: with FiberDiameter 1.75 and an override of 1.8, the base becomes 1.8
            // and the slot empties. A later update to 1.8 then stores null.
            composite.FiberDiameter = composite.FiberDiameterOver.Value;
            composite.FiberDiameterOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeFiberDiameterAsync(id, composite.FiberDiameter, composite.FiberDiameterOver);
        }
    }
    /// <summary>
    /// Commits PlasticDiameterOver into PlasticDiameter. The tolerance does not apply here, so the
    /// staged value is copied exactly.
    /// </summary>
    public async virtual Task CommitPlasticDiameterAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.PlasticDiameterOver != null)
        {
            composite.PlasticDiameter = composite.PlasticDiameterOver.Value;
            composite.PlasticDiameterOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositePlasticDiameterAsync(id, composite.PlasticDiameter, composite.PlasticDiameterOver);
        }
    }
    /// <summary>
    /// Commits ExtrusionMultiplierPOver into the base.
    /// </summary>
    public async virtual Task CommitExtrusionMultiplierPAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.ExtrusionMultiplierPOver != null)
        {
            composite.ExtrusionMultiplierP = composite.ExtrusionMultiplierPOver.Value;
            composite.ExtrusionMultiplierPOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeExtrusionMultiplierPAsync(id, composite.ExtrusionMultiplierP, composite.ExtrusionMultiplierPOver);
        }
    }
    /// <summary>
    /// Commits TemperaturePrintOver. With a base of 200 and an override of 210, the result is base
    /// 210 and override null.
    /// </summary>
    public async virtual Task CommitTemperaturePrintAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.TemperaturePrintOver != null)
        {
            composite.TemperaturePrint = composite.TemperaturePrintOver.Value;
            composite.TemperaturePrintOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeTemperaturePrintAsync(id, composite.TemperaturePrint, composite.TemperaturePrintOver);
        }
    }
    /// <summary>
    /// Commits EnablePreheatOver. Since an override only exists when it differs from the base,
    /// committing it flips the stored flag.
    /// </summary>
    public async virtual Task CommitEnablePreheatAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.EnablePreheatOver != null)
        {
            composite.EnablePreheat = composite.EnablePreheatOver.Value;
            composite.EnablePreheatOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeEnablePreheatAsync(id, composite.EnablePreheat, composite.EnablePreheatOver);
        }
    }
    /// <summary>
    /// Commits TemperaturePreheatOver into TemperaturePreheat.
    /// </summary>
    public async virtual Task CommitTemperaturePreheatAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.TemperaturePreheatOver != null)
        {
            composite.TemperaturePreheat = composite.TemperaturePreheatOver.Value;
            composite.TemperaturePreheatOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeTemperaturePreheatAsync(id, composite.TemperaturePreheat, composite.TemperaturePreheatOver);
        }
    }
    /// <summary>
    /// Commits BedTemperatureOver without touching BedTemperatureOnFLs.
    /// </summary>
    public async virtual Task CommitBedTemperatureAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.BedTemperatureOver != null)
        {
            composite.BedTemperature = composite.BedTemperatureOver.Value;
            composite.BedTemperatureOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeBedTemperatureAsync(id, composite.BedTemperature, composite.BedTemperatureOver);
        }
    }
    /// <summary>
    /// Commits ChamberTemperatureOver into ChamberTemperature.
    /// </summary>
    public async virtual Task CommitChamberTemperatureAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.ChamberTemperatureOver != null)
        {
            composite.ChamberTemperature = composite.ChamberTemperatureOver.Value;
            composite.ChamberTemperatureOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeChamberTemperatureAsync(id, composite.ChamberTemperature, composite.ChamberTemperatureOver);
        }
    }
    /// <summary>
    /// Commits TemperatureWaitOver.
    /// </summary>
    public async virtual Task CommitTemperatureWaitAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.TemperatureWaitOver != null)
        {
            composite.TemperatureWait = composite.TemperatureWaitOver.Value;
            composite.TemperatureWaitOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeTemperatureWaitAsync(id, composite.TemperatureWait, composite.TemperatureWaitOver);
        }
    }
    /// <summary>
    /// Commits FirstLayersHeightOver into FirstLayersHeight.
    /// </summary>
    public async virtual Task CommitFirstLayersHeightAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.FirstLayersHeightOver != null)
        {
            composite.FirstLayersHeight = composite.FirstLayersHeightOver.Value;
            composite.FirstLayersHeightOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeFirstLayersHeightAsync(id, composite.FirstLayersHeight, composite.FirstLayersHeightOver);
        }
    }
    /// <summary>
    /// Commits TemperatureOnFLsOver, leaving TemperaturePrint unchanged.
    /// </summary>
    public async virtual Task CommitTemperatureOnFLsAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.TemperatureOnFLsOver != null)
        {
            composite.TemperatureOnFLs = composite.TemperatureOnFLsOver.Value;
            composite.TemperatureOnFLsOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeTemperatureOnFLsAsync(id, composite.TemperatureOnFLs, composite.TemperatureOnFLsOver);
        }
    }
    /// <summary>
    /// Commits BedTemperatureOnFLsOver into its own base.
    /// </summary>
    public async virtual Task CommitBedTemperatureOnFLsAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.BedTemperatureOnFLsOver != null)
        {
            composite.BedTemperatureOnFLs = composite.BedTemperatureOnFLsOver.Value;
            composite.BedTemperatureOnFLsOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeBedTemperatureOnFLsAsync(id, composite.BedTemperatureOnFLs, composite.BedTemperatureOnFLsOver);
        }
    }
    /// <summary>
    /// Commits EnablePrintCoolingOver, which flips the stored flag.
    /// </summary>
    public async virtual Task CommitEnablePrintCoolingAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.EnablePrintCoolingOver != null)
        {
            composite.EnablePrintCooling = composite.EnablePrintCoolingOver.Value;
            composite.EnablePrintCoolingOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeEnablePrintCoolingAsync(id, composite.EnablePrintCooling, composite.EnablePrintCoolingOver);
        }
    }
    /// <summary>
    /// Commits RegularFanSpeedOver into RegularFanSpeed.
    /// </summary>
    public async virtual Task CommitRegularFanSpeedAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.RegularFanSpeedOver != null)
        {
            composite.RegularFanSpeed = composite.RegularFanSpeedOver.Value;
            composite.RegularFanSpeedOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeRegularFanSpeedAsync(id, composite.RegularFanSpeed, composite.RegularFanSpeedOver);
        }
    }
    /// <summary>
    /// Commits FirstLayersFanHeightOver.
    /// </summary>
    public async virtual Task CommitFirstLayersFanHeightAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.FirstLayersFanHeightOver != null)
        {
            composite.FirstLayersFanHeight = composite.FirstLayersFanHeightOver.Value;
            composite.FirstLayersFanHeightOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeFirstLayersFanHeightAsync(id, composite.FirstLayersFanHeight, composite.FirstLayersFanHeightOver);
        }
    }
    /// <summary>
    /// Commits FirstLayersFanSpeedOver, independent of RegularFanSpeed.
    /// </summary>
    public async virtual Task CommitFirstLayersFanSpeedAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.FirstLayersFanSpeedOver != null)
        {
            composite.FirstLayersFanSpeed = composite.FirstLayersFanSpeedOver.Value;
            composite.FirstLayersFanSpeedOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeFirstLayersFanSpeedAsync(id, composite.FirstLayersFanSpeed, composite.FirstLayersFanSpeedOver);
        }
    }
    /// <summary>
    /// Commits RetractionLengthOnTravelOver into its base.
    /// </summary>
    public async virtual Task CommitRetractionLengthOnTravelAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.RetractionLengthOnTravelOver != null)
        {
            composite.RetractionLengthOnTravel = composite.RetractionLengthOnTravelOver.Value;
            composite.RetractionLengthOnTravelOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeRetractionLengthOnTravelAsync(id, composite.RetractionLengthOnTravel, composite.RetractionLengthOnTravelOver);
        }
    }
    /// <summary>
    /// Commits RetractionLengthOnToolChangeOver.
    /// </summary>
    public async virtual Task CommitRetractionLengthOnToolChangeAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.RetractionLengthOnToolChangeOver != null)
        {
            composite.RetractionLengthOnToolChange = composite.RetractionLengthOnToolChangeOver.Value;
            composite.RetractionLengthOnToolChangeOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeRetractionLengthOnToolChangeAsync(id, composite.RetractionLengthOnToolChange, composite.RetractionLengthOnToolChangeOver);
        }
    }
    /// <summary>
    /// Commits ExtrusionSpeedPOver into ExtrusionSpeedP.
    /// </summary>
    public async virtual Task CommitExtrusionSpeedPAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.ExtrusionSpeedPOver != null)
        {
            composite.ExtrusionSpeedP = composite.ExtrusionSpeedPOver.Value;
            composite.ExtrusionSpeedPOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeExtrusionSpeedPAsync(id, composite.ExtrusionSpeedP, composite.ExtrusionSpeedPOver);
        }
    }
    /// <summary>
    /// Commits ExtraLengthPOver.
    /// </summary>
    public async virtual Task CommitExtraLengthPAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.ExtraLengthPOver != null)
        {
            composite.ExtraLengthP = composite.ExtraLengthPOver.Value;
            composite.ExtraLengthPOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeExtraLengthPAsync(id, composite.ExtraLengthP, composite.ExtraLengthPOver);
        }
    }
    /// <summary>
    /// Commits ExtraLengthPOnToolChangeOver into its base.
    /// </summary>
    public async virtual Task CommitExtraLengthPOnToolChangeAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.ExtraLengthPOnToolChangeOver != null)
        {
            composite.ExtraLengthPOnToolChange = composite.ExtraLengthPOnToolChangeOver.Value;
            composite.ExtraLengthPOnToolChangeOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeExtraLengthPOnToolChangeAsync(id, composite.ExtraLengthPOnToolChange, composite.ExtraLengthPOnToolChangeOver);
        }
    }
    /// <summary>
    /// Commits RetractionSpeedOver.
    /// </summary>
    public async virtual Task CommitRetractionSpeedAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.RetractionSpeedOver != null)
        {
            composite.RetractionSpeed = composite.RetractionSpeedOver.Value;
            composite.RetractionSpeedOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeRetractionSpeedAsync(id, composite.RetractionSpeed, composite.RetractionSpeedOver);
        }
    }
    /// <summary>
    /// Commits ExtrusionSpeedFOver into ExtrusionSpeedF.
    /// </summary>
    public async virtual Task CommitExtrusionSpeedFAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.ExtrusionSpeedFOver != null)
        {
            composite.ExtrusionSpeedF = composite.ExtrusionSpeedFOver.Value;
            composite.ExtrusionSpeedFOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeExtrusionSpeedFAsync(id, composite.ExtrusionSpeedF, composite.ExtrusionSpeedFOver);
        }
    }
    /// <summary>
    /// Commits ZHopFOver.
    /// </summary>
    public async virtual Task CommitZHopFAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.ZHopFOver != null)
        {
            composite.ZHopF = composite.ZHopFOver.Value;
            composite.ZHopFOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeZHopFAsync(id, composite.ZHopF, composite.ZHopFOver);
        }
    }
    /// <summary>
    /// Commits ZHopFPauseAdhesionOver, separate from ZHopF.
    /// </summary>
    public async virtual Task CommitZHopFPauseAdhesionAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.ZHopFPauseAdhesionOver != null)
        {
            composite.ZHopFPauseAdhesion = composite.ZHopFPauseAdhesionOver.Value;
            composite.ZHopFPauseAdhesionOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeZHopFPauseAdhesionAsync(id, composite.ZHopFPauseAdhesion, composite.ZHopFPauseAdhesionOver);
        }
    }
    /// <summary>
    /// Commits FinishIroningDistanceOver.
    /// </summary>
    public async virtual Task CommitFinishIroningDistanceAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.FinishIroningDistanceOver != null)
        {
            composite.FinishIroningDistance = composite.FinishIroningDistanceOver.Value;
            composite.FinishIroningDistanceOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeFinishIroningDistanceAsync(id, composite.FinishIroningDistance, composite.FinishIroningDistanceOver);
        }
    }
    /// <summary>
    /// Commits LinearDensityOver into LinearDensity.
    /// </summary>
    public async virtual Task CommitLinearDensityAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.LinearDensityOver != null)
        {
            composite.LinearDensity = composite.LinearDensityOver.Value;
            composite.LinearDensityOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeLinearDensityAsync(id, composite.LinearDensity, composite.LinearDensityOver);
        }
    }
    /// <summary>
    /// Commits CostPerSpoolOver.
    /// </summary>
    public async virtual Task CommitCostPerSpoolAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.CostPerSpoolOver != null)
        {
            composite.CostPerSpool = composite.CostPerSpoolOver.Value;
            composite.CostPerSpoolOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeCostPerSpoolAsync(id, composite.CostPerSpool, composite.CostPerSpoolOver);
        }
    }
    /// <summary>
    /// Commits FiberSpoolLengthOver into FiberSpoolLength.
    /// </summary>
    public async virtual Task CommitFiberSpoolLengthAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.FiberSpoolLengthOver != null)
        {
            composite.FiberSpoolLength = composite.FiberSpoolLengthOver.Value;
            composite.FiberSpoolLengthOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeFiberSpoolLengthAsync(id, composite.FiberSpoolLength, composite.FiberSpoolLengthOver);
        }
    }
    /// <summary>
    /// Commits PrimingLineHeightOver.
    /// </summary>
    public async virtual Task CommitPrimingLineHeightAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.PrimingLineHeightOver != null)
        {
            composite.PrimingLineHeight = composite.PrimingLineHeightOver.Value;
            composite.PrimingLineHeightOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositePrimingLineHeightAsync(id, composite.PrimingLineHeight, composite.PrimingLineHeightOver);
        }
    }
    /// <summary>
    /// Commits PlasticDensityOver into PlasticDensity.
    /// </summary>
    public async virtual Task CommitPlasticDensityAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.PlasticDensityOver != null)
        {
            composite.PlasticDensity = composite.PlasticDensityOver.Value;
            composite.PlasticDensityOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositePlasticDensityAsync(id, composite.PlasticDensity, composite.PlasticDensityOver);
        }
    }
    /// <summary>
    /// Commits PlasticCostPerSpoolOver.
    /// </summary>
    public async virtual Task CommitPlasticCostPerSpoolAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.PlasticCostPerSpoolOver != null)
        {
            composite.PlasticCostPerSpool = composite.PlasticCostPerSpoolOver.Value;
            composite.PlasticCostPerSpoolOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositePlasticCostPerSpoolAsync(id, composite.PlasticCostPerSpool, composite.PlasticCostPerSpoolOver);
        }
    }
    /// <summary>
    /// Commits PlasticSpoolWeightOver into PlasticSpoolWeight.
    /// </summary>
    public async virtual Task CommitPlasticSpoolWeightAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.PlasticSpoolWeightOver != null)
        {
            composite.PlasticSpoolWeight = composite.PlasticSpoolWeightOver.Value;
            composite.PlasticSpoolWeightOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositePlasticSpoolWeightAsync(id, composite.PlasticSpoolWeight, composite.PlasticSpoolWeightOver);
        }
    }
    /// <summary>
    /// Commits DescriptionOver into Description, after which the base description is the text that
    /// was staged.
    /// </summary>
    public async virtual Task CommitDescriptionAsync(ScopedId id)
    {
        var composite = await _compositeRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find composite");
        if (composite.DescriptionOver != null)
        {
            composite.Description = composite.DescriptionOver;
            composite.DescriptionOver = null;
            await _compositeRepository.UpdateAsync(composite);
            _hubService.OnUpdateCompositeDescriptionAsync(id, composite.Description, composite.DescriptionOver);
        }
    }
    #endregion

    /// <summary>
    /// Each string equals the name of the matching protected property above, which gives code
    /// outside the class a way to refer to those properties by name. Renaming a property means
    /// updating its string here as well, since nothing ties the two together at compile time.
    /// </summary>
    public static class PrivateNames
    {
        /// <summary>
        /// Returns a fresh reference to the same literal on each access; the value is fixed, so it
        /// can be compared or cached freely.
        /// </summary>
        public static string _hubService => "_hubService";
        public static string _compositeLimits => "_compositeLimits";
        public static string _profileMaterialService => "_profileMaterialService";
        public static string _compositeRepository => "_compositeRepository";
        public static string _projectRepository => "_projectRepository";
    }
}
