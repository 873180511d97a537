/*
 * Reads a stored printer profile through the printer-properties repository, changes it, saves it
 * and then pushes the result to the settings hub. Most settings come in pairs: a base value, and a
 * matching Over value that holds an edit not yet committed. The Update methods write only the Over
 * half, and set it to null when the new value equals the base. The Commit methods copy a non-null
 * Over into the base and clear it. ApplyHardAsync and ResetHardAsync do this for the whole profile
 * and its slots, ExtruderPs and ExtruderCs at once, and the methods that read a profile first
 * throw when that first read returns null.
 */
using Aura.API.Contract;
using Aura.Models.Limits;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura2.Aura.Models.Enums;

namespace Aura.Monolith.Domain.Services.SettingServices;

/// <summary>
/// Every public operation is virtual and every dependency sits behind a protected virtual property,
/// so a derived type can replace a single operation or dependency without going through the public
/// constructor.
/// </summary>
public class PrinterPropertiesService
{
	/// <summary>
	/// Gives the names of the protected dependency properties as strings. Each nameof yields its
	/// own identifier text, so a string matches the outer property only while both are spelled the
	/// same. Renaming one side means renaming the other by hand.
	/// </summary>
	public static class PrivateNames
	{
		public static string _hubService => nameof(_hubService);
		public static string _printerLimits => nameof(_printerLimits);
		public static string _extruderPService => nameof(_extruderPService);
		public static string _extruderCService => nameof(_extruderCService);
		public static string _slotService => nameof(_slotService);
		public static string _printerPropertiesRepository => nameof(_printerPropertiesRepository);
		public static string _slotRepository => nameof(_slotRepository);
		public static string _extruderPRepository => nameof(_extruderPRepository);
		public static string _extruderCRepository => nameof(_extruderCRepository);
		public static string _projectRepository => nameof(_projectRepository);
		public static string _settingSetRepository => nameof(_settingSetRepository);
		public static string _slotExtruderMaterialRepository => nameof(_slotExtruderMaterialRepository);
	}

	/// <summary>
	/// These are get-only, so within this class they are set only by the public constructor.
	/// Because they are virtual, a subclass may return other objects instead.
	/// </summary>
	protected virtual ISettingsHubService _hubService { get; }
	protected virtual PrinterLimits _printerLimits { get; }
	protected virtual ExtruderPService _extruderPService { get; }
	protected virtual ExtruderCService _extruderCService { get; }
	protected virtual SlotService _slotService { get; }
	protected virtual IPrinterPropertiesRepository _printerPropertiesRepository { get; }
	protected virtual ISlotRepository _slotRepository { get; }
	protected virtual IExtruderPRepository _extruderPRepository { get; }
	protected virtual IExtruderCRepository _extruderCRepository { get; }
	protected virtual IProjectRepository _projectRepository { get; }
	protected virtual ISettingSetRepository _settingSetRepository { get; }
	protected virtual ISlotExtruderMaterialRepository _slotExtruderMaterialRepository { get; }

	/// <summary>
	/// Assigns nothing, so every dependency property stays null unless a derived type overrides it.
	/// On such an instance, GetPrinterLimits returns null and the other methods throw
	/// NullReferenceException at their first dependency call.
	/// </summary>
	protected PrinterPropertiesService()
	{
	}

	/// <summary>
	/// The parameter order differs from the property order: settingSetRepository and
	/// slotExtruderMaterialRepository come before projectRepository, which is last. Positional
	/// callers must follow this list. No argument is checked for null, so a null dependency fails
	/// only when a method first uses it.
	/// </summary>
	public PrinterPropertiesService(
		ISettingsHubService hubService,
		PrinterLimits printerLimits,
		ExtruderPService extruderPService,
		ExtruderCService extruderCService,
		SlotService slotService,
		IPrinterPropertiesRepository printerPropertiesRepository,
		ISlotRepository slotRepository,
		IExtruderPRepository extruderPRepository,
		IExtruderCRepository extruderCRepository,
		ISettingSetRepository settingSetRepository,
		ISlotExtruderMaterialRepository slotExtruderMaterialRepository,
		IProjectRepository projectRepository)
	{
		_hubService = hubService;
		_printerLimits = printerLimits;
		_extruderPService = extruderPService;
		_extruderCService = extruderCService;
		_slotService = slotService;
		_printerPropertiesRepository = printerPropertiesRepository;
		_slotRepository = slotRepository;
		_extruderPRepository = extruderPRepository;
		_extruderCRepository = extruderCRepository;
		_settingSetRepository = settingSetRepository;
		_slotExtruderMaterialRepository = slotExtruderMaterialRepository;
		_projectRepository = projectRepository;
	}

