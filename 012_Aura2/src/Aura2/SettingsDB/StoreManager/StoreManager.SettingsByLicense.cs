/*
 * Keeps the in-memory setting stores in step with an edition package. UpdateSettingsByLicense
 * reads every record from the database. It adds the license-compatible plastics, composites,
 * profiles and printers that are not already in memory, and it adds each new profile's or
 * printer's child records before the parent itself. It then calls ClearBadLicense, which drops
 * in-memory settings whose license lacks the package, together with their dependents, through
 * RemoveWithoutDB. CheckItemsLicense classifies a list of items against a package, and
 * GetPMSettings finds the PM setting for a profile and material pair.
 */
using System.Collections.Generic;
using System.Linq;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Stores;

using Aura2.LM;
using Aura2.LM.Enums;

namespace Aura2.SettingsDB.StoreManager;

public partial class StoreManager
{
    /// <summary>
    /// Removes from memory every profile, plastic, composite and printer whose license does not
    /// carry the given package. Each one's dependent records are removed first, so no PM, slot or
    /// extruder entry is left pointing at a removed parent.
    /// </summary>
    protected virtual void ClearBadLicense(EditionPackage goodEditionPackage)
    {
        var profilesSettings = SettingsStoresHolder.GetSettingStore<ProfileSettings>();
        var printingMaterialSettings = SettingsStoresHolder.GetSettingStore<PlasticSettings>();
        var pmSettings = SettingsStoresHolder.GetSettingStore<PMSettings>();
        var compositeSettings = SettingsStoresHolder.GetSettingStore<CompositeSettings>();
        var printerSettings = SettingsStoresHolder.GetSettingStore<PrinterSettings>();

        // An InHouse package keeps everything, so nothing is removed; the stores fetched above are
        // then simply unused.
        if (goodEditionPackage.HasFlag(EditionPackage.InHouse))
        {
            return;
        }

        // HasFlag needs every bit of goodEditionPackage to be set in the item's package. For
        // example, with a good package of A|B, an item licensed only for A fails the test and is
        // removed.
        var badProfileSettings = profilesSettings.Settings.Where(e => !e.License.CurrentEditionPackage.HasFlag(goodEditionPackage)).ToList();
        foreach (var badProfile in badProfileSettings)
        {
            // Removes the PM settings linked to the profile before the profile itself goes.
            var badPmSettings = pmSettings.Settings.GetPrintingMaterialProfiles(badProfile);
            badPmSettings.ToList().ForEach(SettingsStoresHolder.GetSettingStore<PMSettings>().RemoveWithoutDB);
        }
        badProfileSettings.ForEach(SettingsStoresHolder.GetSettingStore<ProfileSettings>().RemoveWithoutDB);

        var badPrintingSettings = printingMaterialSettings.Settings.Where(e => !e.License.CurrentEditionPackage.HasFlag(goodEditionPackage)).ToList();
        foreach (var badPrintingSetting in badPrintingSettings)
        {
            var badPmSettings = pmSettings.Settings.GetPmSettings(badPrintingSetting);
            badPmSettings.ToList().ForEach(pmSettings.RemoveWithoutDB);
        }
        badPrintingSettings.ForEach(SettingsStoresHolder.GetSettingStore<PlasticSettings>().RemoveWithoutDB);

        var badCompositeSettings = compositeSettings.Settings.Where(e => !e.License.CurrentEditionPackage.HasFlag(goodEditionPackage)).ToList();
        foreach (var badCompositeSetting in badCompositeSettings)
        {
            var badPmSettings = pmSettings.Settings.GetPmSettings(badCompositeSetting);
            badPmSettings.ToList().ForEach(pmSettings.RemoveWithoutDB);
        }
        badCompositeSettings.ForEach(SettingsStoresHolder.GetSettingStore<CompositeSettings>().RemoveWithoutDB);

        var badPrinterSettings = printerSettings.Settings.Where(e => !e.License.CurrentEditionPackage.HasFlag(goodEditionPackage)).ToList();
        foreach (var badPrinterSetting in badPrinterSettings)
        {
            // Each pair holds a slot extruder material entry (Item1) and its slot (Item2), and
            // both are removed.
            var intermediate = badPrinterSetting.SingleExtruderMaterials();

            intermediate.ToList().ForEach(extruderMaterials =>
            {
                SettingsStoresHolder.GetSettingStore<SlotExtruderMaterialSetting>().RemoveWithoutDB(extruderMaterials.Item1);
                SettingsStoresHolder.GetSettingStore<SlotSettings>().RemoveWithoutDB(extruderMaterials.Item2);
            });
            badPrinterSetting.DoubleExtruders().ToList().ForEach(SettingsStoresHolder.GetSettingStore<ExtruderPSettings>().RemoveWithoutDB);
            badPrinterSetting.CoaxialExtruders().ToList().ForEach(SettingsStoresHolder.GetSettingStore<ExtruderCSettings>().RemoveWithoutDB);
        }
        badPrinterSettings.ForEach(printerSettings.RemoveWithoutDB);
    }

