/*
 * Declares a public static class, nested in the partial StoreManager, that holds only compile-time
 * string constants: a factory entry, an initial database entry and a long run of operation names.
 * Every value except the initial database one comes from nameof applied to the constant itself, so
 * that string equals its own identifier. No state is kept and no code runs; other code can only
 * read these values.
 */
namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        #region PrivateNames
        /// <summary>
        /// Because these are const, each value is copied into every consuming assembly at compile
        /// time, so a changed string takes effect there only after a rebuild.
        /// </summary>
        public static class PrivateNames
        {
            /// <summary>
            /// Inside this class, nameof(_factory) resolves to this constant itself, giving
            /// "_factory"; renaming the constant changes the string too, but renaming some other
            /// member called _factory does not.
            /// </summary>
            public const string _factory = nameof(_factory);
            /// <summary>
            /// This is a literal, not a nameof, so the value stays "_initialDataBaseWrapper" even
            /// if the constant is renamed, and it differs from the constant's own name.
            /// </summary>
            public const string _initialDataBase = "_initialDataBaseWrapper";

            /// <summary>
            /// Each entry from here down follows one pattern: for example, SetSessionSlots holds
            /// "SetSessionSlots". Since nameof resolves to the constant, not to any StoreManager
            /// method, renaming a method leaves these strings unchanged, and a duplicate identifier
            /// here would not compile.
            /// </summary>
            public const string SetSessionSlots = nameof(SetSessionSlots);
            public const string ReplaceSEMMaterial = nameof(ReplaceSEMMaterial);
            public const string RemoveTempPlastics = nameof(RemoveTempPlastics);
            public const string RemoveTempComposites = nameof(RemoveTempComposites);
            public const string RemoveTempPrinters = nameof(RemoveTempPrinters);
            public const string RemoveTempProfiles = nameof(RemoveTempProfiles);
            public const string GetAllMaterials = nameof(GetAllMaterials);
            public const string GetAllExtruders = nameof(GetAllExtruders);
            public const string Export = nameof(Export);
            public const string RemoveOldExtruderFromSEMs = nameof(RemoveOldExtruderFromSEMs);
            public const string RecalculateSlotsIndices = nameof(RecalculateSlotsIndices);
            public const string InitSessionModel = nameof(InitSessionModel);
            public const string AddExistItem = nameof(AddExistItem);
            public const string GetPrinterBySession = nameof(GetPrinterBySession);
            public const string GetPrinterBySessionOrDefault = nameof(GetPrinterBySessionOrDefault);
            public const string GetComposerA4 = nameof(GetComposerA4);
            public const string GetSEMsForSlot = nameof(GetSEMsForSlot);
            public const string GetExtruderBySEM = nameof(GetExtruderBySEM);
            public const string GetMaterialBySEM = nameof(GetMaterialBySEM);
            public const string GetProfileBySession = nameof(GetProfileBySession);
            public const string CreateAndAddSEMModel = nameof(CreateAndAddSEMModel);
            public const string SessionModelOnPropertyChanged = nameof(SessionModelOnPropertyChanged);
            public const string GetSEMsForPrinter = nameof(GetSEMsForPrinter);
            public const string CreateSEMModel = nameof(CreateSEMModel);
            public const string CreateAndAddSEMWithModel = nameof(CreateAndAddSEMWithModel);
            public const string RemoveMaterialFromSEMs = nameof(RemoveMaterialFromSEMs);
            public const string IsProfileAppropriate = nameof(IsProfileAppropriate);
            public const string HasUnsupportedMaterials = nameof(HasUnsupportedMaterials);
            public const string GetSlotBySEM = nameof(GetSlotBySEM);
            public const string LoadTempItems = nameof(LoadTempItems);
            public const string CheckTempItems = nameof(CheckTempItems);
            public const string AddTempItems = nameof(AddTempItems);
            public const string SetSessionData = nameof(SetSessionData);
            public const string GetEntityWithLayupDatas = nameof(GetEntityWithLayupDatas);
            public const string CheckItemsLicense = nameof(CheckItemsLicense);
            public const string CheckForConflicts = nameof(CheckForConflicts);
            public const string ProcessConflictsAndClearsForTemp = nameof(ProcessConflictsAndClearsForTemp);
            /// <summary>
            /// nameof yields only the bare identifier, with no class prefix, so this holds exactly
            /// "LowAP".
            /// </summary>
            public const string LowAP = nameof(LowAP);
            public const string CheckChildItemsForConflict = nameof(CheckChildItemsForConflict);
            public const string ProcessConflictsAndClears = nameof(ProcessConflictsAndClears);
            public const string FillOldFromNew = nameof(FillOldFromNew);
            public const string UpdateNotAPList = nameof(UpdateNotAPList);
            public const string UpdateNotAPListBSContainer = nameof(UpdateNotAPListBSContainer);
            public const string UpdateAPList = nameof(UpdateAPList);
            public const string ClonePM = nameof(ClonePM);
            public const string ClearBadLicense = nameof(ClearBadLicense);
            public const string GetPMSettings = nameof(GetPMSettings);
            public const string GetSettingsByLicense = nameof(GetSettingsByLicense);
            public const string SetDefaults = nameof(SetDefaults);
            public const string UpdateToNewPrinters = nameof(UpdateToNewPrinters);
            public const string UpdateToNew = nameof(UpdateToNew);
            public const string UpdateToNewProfiles = nameof(UpdateToNewProfiles);
            public const string SyncAP = nameof(SyncAP);
            public const string UpdateToNewNoChildren = nameof(UpdateToNewNoChildren);
            public const string UpdateToNewSessionAP = nameof(UpdateToNewSessionAP);
            /// <summary>
            /// A new entry needs the same identifier twice; naming a different in-scope constant
            /// inside nameof would silently give that other name's text.
            /// </summary>
            public const string UpdateChildren = nameof(UpdateChildren);
        }
        #endregion
    }
}
