/*
 * Manages stored plastic settings records: creating, duplicating, deleting and editing them
 * through a repository, and telling a settings hub about each change. Most settings are kept as a
 * base value plus a nullable override. Each field's Update method stores the caller's value as the
 * override, or clears the override when the value matches the base. Each Commit method moves a
 * pending override into the base and clears it. Every method that changes an existing record first
 * loads it by ScopedId, throws if it is missing, saves through the repository, and only then
 * notifies the hub, so listeners only hear about saved state.
 */
using Aura.API.Contract;
using Aura.Models.Limits;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura.Models.Limits;

namespace Aura.Monolith.Domain.Services.SettingServices
{
    /// <summary>
    /// Keeps no state besides the injected dependencies. Each method reads the plastic fresh from
    /// the repository instead of holding one between calls. Every method is virtual, so a subclass
    /// can replace any single operation.
    /// </summary>
    public class PlasticService
    {
        #region props
        /// <summary>
        /// Receives a notification after each successful change. Listeners get either the whole
        /// entity or the id together with the base and override values of the changed field.
        /// </summary>
        protected virtual ISettingsHubService _hubService { get; }
        /// <summary>
        /// Injected limits object, returned unchanged by GetPlasticLimits. The volumetric speed
        /// checks in this class call the static PlasticLimits.ValidateMaxVolumetricSpeed rather
        /// than this instance.
        /// </summary>
        protected virtual PlasticLimits _plasticLimits { get; }
        /// <summary>
        /// All reads and writes of plastic records go through this repository. Methods call
        /// ReadByIdAsync first, then UpdateAsync, ApplyChangesAsync or DeleteAsync.
        /// </summary>
        protected virtual IPlasticRepository _plasticRepository { get; }
        /// <summary>
        /// Only DeleteAsync uses this, to remove profile-material entries tied to the deleted
        /// plastic's id.
        /// </summary>
        protected virtual ProfileMaterialService _profileMaterialService { get; }
        /// <summary>
        /// Injected alongside the others and exposed to subclasses through this virtual property.
        /// </summary>
        protected virtual IProjectRepository _projectRepository { get; }
        #endregion

        /// <summary>
        /// Leaves every dependency null. Because it is protected, only a subclass can call it, and
        /// that subclass must override the virtual properties or the methods. Otherwise the first
        /// repository or hub access throws NullReferenceException.
        /// </summary>
        protected PlasticService() { }
        /// <summary>
        /// Stores each dependency without a null check, so a null argument only shows up later as a
        /// NullReferenceException at first use, not here.
        /// </summary>
        public PlasticService
            (
                ISettingsHubService hubService,
                PlasticLimits plasticLimits,
                IPlasticRepository plasticRepository,
                ProfileMaterialService profileMaterialService,
                IProjectRepository projectRepository
            )
        {
            _hubService = hubService;
            _plasticLimits = plasticLimits;
            _plasticRepository = plasticRepository;
            _profileMaterialService = profileMaterialService;
            _projectRepository = projectRepository;
        }

        #region static privprops
        /// <summary>
        /// Exposes the protected property names as strings, for code that must reach those members
        /// by name. Inside this class each nameof resolves to the nested static property of the
        /// same name, so the strings are fixed text. Renaming an outer property needs a matching
        /// rename here, or the two drift apart.
        /// </summary>
        public static class PrivateNames
        {
            #region props
            public static string _hubService => nameof(_hubService);
            public static string _plasticLimits => nameof(_plasticLimits);
            public static string _profileMaterialService => nameof(_profileMaterialService);
            public static string _plasticRepository => nameof(_plasticRepository);
            public static string _projectRepository => nameof(_projectRepository);
            #endregion
        }
        #endregion