    public virtual void UpdateSettingsByLicense(EditionPackage editionPackage)
    {
        var printerSettings = SettingsStoresHolder.GetSettingStore<PrinterSettings>();
        var pmSettings = SettingsStoresHolder.GetSettingStore<PMSettings>();
        var plasticSettings = SettingsStoresHolder.GetSettingStore<PlasticSettings>();
        var compositeSettings = SettingsStoresHolder.GetSettingStore<CompositeSettings>();
        var profilesSettings = SettingsStoresHolder.GetSettingStore<ProfileSettings>();

        var slotExtruderMaterialPrintingSettings = SettingsStoresHolder.GetSettingStore<SlotExtruderMaterialSetting>();
        var extruderPSettings = SettingsStoresHolder.GetSettingStore<ExtruderPSettings>();
        var extruderCSettings = SettingsStoresHolder.GetSettingStore<ExtruderCSettings>();
        var slotsSettings = SettingsStoresHolder.GetSettingStore<SlotSettings>();

        // These snapshots are taken before anything is added, so the "not already local" tests
        // below compare against what memory held on entry.
        var plasticsLocal = plasticSettings.Settings.ToList();
        var compositesLocal = compositeSettings.Settings.ToList();
        var profilesLocal = profilesSettings.Settings.ToList();
        var printersLocal = printerSettings.Settings.ToList();

        // Every store is read from the database up front, and the later matching runs against
        // these lists instead of querying again.
        var plasticsAll = plasticSettings.GetAllFromDb();
        var compositeAll = compositeSettings.GetAllFromDb();
        var profilesAll = profilesSettings.GetAllFromDb();
        var pmAll = pmSettings.GetAllFromDb();
        var printerAll = printerSettings.GetAllFromDb();
        var slotExtruderMaterialPrintingAll = slotExtruderMaterialPrintingSettings.GetAllFromDb();
        var slotsAll = slotsSettings.GetAllFromDb();
        var extruderPAll = extruderPSettings.GetAllFromDb();
        var extruderCAll = extruderCSettings.GetAllFromDb();

        var compatible = GetSettingsByLicense(editionPackage, plasticsAll);
        // Only Ids missing from memory are added; settings already present are not replaced or
        // refreshed from the database.
        compatible.Where(plastic => !plasticsLocal.Any(s => s.Id == plastic.Id)).ToList().ForEach(plasticSettings.AddToSettings);

        var compatible2 = GetSettingsByLicense(editionPackage, profilesAll);
        var newProfiles = compatible2.Where(profile => !profilesLocal.Any(s => s.Id == profile.Id)).ToList();
        newProfiles.ForEach((profile) =>
        {
            // The snapshot is taken again for each profile, so a PM added for an earlier profile
            // is not added a second time.
            var pmAllLocal = pmSettings.Settings.ToList();
            pmAll.Where((pm) => pm.ProfileId == profile.Id && !pmAllLocal.Any(s => s.Id == pm.Id)).ToList().ForEach(pmSettings.AddToSettings);
        });
        // Profiles go in after their PM settings have been added.
        newProfiles.ForEach(profilesSettings.AddToSettings);

        var compatible3 = GetSettingsByLicense(editionPackage, compositeAll);
        compatible3.Where(composite => !compositesLocal.Any(s => s.Id == composite.Id)).ToList().ForEach(compositeSettings.AddToSettings);

        var compatible4 = GetSettingsByLicense(editionPackage, printerAll);
        var newPrinters = compatible4.Where(printer => !printersLocal.Any(s => s.Id == printer.Id)).ToList();
        newPrinters.ForEach(printerSetting =>
        {
            var extrudersPLocal = extruderPSettings.Settings.ToList();
            var extrudersCLocal = extruderCSettings.Settings.ToList();
            var slotsLocal = slotsSettings.Settings.ToList();

            // Slots belong to a printer when their ParentId equals the printer's Id, and only
            // slots not yet in memory are taken.
            var slots = slotsAll.Where((item) =>
                printerSetting.Id == item.ParentId && !slotsLocal.Any(s => s.Id == item.Id)
            ).ToList();
            slots.ForEach(slotsSettings.AddToSettings);

            slots.ForEach(slot =>
            {
                // Slot extruder material entries are matched to their slot through ParentId, in
                // the same way that slots are matched to printers.
                var semLocal = slotExtruderMaterialPrintingSettings.Settings.ToList();
                var sem = slotExtruderMaterialPrintingAll.Where((item) =>
                    slot.Id == item.ParentId && !semLocal.Any(s => s.Id == item.Id)
                );
                sem.ToList().ForEach(slotExtruderMaterialPrintingSettings.AddToSettings);
            });

            // Extruders of both kinds hang directly off the printer through ParentId.
            var intermediate2 = extruderPAll.Where((item) =>
                printerSetting.Id == item.ParentId && !extrudersPLocal.Any(s => s.Id == item.Id)
            );
            intermediate2.ToList().ForEach(extruderPSettings.AddToSettings);

            var intermediate3 = extruderCAll.Where((item) =>
                  printerSetting.Id == item.ParentId && !extrudersCLocal.Any(s => s.Id == item.Id)
            );
            intermediate3.ToList().ForEach(extruderCSettings.AddToSettings);
        });
        // Printers are added only after all their slots and extruders are in place.
        newPrinters.ForEach(printerSettings.AddToSettings);

        // Adding uses EditionManager.IsValidForCurrentEdition, while removal uses the HasFlag test
        // in ClearBadLicense. Anything that passes the first test but fails the second is added
        // here and then removed again.
        ClearBadLicense(editionPackage);
    }

