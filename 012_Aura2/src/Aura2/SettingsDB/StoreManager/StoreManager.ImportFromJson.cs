/*
 * Applies settings imported from JSON to the settings stores. The type of the first imported item
 * picks the route. Composite and plastic settings go through ProcessConflictsAndClears, and
 * profile and printer settings go to their own handlers along with their related child lists. The
 * UpdateChildren overloads match stored children of a parent against imported ones. When the
 * parent is not approved, they remove stale children, update matching ones and add new ones. Each
 * helper resolves its store from App.Container by model type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Aura2.Aura.Util.Extensions;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Stores;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Unity;
using Activator = System.Activator;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        public virtual void ProcessConflictAndClearsFromJSON<T>(List<IBaseSettings> listSettings, Dictionary<T, ConflictMode> conflictDictionary, List<T> clears) where T : class, IBaseSettings
        {
            // An empty list returns before any store is touched. Only the first element's runtime
            // type selects the branch, so the whole list is routed by whichever item comes first.
            if (!listSettings.TrueAny())
            {
                return;
            }

            if (listSettings.FirstOrDefault() is CompositeSettings)
            {
                ProcessConflictsAndClears(conflictDictionary, clears);
            }
            else if (listSettings.FirstOrDefault() is PlasticSettings)
            {
                ProcessConflictsAndClears(conflictDictionary, clears);
            }
            else if (listSettings.FirstOrDefault() is ProfileSettings)
            {
                // Conflict keys are converted with as and clears with Cast, so every key and clear
                // must be a ProfileSettings. Child lists are filtered out of the same imported
                // list with OfType.
                this.ProcessProfileSettings(
                    conflictDictionary.ToDictionary(x =>
                        x.Key as ProfileSettings, x => x.Value),
                    clears.Cast<ProfileSettings>().ToList(),
                    listSettings.OfType<PMSettings>().ToList()
                );
            }
            else if (listSettings.FirstOrDefault() is PrinterSettings)
            {
                // As with profiles, keys and clears must be PrinterSettings. The extruder, slot
                // and slot-material lists are all taken from the one imported list.
                ProccessPrinterSettings(
                    conflictDictionary.ToDictionary(x =>
                        x.Key as PrinterSettings, x => x.Value),
                    clears.Cast<PrinterSettings>().ToList(),
                    listSettings.OfType<ExtruderCSettings>().ToList(),
                    listSettings.OfType<ExtruderPSettings>().ToList(),
                    listSettings.OfType<SlotSettings>().ToList(),
                    listSettings.OfType<SlotExtruderMaterialSetting>().ToList()
                );
            }
            else
            {
                // A first element of any other settings type stops the import with an exception.
                throw new Exception();
            }
        }

        /// <summary>
        /// Copies b into a through IBaseSettingsUpdate.UpdateWith. If a is null or does not
        /// implement that interface, the call is skipped and nothing changes.
        /// </summary>
        private static void ApplyUpdate<T>(T a, T b)
            where T : class, IBaseSettings
        {
            var originalBaseSettings = a as IBaseSettingsUpdate;

            if (originalBaseSettings is IBelmetoApproved approved)
            {
                if (approved.IsBelmetoApproved.Total)
                {
                    originalBaseSettings.UpdateWith(b);
                    return;
                }
            }

            originalBaseSettings?.UpdateWith(b);
        }

        protected virtual void ProcessConflictsAndClears<TModel>(
            Dictionary<TModel, ConflictMode> conflicts, List<TModel> clears)
            where TModel : class, IBaseSettings
        {
            // The store is resolved for TModel, so the conflict keys and the stored records share
            // that model type.
            var settingStore = App.Container.GetSettingStore<TModel>();

            if (conflicts.TrueAny())
            {
                foreach (var conflict in conflicts)
                {
                    switch (conflict.Value)
                    {
                        case ConflictMode.UseDb:
                        {
                            // UseDb looks up the stored record by the imported item's GUID and
                            // updates that record from the imported item. Every other mode hands
                            // the imported item to CloneItemSettings.
                            var oldData = settingStore.Read(conflict.Key!.GUID);
                            ApplyUpdate(oldData, conflict.Key);
                        }
                            break;
                        default:
                            CloneItemSettings(conflict.Key);
                            break;
                    }
                }
            }

            // Clears are handled after all conflicts; a null list is skipped.
            clears?.ForEach(AddExistItem);
        }

        /// <summary>
        /// Reconciles imported children against stored ones by GUID. For example, stored A,B and
        /// imported B,C removes A, applies the caller's update pairs (such as B), then adds C.
        /// Removals run first, then updates, then additions.
        /// </summary>
        protected virtual void UpdateNotAPList<TModel, TParent>(
            IReadOnlyCollection<TModel> olds,
            IReadOnlyCollection<TModel> news,
            IEnumerable<(TModel Old, TModel New)> updates
        )
            where TModel : BaseSettingsWithParent<TParent>
            where TParent : IBaseSettings, IBelmetoApproved
        {
            var settingStore = App.Container.GetSettingStore<TModel>();

            var oldGuids = olds.Select(x => x.GUID).ToList();
            var newGuids = news.Select(x => x.GUID).ToList();

            var deleteGuids = oldGuids.Except(newGuids).ToList();
            var deletes = olds.Where(x => deleteGuids.Contains(x.GUID));
            deletes.ForEach(RemoveItemSettings);

            var add = news.Where(x => !oldGuids.Contains(x.GUID)).ToList();

            var otherKeys = newGuids.Except(oldGuids);

            foreach (var iter in updates)
            {
                ApplyUpdate(iter.Old, iter.New);
            }

            foreach (var item in add)
            {
                // The added item keeps its imported GUID, so later lookups by that GUID find it.
                settingStore.CloneWithSameGuidAndAdd(item);
            }
        }

        /// <summary>
        /// Same removal, update and addition order as UpdateNotAPList, for container settings
        /// without the parent constraint.
        /// </summary>
        protected virtual void UpdateNotAPListBSContainer<TModel>(
            IReadOnlyCollection<TModel> olds,
            IReadOnlyCollection<TModel> news,
            IEnumerable<(TModel Old, TModel New)> updates)
            where TModel : BaseSettingsContainer
        {
            var settingStore = App.Container.GetSettingStore<TModel>();

            var oldGuids = olds.Select(x => x.GUID).ToList();
            var newGuids = news.Select(x => x.GUID).ToList();

            var deleteGuids = oldGuids.Except(newGuids).ToList();
            var deletes = olds.Where(x => deleteGuids.Contains(x.GUID));
            deletes.ForEach(RemoveItemSettings);

            var add = news.Where(x => !oldGuids.Contains(x.GUID)).ToList();

            var otherKeys = newGuids.Except(oldGuids);

            foreach (var iter in updates)
            {
                ApplyUpdate(iter.Old, iter.New);
            }

            foreach (var item in add)
            {
                settingStore.CloneWithSameGuidAndAdd(item);
            }
        }

        /// <summary>
        /// Only in-place updates happen here. No stored child is removed and no new child is added.
        /// </summary>
        protected virtual void UpdateAPList<TModel>(IEnumerable<(TModel Old, TModel New)> updates)
            where TModel : BaseSettings
        {
            foreach (var iter in updates)
            {
                ApplyUpdate(iter.Old, iter.New);
            }
        }

        [ExcludeFromCodeCoverage]
        protected virtual void UpdateChildren<TModel, TParent>(IEnumerable<TModel> lst, TParent parent)
            where TModel : BaseSettingsWithParent<TParent>
            where TParent : IBaseSettings, IBelmetoApproved
        {
            var settingStore = App.Container.GetSettingStore<TModel>();
            // Stored children are found by parent GUID, and imported ones by their ParentGUID, so
            // only this parent's children are compared.
            var oldChildren = settingStore.ReadByParent(parent.GUID).ToList();

            var newChildren = lst.Where(x => x.ParentGUID == parent.GUID).ToList();

            // The inner join pairs stored and imported children that share a GUID. Children
            // present on only one side appear in no pair.
            var update = oldChildren.Join(newChildren, oldSetting => oldSetting.GUID, settings => settings.GUID,
                (oldSetting, newSettings) => (oldSetting, newSettings)).ToList();

            // A parent that is not approved gets a full reconcile, while an approved parent only
            // has its matching children updated.
            if (!parent.IsBelmetoApproved.Total)
            {
                UpdateNotAPList<TModel, TParent>(oldChildren, newChildren, update);
            }
            else
            {
                UpdateAPList(update);
            }
        }

        [ExcludeFromCodeCoverage]
        protected virtual void UpdateChildren<TModel, TParent>(IEnumerable<TModel> lst,
            Func<TModel, Guid> itemKeySelector,
            TParent parent)
            where TModel : BaseSettingsContainer
            where TParent : IBaseSettings, IBelmetoApproved
        {
            // For an approved parent this overload does nothing.
            if (!parent.IsBelmetoApproved.Total)
            {
                var settingStore = App.Container.GetSettingStore<TModel>();
                var oldChildren = settingStore.ReadAll().Where(x => x.ParentGUID == parent.GUID).ToList();
                var newChildren = lst.Where(x => x.ParentGUID == parent.GUID).ToList();
                // Update pairs are matched with itemKeySelector here, but
                // UpdateNotAPListBSContainer decides removals and additions by GUID.
                var update = oldChildren.Join(newChildren, itemKeySelector, itemKeySelector,
                    (oldSetting, newSettings) => (oldSetting, newSettings)).ToList();

                UpdateNotAPListBSContainer<TModel>(oldChildren, newChildren, update);
            }
        }
    }
}