	/// <summary>
	/// Returns whatever _printerLimits yields, which is the object passed to the constructor unless
	/// a subclass overrides the property. No lookup or repository call is made.
	/// </summary>
	public virtual PrinterLimits GetPrinterLimits()
	{
		return _printerLimits;
	}
	/// <summary>
	/// Commits every pending edit on the profile and on all of its slots, ExtruderPs and ExtruderCs
	/// in one save. This read, like the one in ResetHardAsync, passes true to ReadByIdAsync; the child
	/// collections are walked right after, so the flag must keep them usable.
	/// </summary>
	public virtual async Task ApplyHardAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, true);
		// When the profile cannot be read the method throws before any FixChanges call, so nothing
		// has been changed or sent.
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The parent is fixed first, then every slot, ExtruderP and ExtruderC. None of these steps
		// calls the repository, so storage is written only by the single UpdateAsync that follows.
		printerProperties.FixChanges();

		foreach (var slot in printerProperties.Slots)
		{
			slot.FixChanges();
		}

		foreach (var extruderP in printerProperties.ExtruderPs)
		{
			extruderP.FixChanges();
		}

		foreach (var extruderC in printerProperties.ExtruderCs)
		{
			extruderC.FixChanges();
		}

		// One save of the parent carries the children's fixed state. This method makes no separate
		// repository call for slots or extruders.
		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		// Notifications start only after the awaited save returns, so a failing UpdateAsync throws
		// before any client is told. The hub calls are not awaited, so this method does not wait
		// for them to finish.
		_hubService.OnUpdatePrinterAsync(printerProperties);
		foreach (var slot in printerProperties.Slots)
		{
			_hubService.OnUpdateSlotAsync(slot);
		}
		foreach (var extruderP in printerProperties.ExtruderPs)
		{
			_hubService.OnUpdateExtruderPAsync(extruderP);
		}
		foreach (var extruderC in printerProperties.ExtruderCs)
		{
			_hubService.OnUpdateExtruderCAsync(extruderC);
		}
	}
	/// <summary>
	/// Discards every pending edit on the profile and its children and keeps the stored values. It
	/// mirrors ApplyHardAsync step for step, including the read with true.
	/// </summary>
	public virtual async Task ResetHardAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, true);
		// An unknown id throws here, before any ResetChanges call has touched the profile or its
		// children.
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// ResetChanges runs on the parent first and then on each child collection, in the same
		// order as FixChanges in ApplyHardAsync. Storage is changed only by UpdateAsync below.
		printerProperties.ResetChanges();

		foreach (var slot in printerProperties.Slots)
		{
			slot.ResetChanges();
		}

		foreach (var extruderP in printerProperties.ExtruderPs)
		{
			extruderP.ResetChanges();
		}

		foreach (var extruderC in printerProperties.ExtruderCs)
		{
			extruderC.ResetChanges();
		}

		// The discarded edits are persisted with one save of the parent. Clients then get one
		// update for the profile and one per slot, ExtruderP and ExtruderC, so every open view
		// drops its pending values.
		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterAsync(printerProperties);
		foreach (var slot in printerProperties.Slots)
		{
			_hubService.OnUpdateSlotAsync(slot);
		}
		foreach (var extruderP in printerProperties.ExtruderPs)
		{
			_hubService.OnUpdateExtruderPAsync(extruderP);
		}
		foreach (var extruderC in printerProperties.ExtruderCs)
		{
			_hubService.OnUpdateExtruderCAsync(extruderC);
		}
	}
	/// <summary>
	/// Creates a profile under targetId, optionally tied to a template id, and announces only the
	/// profile. Unlike DuplicateAsync, it sends no slot or extruder notifications, whatever the
	/// repository creates.
	/// </summary>
	public virtual async Task<PrinterProperties> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = null)
	{
		var printerProperties = await _printerPropertiesRepository.CreateAsync(targetId, originalApTemplateId);
		// Sent after the awaited create returns, so a failed create raises its exception and
		// announces nothing.
		_hubService.OnCreatePrinterAsync(printerProperties);
		return printerProperties;
	}

	/// <summary>
	/// Copies the profile at originId into targetId inside the repository. It then announces the
	/// copy and each of its child collections, so clients learn about every new child row at once.
	/// </summary>
	public virtual async Task<PrinterProperties> DuplicateAsync(ScopedId originId, ScopedId targetId, Guid? originalApTemplateId = null)
	{
		var printerProperties = await _printerPropertiesRepository.DuplicateAsync(originId, targetId, originalApTemplateId);
		_hubService.OnCreatePrinterAsync(printerProperties);
		// The parent is announced first, then whole collections in the order ExtruderCs,
		// ExtruderPs, Slots. This order differs from the slot-first order used by ApplyHardAsync.
		_hubService.OnCreateExtruderCsAsync(printerProperties.ExtruderCs);
		_hubService.OnCreateExtruderPsAsync(printerProperties.ExtruderPs);
		_hubService.OnCreateSlotsAsync(printerProperties.Slots);

		return printerProperties;
	}

	/// <summary>
	/// Deletes the profile at id. When id carries no ProjectId, it also deletes every
	/// project-scoped record that shares the rest of that id.
	/// </summary>
	public virtual async Task DeleteAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The approval flag is checked once, on the entity read for id, before anything is
		// removed. An approved profile throws, and nothing is deleted or announced.
		if (printerProperties.IsBelmetoApproved)
		{
			throw new Exception($"Deleting {nameof(printerProperties.IsBelmetoApproved)} {nameof(printerProperties)} is not allowed");
		}

		// The list starts with id, so the requested record is deleted first. Example: id has no
		// ProjectId and copies exist in projects 7 and 9, giving [id, id with 7, id with 9].
		var idsToDelete = new List<ScopedId>
		{
			id
		};

		// Only an id without a ProjectId pulls in project copies. An id that already names a
		// project deletes just that one record.
		if (id.ProjectId is null)
		{
			var ppWithProjects = await _printerPropertiesRepository.ReadByIdAndProjectNotNullAsync(id, false);

			// ToList takes a snapshot before the loop runs. The HasValue check still guards each
			// row, so a row that comes back with a null ProjectId adds nothing to the list.
			foreach (var printerPropertie in ppWithProjects.ToList())
			{
				if (printerPropertie.ProjectId.HasValue)
				{
					// The with expression keeps every other part of id and swaps in the copy's
					// ProjectId, which gives the scoped key that the copy is stored under.
					idsToDelete.Add(id with { ProjectId = printerPropertie.ProjectId.Value });
				}
			}
		}

		// Distinct removes ids that compare equal, so a project listed twice by the repository is
		// deleted once. With [id, P7, P7, P9], the loop runs for id, P7 and P9.
		foreach (var idToDelete in idsToDelete.Distinct())
		{
			// The entity already read for id is reused instead of reading it again. Each project
			// copy is read by its own scoped id, and the variable is overwritten on every pass.
			printerProperties = idToDelete == id
				? printerProperties
				: await _printerPropertiesRepository.ReadByIdAsync(idToDelete, false);
			// A project copy that can no longer be read is skipped without error. This differs
			// from the first read, which throws.
			if (printerProperties is not null)
			{
				await _printerPropertiesRepository.DeleteAsync(printerProperties);
				// Each removed record gets one delete notification carrying its own scoped id.
				// Skipped records produce none.
				_hubService.OnDeletePrinterAsync(idToDelete);
			}
		}
	}
	/// <summary>
	/// Applies a whole incoming profile onto the stored one. Unlike the single-field methods, it
	/// works out no Over values and compares nothing with the base.
	/// </summary>
	public virtual async Task UpdateAsync(PrinterProperties printerProperties)
	{
		// The incoming object's own scoped id selects which stored entity receives the changes.
		var entity = await _printerPropertiesRepository.ReadByIdAsync(printerProperties.GetScopedId(), false);
		// Nothing is changed or announced when no stored entity matches that id; the method throws
		// instead.
		if (entity is null)
		{
			throw new Exception("Can't find plastic");
		}

		printerProperties.Key = entity.Key; // Key can't be changed by message attributes
		// The stored entity goes first and the incoming values second. Because Key was copied just
		// above, the two cannot differ in Key when the repository merges them.
		await _printerPropertiesRepository.ApplyChangesAsync(entity, printerProperties);
		// The hub gets the incoming object rather than the entity that was read. Clients therefore
		// see the submitted values together with the stored Key.
		_hubService.OnUpdatePrinterAsync(printerProperties);
	}

	public virtual async Task UpdateVersionAsync(ScopedId id, int value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// Version has no Over partner. The value overwrites the stored field without any equality
		// check, and every call saves and notifies, even when the value is unchanged.
		printerProperties.Version = value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		// The id passed in is reported along with the version just saved, rather than an id read
		// back from the entity.
		_hubService.OnUpdatePrinterVersionAsync(id, printerProperties.Version);
	}
	public virtual async Task UpdateNameAsync(ScopedId id, string value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// Name stays as stored, and the edit goes to NameOver. String == is ordinal and
		// case-sensitive: with Name "P1", the value "p1" becomes a pending override, while the
		// value "P1" clears it to null.
		printerProperties.NameOver = value == printerProperties.Name ? null : value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		// Both the stored name and the pending one are sent, so a client can show the base next to
		// the edit. A null NameOver tells the client that nothing is pending.
		_hubService.OnUpdatePrinterNameAsync(id, printerProperties.Name, printerProperties.NameOver);
	}
	public virtual async Task UpdateTravelSpeedXYAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// An int compared exactly through lifted equality. With TravelSpeedXY 150, the value 150
		// gives null, the value 180 gives 180, and a null value compares false and so stores null,
		// which also clears a pending edit.
		printerProperties.TravelSpeedXYOver = printerProperties.TravelSpeedXY == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		// Each Update call saves and notifies even when the Over value was already null and stays
		// null. Only the Commit methods skip the save when there is nothing to do.
		_hubService.OnUpdatePrinterTravelSpeedXYAsync(id, printerProperties.TravelSpeedXY, printerProperties.TravelSpeedXYOver);
	}
	public virtual async Task UpdateTravelSpeedZAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With TravelSpeedZ 10, the value 12 stores 12 as pending. A later call with 10 puts null
		// back instead of storing a copy of the base, so Over holds a value only when it differs
		// from the base.
		printerProperties.TravelSpeedZOver = printerProperties.TravelSpeedZ == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterTravelSpeedZAsync(id, printerProperties.TravelSpeedZ, printerProperties.TravelSpeedZOver);
	}
	public virtual async Task UpdateAreaSizeXAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// Doubles are compared with an absolute tolerance of 0.0001 instead of ==. With AreaSizeX
		// 200.0, the value 200.00005 differs by 0.00005, so Over stays null, while 200.001 differs
		// by 0.001 and is stored. A null value skips Math.Abs and stores null.
		printerProperties.AreaSizeXOver = value is not null && Math.Abs(value.Value - printerProperties.AreaSizeX) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterAreaSizeXAsync(id, printerProperties.AreaSizeX, printerProperties.AreaSizeXOver);
	}
	public virtual async Task UpdateAreaSizeYAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With AreaSizeY 250.0, the value 249.99995 is within tolerance and leaves no pending
		// edit. The value 0.0 differs by 250 and is stored as pending, because zero gets no
		// special handling.
		printerProperties.AreaSizeYOver = value is not null && Math.Abs(value.Value - printerProperties.AreaSizeY) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterAreaSizeYAsync(id, printerProperties.AreaSizeY, printerProperties.AreaSizeYOver);
	}
	public virtual async Task UpdateAreaSizeZAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The tolerance is absolute, not relative, so it is just as tight for large sizes. With
		// AreaSizeZ 300.0, the value 300.5 is stored as pending, while 300.00001 counts as
		// unchanged.
		printerProperties.AreaSizeZOver = value is not null && Math.Abs(value.Value - printerProperties.AreaSizeZ) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterAreaSizeZAsync(id, printerProperties.AreaSizeZ, printerProperties.AreaSizeZOver);
	}
	public virtual async Task UpdateHomeXPositionAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// Negative positions follow the same rule through Math.Abs. With HomeXPosition -5.0, the
		// value -5.00002 differs by 0.00002 and leaves the override null, while -4.0 is stored.
		printerProperties.HomeXPositionOver = value is not null && Math.Abs(value.Value - printerProperties.HomeXPosition) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterHomeXPositionAsync(id, printerProperties.HomeXPosition, printerProperties.HomeXPositionOver);
	}
	public virtual async Task UpdateHomeYPositionAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With HomeYPosition 0.0, the value 0.00009 counts as equal and clears the override, while
		// the value 0.0002 is kept as pending. Both results are then saved and sent.
		printerProperties.HomeYPositionOver = value is not null && Math.Abs(value.Value - printerProperties.HomeYPosition) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterHomeYPositionAsync(id, printerProperties.HomeYPosition, printerProperties.HomeYPositionOver);
	}
	public virtual async Task UpdateHomeZPositionAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With HomeZPosition 12.5, the value 12.5 clears any pending edit, and 13.0 sets
		// HomeZPositionOver to 13.0. The save runs in either case.
		printerProperties.HomeZPositionOver = value is not null && Math.Abs(value.Value - printerProperties.HomeZPosition) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterHomeZPositionAsync(id, printerProperties.HomeZPosition, printerProperties.HomeZPositionOver);
	}
	public virtual async Task UpdateHasHeatedChamberAsync(ScopedId id, bool? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A bool? compared through lifted equality. With HasHeatedChamber true, the value false is
		// stored as a real override, the value true gives null, and a null value also gives null,
		// so false is never confused with "no edit".
		printerProperties.HasHeatedChamberOver = printerProperties.HasHeatedChamber == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterHasHeatedChamberAsync(id, printerProperties.HasHeatedChamber, printerProperties.HasHeatedChamberOver);
	}
	public virtual async Task UpdateHeatedChamberIndexAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With HeatedChamberIndex 0, the value 1 becomes pending and 0 clears it. No range check
		// is made here, so any int, negative values included, can be stored as an override.
		printerProperties.HeatedChamberIndexOver = printerProperties.HeatedChamberIndex == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterHeatedChamberIndexAsync(id, printerProperties.HeatedChamberIndex, printerProperties.HeatedChamberIndexOver);
	}
	public virtual async Task UpdateChamberHeatupSpeedAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With ChamberHeatupSpeed 1.5, the value 1.50004 is within 0.0001 and stores null, while
		// 2.0 differs by 0.5 and is stored in ChamberHeatupSpeedOver.
		printerProperties.ChamberHeatupSpeedOver = value is not null && Math.Abs(value.Value - printerProperties.ChamberHeatupSpeed) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterChamberHeatupSpeedAsync(id, printerProperties.ChamberHeatupSpeed, printerProperties.ChamberHeatupSpeedOver);
	}
	public virtual async Task UpdateHasHeatedTableAsync(ScopedId id, bool? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With HasHeatedTable false, the value true is stored as pending, and false or null clears
		// it. The notification below always carries both the base and the resulting override.
		printerProperties.HasHeatedTableOver = printerProperties.HasHeatedTable == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterHasHeatedTableAsync(id, printerProperties.HasHeatedTable, printerProperties.HasHeatedTableOver);
	}
	public virtual async Task UpdateTableHeatupSpeedAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With TableHeatupSpeed 3.0, the value 3.00005 is within tolerance and clears the
		// override, while 2.9 is 0.1 away and is stored.
		printerProperties.TableHeatupSpeedOver = value is not null && Math.Abs(value.Value - printerProperties.TableHeatupSpeed) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterTableHeatupSpeedAsync(id, printerProperties.TableHeatupSpeed, printerProperties.TableHeatupSpeedOver);
	}
	public virtual async Task UpdateAdditionalRetractAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With AdditionalRetract 0.0, the value 0.00001 counts as equal and clears the edit, while
		// 0.5 becomes AdditionalRetractOver. No lower or upper bound is enforced.
		printerProperties.AdditionalRetractOver = value is not null && Math.Abs(value.Value - printerProperties.AdditionalRetract) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterAdditionalRetractAsync(id, printerProperties.AdditionalRetract, printerProperties.AdditionalRetractOver);
	}
	public virtual async Task UpdateDoUnretractBeforeToolChangeAsync(ScopedId id, bool? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With DoUnretractBeforeToolChange true, sending false records a pending change, and
		// sending true again removes it rather than storing a duplicate of the base.
		printerProperties.DoUnretractBeforeToolChangeOver = printerProperties.DoUnretractBeforeToolChange == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterDoUnretractBeforeToolChangeAsync(id, printerProperties.DoUnretractBeforeToolChange, printerProperties.DoUnretractBeforeToolChangeOver);
	}
	public virtual async Task UpdateZLiftOnToolchangeAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With ZLiftOnToolchange 0.4, the value 0.40005 gives null, and 1.0 differs by 0.6 and is
		// stored as pending.
		printerProperties.ZLiftOnToolchangeOver = value is not null && Math.Abs(value.Value - printerProperties.ZLiftOnToolchange) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterZLiftOnToolchangeAsync(id, printerProperties.ZLiftOnToolchange, printerProperties.ZLiftOnToolchangeOver);
	}
	public virtual async Task UpdateUseAccelerationsAsync(ScopedId id, bool? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// This switch has its own override, separate from the acceleration values below. Changing
		// it does not touch any of their Over fields, and theirs do not touch it.
		printerProperties.UseAccelerationsOver = printerProperties.UseAccelerations == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterUseAccelerationsAsync(id, printerProperties.UseAccelerations, printerProperties.UseAccelerationsOver);
	}
	public virtual async Task UpdateInset0AccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With Inset0Acceleration 1000, the value 1000 clears the override and 1500 is stored.
		// Ints have no tolerance, so 1001 also counts as a change.
		printerProperties.Inset0AccelerationOver = printerProperties.Inset0Acceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterInset0AccelerationAsync(id, printerProperties.Inset0Acceleration, printerProperties.Inset0AccelerationOver);
	}
	public virtual async Task UpdateOverhangSolidInfillAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With OverhangSolidInfillAcceleration 800, the value 800 gives null and 600 is stored as
		// pending. A null value clears any edit that was there before.
		printerProperties.OverhangSolidInfillAccelerationOver = printerProperties.OverhangSolidInfillAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterOverhangSolidInfillAccelerationAsync(id, printerProperties.OverhangSolidInfillAcceleration, printerProperties.OverhangSolidInfillAccelerationOver);
	}
	public virtual async Task UpdateInsetXPAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With InsetXPAcceleration 1200, the value 1250 becomes InsetXPAccelerationOver. A second
		// call with 1200 turns it back to null, so toggling back and forth never leaves a stale
		// override.
		printerProperties.InsetXPAccelerationOver = printerProperties.InsetXPAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterInsetXPAccelerationAsync(id, printerProperties.InsetXPAcceleration, printerProperties.InsetXPAccelerationOver);
	}
	public virtual async Task UpdateSolidInfillAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With SolidInfillAcceleration 2000, the value 2000 gives null and 2500 gives 2500. The
		// whole entity is then written back, not just this field.
		printerProperties.SolidInfillAccelerationOver = printerProperties.SolidInfillAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterSolidInfillAccelerationAsync(id, printerProperties.SolidInfillAcceleration, printerProperties.SolidInfillAccelerationOver);
	}
	public virtual async Task UpdateTopMostSolidInfillAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With TopMostSolidInfillAcceleration 900, the value 900 leaves no pending edit and 700
		// records one. The comparison is exact because both sides are ints.
		printerProperties.TopMostSolidInfillAccelerationOver = printerProperties.TopMostSolidInfillAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterTopMostSolidInfillAccelerationAsync(id, printerProperties.TopMostSolidInfillAcceleration, printerProperties.TopMostSolidInfillAccelerationOver);
	}
	public virtual async Task UpdateTopIntermediateSolidInfillAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With TopIntermediateSolidInfillAcceleration 1100, the value 1300 is stored as pending.
		// The matching commit copies it into the base and then clears it.
		printerProperties.TopIntermediateSolidInfillAccelerationOver = printerProperties.TopIntermediateSolidInfillAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterTopIntermediateSolidInfillAccelerationAsync(id, printerProperties.TopIntermediateSolidInfillAcceleration, printerProperties.TopIntermediateSolidInfillAccelerationOver);
	}
	public virtual async Task UpdateBottomIntermediateSolidInfillAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With BottomIntermediateSolidInfillAcceleration 1500, the value 1500 sets the override to
		// null and 1400 sets it to 1400, and the hub receives both numbers.
		printerProperties.BottomIntermediateSolidInfillAccelerationOver = printerProperties.BottomIntermediateSolidInfillAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterBottomIntermediateSolidInfillAccelerationAsync(id, printerProperties.BottomIntermediateSolidInfillAcceleration, printerProperties.BottomIntermediateSolidInfillAccelerationOver);
	}
	public virtual async Task UpdateBottomMostSolidInfillAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With BottomMostSolidInfillAcceleration 1000, the value 0 is stored as a real override,
		// because zero differs from the base. Only null and the base value itself clear the
		// override.
		printerProperties.BottomMostSolidInfillAccelerationOver = printerProperties.BottomMostSolidInfillAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterBottomMostSolidInfillAccelerationAsync(id, printerProperties.BottomMostSolidInfillAcceleration, printerProperties.BottomMostSolidInfillAccelerationOver);
	}
	public virtual async Task UpdateBridgeSolidInfillAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With BridgeSolidInfillAcceleration 500, the value 500 gives null and 450 gives 450. The
		// result is saved before the notification is sent.
		printerProperties.BridgeSolidInfillAccelerationOver = printerProperties.BridgeSolidInfillAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterBridgeSolidInfillAccelerationAsync(id, printerProperties.BridgeSolidInfillAcceleration, printerProperties.BridgeSolidInfillAccelerationOver);
	}
	public virtual async Task UpdateBottomSolidInfillAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With BottomSolidInfillAcceleration 1800, the value 1800 clears the edit and 2200 records
		// it. Negative values pass unchecked, since this code enforces no range.
		printerProperties.BottomSolidInfillAccelerationOver = printerProperties.BottomSolidInfillAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterBottomSolidInfillAccelerationAsync(id, printerProperties.BottomSolidInfillAcceleration, printerProperties.BottomSolidInfillAccelerationOver);
	}
	public virtual async Task UpdateCellularInfillAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With CellularInfillAcceleration 3000, the value 2800 becomes
		// CellularInfillAccelerationOver and the value 3000 removes it.
		printerProperties.CellularInfillAccelerationOver = printerProperties.CellularInfillAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterCellularInfillAccelerationAsync(id, printerProperties.CellularInfillAcceleration, printerProperties.CellularInfillAccelerationOver);
	}
	public virtual async Task UpdateInsetXFAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With InsetXFAcceleration 1200, the value 1200 gives null and 1000 gives 1000. A null
		// value also gives null, since lifted == with null is false and the value itself is then
		// null.
		printerProperties.InsetXFAccelerationOver = printerProperties.InsetXFAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterInsetXFAccelerationAsync(id, printerProperties.InsetXFAcceleration, printerProperties.InsetXFAccelerationOver);
	}
	public virtual async Task UpdateFiberInfillAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With FiberInfillAcceleration 600, the value 650 is stored as pending, and 600 or null
		// leaves FiberInfillAccelerationOver null.
		printerProperties.FiberInfillAccelerationOver = printerProperties.FiberInfillAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterFiberInfillAccelerationAsync(id, printerProperties.FiberInfillAcceleration, printerProperties.FiberInfillAccelerationOver);
	}
	public virtual async Task UpdateWipeTowerAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With WipeTowerAcceleration 1500, the value 1500 clears the edit and 1700 records it. The
		// notification carries the base and the result, so clients know whether an override now
		// exists.
		printerProperties.WipeTowerAccelerationOver = printerProperties.WipeTowerAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterWipeTowerAccelerationAsync(id, printerProperties.WipeTowerAcceleration, printerProperties.WipeTowerAccelerationOver);
	}
	public virtual async Task UpdateFiberPreparationAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With FiberPreparationAcceleration 400, the value 500 becomes pending. A repeat call with
		// 500 keeps it at 500, because the comparison is always against the base and never against
		// the old override.
		printerProperties.FiberPreparationAccelerationOver = printerProperties.FiberPreparationAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterFiberPreparationAccelerationAsync(id, printerProperties.FiberPreparationAcceleration, printerProperties.FiberPreparationAccelerationOver);
	}
	public virtual async Task UpdateSkirtAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With SkirtAcceleration 1000, the value 1000 gives null and 1200 gives 1200.
		printerProperties.SkirtAccelerationOver = printerProperties.SkirtAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterSkirtAccelerationAsync(id, printerProperties.SkirtAcceleration, printerProperties.SkirtAccelerationOver);
	}
	public virtual async Task UpdateBrimAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With BrimAcceleration 1000, the value 900 is stored in BrimAccelerationOver and 1000
		// clears it again.
		printerProperties.BrimAccelerationOver = printerProperties.BrimAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterBrimAccelerationAsync(id, printerProperties.BrimAcceleration, printerProperties.BrimAccelerationOver);
	}
	public virtual async Task UpdateSupportIslandAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With SupportIslandAcceleration 2000, the value 2000 leaves no override and 1500 records
		// one.
		printerProperties.SupportIslandAccelerationOver = printerProperties.SupportIslandAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterSupportIslandAccelerationAsync(id, printerProperties.SupportIslandAcceleration, printerProperties.SupportIslandAccelerationOver);
	}
	public virtual async Task UpdateSupportIslandInterfaceAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With SupportIslandInterfaceAcceleration 1200, the value 1100 becomes pending, and the
		// value 1200 or null removes the pending edit.
		printerProperties.SupportIslandInterfaceAccelerationOver = printerProperties.SupportIslandInterfaceAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterSupportIslandInterfaceAccelerationAsync(id, printerProperties.SupportIslandInterfaceAcceleration, printerProperties.SupportIslandInterfaceAccelerationOver);
	}
	public virtual async Task UpdateRegularAccelerationAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With RegularAcceleration 2500, the value 2500 gives null and 3000 gives 3000. As with
		// every setter here, the profile is read again on each call rather than cached.
		printerProperties.RegularAccelerationOver = printerProperties.RegularAcceleration == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterRegularAccelerationAsync(id, printerProperties.RegularAcceleration, printerProperties.RegularAccelerationOver);
	}
	public virtual async Task UpdateUseJerksAsync(ScopedId id, bool? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// Like UseAccelerations, this switch has its own override, and the jerk values below keep
		// separate Over fields. With UseJerks false, sending true makes a pending edit.
		printerProperties.UseJerksOver = printerProperties.UseJerks == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterUseJerksAsync(id, printerProperties.UseJerks, printerProperties.UseJerksOver);
	}
	public virtual async Task UpdateInset0JerkAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With Inset0Jerk 8, the value 8 gives null and 10 gives 10. Ints are compared exactly, so
		// no tolerance applies.
		printerProperties.Inset0JerkOver = printerProperties.Inset0Jerk == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterInset0JerkAsync(id, printerProperties.Inset0Jerk, printerProperties.Inset0JerkOver);
	}
	public virtual async Task UpdateRegularJerkAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With RegularJerk 10, the value 12 becomes RegularJerkOver, and a later call with 10 or
		// null clears it.
		printerProperties.RegularJerkOver = printerProperties.RegularJerk == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterRegularJerkAsync(id, printerProperties.RegularJerk, printerProperties.RegularJerkOver);
	}
	public virtual async Task UpdateKinematicsTypeAsync(ScopedId id, KinematicsType? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// Enum values are compared through lifted equality on KinematicsType?. The override holds
		// a member only when it differs from the stored one, and a null value clears it.
		printerProperties.KinematicsTypeOver = printerProperties.KinematicsType == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterKinematicsTypeAsync(id, printerProperties.KinematicsType, printerProperties.KinematicsTypeOver);
	}
	public virtual async Task UpdateBlocksBufferSizeAsync(ScopedId id, int? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With BlocksBufferSize 16, the value 32 is stored as pending and 16 clears it. Zero or
		// negative sizes are not rejected here.
		printerProperties.BlocksBufferSizeOver = printerProperties.BlocksBufferSize == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterBlocksBufferSizeAsync(id, printerProperties.BlocksBufferSize, printerProperties.BlocksBufferSizeOver);
	}
	public virtual async Task UpdateDefaultAccelerationRetractAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With DefaultAccelerationRetract 1000.0, the value 1000.00005 is within 0.0001 and gives
		// null, while 1200.0 is stored. Large doubles get the same absolute tolerance as small
		// ones.
		printerProperties.DefaultAccelerationRetractOver = value is not null && Math.Abs(value.Value - printerProperties.DefaultAccelerationRetract) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterDefaultAccelerationRetractAsync(id, printerProperties.DefaultAccelerationRetract, printerProperties.DefaultAccelerationRetractOver);
	}
	public virtual async Task UpdateDefaultAccelerationXAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With DefaultAccelerationX 500.0, the value 500.0 clears the override and 750.5 is stored
		// as DefaultAccelerationXOver.
		printerProperties.DefaultAccelerationXOver = value is not null && Math.Abs(value.Value - printerProperties.DefaultAccelerationX) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterDefaultAccelerationXAsync(id, printerProperties.DefaultAccelerationX, printerProperties.DefaultAccelerationXOver);
	}
	public virtual async Task UpdateDefaultAccelerationYAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With DefaultAccelerationY 500.0, the value 499.99999 differs by 0.00001 and counts as
		// unchanged, while 450.0 records a pending edit.
		printerProperties.DefaultAccelerationYOver = value is not null && Math.Abs(value.Value - printerProperties.DefaultAccelerationY) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterDefaultAccelerationYAsync(id, printerProperties.DefaultAccelerationY, printerProperties.DefaultAccelerationYOver);
	}
	public virtual async Task UpdateDefaultAccelerationZAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With DefaultAccelerationZ 100.0, the value 120.0 is stored, and a null value clears any
		// pending Z edit without touching the base.
		printerProperties.DefaultAccelerationZOver = value is not null && Math.Abs(value.Value - printerProperties.DefaultAccelerationZ) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterDefaultAccelerationZAsync(id, printerProperties.DefaultAccelerationZ, printerProperties.DefaultAccelerationZOver);
	}
	public virtual async Task UpdateDefaultAccelerationEAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With DefaultAccelerationE 5000.0, the value 5000.0 gives null and 4000.0 gives 4000.0.
		// The result is saved before the hub call.
		printerProperties.DefaultAccelerationEOver = value is not null && Math.Abs(value.Value - printerProperties.DefaultAccelerationE) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterDefaultAccelerationEAsync(id, printerProperties.DefaultAccelerationE, printerProperties.DefaultAccelerationEOver);
	}
	public virtual async Task UpdateDefaultJerkXAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With DefaultJerkX 8.0, the value 8.00003 is within tolerance and stores null, while 9.0
		// becomes DefaultJerkXOver.
		printerProperties.DefaultJerkXOver = value is not null && Math.Abs(value.Value - printerProperties.DefaultJerkX) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterDefaultJerkXAsync(id, printerProperties.DefaultJerkX, printerProperties.DefaultJerkXOver);
	}
	public virtual async Task UpdateDefaultJerkYAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With DefaultJerkY 8.0, the value 7.5 differs by 0.5 and is stored as pending, and the
		// value 8.0 removes it.
		printerProperties.DefaultJerkYOver = value is not null && Math.Abs(value.Value - printerProperties.DefaultJerkY) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterDefaultJerkYAsync(id, printerProperties.DefaultJerkY, printerProperties.DefaultJerkYOver);
	}
	public virtual async Task UpdateDefaultJerkZAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With DefaultJerkZ 0.4, the value 0.4 clears the override and 0.6 records one.
		printerProperties.DefaultJerkZOver = value is not null && Math.Abs(value.Value - printerProperties.DefaultJerkZ) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterDefaultJerkZAsync(id, printerProperties.DefaultJerkZ, printerProperties.DefaultJerkZOver);
	}
	public virtual async Task UpdateDefaultJerkEAsync(ScopedId id, double? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With DefaultJerkE 2.5, the value 2.50001 counts as equal and gives null, while 5.0 is
		// kept as DefaultJerkEOver.
		printerProperties.DefaultJerkEOver = value is not null && Math.Abs(value.Value - printerProperties.DefaultJerkE) < 0.0001
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterDefaultJerkEAsync(id, printerProperties.DefaultJerkE, printerProperties.DefaultJerkEOver);
	}
	public virtual async Task UpdatePostprocessorTypeAsync(ScopedId id, PostprocessorType? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// Same lifted enum comparison as KinematicsType: a different PostprocessorType member is
		// stored as pending, and the stored member or null clears it.
		printerProperties.PostprocessorTypeOver = printerProperties.PostprocessorType == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterPostprocessorTypeAsync(id, printerProperties.PostprocessorType, printerProperties.PostprocessorTypeOver);
	}
	public virtual async Task UpdateUseRelativeExtrusionDistancesAsync(ScopedId id, bool? value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With UseRelativeExtrusionDistances true, sending false stores false as a real override,
		// and sending true or null clears it.
		printerProperties.UseRelativeExtrusionDistancesOver = printerProperties.UseRelativeExtrusionDistances == value
			? null
			: value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterUseRelativeExtrusionDistancesAsync(id, printerProperties.UseRelativeExtrusionDistances, printerProperties.UseRelativeExtrusionDistancesOver);
	}
	public virtual async Task UpdateStartGCodeAsync(ScopedId id, string value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// Strings are compared ordinally and exactly. A script that differs only by a trailing
		// newline or by letter case counts as a change and is stored in StartGCodeOver.
		printerProperties.StartGCodeOver = value == printerProperties.StartGCode ? null : value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		// The hub receives the stored script and the pending one, so a client can compare them
		// before committing.
		_hubService.OnUpdatePrinterStartGCodeAsync(id, printerProperties.StartGCode, printerProperties.StartGCodeOver);
	}
	public virtual async Task UpdateEndGCodeAsync(ScopedId id, string value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With EndGCode "M84", the value "M84" clears the override, and any other text, including
		// the same text with extra whitespace, is stored as pending.
		printerProperties.EndGCodeOver = value == printerProperties.EndGCode ? null : value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterEndGCodeAsync(id, printerProperties.EndGCode, printerProperties.EndGCodeOver);
	}
	public virtual async Task UpdateDescriptionAsync(ScopedId id, string value)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// Same ordinal rule as Name: only a value identical to Description clears DescriptionOver,
		// and a null value also leaves it null.
		printerProperties.DescriptionOver = value == printerProperties.Description ? null : value;

		await _printerPropertiesRepository.UpdateAsync(printerProperties);
		_hubService.OnUpdatePrinterDescriptionAsync(id, printerProperties.Description, printerProperties.DescriptionOver);
	}

	public virtual async Task CommitNameAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// When no edit is pending, the method makes no save and sends no notification. The read
		// still happens, so an unknown id throws even then.
		if (printerProperties.NameOver is not null)
		{
			// The base is overwritten before the override is cleared, because the override is the
			// source of the value. Reversing the two steps would copy null into Name.
			printerProperties.Name = printerProperties.NameOver;
			printerProperties.NameOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			// The notification carries the new name and a null override, so clients know that
			// nothing is pending any more.
			_hubService.OnUpdatePrinterNameAsync(id, printerProperties.Name, printerProperties.NameOver);
		}
	}
	public virtual async Task CommitTravelSpeedXYAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The null check makes the .Value below safe. With TravelSpeedXY 150 and a pending 180,
		// the commit leaves TravelSpeedXY 180 and TravelSpeedXYOver null.
		if (printerProperties.TravelSpeedXYOver is not null)
		{
			printerProperties.TravelSpeedXY = printerProperties.TravelSpeedXYOver.Value;
			printerProperties.TravelSpeedXYOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterTravelSpeedXYAsync(id, printerProperties.TravelSpeedXY, printerProperties.TravelSpeedXYOver);
		}
	}
	public virtual async Task CommitTravelSpeedZAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With TravelSpeedZ 10 and a pending 12, the result is TravelSpeedZ 12 and no override.
		// With nothing pending, the profile is neither saved nor announced.
		if (printerProperties.TravelSpeedZOver is not null)
		{
			printerProperties.TravelSpeedZ = printerProperties.TravelSpeedZOver.Value;
			printerProperties.TravelSpeedZOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterTravelSpeedZAsync(id, printerProperties.TravelSpeedZ, printerProperties.TravelSpeedZOver);
		}
	}
	public virtual async Task CommitAreaSizeXAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending double is copied exactly, without any rounding to the 0.0001 tolerance used
		// by the setter. A pending 200.001 becomes AreaSizeX 200.001.
		if (printerProperties.AreaSizeXOver is not null)
		{
			printerProperties.AreaSizeX = printerProperties.AreaSizeXOver.Value;
			printerProperties.AreaSizeXOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterAreaSizeXAsync(id, printerProperties.AreaSizeX, printerProperties.AreaSizeXOver);
		}
	}
	public virtual async Task CommitAreaSizeYAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With AreaSizeY 250.0 and a pending 260.0, the commit stores 260.0 and clears
		// AreaSizeYOver, then saves and notifies once.
		if (printerProperties.AreaSizeYOver is not null)
		{
			printerProperties.AreaSizeY = printerProperties.AreaSizeYOver.Value;
			printerProperties.AreaSizeYOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterAreaSizeYAsync(id, printerProperties.AreaSizeY, printerProperties.AreaSizeYOver);
		}
	}
	public virtual async Task CommitAreaSizeZAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With nothing pending, this returns without saving, so calling it twice in a row is
		// harmless: the second call finds a null override and does nothing.
		if (printerProperties.AreaSizeZOver is not null)
		{
			printerProperties.AreaSizeZ = printerProperties.AreaSizeZOver.Value;
			printerProperties.AreaSizeZOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterAreaSizeZAsync(id, printerProperties.AreaSizeZ, printerProperties.AreaSizeZOver);
		}
	}
	public virtual async Task CommitHomeXPositionAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending -4.0 replaces HomeXPosition -5.0, and the hub then receives -4.0 with a null
		// override.
		if (printerProperties.HomeXPositionOver is not null)
		{
			printerProperties.HomeXPosition = printerProperties.HomeXPositionOver.Value;
			printerProperties.HomeXPositionOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterHomeXPositionAsync(id, printerProperties.HomeXPosition, printerProperties.HomeXPositionOver);
		}
	}
	public virtual async Task CommitHomeYPositionAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The base is assigned from the override's Value before the override is cleared, which
		// keeps the pending number from being lost.
		if (printerProperties.HomeYPositionOver is not null)
		{
			printerProperties.HomeYPosition = printerProperties.HomeYPositionOver.Value;
			printerProperties.HomeYPositionOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterHomeYPositionAsync(id, printerProperties.HomeYPosition, printerProperties.HomeYPositionOver);
		}
	}
	public virtual async Task CommitHomeZPositionAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With HomeZPosition 12.5 and a pending 13.0, the commit leaves 13.0 as the base. The save
		// happens before the notification, as in every commit here.
		if (printerProperties.HomeZPositionOver is not null)
		{
			printerProperties.HomeZPosition = printerProperties.HomeZPositionOver.Value;
			printerProperties.HomeZPositionOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterHomeZPositionAsync(id, printerProperties.HomeZPosition, printerProperties.HomeZPositionOver);
		}
	}
	public virtual async Task CommitHasHeatedChamberAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending false is committed like any other value, because the check is for null and not
		// for truthiness.
		if (printerProperties.HasHeatedChamberOver is not null)
		{
			printerProperties.HasHeatedChamber = printerProperties.HasHeatedChamberOver.Value;
			printerProperties.HasHeatedChamberOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterHasHeatedChamberAsync(id, printerProperties.HasHeatedChamber, printerProperties.HasHeatedChamberOver);
		}
	}
	public virtual async Task CommitHeatedChamberIndexAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With HeatedChamberIndex 0 and a pending 1, the commit stores 1 and clears the override.
		if (printerProperties.HeatedChamberIndexOver is not null)
		{
			printerProperties.HeatedChamberIndex = printerProperties.HeatedChamberIndexOver.Value;
			printerProperties.HeatedChamberIndexOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterHeatedChamberIndexAsync(id, printerProperties.HeatedChamberIndex, printerProperties.HeatedChamberIndexOver);
		}
	}
	public virtual async Task CommitChamberHeatupSpeedAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With ChamberHeatupSpeed 1.5 and a pending 2.0, the commit makes the base 2.0 and leaves
		// ChamberHeatupSpeedOver null.
		if (printerProperties.ChamberHeatupSpeedOver is not null)
		{
			printerProperties.ChamberHeatupSpeed = printerProperties.ChamberHeatupSpeedOver.Value;
			printerProperties.ChamberHeatupSpeedOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterChamberHeatupSpeedAsync(id, printerProperties.ChamberHeatupSpeed, printerProperties.ChamberHeatupSpeedOver);
		}
	}
	public virtual async Task CommitHasHeatedTableAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending true or false replaces HasHeatedTable. Without a pending value, the stored
		// flag stays as it is and no one is notified.
		if (printerProperties.HasHeatedTableOver is not null)
		{
			printerProperties.HasHeatedTable = printerProperties.HasHeatedTableOver.Value;
			printerProperties.HasHeatedTableOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterHasHeatedTableAsync(id, printerProperties.HasHeatedTable, printerProperties.HasHeatedTableOver);
		}
	}
	public virtual async Task CommitTableHeatupSpeedAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending TableHeatupSpeed is copied as is and the override cleared, then the whole
		// entity is saved.
		if (printerProperties.TableHeatupSpeedOver is not null)
		{
			printerProperties.TableHeatupSpeed = printerProperties.TableHeatupSpeedOver.Value;
			printerProperties.TableHeatupSpeedOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterTableHeatupSpeedAsync(id, printerProperties.TableHeatupSpeed, printerProperties.TableHeatupSpeedOver);
		}
	}
	public virtual async Task CommitAdditionalRetractAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With AdditionalRetract 0.0 and a pending 0.5, the commit stores 0.5. The notification
		// then shows 0.5 with nothing pending.
		if (printerProperties.AdditionalRetractOver is not null)
		{
			printerProperties.AdditionalRetract = printerProperties.AdditionalRetractOver.Value;
			printerProperties.AdditionalRetractOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterAdditionalRetractAsync(id, printerProperties.AdditionalRetract, printerProperties.AdditionalRetractOver);
		}
	}
	public virtual async Task CommitDoUnretractBeforeToolChangeAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending false or true replaces DoUnretractBeforeToolChange, and the check treats both
		// alike.
		if (printerProperties.DoUnretractBeforeToolChangeOver is not null)
		{
			printerProperties.DoUnretractBeforeToolChange = printerProperties.DoUnretractBeforeToolChangeOver.Value;
			printerProperties.DoUnretractBeforeToolChangeOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterDoUnretractBeforeToolChangeAsync(id, printerProperties.DoUnretractBeforeToolChange, printerProperties.DoUnretractBeforeToolChangeOver);
		}
	}
	public virtual async Task CommitZLiftOnToolchangeAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With ZLiftOnToolchange 0.4 and a pending 1.0, the base becomes 1.0 and the override
		// becomes null.
		if (printerProperties.ZLiftOnToolchangeOver is not null)
		{
			printerProperties.ZLiftOnToolchange = printerProperties.ZLiftOnToolchangeOver.Value;
			printerProperties.ZLiftOnToolchangeOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterZLiftOnToolchangeAsync(id, printerProperties.ZLiftOnToolchange, printerProperties.ZLiftOnToolchangeOver);
		}
	}
	public virtual async Task CommitUseAccelerationsAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// Only this switch is committed. The acceleration overrides stay pending until their own
		// commit methods run.
		if (printerProperties.UseAccelerationsOver is not null)
		{
			printerProperties.UseAccelerations = printerProperties.UseAccelerationsOver.Value;
			printerProperties.UseAccelerationsOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterUseAccelerationsAsync(id, printerProperties.UseAccelerations, printerProperties.UseAccelerationsOver);
		}
	}
	public virtual async Task CommitInset0AccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With Inset0Acceleration 1000 and a pending 1500, the commit stores 1500 and clears the
		// override.
		if (printerProperties.Inset0AccelerationOver is not null)
		{
			printerProperties.Inset0Acceleration = printerProperties.Inset0AccelerationOver.Value;
			printerProperties.Inset0AccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterInset0AccelerationAsync(id, printerProperties.Inset0Acceleration, printerProperties.Inset0AccelerationOver);
		}
	}
	public virtual async Task CommitOverhangSolidInfillAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending 600 replaces OverhangSolidInfillAcceleration 800. With nothing pending, no
		// repository write occurs.
		if (printerProperties.OverhangSolidInfillAccelerationOver is not null)
		{
			printerProperties.OverhangSolidInfillAcceleration = printerProperties.OverhangSolidInfillAccelerationOver.Value;
			printerProperties.OverhangSolidInfillAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterOverhangSolidInfillAccelerationAsync(id, printerProperties.OverhangSolidInfillAcceleration, printerProperties.OverhangSolidInfillAccelerationOver);
		}
	}
	public virtual async Task CommitInsetXPAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending InsetXPAcceleration moves into the base and the override is set to null
		// before a single save.
		if (printerProperties.InsetXPAccelerationOver is not null)
		{
			printerProperties.InsetXPAcceleration = printerProperties.InsetXPAccelerationOver.Value;
			printerProperties.InsetXPAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterInsetXPAccelerationAsync(id, printerProperties.InsetXPAcceleration, printerProperties.InsetXPAccelerationOver);
		}
	}
	public virtual async Task CommitSolidInfillAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With SolidInfillAcceleration 2000 and a pending 2500, the base becomes 2500 and the hub
		// is told that nothing is pending.
		if (printerProperties.SolidInfillAccelerationOver is not null)
		{
			printerProperties.SolidInfillAcceleration = printerProperties.SolidInfillAccelerationOver.Value;
			printerProperties.SolidInfillAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterSolidInfillAccelerationAsync(id, printerProperties.SolidInfillAcceleration, printerProperties.SolidInfillAccelerationOver);
		}
	}
	public virtual async Task CommitTopMostSolidInfillAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending 700 replaces TopMostSolidInfillAcceleration 900, then the entity is saved and
		// announced.
		if (printerProperties.TopMostSolidInfillAccelerationOver is not null)
		{
			printerProperties.TopMostSolidInfillAcceleration = printerProperties.TopMostSolidInfillAccelerationOver.Value;
			printerProperties.TopMostSolidInfillAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterTopMostSolidInfillAccelerationAsync(id, printerProperties.TopMostSolidInfillAcceleration, printerProperties.TopMostSolidInfillAccelerationOver);
		}
	}
	public virtual async Task CommitTopIntermediateSolidInfillAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending TopIntermediateSolidInfillAcceleration is copied into the base. The null
		// check guards the .Value read.
		if (printerProperties.TopIntermediateSolidInfillAccelerationOver is not null)
		{
			printerProperties.TopIntermediateSolidInfillAcceleration = printerProperties.TopIntermediateSolidInfillAccelerationOver.Value;
			printerProperties.TopIntermediateSolidInfillAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterTopIntermediateSolidInfillAccelerationAsync(id, printerProperties.TopIntermediateSolidInfillAcceleration, printerProperties.TopIntermediateSolidInfillAccelerationOver);
		}
	}
	public virtual async Task CommitBottomSolidInfillAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With BottomSolidInfillAcceleration 1800 and a pending 2200, the commit stores 2200. The
		// pending value of zero would be committed too, since only null is skipped.
		if (printerProperties.BottomSolidInfillAccelerationOver is not null)
		{
			printerProperties.BottomSolidInfillAcceleration = printerProperties.BottomSolidInfillAccelerationOver.Value;
			printerProperties.BottomSolidInfillAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterBottomSolidInfillAccelerationAsync(id, printerProperties.BottomSolidInfillAcceleration, printerProperties.BottomSolidInfillAccelerationOver);
		}
	}
	public virtual async Task CommitCellularInfillAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending 2800 replaces CellularInfillAcceleration 3000, and the override is cleared in
		// the same save.
		if (printerProperties.CellularInfillAccelerationOver is not null)
		{
			printerProperties.CellularInfillAcceleration = printerProperties.CellularInfillAccelerationOver.Value;
			printerProperties.CellularInfillAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterCellularInfillAccelerationAsync(id, printerProperties.CellularInfillAcceleration, printerProperties.CellularInfillAccelerationOver);
		}
	}
	public virtual async Task CommitInsetXFAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending InsetXFAcceleration becomes the base. With no edit pending, this returns
		// after the read without writing anything.
		if (printerProperties.InsetXFAccelerationOver is not null)
		{
			printerProperties.InsetXFAcceleration = printerProperties.InsetXFAccelerationOver.Value;
			printerProperties.InsetXFAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterInsetXFAccelerationAsync(id, printerProperties.InsetXFAcceleration, printerProperties.InsetXFAccelerationOver);
		}
	}
	public virtual async Task CommitFiberInfillAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With FiberInfillAcceleration 600 and a pending 650, the commit leaves 650 and no
		// override.
		if (printerProperties.FiberInfillAccelerationOver is not null)
		{
			printerProperties.FiberInfillAcceleration = printerProperties.FiberInfillAccelerationOver.Value;
			printerProperties.FiberInfillAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterFiberInfillAccelerationAsync(id, printerProperties.FiberInfillAcceleration, printerProperties.FiberInfillAccelerationOver);
		}
	}
	public virtual async Task CommitWipeTowerAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending WipeTowerAcceleration is promoted, cleared and saved, then announced with a
		// null override.
		if (printerProperties.WipeTowerAccelerationOver is not null)
		{
			printerProperties.WipeTowerAcceleration = printerProperties.WipeTowerAccelerationOver.Value;
			printerProperties.WipeTowerAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterWipeTowerAccelerationAsync(id, printerProperties.WipeTowerAcceleration, printerProperties.WipeTowerAccelerationOver);
		}
	}
	public virtual async Task CommitFiberPreparationAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending 500 replaces FiberPreparationAcceleration 400. As with every commit, the save
		// happens before the notification.
		if (printerProperties.FiberPreparationAccelerationOver is not null)
		{
			printerProperties.FiberPreparationAcceleration = printerProperties.FiberPreparationAccelerationOver.Value;
			printerProperties.FiberPreparationAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterFiberPreparationAccelerationAsync(id, printerProperties.FiberPreparationAcceleration, printerProperties.FiberPreparationAccelerationOver);
		}
	}
	public virtual async Task CommitSkirtAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With SkirtAcceleration 1000 and a pending 1200, the commit stores 1200 and clears
		// SkirtAccelerationOver.
		if (printerProperties.SkirtAccelerationOver is not null)
		{
			printerProperties.SkirtAcceleration = printerProperties.SkirtAccelerationOver.Value;
			printerProperties.SkirtAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterSkirtAccelerationAsync(id, printerProperties.SkirtAcceleration, printerProperties.SkirtAccelerationOver);
		}
	}
	public virtual async Task CommitBrimAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending 900 replaces BrimAcceleration 1000. When nothing is pending, the hub hears
		// nothing from this call.
		if (printerProperties.BrimAccelerationOver is not null)
		{
			printerProperties.BrimAcceleration = printerProperties.BrimAccelerationOver.Value;
			printerProperties.BrimAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterBrimAccelerationAsync(id, printerProperties.BrimAcceleration, printerProperties.BrimAccelerationOver);
		}
	}
	public virtual async Task CommitSupportIslandAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending SupportIslandAcceleration is moved into the base and the override is nulled
		// before the save.
		if (printerProperties.SupportIslandAccelerationOver is not null)
		{
			printerProperties.SupportIslandAcceleration = printerProperties.SupportIslandAccelerationOver.Value;
			printerProperties.SupportIslandAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterSupportIslandAccelerationAsync(id, printerProperties.SupportIslandAcceleration, printerProperties.SupportIslandAccelerationOver);
		}
	}
	public virtual async Task CommitSupportIslandInterfaceAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With SupportIslandInterfaceAcceleration 1200 and a pending 1100, the result is 1100 with
		// no override.
		if (printerProperties.SupportIslandInterfaceAccelerationOver is not null)
		{
			printerProperties.SupportIslandInterfaceAcceleration = printerProperties.SupportIslandInterfaceAccelerationOver.Value;
			printerProperties.SupportIslandInterfaceAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterSupportIslandInterfaceAccelerationAsync(id, printerProperties.SupportIslandInterfaceAcceleration, printerProperties.SupportIslandInterfaceAccelerationOver);
		}
	}
	public virtual async Task CommitRegularAccelerationAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending 3000 replaces RegularAcceleration 2500, and one save stores both the new base
		// and the cleared override.
		if (printerProperties.RegularAccelerationOver is not null)
		{
			printerProperties.RegularAcceleration = printerProperties.RegularAccelerationOver.Value;
			printerProperties.RegularAccelerationOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterRegularAccelerationAsync(id, printerProperties.RegularAcceleration, printerProperties.RegularAccelerationOver);
		}
	}
	public virtual async Task CommitUseJerksAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// Only the jerk switch is committed here. Inset0Jerk and RegularJerk keep any pending
		// values of their own.
		if (printerProperties.UseJerksOver is not null)
		{
			printerProperties.UseJerks = printerProperties.UseJerksOver.Value;
			printerProperties.UseJerksOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterUseJerksAsync(id, printerProperties.UseJerks, printerProperties.UseJerksOver);
		}
	}
	public virtual async Task CommitInset0JerkAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With Inset0Jerk 8 and a pending 10, the commit leaves Inset0Jerk 10 and Inset0JerkOver
		// null.
		if (printerProperties.Inset0JerkOver is not null)
		{
			printerProperties.Inset0Jerk = printerProperties.Inset0JerkOver.Value;
			printerProperties.Inset0JerkOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterInset0JerkAsync(id, printerProperties.Inset0Jerk, printerProperties.Inset0JerkOver);
		}
	}
	public virtual async Task CommitRegularJerkAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending 12 replaces RegularJerk 10, followed by one save and one notification.
		if (printerProperties.RegularJerkOver is not null)
		{
			printerProperties.RegularJerk = printerProperties.RegularJerkOver.Value;
			printerProperties.RegularJerkOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterRegularJerkAsync(id, printerProperties.RegularJerk, printerProperties.RegularJerkOver);
		}
	}
	public virtual async Task CommitKinematicsTypeAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending enum member becomes KinematicsType. Because the override is nullable, .Value
		// is read only after the null check.
		if (printerProperties.KinematicsTypeOver is not null)
		{
			printerProperties.KinematicsType = printerProperties.KinematicsTypeOver.Value;
			printerProperties.KinematicsTypeOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterKinematicsTypeAsync(id, printerProperties.KinematicsType, printerProperties.KinematicsTypeOver);
		}
	}
	public virtual async Task CommitBlocksBufferSizeAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With BlocksBufferSize 16 and a pending 32, the commit stores 32. No range check is
		// applied when the value is promoted.
		if (printerProperties.BlocksBufferSizeOver is not null)
		{
			printerProperties.BlocksBufferSize = printerProperties.BlocksBufferSizeOver.Value;
			printerProperties.BlocksBufferSizeOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterBlocksBufferSizeAsync(id, printerProperties.BlocksBufferSize, printerProperties.BlocksBufferSizeOver);
		}
	}
	public virtual async Task CommitDefaultAccelerationRetractAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending DefaultAccelerationRetract is copied exactly and the override cleared.
		if (printerProperties.DefaultAccelerationRetractOver is not null)
		{
			printerProperties.DefaultAccelerationRetract = printerProperties.DefaultAccelerationRetractOver.Value;
			printerProperties.DefaultAccelerationRetractOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterDefaultAccelerationRetractAsync(id, printerProperties.DefaultAccelerationRetract, printerProperties.DefaultAccelerationRetractOver);
		}
	}
	public virtual async Task CommitDefaultAccelerationXAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending 750.5 replaces DefaultAccelerationX 500.0, and the hub then sees 750.5 with a
		// null override.
		if (printerProperties.DefaultAccelerationXOver is not null)
		{
			printerProperties.DefaultAccelerationX = printerProperties.DefaultAccelerationXOver.Value;
			printerProperties.DefaultAccelerationXOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterDefaultAccelerationXAsync(id, printerProperties.DefaultAccelerationX, printerProperties.DefaultAccelerationXOver);
		}
	}
	public virtual async Task CommitDefaultAccelerationYAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending DefaultAccelerationY moves into the base. With nothing pending, no save
		// happens.
		if (printerProperties.DefaultAccelerationYOver is not null)
		{
			printerProperties.DefaultAccelerationY = printerProperties.DefaultAccelerationYOver.Value;
			printerProperties.DefaultAccelerationYOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterDefaultAccelerationYAsync(id, printerProperties.DefaultAccelerationY, printerProperties.DefaultAccelerationYOver);
		}
	}
	public virtual async Task CommitDefaultAccelerationZAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With DefaultAccelerationZ 100.0 and a pending 120.0, the result is 120.0 and no pending
		// edit.
		if (printerProperties.DefaultAccelerationZOver is not null)
		{
			printerProperties.DefaultAccelerationZ = printerProperties.DefaultAccelerationZOver.Value;
			printerProperties.DefaultAccelerationZOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterDefaultAccelerationZAsync(id, printerProperties.DefaultAccelerationZ, printerProperties.DefaultAccelerationZOver);
		}
	}
	public virtual async Task CommitDefaultAccelerationEAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending DefaultAccelerationE replaces the base in one save, then one notification
		// follows.
		if (printerProperties.DefaultAccelerationEOver is not null)
		{
			printerProperties.DefaultAccelerationE = printerProperties.DefaultAccelerationEOver.Value;
			printerProperties.DefaultAccelerationEOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterDefaultAccelerationEAsync(id, printerProperties.DefaultAccelerationE, printerProperties.DefaultAccelerationEOver);
		}
	}
	public virtual async Task CommitDefaultJerkXAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending 9.0 replaces DefaultJerkX 8.0, and the override is cleared.
		if (printerProperties.DefaultJerkXOver is not null)
		{
			printerProperties.DefaultJerkX = printerProperties.DefaultJerkXOver.Value;
			printerProperties.DefaultJerkXOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterDefaultJerkXAsync(id, printerProperties.DefaultJerkX, printerProperties.DefaultJerkXOver);
		}
	}
	public virtual async Task CommitDefaultJerkYAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending DefaultJerkY becomes the base. The assignment order keeps the value from
		// being lost before the override is nulled.
		if (printerProperties.DefaultJerkYOver is not null)
		{
			printerProperties.DefaultJerkY = printerProperties.DefaultJerkYOver.Value;
			printerProperties.DefaultJerkYOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterDefaultJerkYAsync(id, printerProperties.DefaultJerkY, printerProperties.DefaultJerkYOver);
		}
	}
	public virtual async Task CommitDefaultJerkZAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// With DefaultJerkZ 0.4 and a pending 0.6, the commit stores 0.6.
		if (printerProperties.DefaultJerkZOver is not null)
		{
			printerProperties.DefaultJerkZ = printerProperties.DefaultJerkZOver.Value;
			printerProperties.DefaultJerkZOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterDefaultJerkZAsync(id, printerProperties.DefaultJerkZ, printerProperties.DefaultJerkZOver);
		}
	}
	public virtual async Task CommitDefaultJerkEAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending 5.0 replaces DefaultJerkE 2.5, then the entity is saved and the new pair is
		// sent.
		if (printerProperties.DefaultJerkEOver is not null)
		{
			printerProperties.DefaultJerkE = printerProperties.DefaultJerkEOver.Value;
			printerProperties.DefaultJerkEOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterDefaultJerkEAsync(id, printerProperties.DefaultJerkE, printerProperties.DefaultJerkEOver);
		}
	}
	public virtual async Task CommitPostprocessorTypeAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending PostprocessorType member becomes the stored one. When nothing is pending,
		// the call only reads.
		if (printerProperties.PostprocessorTypeOver is not null)
		{
			printerProperties.PostprocessorType = printerProperties.PostprocessorTypeOver.Value;
			printerProperties.PostprocessorTypeOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterPostprocessorTypeAsync(id, printerProperties.PostprocessorType, printerProperties.PostprocessorTypeOver);
		}
	}
	public virtual async Task CommitUseRelativeExtrusionDistancesAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// A pending false is committed as readily as true, since only null is skipped.
		if (printerProperties.UseRelativeExtrusionDistancesOver is not null)
		{
			printerProperties.UseRelativeExtrusionDistances = printerProperties.UseRelativeExtrusionDistancesOver.Value;
			printerProperties.UseRelativeExtrusionDistancesOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterUseRelativeExtrusionDistancesAsync(id, printerProperties.UseRelativeExtrusionDistances, printerProperties.UseRelativeExtrusionDistancesOver);
		}
	}
	public virtual async Task CommitStartGCodeAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The string override is assigned directly with no .Value, because it is a reference. Only
		// null counts as "nothing pending", so a pending empty script would still be committed.
		if (printerProperties.StartGCodeOver is not null)
		{
			printerProperties.StartGCode = printerProperties.StartGCodeOver;
			printerProperties.StartGCodeOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			// The hub receives the committed script and a null override, so clients can drop their
			// pending view.
			_hubService.OnUpdatePrinterStartGCodeAsync(id, printerProperties.StartGCode, printerProperties.StartGCodeOver);
		}
	}
	public virtual async Task CommitEndGCodeAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// The pending EndGCode replaces the stored script and is then cleared, in one save.
		if (printerProperties.EndGCodeOver is not null)
		{
			printerProperties.EndGCode = printerProperties.EndGCodeOver;
			printerProperties.EndGCodeOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterEndGCodeAsync(id, printerProperties.EndGCode, printerProperties.EndGCodeOver);
		}
	}
	public virtual async Task CommitDescriptionAsync(ScopedId id)
	{
		var printerProperties = await _printerPropertiesRepository.ReadByIdAsync(id, false);
		if (printerProperties is null)
		{
			throw new Exception($"Can't read {nameof(printerProperties)}");
		}

		// As with Name, the pending Description is copied before DescriptionOver is nulled, then
		// saved and announced.
		if (printerProperties.DescriptionOver is not null)
		{
			printerProperties.Description = printerProperties.DescriptionOver;
			printerProperties.DescriptionOver = null;

			await _printerPropertiesRepository.UpdateAsync(printerProperties);
			_hubService.OnUpdatePrinterDescriptionAsync(id, printerProperties.Description, printerProperties.DescriptionOver);
		}
	}
}