    protected virtual IList<T> GetSettingsByLicense<T>(EditionPackage editionPackage, IList<T> settings) where T : ILicensedSettings
    {
        // Returns a new list, which is empty when the input is empty.
        return settings.Where(item => EditionManager.IsValidForCurrentEdition(item, editionPackage)).ToList();
    }

    protected virtual ProjectLicenseCheckResultFlags CheckItemsLicense<T>(IList<T> items, EditionPackage editionPackage) where T : IBaseSettings
    {
        var hasLicenseChanges = false;

        foreach (var item in items)
        {
            // Returns Error at the first licensed item whose package shares no bit with
            // editionPackage. For example, an item package of 0b01 and an editionPackage of 0b10
            // give 0, so the result is Error. Items processed before that one may already have had
            // their license updated.
            if (item is ILicensedSettings licensedSettings && (licensedSettings.License.CurrentEditionPackage & editionPackage) == 0)
            {
                return ProjectLicenseCheckResultFlags.Error;
            }

            if (item is IBaseSettingsUpdate settingsUpdate)
            {
                // Because of the |=, a single item whose license changes is enough to make the
                // result LicenseChanged, and UpdateLicense is still called on each later item.
                hasLicenseChanges |= EditionManager.UpdateLicense(settingsUpdate);
            }
        }

        // If no item returns Error and none changes its license, the result is OK; an empty list
        // also gives OK.
        return hasLicenseChanges ? ProjectLicenseCheckResultFlags.LicenseChanged : ProjectLicenseCheckResultFlags.OK;
    }

    public virtual PMSettings GetPMSettings(ProfileSettings profileSettings, IMaterial material)
    {
        // Returns null when no PM setting matches the profile and material, and SingleOrDefault
        // throws when more than one does.
        return SettingsStoresHolder.GetSettingStore<PMSettings>().Settings.SingleOrDefault(pm => pm.ProfileId == profileSettings.Id && pm.MaterialId == material.Id);
    }
}