        /// <summary>
        /// Returns the injected instance itself rather than a copy, so every caller shares the
        /// object this service was built with.
        /// </summary>
        public virtual PlasticLimits GetPlasticLimits() => _plasticLimits;
        /// <summary>
        /// Loads the plastic, calls FixChanges on the entity, saves the whole entity and sends it
        /// to the hub. An unknown id throws before any write.
        /// </summary>
        public virtual async Task ApplyHardAsync(ScopedId id)
        {
            // The null-coalescing throw turns a missing record into a plain Exception with this
            // message. Callers cannot tell this failure apart from others by its exception type.
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            // FixChanges only alters the loaded entity in memory. Nothing is stored until the
            // UpdateAsync call below, so an exception here leaves the stored record unchanged.
            plastic.FixChanges();
            await _plasticRepository.UpdateAsync(plastic);
            // The hub receives the full entity after it has been saved, so listeners see the state
            // FixChanges produced.
            _hubService.OnUpdatePlasticAsync(plastic);
        }
        /// <summary>
        /// Counterpart of ApplyHardAsync that calls ResetChanges instead of FixChanges. It uses the
        /// same load, the same exception for a missing id, and the same save-then-notify order.
        /// </summary>
        public virtual async Task ResetHardAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            // As with FixChanges, only the in-memory entity changes here. The UpdateAsync call
            // that follows is what stores the result.
            plastic.ResetChanges();
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticAsync(plastic);
        }
        /// <summary>
        /// The repository builds and stores a new plastic for targetId and passes
        /// originalApTemplateId through when given. The returned entity is announced as a creation
        /// and handed back to the caller.
        /// </summary>
        public virtual async Task<Plastic> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = null)
        {
            var plastic = await _plasticRepository.CreateAsync(targetId, originalApTemplateId);
            // Notification comes after the repository call, so a failed create never reaches the
            // hub.
            _hubService.OnCreatePlasticAsync(plastic);
            return plastic;
        }
        /// <summary>
        /// Same shape as CreateAsync, but the repository builds the new plastic from the record at
        /// originId and places it under targetId. Nothing here checks that originId exists; that is
        /// left to the repository.
        /// </summary>
        public virtual async Task<Plastic> DuplicateAsync(
            ScopedId originId, 
            ScopedId targetId, 
            Guid? originalApTemplateId = null)
        {
            var plastic = await _plasticRepository.DuplicateAsync
                (originId, targetId, originalApTemplateId);
            // Duplicates go out through the same creation event as fresh plastics, so listeners
            // cannot tell the two apart by event.
            _hubService.OnCreatePlasticAsync(plastic);
            return plastic;
        }
        /// <summary>
        /// Loads the plastic first, so a missing id and the approval flag are both checked before
        /// anything is removed.
        /// </summary>
        public virtual async Task DeleteAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            // A material flagged IsBelmetoApproved can never be deleted through this method. The
            // exception is thrown before the repository delete, so nothing is removed.
            if (plastic.IsBelmetoApproved)
                throw new Exception("Deleting IsBelmetoApproved plastic is not allowed");

            // The plastic record is removed before its profile-material entries. If the next step
            // throws, the plastic is already gone and the hub is not notified.
            await _plasticRepository.DeleteAsync(plastic);
            // Takes the id rather than the entity, so entries are matched by plastic id.
            await _profileMaterialService.DeletePMsByPlasticIdAsync(id);
            // Only the id is sent, because the entity no longer exists in storage.
            _hubService.OnDeletePlasticAsync(id);
        }
        /// <summary>
        /// Applies a whole caller-built entity onto the stored one. Validation runs first, then the
        /// stored copy is read, its Key is carried onto the incoming object, and the repository
        /// applies the changes.
        /// </summary>
        public virtual async Task UpdateAsync(Plastic plastic)
        {
            // Runs before any read, so an out-of-range base value throws without touching storage.
            PlasticLimits.ValidateMaxVolumetricSpeed(
                plastic.MaxVolumetricSpeed,
                nameof(plastic.MaxVolumetricSpeed));
            // The override is optional: null means no override and skips the check, while a
            // present value must pass the same check as the base.
            if (plastic.MaxVolumetricSpeedOver.HasValue)
                PlasticLimits.ValidateMaxVolumetricSpeed(
                    plastic.MaxVolumetricSpeedOver.Value,
                    nameof(plastic.MaxVolumetricSpeedOver));

            // Looks up by the scoped id the incoming entity reports for itself, so the caller must
            // send a plastic whose id already exists in storage.
            var dBPlastic = await _plasticRepository.ReadByIdAsync(plastic.GetScopedId()) 
                ?? throw new("Can't find plastic");

            // Copies the stored Key onto the incoming object. Any Key the caller sent is
            // discarded, and the stored Key is what ApplyChangesAsync and the hub see.
            plastic.Key = dBPlastic.Key;

            // Passes the stored entity first and the incoming one second. How their fields are
            // merged and saved is up to the repository.
            await _plasticRepository.ApplyChangesAsync(dBPlastic, plastic);
            // The hub gets the caller's object, now carrying the stored Key, not the entity read
            // from storage.
            _hubService.OnUpdatePlasticAsync(plastic);
        }
        /// <summary>
        /// Version has no override pair and no comparison. Any int is stored, even the current
        /// value, and the hub gets the id and the new version.
        /// </summary>
        public virtual async Task UpdateVersionAsync(ScopedId id, int value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.Version = value;
            await _plasticRepository.UpdateAsync(plastic);
            // Reads the version back from the entity after the save, which is the value just
            // assigned.
            _hubService.OnUpdatePlasticVersionAsync(id, plastic.Version);
        }
        /// <summary>
        /// String fields follow this rule: the value becomes the override unless it equals the base
        /// exactly. C# string == is ordinal and case-sensitive, so with Name "PLA" a value "PLA"
        /// clears NameOver, "pla" is stored, and null also clears it.
        /// </summary>
        public virtual async Task UpdateNameAsync(ScopedId id, string value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            // The base Name is never changed here; only CommitNameAsync moves an override into it.
            plastic.NameOver = value == plastic.Name ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            // The hub gets both base and override, so listeners can work out the effective value
            // without another read.
            _hubService.OnUpdatePlasticNameAsync(id, plastic.Name, plastic.NameOver);
        }
        /// <summary>
        /// Same string rule for PlasticType: with base "PETG", sending "PETG" or null leaves
        /// PlasticTypeOver null, and anything else is stored.
        /// </summary>
        public virtual async Task UpdatePlasticTypeAsync(ScopedId id, string value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.PlasticTypeOver = value == plastic.PlasticType ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticPlasticTypeAsync(id, plastic.PlasticType, plastic.PlasticTypeOver);
        }
        /// <summary>
        /// Same string rule for Manufacturer. The base is left alone, so several updates in a row
        /// only replace the override.
        /// </summary>
        public virtual async Task UpdateManufacturerAsync(ScopedId id, string value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.ManufacturerOver = value == plastic.Manufacturer ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticManufacturerAsync(id, plastic.Manufacturer, plastic.ManufacturerOver);
        }
        /// <summary>
        /// Same exact comparison for Color: with base "Red", a value "Red " with a trailing space
        /// is stored as an override.
        /// </summary>
        public virtual async Task UpdateColorAsync(ScopedId id, string value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.ColorOver = value == plastic.Color ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticColorAsync(id, plastic.Color, plastic.ColorOver);
        }
        /// <summary>
        /// Double fields use a tolerance instead of ==: a value within 0.0001 of the base clears
        /// the override. Example: with base 1.75, the value 1.75004 differs by 0.00004 and clears
        /// FilamentDiameterOver, while 2.85 differs by 1.1 and is stored.
        /// </summary>
        public virtual async Task UpdateFilamentDiameterAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            // The null test comes first, so value.Value is read only when a value is present. A
            // null value falls to the else branch and stores null, which also clears the override.
            plastic.FilamentDiameterOver = value != null && Math.Abs(value.Value - plastic.FilamentDiameter) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticFilamentDiameterAsync(id, plastic.FilamentDiameter, plastic.FilamentDiameterOver);
        }
        /// <summary>
        /// Same tolerance rule for ExtrusionMultiplierP: with base 1.0, the value 0.95 is stored
        /// and 1.00005 clears the override.
        /// </summary>
        public virtual async Task UpdateExtrusionMultiplierPAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.ExtrusionMultiplierPOver = value != null && Math.Abs(value.Value - plastic.ExtrusionMultiplierP) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticExtrusionMultiplierPAsync(id, plastic.ExtrusionMultiplierP, plastic.ExtrusionMultiplierPOver);
        }
        /// <summary>
        /// Int fields compare with lifted ==, which is false when value is null, so null is stored
        /// and clears the override. With base 210, the value 210 also clears it and 215 is stored.
        /// </summary>
        public virtual async Task UpdateTemperaturePrintAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.TemperaturePrintOver = value == plastic.TemperaturePrint ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticTemperaturePrintAsync(id, plastic.TemperaturePrint, plastic.TemperaturePrintOver);
        }
        /// <summary>
        /// Same int rule for TemperatureOnFLs. The hub receives the unchanged base alongside the
        /// new override.
        /// </summary>
        public virtual async Task UpdateTemperatureOnFLsAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.TemperatureOnFLsOver = value == plastic.TemperatureOnFLs ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticTemperatureOnFLsAsync(id, plastic.TemperatureOnFLs, plastic.TemperatureOnFLsOver);
        }
        /// <summary>
        /// Same int rule for TemperatureWait: only an exact match with the base, or null, leaves
        /// the override empty.
        /// </summary>
        public virtual async Task UpdateTemperatureWaitAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.TemperatureWaitOver = value == plastic.TemperatureWait ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticTemperatureWaitAsync(id, plastic.TemperatureWait, plastic.TemperatureWaitOver);
        }
        /// <summary>
        /// Bool fields follow the int rule. With EnablePreheat true, sending true or null clears
        /// the override and sending false stores false, so an override can turn a feature off while
        /// the base still says on.
        /// </summary>
        public virtual async Task UpdateEnablePreheatAsync(ScopedId id, bool? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.EnablePreheatOver = value == plastic.EnablePreheat ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticEnablePreheatAsync(id, plastic.EnablePreheat, plastic.EnablePreheatOver);
        }
        /// <summary>
        /// Same int rule for TemperaturePreheat. This method does not look at EnablePreheat, so
        /// either can change without the other.
        /// </summary>
        public virtual async Task UpdateTemperaturePreheatAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.TemperaturePreheatOver = value == plastic.TemperaturePreheat ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticTemperaturePreheatAsync(id, plastic.TemperaturePreheat, plastic.TemperaturePreheatOver);
        }
        /// <summary>
        /// Same int rule for BedTemperature: with base 60, the value 65 is stored as the override.
        /// </summary>
        public virtual async Task UpdateBedTemperatureAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.BedTemperatureOver = value == plastic.BedTemperature ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticBedTemperatureAsync(id, plastic.BedTemperature, plastic.BedTemperatureOver);
        }
        /// <summary>
        /// Same int rule for ChamberTemperature. A value of 0 is compared like any other number, so
        /// it clears the override only when the base is also 0.
        /// </summary>
        public virtual async Task UpdateChamberTemperatureAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.ChamberTemperatureOver = value == plastic.ChamberTemperature ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticChamberTemperatureAsync(id, plastic.ChamberTemperature, plastic.ChamberTemperatureOver);
        }
        /// <summary>
        /// Same int rule for BedTemperatureOnFLs, separate from BedTemperature.
        /// </summary>
        public virtual async Task UpdateBedTemperatureOnFLsAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.BedTemperatureOnFLsOver = value == plastic.BedTemperatureOnFLs ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticBedTemperatureOnFLsAsync(id, plastic.BedTemperatureOnFLs, plastic.BedTemperatureOnFLsOver);
        }
        /// <summary>
        /// Same 0.0001 tolerance for FirstLayersHeight: with base 0.2, the value 0.20003 clears the
        /// override and 0.3 is stored.
        /// </summary>
        public virtual async Task UpdateFirstLayersHeightAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.FirstLayersHeightOver = value != null && Math.Abs(value.Value - plastic.FirstLayersHeight) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticFirstLayersHeightAsync(id, plastic.FirstLayersHeight, plastic.FirstLayersHeightOver);
        }
        /// <summary>
        /// Same int rule for RetractionSpeed; no range check is applied here.
        /// </summary>
        public virtual async Task UpdateRetractionSpeedAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.RetractionSpeedOver = value == plastic.RetractionSpeed ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticRetractionSpeedAsync(id, plastic.RetractionSpeed, plastic.RetractionSpeedOver);
        }
        /// <summary>
        /// Same tolerance rule for RetractionLengthOnTravel: with base 1.0, the value 0.8 is
        /// stored.
        /// </summary>
        public virtual async Task UpdateRetractionLengthOnTravelAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.RetractionLengthOnTravelOver = value != null && Math.Abs(value.Value - plastic.RetractionLengthOnTravel) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticRetractionLengthOnTravelAsync(id, plastic.RetractionLengthOnTravel, plastic.RetractionLengthOnTravelOver);
        }
        /// <summary>
        /// Same tolerance rule for RetractionLengthOnToolChange, which is stored separately from
        /// the travel retraction length.
        /// </summary>
        public virtual async Task UpdateRetractionLengthOnToolChangeAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.RetractionLengthOnToolChangeOver = value != null && Math.Abs(value.Value - plastic.RetractionLengthOnToolChange) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticRetractionLengthOnToolChangeAsync(id, plastic.RetractionLengthOnToolChange, plastic.RetractionLengthOnToolChangeOver);
        }
        /// <summary>
        /// Same tolerance rule for RetractMinimumTravelNoCrossing.
        /// </summary>
        public virtual async Task UpdateRetractMinimumTravelNoCrossingAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.RetractMinimumTravelNoCrossingOver = value != null && Math.Abs(value.Value - plastic.RetractMinimumTravelNoCrossing) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticRetractMinimumTravelNoCrossingAsync(id, plastic.RetractMinimumTravelNoCrossing, plastic.RetractMinimumTravelNoCrossingOver);
        }
        /// <summary>
        /// Same tolerance rule for RetractMinimumTravelOnCrossing, kept apart from the no-crossing
        /// value.
        /// </summary>
        public virtual async Task UpdateRetractMinimumTravelOnCrossingAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.RetractMinimumTravelOnCrossingOver = value != null && Math.Abs(value.Value - plastic.RetractMinimumTravelOnCrossing) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticRetractMinimumTravelOnCrossingAsync(id, plastic.RetractMinimumTravelOnCrossing, plastic.RetractMinimumTravelOnCrossingOver);
        }
        /// <summary>
        /// Same tolerance rule for CoastAtEndLength. Negative numbers are not rejected here; they
        /// are compared and stored like any other value.
        /// </summary>
        public virtual async Task UpdateCoastAtEndLengthAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.CoastAtEndLengthOver = value != null && Math.Abs(value.Value - plastic.CoastAtEndLength) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticCoastAtEndLengthAsync(id, plastic.CoastAtEndLength, plastic.CoastAtEndLengthOver);
        }
        /// <summary>
        /// Same tolerance rule for WipeNozzleLength.
        /// </summary>
        public virtual async Task UpdateWipeNozzleLengthAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.WipeNozzleLengthOver = value != null && Math.Abs(value.Value - plastic.WipeNozzleLength) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticWipeNozzleLengthAsync(id, plastic.WipeNozzleLength, plastic.WipeNozzleLengthOver);
        }
        /// <summary>
        /// ExtrusionSpeedP is an int field, so it uses exact equality rather than the tolerance its
        /// double neighbours use.
        /// </summary>
        public virtual async Task UpdateExtrusionSpeedPAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.ExtrusionSpeedPOver = value == plastic.ExtrusionSpeedP ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticExtrusionSpeedPAsync(id, plastic.ExtrusionSpeedP, plastic.ExtrusionSpeedPOver);
        }
        /// <summary>
        /// Same tolerance rule for ExtraLengthP.
        /// </summary>
        public virtual async Task UpdateExtraLengthPAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.ExtraLengthPOver = value != null && Math.Abs(value.Value - plastic.ExtraLengthP) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticExtraLengthPAsync(id, plastic.ExtraLengthP, plastic.ExtraLengthPOver);
        }
        /// <summary>
        /// Same tolerance rule for ExtraLengthPOnToolChange, independent of ExtraLengthP.
        /// </summary>
        public virtual async Task UpdateExtraLengthPOnToolChangeAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.ExtraLengthPOnToolChangeOver = value != null && Math.Abs(value.Value - plastic.ExtraLengthPOnToolChange) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticExtraLengthPOnToolChangeAsync(id, plastic.ExtraLengthPOnToolChange, plastic.ExtraLengthPOnToolChangeOver);
        }
        /// <summary>
        /// Same tolerance rule for ZhopP: with base 0.4, the value 0.40005 clears ZhopPOver.
        /// </summary>
        public virtual async Task UpdateZhopPAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.ZhopPOver = value != null && Math.Abs(value.Value - plastic.ZhopP) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticZhopPAsync(id, plastic.ZhopP, plastic.ZhopPOver);
        }
        /// <summary>
        /// Same bool rule for EnablePrintCooling. The fan fields below are not touched when this
        /// changes.
        /// </summary>
        public virtual async Task UpdateEnablePrintCoolingAsync(ScopedId id, bool? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.EnablePrintCoolingOver = value == plastic.EnablePrintCooling ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticEnablePrintCoolingAsync(id, plastic.EnablePrintCooling, plastic.EnablePrintCoolingOver);
        }
        /// <summary>
        /// Same tolerance rule for FirstLayersFanHeight.
        /// </summary>
        public virtual async Task UpdateFirstLayersFanHeightAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.FirstLayersFanHeightOver = value != null && Math.Abs(value.Value - plastic.FirstLayersFanHeight) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticFirstLayersFanHeightAsync(id, plastic.FirstLayersFanHeight, plastic.FirstLayersFanHeightOver);
        }
        /// <summary>
        /// Same int rule for FirstLayersFanSpeed. No range check is applied, so any int is stored.
        /// </summary>
        public virtual async Task UpdateFirstLayersFanSpeedAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.FirstLayersFanSpeedOver = value == plastic.FirstLayersFanSpeed ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticFirstLayersFanSpeedAsync(id, plastic.FirstLayersFanSpeed, plastic.FirstLayersFanSpeedOver);
        }
        /// <summary>
        /// Same int rule for RegularFanSpeed. It is not compared with MaximumFanSpeed, so its
        /// override may be larger.
        /// </summary>
        public virtual async Task UpdateRegularFanSpeedAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.RegularFanSpeedOver = value == plastic.RegularFanSpeed ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticRegularFanSpeedAsync(id, plastic.RegularFanSpeed, plastic.RegularFanSpeedOver);
        }
        /// <summary>
        /// Same int rule for MaximumFanSpeed.
        /// </summary>
        public virtual async Task UpdateMaximumFanSpeedAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.MaximumFanSpeedOver = value == plastic.MaximumFanSpeed ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticMaximumFanSpeedAsync(id, plastic.MaximumFanSpeed, plastic.MaximumFanSpeedOver);
        }
        /// <summary>
        /// Same int rule for LayerTimeForMaxCooling.
        /// </summary>
        public virtual async Task UpdateLayerTimeForMaxCoolingAsync(ScopedId id, int? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.LayerTimeForMaxCoolingOver = value == plastic.LayerTimeForMaxCooling ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticLayerTimeForMaxCoolingAsync(id, plastic.LayerTimeForMaxCooling, plastic.LayerTimeForMaxCoolingOver);
        }
        /// <summary>
        /// Unlike most double setters, this one validates first and then compares with exact ==
        /// instead of the 0.0001 tolerance. Example: with base 12.0, the value 12.00001 is stored
        /// as an override rather than cleared.
        /// </summary>
        public virtual async Task UpdateMaxVolumetricSpeedAsync(ScopedId id, double? value)
        {
            // Null skips validation and goes on to clear the override. A present value outside the
            // limits throws before the record is read.
            if (value.HasValue)
                PlasticLimits.ValidateMaxVolumetricSpeed(value.Value, nameof(value));

            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.MaxVolumetricSpeedOver = value == plastic.MaxVolumetricSpeed ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticMaxVolumetricSpeedAsync(id, plastic.MaxVolumetricSpeed, plastic.MaxVolumetricSpeedOver);
        }
        /// <summary>
        /// Same bool rule for EnableSlowDownAtShortPrintTimeLayer.
        /// </summary>
        public virtual async Task UpdateEnableSlowDownAtShortPrintTimeLayerAsync(ScopedId id, bool? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.EnableSlowDownAtShortPrintTimeLayerOver = value == plastic.EnableSlowDownAtShortPrintTimeLayer ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticEnableSlowDownAtShortPrintTimeLayerAsync(id, plastic.EnableSlowDownAtShortPrintTimeLayer, plastic.EnableSlowDownAtShortPrintTimeLayerOver);
        }
        /// <summary>
        /// This double field also uses exact ==, so only an identical value or null clears the
        /// override. With base 20.0, the value 20.00001 is stored.
        /// </summary>
        public virtual async Task UpdateMinPrintSpeedForSlowDownAtShortPrintTimeLayerAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver = value == plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayer ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayerAsync(id, plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayer, plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver);
        }
        /// <summary>
        /// Same tolerance rule for Density: with base 1.24, the value 1.24002 clears DensityOver.
        /// </summary>
        public virtual async Task UpdateDensityAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.DensityOver = value != null && Math.Abs(value.Value - plastic.Density) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticDensityAsync(id, plastic.Density, plastic.DensityOver);
        }
        /// <summary>
        /// Same tolerance rule for CostPerSpool, so costs closer than 0.0001 to the base count as
        /// equal.
        /// </summary>
        public virtual async Task UpdateCostPerSpoolAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.CostPerSpoolOver = value != null && Math.Abs(value.Value - plastic.CostPerSpool) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticCostPerSpoolAsync(id, plastic.CostPerSpool, plastic.CostPerSpoolOver);
        }
        /// <summary>
        /// Same tolerance rule for SpoolWeight.
        /// </summary>
        public virtual async Task UpdateSpoolWeightAsync(ScopedId id, double? value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.SpoolWeightOver = value != null && Math.Abs(value.Value - plastic.SpoolWeight) < 0.0001 ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticSpoolWeightAsync(id, plastic.SpoolWeight, plastic.SpoolWeightOver);
        }
        /// <summary>
        /// Same exact string rule for Description.
        /// </summary>
        public virtual async Task UpdateDescriptionAsync(ScopedId id, string value)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't read plastic");

            plastic.DescriptionOver = value == plastic.Description ? null : value;
            await _plasticRepository.UpdateAsync(plastic);
            _hubService.OnUpdatePlasticDescriptionAsync(id, plastic.Description, plastic.DescriptionOver);
        }
        /// <summary>
        /// Commit methods move a pending override into the base. When NameOver holds a value, it
        /// replaces Name, the override is cleared, the record is saved and the hub is told. With no
        /// override, the method returns after the read with no write and no notification, so a
        /// second commit in a row does nothing.
        /// </summary>
        public virtual async Task CommitNameAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            // Null is the only marker for no override. The value is copied as it is, with no
            // comparison against the base.
            if (plastic.NameOver != null)
            {
                plastic.Name = plastic.NameOver;
                // Clearing after copying leaves the committed field with no override. The hub then
                // receives the new base and a null override.
                plastic.NameOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticNameAsync(id, plastic.Name, plastic.NameOver);
            }
        }
        /// <summary>
        /// Same commit pattern for PlasticType: the override replaces the base, is cleared, then
        /// saved and announced.
        /// </summary>
        public virtual async Task CommitPlasticTypeAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.PlasticTypeOver != null)
            {
                plastic.PlasticType = plastic.PlasticTypeOver;
                plastic.PlasticTypeOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticPlasticTypeAsync(id, plastic.PlasticType, plastic.PlasticTypeOver);
            }
        }
        /// <summary>
        /// Same commit pattern for Manufacturer.
        /// </summary>
        public virtual async Task CommitManufacturerAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.ManufacturerOver != null)
            {
                plastic.Manufacturer = plastic.ManufacturerOver;
                plastic.ManufacturerOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticManufacturerAsync(id, plastic.Manufacturer, plastic.ManufacturerOver);
            }
        }
        /// <summary>
        /// Same commit pattern for Color.
        /// </summary>
        public virtual async Task CommitColorAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.ColorOver != null)
            {
                plastic.Color = plastic.ColorOver;
                plastic.ColorOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticColorAsync(id, plastic.Color, plastic.ColorOver);
            }
        }
        /// <summary>
        /// Value-type overrides are unwrapped with .Value, which the null check guarantees is
        /// present. Example: FilamentDiameterOver 2.85 becomes FilamentDiameter 2.85 and the
        /// override turns null.
        /// </summary>
        public virtual async Task CommitFilamentDiameterAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.FilamentDiameterOver != null)
            {
                plastic.FilamentDiameter = plastic.FilamentDiameterOver.Value;
                plastic.FilamentDiameterOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticFilamentDiameterAsync(id, plastic.FilamentDiameter, plastic.FilamentDiameterOver);
            }
        }
        /// <summary>
        /// Same commit pattern for ExtrusionMultiplierP. The tolerance used by the update method is
        /// not applied again here.
        /// </summary>
        public virtual async Task CommitExtrusionMultiplierPAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.ExtrusionMultiplierPOver != null)
            {
                plastic.ExtrusionMultiplierP = plastic.ExtrusionMultiplierPOver.Value;
                plastic.ExtrusionMultiplierPOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticExtrusionMultiplierPAsync(id, plastic.ExtrusionMultiplierP, plastic.ExtrusionMultiplierPOver);
            }
        }
        /// <summary>
        /// Same commit pattern for TemperaturePrint: override 215 over base 210 leaves base 215 and
        /// no override.
        /// </summary>
        public virtual async Task CommitTemperaturePrintAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.TemperaturePrintOver != null)
            {
                plastic.TemperaturePrint = plastic.TemperaturePrintOver.Value;
                plastic.TemperaturePrintOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticTemperaturePrintAsync(id, plastic.TemperaturePrint, plastic.TemperaturePrintOver);
            }
        }
        /// <summary>
        /// Same commit pattern for TemperatureOnFLs.
        /// </summary>
        public virtual async Task CommitTemperatureOnFLsAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.TemperatureOnFLsOver != null)
            {
                plastic.TemperatureOnFLs = plastic.TemperatureOnFLsOver.Value;
                plastic.TemperatureOnFLsOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticTemperatureOnFLsAsync(id, plastic.TemperatureOnFLs, plastic.TemperatureOnFLsOver);
            }
        }
        /// <summary>
        /// Same commit pattern for TemperatureWait.
        /// </summary>
        public virtual async Task CommitTemperatureWaitAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.TemperatureWaitOver != null)
            {
                plastic.TemperatureWait = plastic.TemperatureWaitOver.Value;
                plastic.TemperatureWaitOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticTemperatureWaitAsync(id, plastic.TemperatureWait, plastic.TemperatureWaitOver);
            }
        }
        /// <summary>
        /// Same commit pattern for EnablePreheat. An override of false is non-null, so it is
        /// committed and the base becomes false.
        /// </summary>
        public virtual async Task CommitEnablePreheatAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.EnablePreheatOver != null)
            {
                plastic.EnablePreheat = plastic.EnablePreheatOver.Value;
                plastic.EnablePreheatOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticEnablePreheatAsync(id, plastic.EnablePreheat, plastic.EnablePreheatOver);
            }
        }
        /// <summary>
        /// Same commit pattern for TemperaturePreheat, independent of EnablePreheat.
        /// </summary>
        public virtual async Task CommitTemperaturePreheatAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.TemperaturePreheatOver != null)
            {
                plastic.TemperaturePreheat = plastic.TemperaturePreheatOver.Value;
                plastic.TemperaturePreheatOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticTemperaturePreheatAsync(id, plastic.TemperaturePreheat, plastic.TemperaturePreheatOver);
            }
        }
        /// <summary>
        /// Same commit pattern for BedTemperature.
        /// </summary>
        public virtual async Task CommitBedTemperatureAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.BedTemperatureOver != null)
            {
                plastic.BedTemperature = plastic.BedTemperatureOver.Value;
                plastic.BedTemperatureOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticBedTemperatureAsync(id, plastic.BedTemperature, plastic.BedTemperatureOver);
            }
        }
        /// <summary>
        /// Same commit pattern for ChamberTemperature.
        /// </summary>
        public virtual async Task CommitChamberTemperatureAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.ChamberTemperatureOver != null)
            {
                plastic.ChamberTemperature = plastic.ChamberTemperatureOver.Value;
                plastic.ChamberTemperatureOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticChamberTemperatureAsync(id, plastic.ChamberTemperature, plastic.ChamberTemperatureOver);
            }
        }
        /// <summary>
        /// Same commit pattern for BedTemperatureOnFLs.
        /// </summary>
        public virtual async Task CommitBedTemperatureOnFLsAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.BedTemperatureOnFLsOver != null)
            {
                plastic.BedTemperatureOnFLs = plastic.BedTemperatureOnFLsOver.Value;
                plastic.BedTemperatureOnFLsOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticBedTemperatureOnFLsAsync(id, plastic.BedTemperatureOnFLs, plastic.BedTemperatureOnFLsOver);
            }
        }
        /// <summary>
        /// Same commit pattern for FirstLayersHeight.
        /// </summary>
        public virtual async Task CommitFirstLayersHeightAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.FirstLayersHeightOver != null)
            {
                plastic.FirstLayersHeight = plastic.FirstLayersHeightOver.Value;
                plastic.FirstLayersHeightOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticFirstLayersHeightAsync(id, plastic.FirstLayersHeight, plastic.FirstLayersHeightOver);
            }
        }
        /// <summary>
        /// Same commit pattern for RetractionSpeed.
        /// </summary>
        public virtual async Task CommitRetractionSpeedAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.RetractionSpeedOver != null)
            {
                plastic.RetractionSpeed = plastic.RetractionSpeedOver.Value;
                plastic.RetractionSpeedOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticRetractionSpeedAsync(id, plastic.RetractionSpeed, plastic.RetractionSpeedOver);
            }
        }
        /// <summary>
        /// Same commit pattern for RetractionLengthOnTravel.
        /// </summary>
        public virtual async Task CommitRetractionLengthOnTravelAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.RetractionLengthOnTravelOver != null)
            {
                plastic.RetractionLengthOnTravel = plastic.RetractionLengthOnTravelOver.Value;
                plastic.RetractionLengthOnTravelOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticRetractionLengthOnTravelAsync(id, plastic.RetractionLengthOnTravel, plastic.RetractionLengthOnTravelOver);
            }
        }
        /// <summary>
        /// Same commit pattern for RetractionLengthOnToolChange.
        /// </summary>
        public virtual async Task CommitRetractionLengthOnToolChangeAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.RetractionLengthOnToolChangeOver != null)
            {
                plastic.RetractionLengthOnToolChange = plastic.RetractionLengthOnToolChangeOver.Value;
                plastic.RetractionLengthOnToolChangeOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticRetractionLengthOnToolChangeAsync(id, plastic.RetractionLengthOnToolChange, plastic.RetractionLengthOnToolChangeOver);
            }
        }
        /// <summary>
        /// Same commit pattern for RetractMinimumTravelNoCrossing.
        /// </summary>
        public virtual async Task CommitRetractMinimumTravelNoCrossingAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.RetractMinimumTravelNoCrossingOver != null)
            {
                plastic.RetractMinimumTravelNoCrossing = plastic.RetractMinimumTravelNoCrossingOver.Value;
                plastic.RetractMinimumTravelNoCrossingOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticRetractMinimumTravelNoCrossingAsync(id, plastic.RetractMinimumTravelNoCrossing, plastic.RetractMinimumTravelNoCrossingOver);
            }
        }
        /// <summary>
        /// Same commit pattern for RetractMinimumTravelOnCrossing.
        /// </summary>
        public virtual async Task CommitRetractMinimumTravelOnCrossingAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.RetractMinimumTravelOnCrossingOver != null)
            {
                plastic.RetractMinimumTravelOnCrossing = plastic.RetractMinimumTravelOnCrossingOver.Value;
                plastic.RetractMinimumTravelOnCrossingOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticRetractMinimumTravelOnCrossingAsync(id, plastic.RetractMinimumTravelOnCrossing, plastic.RetractMinimumTravelOnCrossingOver);
            }
        }
        /// <summary>
        /// Same commit pattern for CoastAtEndLength.
        /// </summary>
        public virtual async Task CommitCoastAtEndLengthAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.CoastAtEndLengthOver != null)
            {
                plastic.CoastAtEndLength = plastic.CoastAtEndLengthOver.Value;
                plastic.CoastAtEndLengthOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticCoastAtEndLengthAsync(id, plastic.CoastAtEndLength, plastic.CoastAtEndLengthOver);
            }
        }
        /// <summary>
        /// Same commit pattern for WipeNozzleLength.
        /// </summary>
        public virtual async Task CommitWipeNozzleLengthAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.WipeNozzleLengthOver != null)
            {
                plastic.WipeNozzleLength = plastic.WipeNozzleLengthOver.Value;
                plastic.WipeNozzleLengthOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticWipeNozzleLengthAsync(id, plastic.WipeNozzleLength, plastic.WipeNozzleLengthOver);
            }
        }
        /// <summary>
        /// Same commit pattern for ExtrusionSpeedP.
        /// </summary>
        public virtual async Task CommitExtrusionSpeedPAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.ExtrusionSpeedPOver != null)
            {
                plastic.ExtrusionSpeedP = plastic.ExtrusionSpeedPOver.Value;
                plastic.ExtrusionSpeedPOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticExtrusionSpeedPAsync(id, plastic.ExtrusionSpeedP, plastic.ExtrusionSpeedPOver);
            }
        }
        /// <summary>
        /// Same commit pattern for ExtraLengthP.
        /// </summary>
        public virtual async Task CommitExtraLengthPAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.ExtraLengthPOver != null)
            {
                plastic.ExtraLengthP = plastic.ExtraLengthPOver.Value;
                plastic.ExtraLengthPOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticExtraLengthPAsync(id, plastic.ExtraLengthP, plastic.ExtraLengthPOver);
            }
        }
        /// <summary>
        /// Same commit pattern for ExtraLengthPOnToolChange.
        /// </summary>
        public virtual async Task CommitExtraLengthPOnToolChangeAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.ExtraLengthPOnToolChangeOver != null)
            {
                plastic.ExtraLengthPOnToolChange = plastic.ExtraLengthPOnToolChangeOver.Value;
                plastic.ExtraLengthPOnToolChangeOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticExtraLengthPOnToolChangeAsync(id, plastic.ExtraLengthPOnToolChange, plastic.ExtraLengthPOnToolChangeOver);
            }
        }
        /// <summary>
        /// Same commit pattern for ZhopP.
        /// </summary>
        public virtual async Task CommitZhopPAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.ZhopPOver != null)
            {
                plastic.ZhopP = plastic.ZhopPOver.Value;
                plastic.ZhopPOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticZhopPAsync(id, plastic.ZhopP, plastic.ZhopPOver);
            }
        }
        /// <summary>
        /// Same commit pattern for EnablePrintCooling.
        /// </summary>
        public virtual async Task CommitEnablePrintCoolingAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.EnablePrintCoolingOver != null)
            {
                plastic.EnablePrintCooling = plastic.EnablePrintCoolingOver.Value;
                plastic.EnablePrintCoolingOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticEnablePrintCoolingAsync(id, plastic.EnablePrintCooling, plastic.EnablePrintCoolingOver);
            }
        }
        /// <summary>
        /// Same commit pattern for FirstLayersFanHeight.
        /// </summary>
        public virtual async Task CommitFirstLayersFanHeightAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.FirstLayersFanHeightOver != null)
            {
                plastic.FirstLayersFanHeight = plastic.FirstLayersFanHeightOver.Value;
                plastic.FirstLayersFanHeightOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticFirstLayersFanHeightAsync(id, plastic.FirstLayersFanHeight, plastic.FirstLayersFanHeightOver);
            }
        }
        /// <summary>
        /// Same commit pattern for FirstLayersFanSpeed.
        /// </summary>
        public virtual async Task CommitFirstLayersFanSpeedAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.FirstLayersFanSpeedOver != null)
            {
                plastic.FirstLayersFanSpeed = plastic.FirstLayersFanSpeedOver.Value;
                plastic.FirstLayersFanSpeedOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticFirstLayersFanSpeedAsync(id, plastic.FirstLayersFanSpeed, plastic.FirstLayersFanSpeedOver);
            }
        }
        /// <summary>
        /// Same commit pattern for RegularFanSpeed.
        /// </summary>
        public virtual async Task CommitRegularFanSpeedAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.RegularFanSpeedOver != null)
            {
                plastic.RegularFanSpeed = plastic.RegularFanSpeedOver.Value;
                plastic.RegularFanSpeedOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticRegularFanSpeedAsync(id, plastic.RegularFanSpeed, plastic.RegularFanSpeedOver);
            }
        }
        /// <summary>
        /// Same commit pattern for MaximumFanSpeed.
        /// </summary>
        public virtual async Task CommitMaximumFanSpeedAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.MaximumFanSpeedOver != null)
            {
                plastic.MaximumFanSpeed = plastic.MaximumFanSpeedOver.Value;
                plastic.MaximumFanSpeedOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticMaximumFanSpeedAsync(id, plastic.MaximumFanSpeed, plastic.MaximumFanSpeedOver);
            }
        }
        /// <summary>
        /// Same commit pattern for LayerTimeForMaxCooling.
        /// </summary>
        public virtual async Task CommitLayerTimeForMaxCoolingAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.LayerTimeForMaxCoolingOver != null)
            {
                plastic.LayerTimeForMaxCooling = plastic.LayerTimeForMaxCoolingOver.Value;
                plastic.LayerTimeForMaxCoolingOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticLayerTimeForMaxCoolingAsync(id, plastic.LayerTimeForMaxCooling, plastic.LayerTimeForMaxCoolingOver);
            }
        }
        /// <summary>
        /// The one commit that validates: the override is range-checked before it becomes the base.
        /// </summary>
        public virtual async Task CommitMaxVolumetricSpeedAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.MaxVolumetricSpeedOver != null)
            {
                // If this throws, neither field has been changed yet, nothing is saved, and the
                // hub is not told.
                PlasticLimits.ValidateMaxVolumetricSpeed(plastic.MaxVolumetricSpeedOver.Value, nameof(plastic.MaxVolumetricSpeedOver));

                plastic.MaxVolumetricSpeed = plastic.MaxVolumetricSpeedOver.Value;
                plastic.MaxVolumetricSpeedOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticMaxVolumetricSpeedAsync(id, plastic.MaxVolumetricSpeed, plastic.MaxVolumetricSpeedOver);
            }
        }
        /// <summary>
        /// Same commit pattern for EnableSlowDownAtShortPrintTimeLayer.
        /// </summary>
        public virtual async Task CommitEnableSlowDownAtShortPrintTimeLayerAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.EnableSlowDownAtShortPrintTimeLayerOver != null)
            {
                plastic.EnableSlowDownAtShortPrintTimeLayer = plastic.EnableSlowDownAtShortPrintTimeLayerOver.Value;
                plastic.EnableSlowDownAtShortPrintTimeLayerOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticEnableSlowDownAtShortPrintTimeLayerAsync(id, plastic.EnableSlowDownAtShortPrintTimeLayer, plastic.EnableSlowDownAtShortPrintTimeLayerOver);
            }
        }
        /// <summary>
        /// Same commit pattern for MinPrintSpeedForSlowDownAtShortPrintTimeLayer.
        /// </summary>
        public virtual async Task CommitMinPrintSpeedForSlowDownAtShortPrintTimeLayerAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver != null)
            {
                plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayer = plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver.Value;
                plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayerAsync(id, plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayer, plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver);
            }
        }
        /// <summary>
        /// Same commit pattern for Density.
        /// </summary>
        public virtual async Task CommitDensityAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.DensityOver != null)
            {
                plastic.Density = plastic.DensityOver.Value;
                plastic.DensityOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticDensityAsync(id, plastic.Density, plastic.DensityOver);
            }
        }
        /// <summary>
        /// Same commit pattern for CostPerSpool.
        /// </summary>
        public virtual async Task CommitCostPerSpoolAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.CostPerSpoolOver != null)
            {
                plastic.CostPerSpool = plastic.CostPerSpoolOver.Value;
                plastic.CostPerSpoolOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticCostPerSpoolAsync(id, plastic.CostPerSpool, plastic.CostPerSpoolOver);
            }
        }
        /// <summary>
        /// Same commit pattern for SpoolWeight.
        /// </summary>
        public virtual async Task CommitSpoolWeightAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.SpoolWeightOver != null)
            {
                plastic.SpoolWeight = plastic.SpoolWeightOver.Value;
                plastic.SpoolWeightOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticSpoolWeightAsync(id, plastic.SpoolWeight, plastic.SpoolWeightOver);
            }
        }
        /// <summary>
        /// Same commit pattern for Description, copying the string reference with no comparison
        /// against the base.
        /// </summary>
        public virtual async Task CommitDescriptionAsync(ScopedId id)
        {
            var plastic = await _plasticRepository.ReadByIdAsync(id) ?? throw new("Can't find plastic");

            if (plastic.DescriptionOver != null)
            {
                plastic.Description = plastic.DescriptionOver;
                plastic.DescriptionOver = null;
                await _plasticRepository.UpdateAsync(plastic);
                _hubService.OnUpdatePlasticDescriptionAsync(id, plastic.Description, plastic.DescriptionOver);
            }
        }
    }
}
