/*
 * Opens a saved project file. Each settings type is imported from the file and checked against the
 * edition package, and the check flags are gathered into one value. The loaded items are then
 * registered through AddTempItems, and SetSessionData restores the current printer and profile and
 * links the selected post-process view model to its composer model. Last, the entities are
 * imported and GetEntityWithLayupDatas attaches their layup and mask rules. Every step reads the
 * same path, and within this file OpenDBProject is the method that calls all the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Aura2.LM.Enums;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Helpers;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Stores;
using Unity;
using ProjectSettings = Aura2.SettingsDB.Settings.ProjectSettings;

namespace Aura2.SettingsDB.StoreManager;

public partial class StoreManager
{
    /// <summary>
    /// Returns the imported entities with a LicenseErrorCode built from the gathered flags. Any
    /// failure inside, including a missing file, reaches the catch and is rethrown as a new
    /// Exception.
    /// </summary>
    public virtual (IList<ProjectSettings.EntityWithLayupData> Entities, LicenseErrorCode LicenseResult)
        OpenDBProject(string path, EditionPackage editionPackage, bool isPremium)
    {
        // Declared before the try so that entities and result are still in scope for the return
        // that follows it.
        IList<ExtruderCSettings>? extruderCSettings = default;
        IList<ExtruderPSettings>? extruderPSettings = default;
        IList<SlotSettings>? slotSettings = default;
        IList<ProfileSettings>? profileSettings = default;
        IList<CompositeSettings>? compositeSettings = default;
        IList<PlasticSettings>? plasticSettings = default;
        IList<SlotExtruderMaterialSetting>? slotExtruderMaterialSettings = default;
        IList<PMSettings>? pmSettings = default;
        IList<ProjectSettings.EntityWithLayupData>? entities = default;
        LicenseErrorCode result = default;

        try
        {
            var checkResult = ProjectLicenseCheckResultFlags.License | ProjectLicenseCheckResultFlags.Premium;

            if (!File.Exists(path))
                throw new Exception("File not exist.");

            // All types are imported and checked before any of them is passed to AddTempItems, so
            // the early return below happens before any registration.
            var printerSettings = LoadTempItems<PrinterSettings>(path);
            // CheckTempItems already ORs the passed checkResult into its return value, so ORing it
            // in again here adds only the flags that CheckItemsLicense reports.
            checkResult |= CheckTempItems(printerSettings,      editionPackage, checkResult);

            extruderCSettings  = LoadTempItems<ExtruderCSettings>(path);
            checkResult |= CheckTempItems(extruderCSettings,    editionPackage, checkResult);
            extruderPSettings  = LoadTempItems<ExtruderPSettings>(path);
            checkResult |= CheckTempItems(extruderPSettings,    editionPackage, checkResult);
            slotSettings       = LoadTempItems<SlotSettings>(path);
            checkResult |= CheckTempItems(slotSettings,         editionPackage, checkResult);
            profileSettings    = LoadTempItems<ProfileSettings>(path);
            checkResult |= CheckTempItems(profileSettings,      editionPackage, checkResult);
            compositeSettings  = LoadTempItems<CompositeSettings>(path);
            checkResult |= CheckTempItems(compositeSettings,    editionPackage, checkResult);
            plasticSettings    = LoadTempItems<PlasticSettings>(path);
            checkResult |= CheckTempItems(plasticSettings,      editionPackage, checkResult);
            slotExtruderMaterialSettings = LoadTempItems<SlotExtruderMaterialSetting>(path);
            checkResult |= CheckTempItems(slotExtruderMaterialSettings, editionPackage, checkResult);
            pmSettings         = LoadTempItems<PMSettings>(path);
            checkResult |= CheckTempItems(pmSettings,           editionPackage, checkResult);

            // If is project not signed and project type is not in community edition.
            if (checkResult.HasFlag(ProjectLicenseCheckResultFlags.License))
                return (null!, LicenseErrorCode.LMUnknown);

            // Plastic and composite settings are added before slotExtruderMaterialSettings and
            // pmSettings; each call assigns ids and updates matching session references as shown
            // in AddTempItems.
            AddTempItems(printerSettings);
            AddTempItems(extruderCSettings);
            AddTempItems(extruderPSettings);
            AddTempItems(slotSettings);
            AddTempItems(profileSettings);
            AddTempItems(compositeSettings);
            AddTempItems(plasticSettings);
            AddTempItems(slotExtruderMaterialSettings);
            AddTempItems(pmSettings);
            // Runs only after every loaded list has gone through AddTempItems, so its store reads
            // by id come after AddExistItem has seen the loaded printer and profile items.
            SetSessionData(path, this.CurrentSession());

            entities = GetEntityWithLayupDatas(path);

            // For non-premium callers, an entity whose Layup exists but has null LayupRules sets
            // InvalidProject, and afterwards every entity's LayupRules is replaced by an empty
            // list.
            if (!isPremium)
            {
                // The Layup entity without Layup rule can't be used.
                if (entities.Any(x => x.Layup is not null && x.Layup.LayupRules is null))
                    checkResult |= ProjectLicenseCheckResultFlags.InvalidProject;
                entities.ForEach(x => { x.Layup.LayupRules = [];});
            }

            // Starts from NotLicensed and ORs in one code per flag. For example, with both
            // InvalidProject and License set the result is NotLicensed | InvalidProject |
            // NoLicense.
            result = LicenseErrorCode.NotLicensed;
            if (checkResult.HasFlag(ProjectLicenseCheckResultFlags.InvalidProject))
            {
                result |= LicenseErrorCode.InvalidProject;
            }
            if (checkResult.HasFlag(ProjectLicenseCheckResultFlags.License))
            {
                result |= LicenseErrorCode.NoLicense;
            }
        }
        catch (Exception error)
        {
            // The new exception holds the original message and stack trace only as text. The
            // original exception type is not kept, and it is not set as InnerException.
            var errorMsg = new System.Text.StringBuilder();
            errorMsg.Append("Stack Trace: ");
            errorMsg.AppendLine(error.Message);
            errorMsg.AppendLine(error.StackTrace);
            throw new Exception(errorMsg.ToString());
        }

        return (entities,result);
    }

    /// <summary>
    /// Restores session state saved in the project file: the current printer, the current profile,
    /// and the composer model of whichever post-process settings the stack viewer has selected.
    /// </summary>
    protected virtual void SetSessionData(string path, ISessionModel sessionModel)
    {
        // Only the first SessionSettings record in the file is used.
        var sessionSettings = resolveImportExportHelper().Import<SessionSettings>(path).FirstOrDefault();

        // A missing id sets the printer to null rather than keeping the previous one. The printer
        // is set on resolveCurrentSessionModel(), while the profile goes through the session
        // service with the sessionModel argument.
        resolveCurrentSessionModel().PrinterSettingsModel = sessionSettings.CurrentPrinterSettingsId.HasValue
            ? resolveSettingStore<PrinterSettings>()
                .Read(sessionSettings.CurrentPrinterSettingsId.Value,returnAsCopy:false)
            : null;
        resolveSessionService().SetCurrentProfileSettings(sessionModel,
            sessionSettings.CurrentProfileSettingsId.HasValue
                ? resolveSettingStore<ProfileSettings>()
                    .Read(sessionSettings.CurrentProfileSettingsId.Value,returnAsCopy:false)
                : null);

        // If there is no selected item, or it has no settings, the method returns. Each listed
        // type sets its own view model's ComposerModel to the one composer model whose Settings
        // equals the selection. SingleOrDefault gives null when none match and throws when more
        // than one does. Settings of other types change nothing.
        switch ((sessionModel.SelectedStackViewerItem?.Settings))
        {
            case null:
                return;
            case CustomStackPostProcessSettings customStackSettings:
                resolveCustomStackViewModel().ComposerModel = 
                    sessionModel.ComposerModels.SingleOrDefault(x => x.Settings == customStackSettings);
                break;
            case C4DustGasRemovalSettings c4GasSettings:
                resolveC4DustGasRemovalViewModel().ComposerModel =
                    sessionModel.ComposerModels.SingleOrDefault(x => x.Settings == c4GasSettings);
                break;
            case AirBleedGasRemovalSettings airBleedSettings:
                resolveAirBleedGasRemovalViewModel().ComposerModel =
                    sessionModel.ComposerModels.SingleOrDefault(x => x.Settings == airBleedSettings);
                break;
            case HeatUpPostProcessSettings heatUpSettings:
                resolveHeatUpViewModel().ComposerModel =
                    sessionModel.ComposerModels.SingleOrDefault(x => x.Settings == heatUpSettings);
                break;
            case CoolingPostProcessSettings coolingSettings:
                resolveCoolingViewModel().ComposerModel =
                    sessionModel.ComposerModels.SingleOrDefault(x => x.Settings == coolingSettings);
                break;
            case ShrinkagePostProcessSettings shrinkageSettings:
                resolveShrinkageViewModel().ComposerModel =
                    sessionModel.ComposerModels.SingleOrDefault(x => x.Settings == shrinkageSettings);
                break;
            case StabilizationPostProcessSettings stabilizationSettings:
                resolveStabilizationViewModel().ComposerModel =
                    sessionModel.ComposerModels.SingleOrDefault(x => x.Settings == stabilizationSettings);
                break;
            case UVCleaningPostProcessSettings uvCleaningSettings:
                resolveUVCleaningViewModel().ComposerModel =
                    sessionModel.ComposerModels.SingleOrDefault(x => x.Settings == uvCleaningSettings);
                break;
            case DryingPostProcessSettings dryingSettings:
                resolveDryingViewModel().ComposerModel =
                    sessionModel.ComposerModels.SingleOrDefault(x => x.Settings == dryingSettings);
                break;
        }
    }

    /// <summary>
    /// Imports every record of type T from the project file through the import/export helper.
    /// </summary>
    protected virtual IList<T> LoadTempItems<T>(string path) where T : class, IBaseSettings
        => resolveImportExportHelper().Import<T>(path);

    /// <summary>
    /// ORs the incoming flags with the flags CheckItemsLicense reports for these items, so flags
    /// already set are never cleared.
    /// </summary>
    protected virtual ProjectLicenseCheckResultFlags CheckTempItems<T>(IList<T> items, EditionPackage editionPackage,
        ProjectLicenseCheckResultFlags result) where T : class, IBaseSettings
        => result | CheckItemsLicense(items, editionPackage);

    /// <summary>
    /// Registers each loaded item. It first assigns id and owner, then points matching session
    /// material entries at the new object, then adds the item to the store.
    /// </summary>
    protected virtual void AddTempItems<T>(IList<T> items) where T : class, IBaseSettings
    {
        foreach (var item in items)
        {
            // Runs before the Guid comparison below, so the comparison uses the Guid as it stands
            // after this call.
            resolveExportImportSettingHelper().SetIdAndAssignedBy(item);
            var typedItem = item as PlasticSettings;
            // PlasticSettings and CompositeSettings each replace the Settings of every SEMList
            // entry with the same Guid. Entries with null Settings are skipped, and other item
            // types change nothing here.
            switch (typedItem != null)
            {
                case true:
                    this.CurrentSession().SEMList
                        .Where(x=> x is {Settings: not null} && x.Settings.Guid == typedItem!.Guid)
                        .ForEach(x=>x.Settings = typedItem);
                    break;
                case false when item is CompositeSettings typedItemCompositeSettings:
                    this.CurrentSession().SEMList.Where(x => x is { Settings: not null } && x.Settings.Guid == item.Guid)
                        .ForEach(p=>p.Settings = typedItemCompositeSettings);
                    break;
            }

            AddExistItem(item);

            // Slot extruder material settings are also added to the cached extruder material
            // store, but only when CheckAndRemoveExist returns true.
            if (item is SlotExtruderMaterialSetting slotExtruderMaterialSetting)
            {
                var checkPooled = resolveExistPooledMaterialSettingsHelper()
                    .CheckAndRemoveExist(slotExtruderMaterialSetting);
                if (checkPooled)
                    resolveCachedExtruderMaterialStore()
                        .AddExistItem(slotExtruderMaterialSetting,false);
            }
        }
    }

    /// <summary>
    /// Imports the entities, layup rules and mask rules from the same file. Each rule is then
    /// appended to every entity whose Layup.Id equals the rule's LayupId.
    /// </summary>
    protected virtual IList<ProjectSettings.EntityWithLayupData> GetEntityWithLayupDatas(string path)
    {
        var importer = resolveImportExportHelper();
        var entities = importer.Import<ProjectSettings.EntityWithLayupData>(path);
        var layupRules = importer.Import<LayupRule>(path);
        var maskRules = importer.Import<MaskRule>(path);

        foreach (ProjectSettings.EntityWithLayupData item in entities)
        {
            // AddRange keeps any rules already in the lists. For example, an entity with Layup.Id
            // 7 receives every rule with LayupId 7, and a rule whose LayupId matches no entity is
            // not attached to any entity.
            item.Layup.LayupRules.AddRange(layupRules.Where(x => x.LayupId == item.Layup.Id).ToList());
            item.Layup.MaskRules.AddRange(maskRules.Where(x => x.LayupId == item.Layup.Id).ToList());
        }

        return entities;
    }
}
