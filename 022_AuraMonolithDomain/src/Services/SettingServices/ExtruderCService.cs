/*
 * Manages extruder settings records in which each field pairs a base value with a nullable "Over"
 * value that holds a pending override. Every operation reads the record through the extruder
 * repository, changes it, writes it back, and only then calls the settings hub, so listeners get
 * the stored values. Update methods set or clear an override, Commit methods fold an override into
 * its base value, and ApplyHardAsync and ResetHardAsync act on the pending changes through methods
 * on the entity. A missing record or printer raises a plain Exception before anything is written
 * or sent.
 */
namespace Aura.Monolith.Domain.Services.SettingServices;

using Aura.API.Contract;
using Aura.Models.Limits;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;

/// <summary>
/// Dependencies are held in protected virtual get-only properties, so a subclass can override them;
/// the public constructor is the only place this class sets them.
/// </summary>
public class ExtruderCService
{
    /// <summary>
    /// Each member returns the name of the matching protected property as a string through nameof,
    /// so the text stays correct if a property is renamed.
    /// </summary>
    public static class PrivateNames
    {
        public static string _hubService => nameof(_hubService);
        public static string _extruderCLimits => nameof(_extruderCLimits);
        public static string _extruderCRepository => nameof(_extruderCRepository);
        public static string _printerPropertiesRepository => nameof(_printerPropertiesRepository);
    }

    protected virtual ISettingsHubService _hubService { get; }
    protected virtual ExtruderCLimits _extruderCLimits { get; }
    protected virtual IExtruderCRepository _extruderCRepository { get; }
    protected virtual IPrinterPropertiesRepository _printerPropertiesRepository { get; }

    /// <summary>
    /// Leaves all four dependencies null; any method called on an instance built this way fails
    /// unless a subclass overrides the properties.
    /// </summary>
    protected ExtruderCService() { }
    public ExtruderCService(
        ISettingsHubService hubService,
        ExtruderCLimits extruderCLimits,
        IExtruderCRepository extruderCRepository,
        IPrinterPropertiesRepository printerPropertiesRepository)
    {
        _hubService = hubService;
        _extruderCLimits = extruderCLimits;
        _extruderCRepository = extruderCRepository;
        _printerPropertiesRepository = printerPropertiesRepository;
    }

    // get

    public virtual ExtruderCLimits GetExtruderCLimits()
    {
        // Returns the injected instance itself, so every caller shares the same limits object.
        return _extruderCLimits;
    }

    /// <summary>
    /// Reads the record, lets the entity settle its pending changes through FixChanges, saves, then
    /// notifies. If the id is not found, the exception is thrown before any save or notification.
    /// </summary>
    public virtual async Task ApplyHardAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");
        extruderC.FixChanges();

        await _extruderCRepository.UpdateAsync(extruderC);

