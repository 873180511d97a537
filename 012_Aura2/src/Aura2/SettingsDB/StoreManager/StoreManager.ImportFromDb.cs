/*
 * Imports settings from an exported database file or from an already parsed list and splits them
 * into result lists ready for conflict resolution. ImportSettingsFromDb reads the file through the
 * resolved IExportImportHelper and branches on the requested model type. Printers are checked
 * together with their extruder and slot records, profiles together with their PMSettings rows, and
 * every other type goes through the generic conflict check. ProcessConflictAndClearsFromDB reads
 * the file at the given path again instead of reusing an earlier result, then passes the caller's
 * conflict choices and clear list to the matching processing routine. ImportItemSettingsFromJson
 * sorts deserialized items the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Stores;
using Aura2.Aura.Util.Extensions;
using Aura2.SettingsDB.Helpers;
using Unity;

namespace Aura2.SettingsDB.StoreManager
{
	public partial class StoreManager
	{
		/// <summary>
		/// Returns true when the incoming rows differ in count from those stored for the profile,
		/// or when any stored row shares a SlotIndex with an incoming row; the id is not needed for
		/// a match. Example: two stored rows in slots 0 and 1 and two incoming rows in slots 2 and
		/// 3 give false.
		/// </summary>
		protected virtual bool CheckChildItemsForConflict(IEnumerable<PMSettings> items, ProfileSettings profile)
		{
			var existSlotMaterials = this.IoCContainer.GetSettingStore<PMSettings>()
				.Settings.Where(element => element.ProfileId == profile.Id).ToList();

			var settings = items.ToList();
			// With zero stored and zero incoming rows the counts match, the loop never runs and
			// the result is false.
			if (existSlotMaterials.Count != settings.Count)
			{
				return true;
			}

			foreach (var existMaterial in existSlotMaterials)
			{
				var compareId = settings.FirstOrDefault(settings => settings.Id == existMaterial.Id)?.Id;

				if (!compareId.HasValue)
				{
					var compare = settings.FirstOrDefault(settings =>
						settings.MachineId == existMaterial.MachineId &&
						settings.SlotIndex == existMaterial.SlotIndex &&
						settings.ExtruderIndex == existMaterial.ExtruderIndex);

					if (compare != null)
					{
						return true;
					}
				}

				// This search runs whether or not the id matched. It widens from machine, slot and
				// extruder to slot and extruder, then to slot alone, and the first Id found stops
				// the widening.
				compareId = settings.FirstOrDefault(settings =>
						settings.MachineId == existMaterial.MachineId &&
						settings.SlotIndex == existMaterial.SlotIndex &&
						settings.ExtruderIndex == existMaterial.ExtruderIndex)?.Id;

				if (!compareId.HasValue)
				{
					compareId = settings.FirstOrDefault(settings =>
						settings.SlotIndex == existMaterial.SlotIndex &&
						settings.ExtruderIndex == existMaterial.ExtruderIndex)?.Id;
				}

				if (!compareId.HasValue)
				{
					compareId = settings.FirstOrDefault(settings =>
							settings.SlotIndex == existMaterial.SlotIndex)?.Id;
				}

				if (compareId.HasValue)
				{
					return true;
				}
			}

			return false;
		}

		public virtual (List<TModel>, List<TModel>) ImportSettingsFromDb<TModel>(string path) where TModel : class, IBaseSettings
		{
			var exportImportHelper = this.IoCContainer.Resolve<IExportImportHelper>();

			try
			{
				// A missing file throws, and the catch below rewraps the exception.
				if (!File.Exists(path))
				{
					throw new Exception("can not load file");
				}

				var models = exportImportHelper.Import<TModel>(path);

				// When the import yields no items, two empty lists are returned and no store is
				// read.
				if (!models.TrueAny())
				{
					return (new List<TModel>(), new List<TModel>());
				}

				if (typeof(TModel) == typeof(PrinterSettings))
				{
					var eModels = exportImportHelper.Import<ExtruderCSettings>(path);
					var extruderPSettings = exportImportHelper.Import<ExtruderPSettings>(path);
					var slotSettings = exportImportHelper.Import<SlotSettings>(path);
					// Printer settings are checked against the extruder and slot records read from
					// the same file, and both result lists are cast back to TModel.
					var (printers, extruders) = this.CheckForConflicts(models.OfType<PrinterSettings>(), eModels, extruderPSettings, slotSettings);
					return (printers.Cast<TModel>().ToList(), extruders.Cast<TModel>().ToList());
				}
				else if (typeof(TModel) == typeof(ProfileSettings))
				{
					var store = new
					{
						plasticStore = this.IoCContainer.GetSettingStore<PlasticSettings>().ReadAll(x => x.Id),
						compositeStore = this.IoCContainer.GetSettingStore<CompositeSettings>().ReadAll(x => x.Id)
					};

					// Drops PMSettings rows whose ProfileId belongs to an existing plastic or
					// composite setting, so only rows tied to other profiles reach the conflict
					// check.
					var materialSettings = exportImportHelper.Import<PMSettings>(path).Where(item => !store.plasticStore.ContainsKey(item.ProfileId) && !store.compositeStore.ContainsKey(item.ProfileId)).ToList();
					var (materials, updatedMaterials) = this.CheckForConflicts(models.OfType<ProfileSettings>().ToList(), materialSettings);

					return (materials.Cast<TModel>().ToList(), updatedMaterials.Cast<TModel>().ToList());
				}

				return this.CheckForConflicts(models);
			}
			catch (Exception e)
			{
				// Only the message survives; the original exception type and stack trace are
				// discarded.
				throw new Exception(e.Message);
			}
		}

		public virtual void ProcessConflictAndClearsFromDB<TModel>(Dictionary<TModel, ConflictMode> conflictDictionary, List<TModel> clears, string path) where TModel : class, IBaseSettings
		{
			var exportImportHelper = this.IoCContainer.Resolve<IExportImportHelper>();

			try
			{
				var models = exportImportHelper.Import<TModel>(path);

				if (!models.TrueAny())
				{
					return;
				}

				if (typeof(TModel) == typeof(PrinterSettings))
				{
					var eModels = exportImportHelper.Import<ExtruderCSettings>(path);
					var slotSettings = exportImportHelper.Import<SlotSettings>(path);
					var slotExtruderSettings = exportImportHelper.Import<SlotExtruderMaterialSetting>(path);
					var extruderPSettings = exportImportHelper.Import<ExtruderPSettings>(path);
					// The key goes through object because TModel is only known to be
					// PrinterSettings at run time, and C# has no direct cast from a type parameter
					// to a class.
					this.ProcessPrinterConflictsAndClears(conflictDictionary.ToDictionary(item => (PrinterSettings)(object)item.Key, item => item.Value), clears.Cast<PrinterSettings>().ToList(), eModels, extruderPSettings, slotSettings, slotExtruderSettings);
				}
				else if (typeof(TModel) == typeof(ProfileSettings))
				{
					var store = new
					{
						plasticStore = this.IoCContainer.GetSettingStore<PlasticSettings>().ReadAll(x => x.Id),
						compositeStore = this.IoCContainer.GetSettingStore<CompositeSettings>().ReadAll(x => x.Id)
					};

					// Uses the same filter as ImportSettingsFromDb, so both steps work on the same
					// set of material rows.
					var materialSettings = exportImportHelper.Import<PMSettings>(path).Where(item => !store.plasticStore.ContainsKey(item.ProfileId) && !store.compositeStore.ContainsKey(item.ProfileId)).ToList();
					this.ProcessMaterialConflictsAndClears(conflictDictionary.ToDictionary(item => (ProfileSettings)(object)item.Key, item => item.Value), clears.Cast<ProfileSettings>().ToList(), materialSettings);
				}
				else
				{
					// Any other type goes to the generic processing with the dictionary as given.
					this.ProcessConflictsAndClears(conflictDictionary, clears);
				}
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public virtual (List<T> cleanImport, List<T> conflicts) ImportItemSettingsFromJson<T>(List<IBaseSettings> listSettings) where T : class, IBaseSettings
		{
			if (!listSettings.TrueAny())
			{
				return (new List<T>(), new List<T>());
			}

			var type = typeof(T);

			if (type == typeof(CompositeSettings))
			{
				var (cleanImport, conflicts) = this.CheckForConflicts(listSettings.OfType<CompositeSettings>());

				return (cleanImport.ToList().Cast<T>().ToList(), conflicts.ToList().Cast<T>().ToList());
			}
			else if (type == typeof(PlasticSettings))
			{
				var (cleanImport, conflicts) = this.CheckForConflicts(listSettings.OfType<PlasticSettings>());

				return (cleanImport.ToList().Cast<T>().ToList(), conflicts.ToList().Cast<T>().ToList());
			}
			else if (type == typeof(ProfileSettings))
			{
				// The list mixes types: profiles and their PMSettings rows are picked out of it by
				// OfType.
				var (cleanImport, conflicts) = this.CheckForConflicts(listSettings.ToList().OfType<ProfileSettings>().ToList(), listSettings.OfType<PMSettings>().ToList());

				return (cleanImport.ToList().Cast<T>().ToList(), conflicts.ToList().Cast<T>().ToList());
			}
			else if (type == typeof(PrinterSettings))
			{
				var (cleanImport, conflicts) = this.CheckForConflicts(listSettings.ToList().OfType<PrinterSettings>().ToList(), listSettings.ToList().OfType<ExtruderCSettings>().ToList(), listSettings.ToList().OfType<ExtruderPSettings>().ToList(), listSettings.ToList().OfType<SlotSettings>().ToList());

				return (cleanImport.ToList().Cast<T>().ToList(), conflicts.ToList().Cast<T>().ToList());
			}

			// Any type not handled above throws an exception with no message.
			throw new Exception();
		}
	}
}
