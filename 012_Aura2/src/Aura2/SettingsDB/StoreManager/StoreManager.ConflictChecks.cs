/*
 * Decides, for each kind of settings record, whether an edited record can be accepted against the
 * copy held in temp storage, and passes resolved conflicts and clears on to the matching
 * processing overload. SaveTempSettings and ProcessConflictAndClearsForTemp branch on the record
 * kind. Composite and plastic records use the generic timestamp check. Printers also compare their
 * extruder and slot children, and profiles bring in the PM settings whose Guid matches the
 * profile. Two helpers flip an approval flag and record the current OS user as first or second
 * approver.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Stores;
using Aura2.SettingsDB.Settings.Profile;
using System.IO.Compression;
using Newtonsoft.Json.Linq;
using System.Data.Common;
using System.Data.SQLite;
using Aura2.SettingsDB.Enums;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        #region temp settings proceses
        /// <summary>
        /// Returns the records that passed and failed the check and writes nothing itself. Any kind
        /// other than the three handled here yields two empty lists.
        /// </summary>
        public virtual (List<TModel> Successful, List<TModel> Failed) SaveTempSettings<TModel>(TModel item) where TModel : class, IBaseSettings
        {
            // is composite
            if (item is CompositeSettings || item is PlasticSettings)
            {
                var conflicts = CheckForConflicts(new List<TModel>() { item });
                return conflicts;
            }

            // is printer
            if (item is PrinterSettings printer)
            {
                // The children come from ReadAllChildren for this printer, not from the caller,
                // and all three sets are compared in the printer check.
                var extrudersC = ReadAllChildren<PrinterSettings, ExtruderCSettings>(printer);
                var extrudersP = ReadAllChildren<PrinterSettings, ExtruderPSettings>(printer).ToList();
                var slots = ReadAllChildren<PrinterSettings, SlotSettings>(printer).ToList();
                var (okPrinter, failedPrinter) = CheckForConflicts(new[] { printer }, extrudersC, extrudersP, slots);

                // The results are typed as PrinterSettings and cast back to TModel, which holds
                // because item itself matched PrinterSettings.
                return (okPrinter.Cast<TModel>().ToList(), failedPrinter.Cast<TModel>().ToList());
            }

            // is profile
            if (item is ProfileSettings profile)
            {
                // Only PM settings whose Guid equals the profile's PMSettingsGuid are passed on,
                // so the list may be empty.
                var pms = _repo.GetSettingStore<PMSettings>().Settings.Where(x => x.Guid == profile.PMSettingsGuid).ToList();
                var (okProfile, failedProfile) = CheckForConflicts(new[] { profile }, pms);

                return (okProfile.Cast<TModel>().ToList(), failedProfile.Cast<TModel>().ToList());
            }

            return (new List<TModel>(), new List<TModel>());
        }

        /// <summary>
        /// Unlike SaveTempSettings, the composite branch tests the type argument rather than the
        /// runtime item. A CompositeSettings passed under a base or interface TModel falls through
        /// to the later branches.
        /// </summary>
        public virtual void ProcessConflictAndClearsForTemp<TModel>(Dictionary<TModel, ConflictMode> resolved, List<TModel> clears, TModel item) where TModel : class, IBaseSettings
        {
            // is composite
            if (typeof(TModel) == typeof(CompositeSettings) || typeof(TModel) == typeof(PlasticSettings))
            {
                ProcessConflictsAndClearsForTemp(resolved, clears);
                return;
            }

            // is printer
            if (item is PrinterSettings printer)
            {
                var extrudersC = ReadAllChildren<PrinterSettings, ExtruderCSettings>(printer);
                var extrudersP = ReadAllChildren<PrinterSettings, ExtruderPSettings>(printer).ToList();
                var slots = ReadAllChildren<PrinterSettings, SlotSettings>(printer).ToList();

                // Keys are boxed to object before the cast because C# rejects a direct cast from
                // this type parameter to a concrete class. Any key or clear that is not a
                // PrinterSettings throws InvalidCastException.
                ProcessConflictsAndClearsForTemp(resolved.ToDictionary(x => (PrinterSettings)(object)x.Key, k => k.Value), clears.Cast<PrinterSettings>().ToList(), extrudersC, extrudersP, slots);
                return;
            }

            // is profile
            if (item is ProfileSettings profile)
            {
                var pms = _repo.GetSettingStore<PMSettings>().Settings.Where(x => x.Guid == profile.PMSettingsGuid).ToList();
                // The same boxing cast applies here, with ProfileSettings in place of
                // PrinterSettings.
                ProcessConflictsAndClearsForTemp(resolved.ToDictionary(x => (ProfileSettings)(object)x.Key, k => k.Value), clears.Cast<ProfileSettings>().ToList(), pms);
            }
        }

        /// <summary>
        /// Clears the total approval of an item that implements IBelmetoApproved and records the
        /// current OS user as FirstApprover. Items that lack the interface or are already
        /// unapproved are left unchanged.
        /// </summary>
        protected virtual void LowerBelmetoApproval<T>(T item) where T : class, IBaseSettings
        {
            if (item is IBelmetoApproved approved)
                if (approved.BelmetoApproved.Total)
                {
                    approved.BelmetoApproved.Total = false;
                    approved.BelmetoApproved.FirstApprover = Environment.UserName;
                }
        }

        /// <summary>
        /// Counterpart of LowerBelmetoApproval: sets Total and records the current OS user as
        /// SecondApprover. It does nothing if the item lacks IBelmetoApproved or is already
        /// approved.
        /// </summary>
        protected virtual void SetAP<T>(T item) where T : class, IBaseSettings
        {
            if (item is not IBelmetoApproved approved || approved.BelmetoApproved.Total)
                return;

            approved.BelmetoApproved.Total = true;
            approved.BelmetoApproved.SecondApprover = Environment.UserName;
        }

        /// <summary>
        /// An item passes when its temp copy exists and is not newer, e.g. temp modified at 10:00
        /// and item at 10:05. An item with no temp copy fails. One whose temp copy is newer lands
        /// in neither list, so callers see it only by its absence.
        /// </summary>
        protected virtual (List<T> Successful, List<T> Failed) CheckForConflicts<T>(IEnumerable<T> items) where T : class, IBaseSettings
        {
            var successful = new List<T>();
            var failed = new List<T>();
            var store = _repo.GetSettingStore<T>();

            if (items is null)
                return (successful, failed);

            // check temp settings for conflicts
            foreach (var item in items)
            {
                var temp = store.Read(item.Guid, true); // read from temp settings
                if (temp is not null)
                {
                    if (temp.ModifiedDateTime <= item.ModifiedDateTime)
                        successful.Add(item);
                }
                else
                    failed.Add(item);
            }
            return (successful, failed);
        }

        /// <summary>
        /// Applies the generic rule, and each child set must also show no conflict for the
        /// printer's Guid. A printer that fails only on its children lands in neither list.
        /// </summary>
        protected virtual (List<PrinterSettings> Successful, List<PrinterSettings> Failed) CheckForConflicts(IEnumerable<PrinterSettings> printers, IEnumerable<ExtruderCSettings> extrudersC, IEnumerable<ExtruderPSettings> extrudersP, IEnumerable<SlotSettings> slots)
        {
            var successful = new List<PrinterSettings>();
            var failed = new List<PrinterSettings>();
            var store = _repo.GetSettingStore<PrinterSettings>();

            if (printers is null)
                return (successful, failed);

            // The child sequences are materialised once so every loop pass reuses the same lists
            // instead of re-enumerating them.
            var extP = extrudersP.ToList();
            var extC = extrudersC.ToList();
            var slt = slots.ToList();

            foreach (var printer in printers)
            {
                var temp = store.Read(printer.Guid, true);
                if (temp is not null)
                {
                    if (temp.ModifiedDateTime <= printer.ModifiedDateTime
                        && !CheckChildItemsForConflict(extP, printer.Guid)
                        && !CheckChildItemsForConflict(extC, printer.Guid)
                        && !CheckChildItemsForConflict(slt, printer.Guid)
                        )
                        successful.Add(printer);

                }
                else
                    failed.Add(printer);
            }
            return (successful, failed);
        }

        /// <summary>
        /// A profile passes when its temp copy is no newer and the PM overload of
        /// CheckChildItemsForConflict returns true. That overload is given the temp copy, not the
        /// caller's profile.
        /// </summary>
        protected virtual (List<ProfileSettings> Successful, List<ProfileSettings> Failed) CheckForConflicts(IList<ProfileSettings> profiles, IList<PMSettings> pmSettings)
        {
            var successful = new List<ProfileSettings>();
            var failed = new List<ProfileSettings>();
            var store = _repo.GetSettingStore<ProfileSettings>();

            if (profiles is null)
                return (successful, failed);

            foreach (var profile in profiles)
            {
                var temp = store.Read(profile.Guid, true);
                if (temp is not null)
                {
                    if (temp.ModifiedDateTime <= profile.ModifiedDateTime && CheckChildItemsForConflict(pmSettings, temp))
                        successful.Add(profile);

                }
                else
                    failed.Add(profile);
            }
            return (successful, failed);
        }

        /// <summary>
        /// Returns true on conflict, in two cases. Either the stored children for the parent, read
        /// with the same true flag as the temp reads, differ in count from the given items, or a
        /// Guid match has a stored copy newer than the given one. Items whose Guid matches nothing
        /// drop out of the inner join and do not count by themselves. Example: two given and two
        /// stored, with one stored copy a minute newer, gives true.
        /// </summary>
        protected virtual bool CheckChildItemsForConflict<T>(IEnumerable<T> items, Guid parentGuid) where T : class, IBaseSettingsWithParent
        {
            var children = _repo.GetSettingStore<T>().ReadByParent(parentGuid, true).ToList();

            var offline = items.ToList();

            if (offline.Count != children.Count)
                return true;

            var join = from a in offline
                       join o in children on a.Guid equals o.Guid
                       select new { online = o, offline = a };

            // conflict if same count but some items are newer online
            return join.Any(x => x.online.ModifiedDateTime > x.offline.ModifiedDateTime);
        }

        #endregion
    }

}