        // The hub receives the whole entity only after the save has completed, so it reflects what
        // was stored.
        _hubService.OnUpdateExtruderCAsync(extruderC);
    }

    /// <summary>
    /// Same sequence as ApplyHardAsync, but it calls ResetChanges on the entity instead of
    /// FixChanges.
    /// </summary>
    public virtual async Task ResetHardAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");
        extruderC.ResetChanges();

        await _extruderCRepository.UpdateAsync(extruderC);

        _hubService.OnUpdateExtruderCAsync(extruderC);
    }

    /// <summary>
    /// The printer lookup runs first, so an unknown printer id stops creation before the repository
    /// is asked to create anything.
    /// </summary>
    public virtual async Task CreateAsync(ScopedId printerId)
    {
        var printer = await _printerPropertiesRepository.ReadByIdAsync(printerId, false)
            ?? throw new Exception("Can't find printer");
        // The with expression copies the printer's scoped id, keeping its other members, and gives
        // the new record a fresh Guid; the printer's own Guid and the printer's Key are passed
        // alongside.
        var extruderC = await _extruderCRepository.CreateAsync(
            printerId with { Id = Guid.NewGuid() },
            printerId.Id,
            printer.Key);

        _hubService.OnCreateExtruderCAsync(extruderC);
    }

    /// <summary>
    /// Reads before deleting, so a missing id throws instead of reaching DeleteAsync; the hub is
    /// then told only the id.
    /// </summary>
    public virtual async Task DeleteAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't find extruderC");
        await _extruderCRepository.DeleteAsync(extruderC);

        _hubService.OnDeleteExtruderCAsync(id);
    }

    /// <summary>
    /// Applies a whole incoming extruder over the stored one, except for three fields that always
    /// come from storage.
    /// </summary>
    public virtual async Task UpdateAsync(ExtruderC extruder)
    {
        var entity = await _extruderCRepository.ReadByIdAsync(extruder.GetScopedId())
            ?? throw new Exception("Can't find extruder");

        // Overwrites Key, NozzleCDiameter and NozzleCDiameterOver on the incoming object with the
        // stored values, so whatever the caller sent for these three is discarded.
        extruder.Key = entity.Key;
        extruder.NozzleCDiameter = entity.NozzleCDiameter;
        extruder.NozzleCDiameterOver = entity.NozzleCDiameterOver;

        // The stored entity and the adjusted incoming object go to the repository together; the
        // hub then gets the incoming object, which now carries the stored Key and nozzle diameter
        // fields.
        await _extruderCRepository.ApplyChangesAsync(entity, extruder);

        _hubService.OnUpdateExtruderCAsync(extruder);
    }

    /// <summary>
    /// An override equal to the base name is stored as null, so no override is kept that would
    /// change nothing, and a null value also clears it. Example: with Name "Left", the value "Left"
    /// gives NameOver null, while "Right" gives "Right".
    /// </summary>
    public virtual async Task UpdateNameAsync(ScopedId id, string? value)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't read extruderC");

        extruderC.NameOver = value == extruderC.Name ? null : value;

        await _extruderCRepository.UpdateAsync(extruderC);

        // The hub gets both the base and the resulting override, so listeners can tell the
        // effective value and whether one is pending.
        _hubService.OnUpdateExtruderCNameAsync(id, extruderC.Name, extruderC.NameOver);
    }

    /// <summary>
    /// Same override pattern as UpdateNameAsync, but for a double.
    /// </summary>
    public virtual async Task UpdateOffsetXAsync(ScopedId id, double? value)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't read extruderC");

        // Values within 0.0001 of the base count as equal and clear the override, and null also
        // clears it. Example: with OffsetX 1.5, the value 1.50005 differs by 0.00005, so
        // OffsetXOver becomes null; the value 1.6 is stored as 1.6.
        extruderC.OffsetXOver = value.HasValue && Math.Abs(value.Value - extruderC.OffsetX) < 0.0001 ? null : value;

        await _extruderCRepository.UpdateAsync(extruderC);

        _hubService.OnUpdateExtruderCOffsetXAsync(id, extruderC.OffsetX, extruderC.OffsetXOver);
    }

    /// <summary>
    /// Same as UpdateOffsetXAsync, applied to OffsetY and OffsetYOver.
    /// </summary>
    public virtual async Task UpdateOffsetYAsync(ScopedId id, double? value)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't read extruderC");

        extruderC.OffsetYOver = value.HasValue && Math.Abs(value.Value - extruderC.OffsetY) < 0.0001 ? null : value;

        await _extruderCRepository.UpdateAsync(extruderC);

        _hubService.OnUpdateExtruderCOffsetYAsync(id, extruderC.OffsetY, extruderC.OffsetYOver);
    }

    /// <summary>
    /// Same as UpdateOffsetXAsync, applied to OffsetZ and OffsetZOver.
    /// </summary>
    public virtual async Task UpdateOffsetZAsync(ScopedId id, double? value)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't read extruderC");

        extruderC.OffsetZOver = value.HasValue && Math.Abs(value.Value - extruderC.OffsetZ) < 0.0001 ? null : value;

        await _extruderCRepository.UpdateAsync(extruderC);

        _hubService.OnUpdateExtruderCOffsetZAsync(id, extruderC.OffsetZ, extruderC.OffsetZOver);
    }

    /// <summary>
    /// Same 0.0001 tolerance rule, applied to CutDistance.
    /// </summary>
    public virtual async Task UpdateCutDistanceAsync(ScopedId id, double? value)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't read extruderC");

        extruderC.CutDistanceOver = value.HasValue && Math.Abs(value.Value - extruderC.CutDistance) < 0.0001 ? null : value;

        await _extruderCRepository.UpdateAsync(extruderC);

        _hubService.OnUpdateExtruderCCutDistanceAsync(id, extruderC.CutDistance, extruderC.CutDistanceOver);
    }

    /// <summary>
    /// Same 0.0001 tolerance rule, applied to FiberRestartLength.
    /// </summary>
    public virtual async Task UpdateFiberRestartLengthAsync(ScopedId id, double? value)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't read extruderC");

        extruderC.FiberRestartLengthOver = value.HasValue && Math.Abs(value.Value - extruderC.FiberRestartLength) < 0.0001 ? null : value;

        await _extruderCRepository.UpdateAsync(extruderC);

        _hubService.OnUpdateExtruderCFiberRestartLengthAsync(id, extruderC.FiberRestartLength, extruderC.FiberRestartLengthOver);
    }

    /// <summary>
    /// Same 0.0001 tolerance rule, applied to HeatupSpeed.
    /// </summary>
    public virtual async Task UpdateHeatupSpeedAsync(ScopedId id, double? value)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't read extruderC");

        extruderC.HeatupSpeedOver = value.HasValue && Math.Abs(value.Value - extruderC.HeatupSpeed) < 0.0001 ? null : value;

        await _extruderCRepository.UpdateAsync(extruderC);

        _hubService.OnUpdateExtruderCHeatupSpeedAsync(id, extruderC.HeatupSpeed, extruderC.HeatupSpeedOver);
    }

    /// <summary>
    /// Integers are compared exactly, with no tolerance; a null value never equals the int base, so
    /// null is assigned as given. Example: with FanIndex 2, the value 2 clears the override and 3
    /// stores 3.
    /// </summary>
    public virtual async Task UpdateFanIndexAsync(ScopedId id, int? value)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't read extruderC");

        extruderC.FanIndexOver = value == extruderC.FanIndex ? null : value;

        await _extruderCRepository.UpdateAsync(extruderC);

        _hubService.OnUpdateExtruderCFanIndexAsync(id, extruderC.FanIndex, extruderC.FanIndexOver);
    }

    /// <summary>
    /// Exact comparison for the bool; passing the current HasFan clears the override rather than
    /// storing a duplicate of the base.
    /// </summary>
    public virtual async Task UpdateHasFanAsync(ScopedId id, bool? value)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't read extruderC");

        extruderC.HasFanOver = value == extruderC.HasFan ? null : value;

        await _extruderCRepository.UpdateAsync(extruderC);

        _hubService.OnUpdateExtruderCHasFanAsync(id, extruderC.HasFan, extruderC.HasFanOver);
    }

    /// <summary>
    /// The == on strings compares by value and is case-sensitive, so a value differing from CutCode
    /// only in letter case is kept as an override.
    /// </summary>
    public virtual async Task UpdateCutCodeAsync(ScopedId id, string? value)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't read extruderC");

        extruderC.CutCodeOver = value == extruderC.CutCode ? null : value;

        await _extruderCRepository.UpdateAsync(extruderC);

        _hubService.OnUpdateExtruderCCutCodeAsync(id, extruderC.CutCode, extruderC.CutCodeOver);
    }

    // nozzle contact radius

    public virtual async Task UpdateNozzleContactRadiusAsync(ScopedId id, double? value)
    {
        // Same 0.0001 tolerance rule, applied to NozzleContactRadius.
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't read extruderC");

        extruderC.NozzleContactRadiusOver = value.HasValue && Math.Abs(value.Value - extruderC.NozzleContactRadius) < 0.0001 ? null : value;

        await _extruderCRepository.UpdateAsync(extruderC);

        _hubService.OnUpdateExtruderCNozzleContactRadiusAsync(id, extruderC.NozzleContactRadius, extruderC.NozzleContactRadiusOver);
    }

    /// <summary>
    /// Same 0.0001 tolerance rule, applied to NozzleContactRadiusExtended, which has its own
    /// override separate from NozzleContactRadius.
    /// </summary>
    public virtual async Task UpdateNozzleContactRadiusExtendedAsync(ScopedId id, double? value)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't read extruderC");

        extruderC.NozzleContactRadiusExtendedOver = value.HasValue && Math.Abs(value.Value - extruderC.NozzleContactRadiusExtended) < 0.0001 ? null : value;

        await _extruderCRepository.UpdateAsync(extruderC);

        _hubService.OnUpdateExtruderCNozzleContactRadiusExtendedAsync(id, extruderC.NozzleContactRadiusExtended, extruderC.NozzleContactRadiusExtendedOver);
    }

    /// <summary>
    /// Promotes a pending name override to the base name and clears the override. With no override,
    /// nothing is saved or sent, though a missing record still throws.
    /// </summary>
    public virtual async Task CommitNameAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");

        if (extruderC.NameOver is not null)
        {
            // The base must be assigned before the override is cleared, or the pending value would
            // be lost.
            extruderC.Name = extruderC.NameOver;
            extruderC.NameOver = null;

            await _extruderCRepository.UpdateAsync(extruderC);

            // Sends the new base with a null override, which tells listeners that nothing is
            // pending.
            _hubService.OnUpdateExtruderCNameAsync(id, extruderC.Name, extruderC.NameOver);
        }
    }

    /// <summary>
    /// Same commit steps as CommitNameAsync, for OffsetX; .Value is read only after the null check,
    /// so it cannot throw here.
    /// </summary>
    public virtual async Task CommitOffsetXAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");

        if (extruderC.OffsetXOver is not null)
        {
            extruderC.OffsetX = extruderC.OffsetXOver.Value;
            extruderC.OffsetXOver = null;

            await _extruderCRepository.UpdateAsync(extruderC);

            _hubService.OnUpdateExtruderCOffsetXAsync(id, extruderC.OffsetX, extruderC.OffsetXOver);
        }
    }

    /// <summary>
    /// Same commit steps as CommitOffsetXAsync, for OffsetY.
    /// </summary>
    public virtual async Task CommitOffsetYAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");

        if (extruderC.OffsetYOver is not null)
        {
            extruderC.OffsetY = extruderC.OffsetYOver.Value;
            extruderC.OffsetYOver = null;

            await _extruderCRepository.UpdateAsync(extruderC);

            _hubService.OnUpdateExtruderCOffsetYAsync(id, extruderC.OffsetY, extruderC.OffsetYOver);
        }
    }

    /// <summary>
    /// Same commit steps as CommitOffsetXAsync, for OffsetZ.
    /// </summary>
    public virtual async Task CommitOffsetZAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");

        if (extruderC.OffsetZOver is not null)
        {
            extruderC.OffsetZ = extruderC.OffsetZOver.Value;
            extruderC.OffsetZOver = null;

            await _extruderCRepository.UpdateAsync(extruderC);

            _hubService.OnUpdateExtruderCOffsetZAsync(id, extruderC.OffsetZ, extruderC.OffsetZOver);
        }
    }

    /// <summary>
    /// Same commit steps, for CutDistance; without a pending override the record is left untouched.
    /// </summary>
    public virtual async Task CommitCutDistanceAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");

        if (extruderC.CutDistanceOver is not null)
        {
            extruderC.CutDistance = extruderC.CutDistanceOver.Value;
            extruderC.CutDistanceOver = null;

            await _extruderCRepository.UpdateAsync(extruderC);

            _hubService.OnUpdateExtruderCCutDistanceAsync(id, extruderC.CutDistance, extruderC.CutDistanceOver);
        }
    }

    /// <summary>
    /// Same commit steps, for FiberRestartLength.
    /// </summary>
    public virtual async Task CommitFiberRestartLengthAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");

        if (extruderC.FiberRestartLengthOver is not null)
        {
            extruderC.FiberRestartLength = extruderC.FiberRestartLengthOver.Value;
            extruderC.FiberRestartLengthOver = null;

            await _extruderCRepository.UpdateAsync(extruderC);

            _hubService.OnUpdateExtruderCFiberRestartLengthAsync(id, extruderC.FiberRestartLength, extruderC.FiberRestartLengthOver);
        }
    }

    /// <summary>
    /// Same commit steps, for HeatupSpeed.
    /// </summary>
    public virtual async Task CommitHeatupSpeedAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");

        if (extruderC.HeatupSpeedOver is not null)
        {
            extruderC.HeatupSpeed = extruderC.HeatupSpeedOver.Value;
            extruderC.HeatupSpeedOver = null;

            await _extruderCRepository.UpdateAsync(extruderC);

            _hubService.OnUpdateExtruderCHeatupSpeedAsync(id, extruderC.HeatupSpeed, extruderC.HeatupSpeedOver);
        }
    }

    /// <summary>
    /// Same commit steps, for the integer FanIndex.
    /// </summary>
    public virtual async Task CommitFanIndexAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");

        if (extruderC.FanIndexOver is not null)
        {
            extruderC.FanIndex = extruderC.FanIndexOver.Value;
            extruderC.FanIndexOver = null;

            await _extruderCRepository.UpdateAsync(extruderC);

            _hubService.OnUpdateExtruderCFanIndexAsync(id, extruderC.FanIndex, extruderC.FanIndexOver);
        }
    }

    /// <summary>
    /// Same commit steps, for the bool HasFan.
    /// </summary>
    public virtual async Task CommitHasFanAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");

        if (extruderC.HasFanOver is not null)
        {
            extruderC.HasFan = extruderC.HasFanOver.Value;
            extruderC.HasFanOver = null;

            await _extruderCRepository.UpdateAsync(extruderC);

            _hubService.OnUpdateExtruderCHasFanAsync(id, extruderC.HasFan, extruderC.HasFanOver);
        }
    }

    /// <summary>
    /// Same commit steps, for CutCode; the string override is assigned directly, without .Value.
    /// </summary>
    public virtual async Task CommitCutCodeAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");

        if (extruderC.CutCodeOver is not null)
        {
            extruderC.CutCode = extruderC.CutCodeOver;
            extruderC.CutCodeOver = null;

            await _extruderCRepository.UpdateAsync(extruderC);

            _hubService.OnUpdateExtruderCCutCodeAsync(id, extruderC.CutCode, extruderC.CutCodeOver);
        }
    }

    // nozzle contact radius

    public virtual async Task CommitNozzleContactRadiusAsync(ScopedId id)
    {
        // Same commit steps, for NozzleContactRadius.
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");

        if (extruderC.NozzleContactRadiusOver is not null)
        {
            extruderC.NozzleContactRadius = extruderC.NozzleContactRadiusOver.Value;
            extruderC.NozzleContactRadiusOver = null;

            await _extruderCRepository.UpdateAsync(extruderC);

            _hubService.OnUpdateExtruderCNozzleContactRadiusAsync(id, extruderC.NozzleContactRadius, extruderC.NozzleContactRadiusOver);
        }
    }

    /// <summary>
    /// Same commit steps, for NozzleContactRadiusExtended, independent of
    /// CommitNozzleContactRadiusAsync.
    /// </summary>
    public virtual async Task CommitNozzleContactRadiusExtendedAsync(ScopedId id)
    {
        var extruderC = await _extruderCRepository.ReadByIdAsync(id)
            ?? throw new Exception("Can't fint extruderC");

        if (extruderC.NozzleContactRadiusExtendedOver is not null)
        {
            extruderC.NozzleContactRadiusExtended = extruderC.NozzleContactRadiusExtendedOver.Value;
            extruderC.NozzleContactRadiusExtendedOver = null;

            await _extruderCRepository.UpdateAsync(extruderC);

            _hubService.OnUpdateExtruderCNozzleContactRadiusExtendedAsync(id, extruderC.NozzleContactRadiusExtended, extruderC.NozzleContactRadiusExtendedOver);
        }
    }
}
