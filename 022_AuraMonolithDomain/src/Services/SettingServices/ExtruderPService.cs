/*
 * Keeps stored extruder parameter records and announces each change to the settings hub. Every
 * editable property has a base value and a matching nullable "Over" value that holds a pending
 * override. Update*Async methods set or clear that override, Commit*Async methods move it into the
 * base value, and the CRUD methods create, replace, delete or fix whole records. Each method first
 * reads the record from the repository and throws if it is missing. It then changes the record,
 * saves it, and only after the save calls the hub.
 */
using Aura.API.Contract;
using Aura.Models.Limits;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using System;
using System.Threading.Tasks;

namespace Aura.Monolith.Domain.Services.SettingServices;

public class ExtruderPService
{
    /// <summary>
    /// Each property returns its own name as a string; for example, _hubService yields
    /// "_hubService". This lets code outside the class refer to the protected members by name.
    /// </summary>
    public static class PrivateNames
    {
        public static string _hubService => nameof(_hubService);
        public static string _extruderPLimits => nameof(_extruderPLimits);
        public static string _extruderPRepository => nameof(_extruderPRepository);
        public static string _printerPropertiesRepository => nameof(_printerPropertiesRepository);
    }

    #region Dependency injection
    /// <summary>
    /// The four dependencies are get-only and are set only by the public constructor. Because they
    /// are virtual, a subclass can supply them instead.
    /// </summary>
    protected virtual ISettingsHubService _hubService { get; }
    protected virtual ExtruderPLimits _extruderPLimits { get; }
    protected virtual IExtruderPRepository _extruderPRepository { get; }
    protected virtual IPrinterPropertiesRepository _printerPropertiesRepository { get; }

    /// <summary>
    /// With this constructor all four dependencies stay null, so any method called here fails
    /// unless a subclass overrides the properties.
    /// </summary>
    protected ExtruderPService()
    {
        
    }

    public ExtruderPService(ISettingsHubService hubService, ExtruderPLimits extruderPLimits, IExtruderPRepository extruderPRepository, IPrinterPropertiesRepository printerPropertiesRepository)
    {
        _hubService = hubService;
        _extruderPLimits = extruderPLimits;
        _extruderPRepository = extruderPRepository;
        _printerPropertiesRepository = printerPropertiesRepository;
    }

    #endregion Dependency injection

    #region CRUD
    /// <summary>
    /// Returns the same limits instance that was passed to the constructor. No method in this class
    /// reads it.
    /// </summary>
    public virtual ExtruderPLimits GetExtruderPLimits()
    {
        return _extruderPLimits;
    }

    /// <summary>
    /// Reads the record or throws a plain Exception, lets the entity fix its pending changes, saves
    /// the whole record and broadcasts it in full.
    /// </summary>
    public virtual async Task ApplyHardAsync(ScopedId id)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find extruderP");
        extruderP.FixChanges();
        await _extruderPRepository.UpdateAsync(extruderP);
        _hubService.OnUpdateExtruderPAsync(extruderP);
    }

    /// <summary>
    /// Follows the same path as ApplyHardAsync, but calls ResetChanges on the entity instead of
    /// FixChanges.
    /// </summary>
    public virtual async Task ResetHardAsync(ScopedId id)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find extruderP");
        extruderP.ResetChanges();
        await _extruderPRepository.UpdateAsync(extruderP);
        _hubService.OnUpdateExtruderPAsync(extruderP);
    }

    /// <summary>
    /// The printer must exist, or a plain Exception is thrown before anything is created.
    /// </summary>
    public virtual async Task CreateAsync(ScopedId printerId)
    {
        var print = await _printerPropertiesRepository.ReadByIdAsync(printerId, false) ?? throw new Exception("Can't find printer");
        // The new record's id is a copy of printerId with only Id replaced by a fresh Guid. The
        // printer's own Id and Key are passed as its owner.
        var extP = await _extruderPRepository.CreateAsync(printerId with{Id=Guid.NewGuid()} , printerId.Id, print.Key);
        _hubService.OnCreateExtruderPAsync(extP);
    }

    /// <summary>
    /// The record is read first, so an unknown id throws instead of silently deleting nothing. The
    /// hub receives only the id.
    /// </summary>
    public virtual async Task DeleteAsync(ScopedId id)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find extruderP");
        await _extruderPRepository.DeleteAsync(extruderP);
        _hubService.OnDeleteExtruderPAsync(id);
    }

    /// <summary>
    /// Overwrites the incoming entity's Key with the stored Key, so a caller cannot change it. The
    /// repository then gets both the stored and the incoming objects, and the hub is sent the
    /// incoming one.
    /// </summary>
    public virtual async Task UpdateAsync(ExtruderP extruder)
    {
        var stored = await _extruderPRepository.ReadByIdAsync(extruder.GetScopedId()) ?? throw new Exception("Can't find extruder");
        extruder.Key = stored.Key;
        await _extruderPRepository.ApplyChangesAsync(stored, extruder);
        _hubService.OnUpdateExtruderPAsync(extruder);
    }
    #endregion CRUD

    #region Change
    public virtual async Task UpdateNameAsync(ScopedId id, string value)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id);
        if (extruderP == null)
        {
            throw new Exception("Can't read extruderP");
        }
        // An override equal to the base name is stored as null, so typing the base name back
        // clears the edit. For example, with Name "E1", the value "E1" gives NameOver null and
        // "E2" gives NameOver "E2". A null value also gives null unless Name is null.
        extruderP.NameOver = (value == extruderP.Name) ? null : value;
        await _extruderPRepository.UpdateAsync(extruderP);
        _hubService.OnUpdateExtruderPNameAsync(id, extruderP.Name, extruderP.NameOver);
    }
    public virtual async Task UpdateOffsetXAsync(ScopedId id, double? value)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id);
        if (extruderP == null)
        {
            throw new Exception("Can't read extruderP");
        }

        // A null value, or one within 0.0001 of the base, clears the override. For example,
        // OffsetX 10.0 with value 10.00005 differs by 0.00005, which gives null, while 10.5 is
        // stored. The null check short-circuits, so the cast never sees null.
        extruderP.OffsetXOver = (value == null || Math.Abs((double)(value - extruderP.OffsetX)) < 0.0001) ? null : value;
        await _extruderPRepository.UpdateAsync(extruderP);
        _hubService.OnUpdateExtruderPOffsetXAsync(id, extruderP.OffsetX, extruderP.OffsetXOver);
    }
    public virtual async Task UpdateOffsetYAsync(ScopedId id, double? value)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id);
        if (extruderP == null)
        {
            throw new Exception("Can't read extruderP");
        }

        // Uses the same null-or-within-0.0001 rule as offset X, applied to OffsetY.
        extruderP.OffsetYOver = (value == null || Math.Abs((double)(value - extruderP.OffsetY)) < 0.0001) ? null : value;
        await _extruderPRepository.UpdateAsync(extruderP);
        _hubService.OnUpdateExtruderPOffsetYAsync(id, extruderP.OffsetY, extruderP.OffsetYOver);
    }
    public virtual async Task UpdateOffsetZAsync(ScopedId id, double? value)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id);
        if (extruderP == null)
        {
            throw new Exception("Can't read extruderP");
        }

        // Uses the same null-or-within-0.0001 rule as offset X, applied to OffsetZ.
        extruderP.OffsetZOver = (value == null || Math.Abs((double)(value - extruderP.OffsetZ)) < 0.0001) ? null : value;
        await _extruderPRepository.UpdateAsync(extruderP);
        _hubService.OnUpdateExtruderPOffsetZAsync(id, extruderP.OffsetZ, extruderP.OffsetZOver);
    }
    public virtual async Task UpdateNozzleDiameterAsync(ScopedId id, double? value)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id);
        if (extruderP == null)
        {
            throw new Exception("Can't read extruderP");
        }

        // Uses the same null-or-within-0.0001 rule as offset X, applied to NozzleDiameter.
        extruderP.NozzleDiameterOver = (value == null || Math.Abs((double)(value - extruderP.NozzleDiameter)) < 0.0001) ? null : value;
        await _extruderPRepository.UpdateAsync(extruderP);
        _hubService.OnUpdateExtruderPNozzleDiameterAsync(id, extruderP.NozzleDiameter, extruderP.NozzleDiameterOver);
    }
    public virtual async Task UpdateHeatupSpeedAsync(ScopedId id, double? value)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id);
        if (extruderP == null)
        {
            throw new Exception("Can't read extruderP");
        }

        // Uses the same null-or-within-0.0001 rule as offset X, applied to HeatupSpeed.
        extruderP.HeatupSpeedOver = (value == null || Math.Abs((double)(value - extruderP.HeatupSpeed)) < 0.0001) ? null : value;
        await _extruderPRepository.UpdateAsync(extruderP);
        _hubService.OnUpdateExtruderPHeatupSpeedAsync(id, extruderP.HeatupSpeed, extruderP.HeatupSpeedOver);
    }

    public virtual async Task UpdateHasFanAsync(ScopedId id, bool? value)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id);
        if (extruderP == null)
        {
            throw new Exception("Can't read extruderP");
        }

        // A nullable bool compared with a bool is false when the value is null, so both null and a
        // value equal to HasFan store null. Only the opposite value becomes an override.
        extruderP.HasFanOver = (value == extruderP.HasFan) ? null : value;
        await _extruderPRepository.UpdateAsync(extruderP);
        _hubService.OnUpdateExtruderPHasFanAsync(id, extruderP.HasFan, extruderP.HasFanOver);
    }
    public virtual async Task UpdateFanIndexAsync(ScopedId id, int? value)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id);

        if (extruderP == null)
        {
            throw new Exception("Can't read extruderP");
        }

        // Same equality rule for the nullable int: null or a value equal to FanIndex clears the
        // override, and any other value is kept.
        extruderP.FanIndexOver = (value == extruderP.FanIndex) ? null : value;

        await _extruderPRepository.UpdateAsync(extruderP);
        _hubService.OnUpdateExtruderPFanIndexAsync(id, extruderP.FanIndex, extruderP.FanIndexOver);
    }
    #endregion Change

    #region Commit
    /// <summary>
    /// Only a pending override is committed. When none exists, nothing is saved and the hub is not
    /// called. After a commit, the hub receives the new base value with a null override.
    /// </summary>
    public virtual async Task CommitNameAsync(ScopedId id)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find extruderP");
        if (extruderP.NameOver != null)
        {
            extruderP.Name = extruderP.NameOver;
            extruderP.NameOver = null;
            await _extruderPRepository.UpdateAsync(extruderP);
            _hubService.OnUpdateExtruderPNameAsync(id, extruderP.Name, extruderP.NameOver);
        }
    }
    public virtual async Task CommitOffsetXAsync(ScopedId id)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find extruderP");
        if (extruderP.OffsetXOver != null)
        {
            // The cast cannot fail here because the override was checked for null just above.
            extruderP.OffsetX = (double)extruderP.OffsetXOver;
            extruderP.OffsetXOver = null;
            await _extruderPRepository.UpdateAsync(extruderP);
            _hubService.OnUpdateExtruderPOffsetXAsync(id, extruderP.OffsetX, extruderP.OffsetXOver);
        }
    }
    public virtual async Task CommitOffsetYAsync(ScopedId id)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find extruderP");
        if (extruderP.OffsetYOver != null)
        {
            // Commits OffsetY the same way as OffsetX: it copies the override into the base,
            // clears it, then saves and notifies.
            extruderP.OffsetY = (double)extruderP.OffsetYOver;
            extruderP.OffsetYOver = null;
            await _extruderPRepository.UpdateAsync(extruderP);
            _hubService.OnUpdateExtruderPOffsetYAsync(id, extruderP.OffsetY, extruderP.OffsetYOver);
        }
    }
    public virtual async Task CommitOffsetZAsync(ScopedId id)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find extruderP");
        if (extruderP.OffsetZOver != null)
        {
            // Commits OffsetZ the same way, copying the checked override into the base.
            extruderP.OffsetZ = (double)extruderP.OffsetZOver;
            extruderP.OffsetZOver = null;
            await _extruderPRepository.UpdateAsync(extruderP);
            _hubService.OnUpdateExtruderPOffsetZAsync(id, extruderP.OffsetZ, extruderP.OffsetZOver);
        }
    }
    public virtual async Task CommitNozzleDiameterAsync(ScopedId id)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find extruderP");
        if (extruderP.NozzleDiameterOver != null)
        {
            // Commits NozzleDiameter the same way; the cast is guarded by the null check.
            extruderP.NozzleDiameter = (double)extruderP.NozzleDiameterOver;
            extruderP.NozzleDiameterOver = null;
            await _extruderPRepository.UpdateAsync(extruderP);
            _hubService.OnUpdateExtruderPNozzleDiameterAsync(id, extruderP.NozzleDiameter, extruderP.NozzleDiameterOver);
        }
    }
    public virtual async Task CommitHeatupSpeedAsync(ScopedId id)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find extruderP");
        if (extruderP.HeatupSpeedOver != null)
        {
            // Commits HeatupSpeed the same way; the cast is guarded by the null check.
            extruderP.HeatupSpeed = (double)extruderP.HeatupSpeedOver;
            extruderP.HeatupSpeedOver = null;
            await _extruderPRepository.UpdateAsync(extruderP);
            _hubService.OnUpdateExtruderPHeatupSpeedAsync(id, extruderP.HeatupSpeed, extruderP.HeatupSpeedOver);
        }
    }
    public virtual async Task CommitHasFanAsync(ScopedId id)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find extruderP");
        if (extruderP.HasFanOver != null)
        {
            // The checked bool override becomes the new HasFan, and the override is cleared.
            extruderP.HasFan = (bool)extruderP.HasFanOver;
            extruderP.HasFanOver = null;
            await _extruderPRepository.UpdateAsync(extruderP);
            _hubService.OnUpdateExtruderPHasFanAsync(id, extruderP.HasFan, extruderP.HasFanOver);
        }
    }
    public virtual async Task CommitFanIndexAsync(ScopedId id)
    {
        var extruderP = await _extruderPRepository.ReadByIdAsync(id) ?? throw new Exception("Can't find extruderP");
        if (extruderP.FanIndexOver != null)
        {
            // The checked int override becomes the new FanIndex, and the override is cleared
            // before saving.
            extruderP.FanIndex = (int)extruderP.FanIndexOver;
            extruderP.FanIndexOver = null;
            await _extruderPRepository.UpdateAsync(extruderP);
            _hubService.OnUpdateExtruderPFanIndexAsync(id, extruderP.FanIndex, extruderP.FanIndexOver);
        }
    }
    #endregion Commit
}
