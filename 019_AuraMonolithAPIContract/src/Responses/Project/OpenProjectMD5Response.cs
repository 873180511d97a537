/*
 * Computes a fingerprint of an opened project's content. The constructor copies the project's
 * normalized settings and part data into this object's public properties. GenerateMD5 then
 * serializes that snapshot to compact JSON with Newtonsoft, hashes the UTF-8 text with MD5 and
 * writes it as a 32-character lowercase hex string. Every list is sorted, by Id or, inside parts,
 * by its own keys, so the digest does not depend on the order in which lists arrive; CompanyId,
 * UserId and some key members are reset on the profile, group, setting-set and
 * slot-extruder-material records so they take no part. The static CalculateUnionMD5 overloads
 * build and hash a snapshot in one call, and RefreshUnionMD5 stores the result on an
 * OpenProjectResponse and clears its IsSynced flag when the stored digest differs. Because the
 * JSON text is the hash input, renaming or retyping a property, or raising ModelVersion, changes
 * every digest.
 */
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.Mappers;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Text;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;

namespace Aura.Monolith.API.Contract.Responses.Project
{
    /// <summary>
    /// Every public instance property of this class is part of the hash input, because GenerateMD5
    /// serializes the whole instance; that takes in Name, ProjectId and ModelVersion as well as the
    /// lists. The nested classes below are narrowed copies of DTOs, and they decide which members
    /// take part: a member present on a DTO but absent from its copy never affects the digest.
    /// Adding, renaming or retyping a property here changes the digest of every project, even when
    /// the new value is left at its default.
    /// </summary>
    public class OpenProjectMD5Response
    {
        /// <summary>
        /// A const is static, so Newtonsoft does not write it; it reaches the JSON only through
        /// ModelVersion's initializer. Raising it changes the digest of every project, so each
        /// stored UnionMD5 computed under the old value will differ and RefreshUnionMD5 will clear
        /// IsSynced on that project's next refresh.
        /// </summary>
        public const int CurrentModelVersion = 2;

        /// <summary>
        /// Built from the normalized settings and sorted by Id. The public constructor always
        /// assigns a list, possibly empty, while the protected one leaves it null. An empty list
        /// serializes as [] and null serializes as null, and these give different digests.
        /// </summary>
        public List<PlasticMD5>? PlasticMD5s { get; set; }
        
        /// <summary>
        /// Composites in the same form as PlasticMD5s: projected member by member, sorted by Id,
        /// and null only on an instance made by the protected constructor.
        /// </summary>
        public List<CompositeMD5>? CompositeMD5s { get; set; }
        
        /// <summary>
        /// Extruders from the normalized ExtruderPs list, projected into ExtruderPMD5 and sorted by
        /// Id. The PrinterId each one carries is hashed, so moving an extruder to another printer
        /// changes the digest.
        /// </summary>
        public List<ExtruderPMD5>? ExtruderPMD5s { get; set; }
        
        /// <summary>
        /// Counterpart of ExtruderPMD5s, built from ExtruderCs. The two kinds stay in separate JSON
        /// arrays, so their entries are never sorted together even when Ids collide.
        /// </summary>
        public List<ExtruderCMD5>? ExtruderCMD5s { get; set; }
        
        /// <summary>
        /// Slots are sorted by Id, not by Index. Each Index stays attached to its Id, so two slots
        /// that swap Index values change the digest.
        /// </summary>
        public List<SlotMD5>? SlotMD5s { get; set; }
        
        /// <summary>
        /// Printers sorted by Id; their G-code strings are hashed verbatim, whitespace included.
        /// </summary>
        public List<PrinterMD5>? PrinterMD5s { get; set; }

        /// <summary>
        /// Holds the profile DTO records themselves rather than a projection, after Key,
        /// ProfileGroupKey, CompanyId and UserId are reset. Every other member of SpeedyProfileDTO
        /// therefore reaches the digest, so a member added to that record changes hashes without
        /// any change in this class.
        /// </summary>
        public List<SpeedyProfileDTO>? SpeedyProfiles { get; set; }
        
        /// <summary>
        /// Built like SpeedyProfiles but from ReinForcedProfiles, with the same four members reset.
        /// </summary>
        public List<ReinForcedProfileDTO>? ReinForcedProfiles { get; set; }
        
        /// <summary>
        /// Built like SpeedyProfiles but from FortifiedProfiles, with the same four members reset.
        /// The three typed profile lists hash as three separate JSON arrays, so moving a profile
        /// from one kind to another changes the digest even if its values stay equal.
        /// </summary>
        public List<FortifiedProfileDTO>? FortifiedProfiles { get; set; }
        
        /// <summary>
        /// Links between profile groups and materials, projected to ProfileMaterialMD5 and sorted
        /// by Id. Changing the CompositeId or PlasticId of one link changes the digest.
        /// </summary>
        public List<ProfileMaterialMD5>? ProfileMaterialMD5s { get; set; }
        
        /// <summary>
        /// Group records with only CompanyId and UserId reset; every other member of
        /// ProfileGroupDTO stays in the hash.
        /// </summary>
        public List<ProfileGroupDTO>? ProfileGroups { get; set; }
        
        /// <summary>
        /// Setting-set records, reset and sorted the same way as ProfileGroups.
        /// </summary>
        public List<SettingSetDTO>? SettingSets { get; set; }
        
        /// <summary>
        /// Records from the normalized settings with CompanyId and UserId reset. They are kept
        /// apart from ProjectSlotExtruderMaterials, which comes from the project data and is hashed
        /// under its own key.
        /// </summary>
        public List<SlotExtruderMaterialEntityDTO>? SlotExtruderMaterials { get; set; }
        
        /// <summary>
        /// Per-part hashing views built by TransformProjectParts, sorted by part Id, with nested
        /// lists sorted inside each part.
        /// </summary>
        public List<PartProjectDataMD5>? Parts { get; set; }
        
        /// <summary>
        /// Taken from the project data rather than the settings and only sorted by Id. No
        /// with-expression is applied, so every member of each SlotExtruderMaterialDTO is hashed as
        /// it stands.
        /// </summary>
        public List<SlotExtruderMaterialDTO>? ProjectSlotExtruderMaterials { get; set; }
        
        /// <summary>
        /// Taken as is from the project data, with no sorting or trimming, so any lists inside it
        /// hash in their stored order. Null when projectData is null, which writes JSON null.
        /// </summary>
        public SettingsSetDTO? ProjectSettingsSet { get; set; }
        
        /// <summary>
        /// Part of the digest, so renaming a project changes its hash even when its settings and
        /// parts stay the same.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Also hashed, so the same settings and parts under two project ids give two different
        /// digests.
        /// </summary>
        public Guid ProjectId { get; set; }

        /// <summary>
        /// The initializer runs before either constructor's body, so every instance reports
        /// CurrentModelVersion unless a caller sets this afterwards. Setting it before GenerateMD5
        /// changes the digest, which lets digests made under different model versions never match.
        /// </summary>
        public int ModelVersion { get; set; } = CurrentModelVersion;

        
        /// <summary>
        /// Creates an empty snapshot: all lists, ProjectSettingsSet and Name are null, ProjectId is
        /// the default Guid, and ModelVersion is CurrentModelVersion. Only this class and derived
        /// classes can call it. Hashing such an instance writes null for every list, so it will not
        /// match a snapshot built from empty inputs, where the lists are [].
        /// </summary>
        protected OpenProjectMD5Response() { }

        /// <summary>
        /// Fills every property from the arguments. projectSetting goes straight to the normalizer,
        /// and several of the normalized lists are then iterated without a null fallback.
        /// projectData may be null: Parts and ProjectSlotExtruderMaterials then become empty lists
        /// and ProjectSettingsSet becomes null. The call to base() only reaches object's
        /// constructor.
        /// </summary>
        public OpenProjectMD5Response(Guid projectId, string name, ProjectSettingsDTO projectSetting, ProjectDataDTO projectData) : base()
        {
            var projectSettingsTypedProfileNormalizer = new ProjectSettingsTypedProfileNormalizer();
            // Every settings list below is read from this normalized result rather than from
            // projectSetting. The digest therefore reflects the normalized form, and two inputs
            // that normalize to the same data hash alike.
            var projectSettingsNormalized = projectSettingsTypedProfileNormalizer.Normalize(projectSetting,false);
            
            // Sorting happens after the projection so that the hash does not depend on the
            // incoming order. OrderBy is stable, so entries sharing an Id keep their input order:
            // for [A(id 2), B(id 1), C(id 2)] the result is B, A, C, and swapping A and C in the
            // input changes the digest. Plastics must be non-null, because TransformPlastics
            // iterates it directly.
            PlasticMD5s = TransformPlastics(projectSettingsNormalized.Plastics).OrderBy(item => item.Id).ToList();

            // The normalized Composites list must also be non-null, because foreach in
            // TransformComposites has no fallback. The sort is the same stable Id sort as for
            // plastics.
            CompositeMD5s = TransformComposites(projectSettingsNormalized.Composites).OrderBy(item => item.Id).ToList();

            // Projection and sorting are two separate steps: TransformExtruderP keeps input order
            // and OrderBy then sorts, so the helper itself never needs to sort. ExtruderPs must be
            // non-null.
            ExtruderPMD5s = TransformExtruderP(projectSettingsNormalized.ExtruderPs).OrderBy(item => item.Id).ToList();

            // ExtruderCs goes through the same two steps, and the normalized list must be
            // non-null.
            ExtruderCMD5s = TransformExtruderC(projectSettingsNormalized.ExtruderCs).OrderBy(item => item.Id).ToList();

            // Slots follow the same pattern. An empty normalized list gives an empty list, written
            // as [] in the JSON.
            SlotMD5s = TransformSlots(projectSettingsNormalized.Slots).OrderBy(item => item.Id).ToList();

            // The order of these assignments does not matter to the digest, because GenerateMD5
            // reads the properties only after the constructor has finished.
            PrinterMD5s = TransformPrinters(projectSettingsNormalized.Printers).OrderBy(item => item.Id).ToList();

            // The with-expression makes a copy of each record, so the DTOs in the normalized
            // settings are left as they were; the four listed members take their type's default in
            // the copy. Two profiles that differ only in CompanyId or UserId therefore produce the
            // same JSON. A null source list becomes empty through ?? [], so null and empty give
            // the same digest for this list.
            SpeedyProfiles = (projectSettingsNormalized.SpeedyProfiles ?? []).OrderBy(item => item.Id).Select(item=> item with
            {
                Key = default,
                ProfileGroupKey = default,
                CompanyId = default,
                UserId = default
            }).ToList();
            // Same trimming and sorting as SpeedyProfiles. A null ReinForcedProfiles list and an
            // empty one give the same digest.
            ReinForcedProfiles = (projectSettingsNormalized.ReinForcedProfiles ?? []).OrderBy(item => item.Id).Select(item=> item with
            {
                Key = default,
                ProfileGroupKey = default,
                CompanyId = default,
                UserId = default
            }).ToList();
            // Same trimming and sorting as SpeedyProfiles. A null FortifiedProfiles list and an
            // empty one give the same digest.
            FortifiedProfiles = (projectSettingsNormalized.FortifiedProfiles ?? []).OrderBy(item => item.Id).Select(item=> item with
            {
                Key = default,
                ProfileGroupKey = default,
                CompanyId = default,
                UserId = default
            }).ToList();

            // TransformProfileMaterials iterates ProfileMaterials directly, so the normalized list
            // must be non-null. Its result is sorted by Id like the other projected lists.
            ProfileMaterialMD5s = TransformProfileMaterials(projectSettingsNormalized.ProfileMaterials).OrderBy(item => item.Id).ToList();

            // ProfileGroups may be null and then hashes as an empty list. Only CompanyId and
            // UserId are reset here; Key and ProfileGroupKey are not touched, unlike on the
            // profile records above.
            ProfileGroups = (projectSettingsNormalized.ProfileGroups ?? []).OrderBy(item => item.Id).Select(item=>item with
            {
                CompanyId = default,
                UserId = default
            }).ToList();
            
            // SettingSets follow the ProfileGroups rule: null becomes empty, entries are sorted by
            // Id, and CompanyId and UserId are reset in copies.
            SettingSets = (projectSettingsNormalized.SettingSets ?? []).OrderBy(item => item.Id).Select(item => item with
            {
                CompanyId = default,
                UserId = default
            }).ToList();
            
            // Trim
            SlotExtruderMaterials = (projectSettingsNormalized.SlotExtruderMaterials ?? []).OrderBy(item => item.Id).Select(item => item with
            {
                CompanyId = default,
                UserId = default
            }).ToList();
            

            // TransformProjectParts accepts null, so a missing projectData or a null Parts list
            // gives an empty list rather than an exception.
            Parts = TransformProjectParts(projectData?.Parts);

            // The new List fallback behaves like ?? [] elsewhere: the property holds an empty
            // list, serialized as [].
            ProjectSlotExtruderMaterials = (projectData?.SlotExtruderMaterials ?? new List<SlotExtruderMaterialDTO>()).OrderBy(item => item.Id).ToList();

            // Kept unsorted and untrimmed. The null-conditional access makes it null when
            // projectData is null.
            ProjectSettingsSet = projectData?.SettingsSet;
            
            // Name and ProjectId are assigned last, but the JSON is built from the properties only
            // when GenerateMD5 runs, so assignment order has no effect.
            Name = name;
            ProjectId = projectId;
        }

        /// <summary>
        /// Builds a full snapshot, hashes it and discards the snapshot. The result is always 32
        /// lowercase hex characters, since GenerateMD5 formats a 16-byte MD5 hash. The arguments
        /// must satisfy the public constructor's preconditions.
        /// </summary>
        public static string CalculateUnionMD5(Guid projectId, string name, ProjectSettingsDTO projectSettings, ProjectDataDTO projectData)
        {
            // The snapshot is not kept, so the sorted, trimmed lists exist only for the length of
            // this call.
            var result = new OpenProjectMD5Response(projectId, name, projectSettings, projectData).GenerateMD5();

            return result;
        }

        /// <summary>
        /// Reads only ProjectId, ProjectName, ProjectSettings and ProjectData from the response, so
        /// the UnionMD5 and IsSynced already on it never influence the result. project itself must
        /// not be null, since its members are read without a check.
        /// </summary>
        public static string? CalculateUnionMD5(OpenProjectResponse project)
        {
            // Delegates to the four-argument overload, which always returns a string, so the value
            // here is never null although the return type allows it.
            return CalculateUnionMD5(project.ProjectId, project.ProjectName, project.ProjectSettings, project.ProjectData);
        }

        /// <summary>
        /// Recomputes the digest, stores it on project and returns it. The comparison must come
        /// before the assignment below; if it came after, it would always compare the new digest
        /// with itself. This method only ever sets IsSynced to false and never sets it to true, so
        /// a project that matches keeps whatever flag it had.
        /// </summary>
        public static string? RefreshUnionMD5(OpenProjectResponse project)
        {
            // Computed from the project's current settings and data, ignoring the UnionMD5 already
            // stored on it.
            var unionMd5 = CalculateUnionMD5(project);
            // Ordinal comparison matches character by character with no culture or case folding.
            // GenerateMD5 always writes lowercase, so a stored digest in uppercase would count as
            // different. A null stored value against a computed digest also counts as different:
            // for example, stored null and computed "3f…" clears IsSynced.
            if (!string.Equals(project.UnionMD5, unionMd5, StringComparison.Ordinal))
            {
                // Any change in content since the last stored digest marks the project as not
                // synced; no other flag is changed.
                project.IsSynced = false;
            }

            // Written even when unchanged, so after this call project.UnionMD5 always holds the
            // digest of the current content.
            project.UnionMD5 = unionMd5;

            // Returns the same value just stored on project.
            return unionMd5;
        }

        /// <summary>
        /// Static because it reads no instance state. It builds a hashing view of each part: the
        /// part's own flags, name and type, plus its layup rules, mask parts and marker data, each
        /// list sorted so that input order does not matter. Mask part models are blanked in copies,
        /// so two parts that differ only in those models hash alike.
        /// </summary>
        private static List<PartProjectDataMD5> TransformProjectParts(IEnumerable<PartDTO>? parts)
        {
            // Parts are ordered by Id, and a null sequence yields an empty list. Layup rules are
            // sorted by Id and kept whole. Markers are ordered by MarkerType only, so markers
            // sharing a type keep their input order, and each is rebuilt with just MarkerType and
            // Positions. Positions sort by X, Y, Z, then by the normal's X, Y, Z; a position
            // without a Normal gives null keys, which the default nullable comparer sorts before
            // any number. Example: (1,0,0) with no normal comes before (1,0,0) with normal
            // (0,0,1).
            var transformedParts = (parts ?? [])
                .OrderBy(part => part.Id)
                .Select(part => new PartProjectDataMD5
                {
                    PartId = part.Id,
                    Name = part.Name,
                    IsEnabled = part.IsEnabled,
                    IsLayupsEnabled = part.IsLayupsEnabled,
                    IsMasksEnabled = part.IsMasksEnabled,
                    Type = part.Type,
                    LayupRules = (part.LayupRules ?? new List<LayupRuleDTO>()).OrderBy(item => item.Id).ToList(),
                    MaskParts = (part.MaskParts ?? new List<MaskPartDTO>()).OrderBy(item => item.Id).Select(item => item with
                    {
                        Model = string.Empty // Remove the model from the mask because it is a too large string and used only during parts merging
                    }).ToList(),
                    MarkerDatas = (part.MarkerDatas ?? new List<PartMarkerDataDTO>()).OrderBy(marker => marker.MarkerType).Select(marker => new PartMarkerDataDTO
                    {
                        MarkerType = marker.MarkerType,
                        Positions = (marker.Positions ?? new List<PartMarkerPositionDTO>()).OrderBy(position => position.X).ThenBy(position => position.Y).ThenBy(position => position.Z).ThenBy(position => position.Normal?.X).ThenBy(position => position.Normal?.Y).ThenBy(position => position.Normal?.Z).ToList()
                    }).ToList()
                })
                .ToList();

            // A new list of new objects. The parts in projectData are not modified: mask parts are
            // copied through a with-expression and markers are constructed anew.
            return transformedParts;
        }

        /// <summary>
        /// Copies each plastic member for member into a PlasticMD5, keeping input order; the caller
        /// sorts. A PlasticDTO member not listed here stays out of the digest, so a new DTO field
        /// that should count needs both a property on PlasticMD5 and an assignment here.
        /// plasticsDTOs must be non-null; an empty sequence gives an empty list.
        /// </summary>
        private List<PlasticMD5> TransformPlastics(IEnumerable<PlasticDTO> plasticsDTOs)
        {
            // Filled in input order; duplicates are kept, and nothing is filtered.
            var plasticsMD5 = new List<PlasticMD5>();

            // The sequence is enumerated once.
            foreach (var plasticDTO in plasticsDTOs)
            {
                // Any PlasticMD5 property left out of this initializer keeps its default and still
                // serializes, as a constant that never changes the digest.
                var plasticMD5 = new PlasticMD5
                {
                    Id = plasticDTO.Id,
                    Name = plasticDTO.Name,
                    ProjectId = plasticDTO.ProjectId,
                    Edition = plasticDTO.Edition,
                    PlasticType = plasticDTO.PlasticType,
                    Manufacturer = plasticDTO.Manufacturer,
                    Color = plasticDTO.Color,
                    FilamentDiameter = plasticDTO.FilamentDiameter,
                    MaxVolumetricSpeed = plasticDTO.MaxVolumetricSpeed,
                    MaxVolumetricSpeedOver = plasticDTO.MaxVolumetricSpeedOver,
                    ExtrusionMultiplierP = plasticDTO.ExtrusionMultiplierP,
                    TemperaturePrint = plasticDTO.TemperaturePrint,
                    TemperatureOnFLs = plasticDTO.TemperatureOnFLs,
                    TemperatureWait = plasticDTO.TemperatureWait,
                    EnablePreheat = plasticDTO.EnablePreheat,
                    TemperaturePreheat = plasticDTO.TemperaturePreheat,
                    BedTemperature = plasticDTO.BedTemperature,
                    ChamberTemperature = plasticDTO.ChamberTemperature,
                    BedTemperatureOnFLs = plasticDTO.BedTemperatureOnFLs,
                    FirstLayersHeight = plasticDTO.FirstLayersHeight,
                    RetractionSpeed = plasticDTO.RetractionSpeed,
                    RetractionLengthOnTravel = plasticDTO.RetractionLengthOnTravel,
                    RetractionLengthOnToolChange = plasticDTO.RetractionLengthOnToolChange, 
                    RetractMinimumTravelNoCrossing = plasticDTO.RetractMinimumTravelNoCrossing, 
                    RetractMinimumTravelOnCrossing = plasticDTO.RetractMinimumTravelOnCrossing, 
                    CoastAtEndLength = plasticDTO.CoastAtEndLength, 
                    WipeNozzleLength = plasticDTO.WipeNozzleLength, 
                    ExtrusionSpeedP = plasticDTO.ExtrusionSpeedP, 
                    ExtraLengthP = plasticDTO.ExtraLengthP, 
                    ExtraLengthPOnToolChange = plasticDTO.ExtraLengthPOnToolChange,
                    ZHopP = plasticDTO.ZHopP, 
                    EnablePrintCooling = plasticDTO.EnablePrintCooling, 
                    FirstLayersFanHeight = plasticDTO.FirstLayersFanHeight, 
                    FirstLayersFanSpeed = plasticDTO.FirstLayersFanSpeed, 
                    RegularFanSpeed = plasticDTO.RegularFanSpeed, 
                    MaximumFanSpeed = plasticDTO.MaximumFanSpeed,
                    LayerTimeForMaxCooling = plasticDTO.LayerTimeForMaxCooling,
                    LayerTimeForMaxCoolingOver = plasticDTO.LayerTimeForMaxCoolingOver, 
                    EnableSlowDownAtShortPrintTimeLayer = plasticDTO.EnableSlowDownAtShortPrintTimeLayer, 
                    EnableSlowDownAtShortPrintTimeLayerOver = plasticDTO.EnableSlowDownAtShortPrintTimeLayerOver, 
                    MinPrintSpeedForSlowDownAtShortPrintTimeLayer = plasticDTO.MinPrintSpeedForSlowDownAtShortPrintTimeLayer, 
                    MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver = plasticDTO.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver, 
                    Density = plasticDTO.Density,
                    CostPerSpool = plasticDTO.CostPerSpool, 
                    SpoolWeight = plasticDTO.SpoolWeight, 
                    Description = plasticDTO.Description
                };

                // One entry per input plastic, duplicates included.
                plasticsMD5.Add(plasticMD5);
            }

            // Unsorted here; the constructor sorts by Id right after this call.
            return plasticsMD5;
        }

        /// <summary>
        /// Projects composites into CompositeMD5 exactly as TransformPlastics does for plastics.
        /// Only the members assigned below take part in the digest. compositeDTOs must be non-null,
        /// and an empty sequence gives an empty list.
        /// </summary>
        private List<CompositeMD5> TransformComposites(IEnumerable<CompositeDTO> compositeDTOs)
        {
            // Filled in input order; the constructor sorts it afterwards.
            var compositesMD5 = new List<CompositeMD5>();

            // The sequence is enumerated once, and each element gives exactly one entry.
            foreach (var compositeDTO in compositeDTOs)
            {
                // The initializer order differs from the property order in CompositeMD5, which is
                // harmless: the JSON follows the class, not this initializer.
                var compositeMD5 = new CompositeMD5()
                {
                    Id = compositeDTO.Id, 
                    ProjectId = compositeDTO.ProjectId, 
                    Edition = compositeDTO.Edition, 
                    Name = compositeDTO.Name,
                    FiberName = compositeDTO.FiberName,
                    FiberType = compositeDTO.FiberType,
                    FiberManufacturer = compositeDTO.FiberManufacturer, 
                    PlasticName = compositeDTO.PlasticName, 
                    PlasticType = compositeDTO.PlasticType, 
                    PlasticManufacturer = compositeDTO.PlasticManufacturer, 
                    Color = compositeDTO.Color, 
                    FiberDiameter = compositeDTO.FiberDiameter, 
                    PlasticDiameter = compositeDTO.PlasticDiameter, 
                    ExtrusionMultiplierP = compositeDTO.ExtrusionMultiplierP, 
                    TemperaturePrint = compositeDTO.TemperaturePrint, 
                    EnablePreheat = compositeDTO.EnablePreheat, 
                    TemperaturePreheat = compositeDTO.TemperaturePreheat, 
                    BedTemperature = compositeDTO.BedTemperature, 
                    ChamberTemperature = compositeDTO.ChamberTemperature, 
                    TemperatureWait = compositeDTO.TemperatureWait,
                    FirstLayersHeight = compositeDTO.FirstLayersHeight, 
                    TemperatureOnFLs = compositeDTO.TemperatureOnFLs, 
                    BedTemperatureOnFLs = compositeDTO.BedTemperatureOnFLs, 
                    EnablePrintCooling = compositeDTO.EnablePrintCooling,
                    RegularFanSpeed = compositeDTO.RegularFanSpeed, 
                    FirstLayersFanHeight = compositeDTO.FirstLayersFanHeight, 
                    FirstLayersFanSpeed = compositeDTO.FirstLayersFanSpeed, 
                    RetractionLengthOnTravel = compositeDTO.RetractionLengthOnTravel, 
                    RetractionLengthOnToolChange = compositeDTO.RetractionLengthOnToolChange, 
                    ExtrusionSpeedP = compositeDTO.ExtrusionSpeedP,
                    ExtraLengthP = compositeDTO.ExtraLengthP, 
                    ExtraLengthPOnToolChange = compositeDTO.ExtraLengthPOnToolChange, 
                    RetractionSpeed = compositeDTO.RetractionSpeed, 
                    ExtrusionSpeedF = compositeDTO.ExtrusionSpeedF, 
                    ZHopF = compositeDTO.ZHopF, 
                    ZHopFPauseAdhesion = compositeDTO.ZHopFPauseAdhesion,
                    FinishIroningDistance = compositeDTO.FinishIroningDistance, 
                    LinearDensity = compositeDTO.LinearDensity,
                    CostPerSpool = compositeDTO.CostPerSpool, 
                    FiberSpoolLength = compositeDTO.FiberSpoolLength, 
                    PrimingLineHeight = compositeDTO.PrimingLineHeight,
                    PlasticDensity = compositeDTO.PlasticDensity,
                    PlasticCostPerSpool = compositeDTO.PlasticCostPerSpool, 
                    PlasticSpoolWeight = compositeDTO.PlasticSpoolWeight, 
                    Description = compositeDTO.Description
                };

                // Duplicates are kept; deduplication is not done at any step before hashing.
                compositesMD5.Add(compositeMD5);
            }

            // Unsorted; the constructor applies the Id sort.
            return compositesMD5;
        }

        /// <summary>
        /// Narrows each ExtruderPDTO to the members listed below, so only they affect the digest.
        /// Input order is kept for the caller to sort. extruderPDTOs must be non-null.
        /// </summary>
        private List<ExtruderPMD5> TransformExtruderP(IEnumerable<ExtruderPDTO> extruderPDTOs)
        {
            // Starts empty; an empty input returns this empty list.
            var extrudersPMD5 = new List<ExtruderPMD5>();

            // One pass over the sequence, one output per element.
            foreach (var extruderPDTO in extruderPDTOs)
            {
                // Offsets, nozzle diameter, heat-up speed and fan settings are hashed along with
                // the ids; any other ExtruderPDTO member is ignored.
                var extruderPMD5 = new ExtruderPMD5
                {
                    Id = extruderPDTO.Id,
                    ProjectId = extruderPDTO.ProjectId,
                    PrinterId = extruderPDTO.PrinterId,
                    Name = extruderPDTO.Name,
                    OffsetX = extruderPDTO.OffsetX,
                    OffsetY = extruderPDTO.OffsetY,
                    OffsetZ = extruderPDTO.OffsetZ,
                    NozzleDiameter = extruderPDTO.NozzleDiameter,
                    HeatupSpeed = extruderPDTO.HeatupSpeed,
                    HasFan = extruderPDTO.HasFan,
                    FanIndex = extruderPDTO.FanIndex
                };

                // Appended in input order.
                extrudersPMD5.Add(extruderPMD5);
            }

            // Unsorted; the constructor sorts by Id.
            return extrudersPMD5;
        }
        
        /// <summary>
        /// Same projection pattern as TransformExtruderP, for the other extruder kind, with its own
        /// set of cut and nozzle members. extruderCDTOs must be non-null.
        /// </summary>
        private List<ExtruderCMD5> TransformExtruderC(IEnumerable<ExtruderCDTO> extruderCDTOs)
        {
            // Filled in input order.
            var extrudersCMD5 = new List<ExtruderCMD5>();

            // One pass, one output per element, duplicates kept.
            foreach (var extruderCDTO in extruderCDTOs)
            {
                // CutCode is a string and is hashed verbatim, so a whitespace-only edit to it
                // changes the digest.
                var extruderCMD5 = new ExtruderCMD5
                {
                    Id = extruderCDTO.Id,
                    ProjectId = extruderCDTO.ProjectId,
                    PrinterId = extruderCDTO.PrinterId,
                    Name = extruderCDTO.Name,
                    OffsetX = extruderCDTO.OffsetX,
                    OffsetY = extruderCDTO.OffsetY,
                    OffsetZ = extruderCDTO.OffsetZ,
                    CutDistance = extruderCDTO.CutDistance,
                    FiberRestartLength = extruderCDTO.FiberRestartLength,
                    HeatupSpeed = extruderCDTO.HeatupSpeed,
                    FanIndex = extruderCDTO.FanIndex,
                    HasFan = extruderCDTO.HasFan,
                    CutCode = extruderCDTO.CutCode,
                    NozzleContactRadius = extruderCDTO.NozzleContactRadius,
                    NozzleContactRadiusExtended = extruderCDTO.NozzleContactRadiusExtended,
                    NozzleCDiameter = extruderCDTO.NozzleCDiameter
                };

                // Appended in input order.
                extrudersCMD5.Add(extruderCMD5);
            }

            // Unsorted; the constructor sorts by Id.
            return extrudersCMD5;
        }

        /// <summary>
        /// Keeps the ids, Index and Type of each slot; slotDTOs must be non-null.
        /// </summary>
        private List<SlotMD5> TransformSlots(IEnumerable<SlotDTO> slotDTOs)
        {
            // Filled in input order.
            var slotsMD5 = new List<SlotMD5>();

            // One pass over the sequence.
            foreach (var slotDTO in slotDTOs)
            {
                // Only these five members are hashed; any other SlotDTO member is ignored by the
                // digest.
                var slotMD5 = new SlotMD5
                {
                    Id = slotDTO.Id,
                    ProjectId = slotDTO.ProjectId,
                    PrinterId = slotDTO.PrinterId,
                    Index = slotDTO.Index,
                    Type = slotDTO.Type
                };

                // Duplicates are kept.
                slotsMD5.Add(slotMD5);
            }

            // Unsorted; the constructor sorts by Id, not by Index.
            return slotsMD5;
        }

        /// <summary>
        /// Projects printers into PrinterMD5, covering motion, area, heating, acceleration, jerk
        /// and G-code members. printerDTOs must be non-null, and an empty sequence gives an empty
        /// list.
        /// </summary>
        private List<PrinterMD5> TransformPrinters(IEnumerable<PrinterDTO> printerDTOs)
        {
            // Filled in input order.
            var printersMD5 = new List<PrinterMD5>();

            // One pass, one output per printer.
            foreach (var printerDTO in printerDTOs)
            {
                // The G-code strings are copied whole, so their full text, line breaks included,
                // goes into the JSON and the digest.
                var printerMD5 = new PrinterMD5
                {
                    Id = printerDTO.Id,
                    ProjectId = printerDTO.ProjectId,
                    Name = printerDTO.Name,
                    TravelSpeedXY = printerDTO.TravelSpeedXY,
                    TravelSpeedZ = printerDTO.TravelSpeedZ,
                    AreaSizeX = printerDTO.AreaSizeX,
                    AreaSizeY = printerDTO.AreaSizeY,
                    AreaSizeZ = printerDTO.AreaSizeZ,
                    HomeXPosition = printerDTO.HomeXPosition,
                    HomeYPosition = printerDTO.HomeYPosition,
                    HomeZPosition = printerDTO.HomeZPosition,
                    HasHeatedChamber = printerDTO.HasHeatedChamber,
                    HeatedChamberIndex = printerDTO.HeatedChamberIndex,
                    ChamberHeatupSpeed = printerDTO.ChamberHeatupSpeed,
                    HasHeatedTable = printerDTO.HasHeatedTable,
                    TableHeatupSpeed = printerDTO.TableHeatupSpeed,
                    AdditionalRetract = printerDTO.AdditionalRetract,
                    DoUnretractBeforeToolChange = printerDTO.DoUnretractBeforeToolChange,
                    ZLiftOnToolChange = printerDTO.ZLiftOnToolChange,
                    UseAccelerations = printerDTO.UseAccelerations,
                    Inset0Acceleration = printerDTO.Inset0Acceleration,
                    RegularAcceleration = printerDTO.RegularAcceleration,
                    UseJerks = printerDTO.UseJerks,
                    Inset0Jerk = printerDTO.Inset0Jerk,
                    RegularJerk = printerDTO.RegularJerk,
                    KinematicsType = printerDTO.KinematicsType,
                    BlocksBufferSize = printerDTO.BlocksBufferSize,
                    DefaultAccelerationRetract = printerDTO.DefaultAccelerationRetract,
                    DefaultAccelerationX = printerDTO.DefaultAccelerationX,
                    DefaultAccelerationY = printerDTO.DefaultAccelerationY,
                    DefaultAccelerationZ = printerDTO.DefaultAccelerationZ,
                    DefaultAccelerationE = printerDTO.DefaultAccelerationE,
                    DefaultJerkX = printerDTO.DefaultJerkX,
                    DefaultJerkY = printerDTO.DefaultJerkY,
                    DefaultJerkZ = printerDTO.DefaultJerkZ,
                    DefaultJerkE = printerDTO.DefaultJerkE,
                    PostprocessorType = printerDTO.PostprocessorType,
                    UseRelativeExtrusionDistances = printerDTO.UseRelativeExtrusionDistances,
                    StartGCode = printerDTO.StartGCode,
                    EndGCode = printerDTO.EndGCode,
                    Description = printerDTO.Description,
                    GCodeBeforeExtruderChange = printerDTO.GCodeBeforeExtruderChange,
                    GCodeAfterExtruderChange = printerDTO.GCodeAfterExtruderChange
                };

                // Appended in input order, duplicates kept.
                printersMD5.Add(printerMD5);
            }

            // Unsorted; the constructor sorts by Id.
            return printersMD5;
        }

        private List<ProfileMD5> TransformProfiles(IEnumerable<ProfileDTO> profileDTOs)
        {
            var profilesMD5 = new List<ProfileMD5>();

            foreach (var profileDTO in profileDTOs)
            {
                var profileMD5 = new ProfileMD5
                {
                    HybridSupportMode = profileDTO.HybridSupportMode,
                    HybridSupportModeOver = profileDTO.HybridSupportModeOver,
                    HybridSupportOnBuildPlateOnly = profileDTO.HybridSupportOnBuildPlateOnly,
                    HybridSupportOnBuildPlateOnlyOver = profileDTO.HybridSupportOnBuildPlateOnlyOver,
                    HybridSupportThresholdAngleDegree = profileDTO.HybridSupportThresholdAngleDegree,
                    HybridSupportThresholdAngleDegreeOver = profileDTO.HybridSupportThresholdAngleDegreeOver,
                    HybridSupportCriticalRegionsOnly = profileDTO.HybridSupportCriticalRegionsOnly,
                    HybridSupportCriticalRegionsOnlyOver = profileDTO.HybridSupportCriticalRegionsOnlyOver,
                    HybridSupportRemoveSmallOverhangs = profileDTO.HybridSupportRemoveSmallOverhangs,
                    HybridSupportRemoveSmallOverhangsOver = profileDTO.HybridSupportRemoveSmallOverhangsOver,
                    HybridSupportExpansion = profileDTO.HybridSupportExpansion,
                    HybridSupportExpansionOver = profileDTO.HybridSupportExpansionOver,
                    HybridSupportXYDistance = profileDTO.HybridSupportXYDistance,
                    HybridSupportXYDistanceOver = profileDTO.HybridSupportXYDistanceOver,
                    HybridSupportTopZDistance = profileDTO.HybridSupportTopZDistance,
                    HybridSupportTopZDistanceOver = profileDTO.HybridSupportTopZDistanceOver,
                    HybridSupportBottomZDistance = profileDTO.HybridSupportBottomZDistance,
                    HybridSupportBottomZDistanceOver = profileDTO.HybridSupportBottomZDistanceOver,
                    HybridSupportUseIndependentLayerHeight = profileDTO.HybridSupportUseIndependentLayerHeight,
                    HybridSupportUseIndependentLayerHeightOver = profileDTO.HybridSupportUseIndependentLayerHeightOver,
                    HybridSupportMinLayerHeight = profileDTO.HybridSupportMinLayerHeight,
                    HybridSupportMinLayerHeightOver = profileDTO.HybridSupportMinLayerHeightOver,
                    HybridSupportMaxLayerHeight = profileDTO.HybridSupportMaxLayerHeight,
                    HybridSupportMaxLayerHeightOver = profileDTO.HybridSupportMaxLayerHeightOver,
                    HybridSupportGenerateTopInterface = profileDTO.HybridSupportGenerateTopInterface,
                    HybridSupportGenerateTopInterfaceOver = profileDTO.HybridSupportGenerateTopInterfaceOver,
                    HybridSupportTopInterfaceLayerCount = profileDTO.HybridSupportTopInterfaceLayerCount,
                    HybridSupportTopInterfaceLayerCountOver = profileDTO.HybridSupportTopInterfaceLayerCountOver,
                    HybridSupportGenerateBottomInterface = profileDTO.HybridSupportGenerateBottomInterface,
                    HybridSupportGenerateBottomInterfaceOver = profileDTO.HybridSupportGenerateBottomInterfaceOver,
                    HybridSupportBottomInterfaceLayerCount = profileDTO.HybridSupportBottomInterfaceLayerCount,
                    HybridSupportBottomInterfaceLayerCountOver = profileDTO.HybridSupportBottomInterfaceLayerCountOver,
                    HybridTreeSupportBranchDistance = profileDTO.HybridTreeSupportBranchDistance,
                    HybridTreeSupportBranchDistanceOver = profileDTO.HybridTreeSupportBranchDistanceOver,
                    HybridTreeSupportBranchDiameter = profileDTO.HybridTreeSupportBranchDiameter,
                    HybridTreeSupportBranchDiameterOver = profileDTO.HybridTreeSupportBranchDiameterOver,
                    HybridTreeSupportBranchAngle = profileDTO.HybridTreeSupportBranchAngle,
                    HybridTreeSupportBranchAngleOver = profileDTO.HybridTreeSupportBranchAngleOver,
                    HybridTreeSupportBranchDiameterAngle = profileDTO.HybridTreeSupportBranchDiameterAngle,
                    HybridTreeSupportBranchDiameterAngleOver = profileDTO.HybridTreeSupportBranchDiameterAngleOver,
                    HybridTreeSupportBodyInfillType = profileDTO.HybridTreeSupportBodyInfillType,
                    HybridTreeSupportBodyInfillTypeOver = profileDTO.HybridTreeSupportBodyInfillTypeOver,
                    HybridTreeSupportBodyFillDensity = profileDTO.HybridTreeSupportBodyFillDensity,
                    HybridTreeSupportBodyFillDensityOver = profileDTO.HybridTreeSupportBodyFillDensityOver,
                    HybridTreeSupportBodyFillAngle = profileDTO.HybridTreeSupportBodyFillAngle,
                    HybridTreeSupportBodyFillAngleOver = profileDTO.HybridTreeSupportBodyFillAngleOver,
                    HybridTreeSupportBodyFillAngleStep = profileDTO.HybridTreeSupportBodyFillAngleStep,
                    HybridTreeSupportBodyFillAngleStepOver = profileDTO.HybridTreeSupportBodyFillAngleStepOver,
                    HybridTreeSupportWallCount = profileDTO.HybridTreeSupportWallCount,
                    HybridTreeSupportWallCountOver = profileDTO.HybridTreeSupportWallCountOver,
                    HybridClassicSupportBodyInfillType = profileDTO.HybridClassicSupportBodyInfillType,
                    HybridClassicSupportBodyInfillTypeOver = profileDTO.HybridClassicSupportBodyInfillTypeOver,
                    HybridClassicSupportBasePatternSpacing = profileDTO.HybridClassicSupportBasePatternSpacing,
                    HybridClassicSupportBasePatternSpacingOver = profileDTO.HybridClassicSupportBasePatternSpacingOver,
                    HybridClassicSupportBaseFillAngle = profileDTO.HybridClassicSupportBaseFillAngle,
                    HybridClassicSupportBaseFillAngleOver = profileDTO.HybridClassicSupportBaseFillAngleOver,
                    HybridClassicSupportWallCount = profileDTO.HybridClassicSupportWallCount,
                    HybridClassicSupportWallCountOver = profileDTO.HybridClassicSupportWallCountOver,
                    HybridTreeInterfaceSupportInfillType = profileDTO.HybridTreeInterfaceSupportInfillType,
                    HybridTreeInterfaceSupportInfillTypeOver = profileDTO.HybridTreeInterfaceSupportInfillTypeOver,
                    HybridTreeSupportInterfaceFillAngle = profileDTO.HybridTreeSupportInterfaceFillAngle,
                    HybridTreeSupportInterfaceFillAngleOver = profileDTO.HybridTreeSupportInterfaceFillAngleOver,
                    HybridTreeSupportInterfaceFillAngleStep = profileDTO.HybridTreeSupportInterfaceFillAngleStep,
                    HybridTreeSupportInterfaceFillAngleStepOver = profileDTO.HybridTreeSupportInterfaceFillAngleStepOver,
                    HybridTreeSupportTopInterfaceSpacing = profileDTO.HybridTreeSupportTopInterfaceSpacing,
                    HybridTreeSupportTopInterfaceSpacingOver = profileDTO.HybridTreeSupportTopInterfaceSpacingOver,
                    HybridTreeSupportBottomInterfaceSpacing = profileDTO.HybridTreeSupportBottomInterfaceSpacing,
                    HybridTreeSupportBottomInterfaceSpacingOver = profileDTO.HybridTreeSupportBottomInterfaceSpacingOver,
                    HybridClassicInterfaceSupportInfillType = profileDTO.HybridClassicInterfaceSupportInfillType,
                    HybridClassicInterfaceSupportInfillTypeOver = profileDTO.HybridClassicInterfaceSupportInfillTypeOver,
                    HybridClassicSupportTopInterfaceSpacing = profileDTO.HybridClassicSupportTopInterfaceSpacing,
                    HybridClassicSupportTopInterfaceSpacingOver = profileDTO.HybridClassicSupportTopInterfaceSpacingOver,
                    HybridClassicSupportBottomInterfaceSpacing = profileDTO.HybridClassicSupportBottomInterfaceSpacing,
                    HybridClassicSupportBottomInterfaceSpacingOver = profileDTO.HybridClassicSupportBottomInterfaceSpacingOver,
                    HybridTreeSupportAutoBrim = profileDTO.HybridTreeSupportAutoBrim,
                    HybridTreeSupportAutoBrimOver = profileDTO.HybridTreeSupportAutoBrimOver,
                    HybridTreeSupportBrimWidth = profileDTO.HybridTreeSupportBrimWidth,
                    HybridTreeSupportBrimWidthOver = profileDTO.HybridTreeSupportBrimWidthOver,
                    HybridClassicSupportAutoBrim = profileDTO.HybridClassicSupportAutoBrim,
                    HybridClassicSupportAutoBrimOver = profileDTO.HybridClassicSupportAutoBrimOver,
                    HybridClassicSupportBrimWidth = profileDTO.HybridClassicSupportBrimWidth,
                    HybridClassicSupportBrimWidthOver = profileDTO.HybridClassicSupportBrimWidthOver,
                    OrganicTreeSupportBodyInfillType = profileDTO.OrganicTreeSupportBodyInfillType,
                    OrganicTreeSupportBodyInfillTypeOver = profileDTO.OrganicTreeSupportBodyInfillTypeOver,
                    OrganicTreeSupportBodyFillDensity = profileDTO.OrganicTreeSupportBodyFillDensity,
                    OrganicTreeSupportBodyFillDensityOver = profileDTO.OrganicTreeSupportBodyFillDensityOver,
                    OrganicTreeSupportBodyFillAngle = profileDTO.OrganicTreeSupportBodyFillAngle,
                    OrganicTreeSupportBodyFillAngleOver = profileDTO.OrganicTreeSupportBodyFillAngleOver,
                    OrganicTreeSupportBodyFillAngleStep = profileDTO.OrganicTreeSupportBodyFillAngleStep,
                    OrganicTreeSupportBodyFillAngleStepOver = profileDTO.OrganicTreeSupportBodyFillAngleStepOver,
                    OrganicTreeSupportMode = profileDTO.OrganicTreeSupportMode,
                    OrganicTreeSupportModeOver = profileDTO.OrganicTreeSupportModeOver,
                    OrganicTreeSupportExpansion = profileDTO.OrganicTreeSupportExpansion,
                    OrganicTreeSupportExpansionOver = profileDTO.OrganicTreeSupportExpansionOver,
                    OrganicTreeSupportAutoBrim = profileDTO.OrganicTreeSupportAutoBrim,
                    OrganicTreeSupportAutoBrimOver = profileDTO.OrganicTreeSupportAutoBrimOver,
                    OrganicTreeSupportBrimWidth = profileDTO.OrganicTreeSupportBrimWidth,
                    OrganicTreeSupportBrimWidthOver = profileDTO.OrganicTreeSupportBrimWidthOver,
                    Id = profileDTO.Id,
                    ProjectId = profileDTO.ProjectId,
                    Edition = profileDTO.Edition,
                    Name = profileDTO.Name,
                    IsUniversal = profileDTO.IsUniversal,
                    ProfileEnable = profileDTO.ProfileEnable,
                    GenerateBrim = profileDTO.GenerateBrim,
                    GenerateBrimInHoles = profileDTO.GenerateBrimInHoles,
                    BrimEWCoeff = profileDTO.BrimEWCoeff,
                    BrimEWMM = profileDTO.BrimEWMM,
                    BrimExtrusionMultP = profileDTO.BrimExtrusionMultP,
                    BrimLoops = profileDTO.BrimLoops,
                    BrimDistanceToPart = profileDTO.BrimDistanceToPart,
                    InfillFCellularEW = profileDTO.InfillFCellularEW,
                    InfillFCellularEWMM = profileDTO.InfillFCellularEWMM,
                    InfillFCellularExtrusionFPercent = profileDTO.InfillFCellularExtrusionFPercent,
                    InfillFCellularSpeedCoeff = profileDTO.InfillFCellularSpeedCoeff,
                    InfillFCellularMinSegmentLength = profileDTO.InfillFCellularMinSegmentLength,
                    InfillFCellularExtendIntoPerimeters = profileDTO.InfillFCellularExtendIntoPerimeters,
                    InfillPCellularExtrusionMultP = profileDTO.InfillPCellularExtrusionMultP,
                    InfillPCellularEWCoeff = profileDTO.InfillPCellularEWCoeff,
                    InfillPCellularEWMM = profileDTO.InfillPCellularEWMM,
                    InfillPCellularFillType = profileDTO.InfillPCellularFillType,
                    InfillPCellularFillDensity = profileDTO.InfillPCellularFillDensity,
                    InfillPCellularFillAngle = profileDTO.InfillPCellularFillAngle,
                    InfillPCellularFillAngleStep = profileDTO.InfillPCellularFillAngleStep,
                    InfillPCellularSpeed = profileDTO.InfillPCellularSpeed,
                    Inset0ExtrusionMultP = profileDTO.Inset0ExtrusionMultP,
                    Inset0EWCoeff = profileDTO.Inset0EWCoeff,
                    Inset0EWMM = profileDTO.Inset0EWMM,
                    Inset0Count = profileDTO.Inset0Count,
                    Inset0Speed = profileDTO.Inset0Speed,
                    OuterContourExpansion = profileDTO.OuterContourExpansion,
                    HolesExpansion = profileDTO.HolesExpansion,
                    FLExtrusionMultP = profileDTO.FLExtrusionMultP,
                    FlewCoeff = profileDTO.FlewCoeff,
                    PlasticFLEWMM = profileDTO.PlasticFLEWMM,
                    FLThickness = profileDTO.FLThickness,
                    FLSpeed = profileDTO.FLSpeed,
                    GenerateSupportTopInterface = profileDTO.GenerateSupportTopInterface,
                    GenerateSupportBottomInterface = profileDTO.GenerateSupportBottomInterface,
                    SupportTopInterfaceLayerCount = profileDTO.SupportTopInterfaceLayerCount,
                    SupportBottomInterfaceLayerCount = profileDTO.SupportBottomInterfaceLayerCount,
                    SupportInterfaceExtrusionMultrP = profileDTO.SupportInterfaceExtrusionMultrP,
                    SupportInterfaceShellLoopsCount = profileDTO.SupportInterfaceShellLoopsCount,
                    SupportInterfaceEWCoeff = profileDTO.SupportInterfaceEWCoeff,
                    SupportInterfaceEWMM = profileDTO.SupportInterfaceEWMM,
                    SupportInterfaceFillDensity = profileDTO.SupportInterfaceFillDensity,
                    SupportInterfaceSpeed = profileDTO.SupportInterfaceSpeed,
                    TreeInterfaceSupportInfillType = profileDTO.TreeInterfaceSupportInfillType,
                    MacroLayerHeight = profileDTO.MacroLayerHeight,
                    Inset0RatioToMacro = profileDTO.Inset0RatioToMacro,
                    InsetXPRatioToMacro = profileDTO.InsetXPRatioToMacro,
                    InfillRatioToMacro = profileDTO.InfillRatioToMacro,
                    SupportThickRatioToMacro = profileDTO.SupportThickRatioToMacro,
                    DoZHop = profileDTO.DoZHop,
                    DoAvoidCrossingPerimeters = profileDTO.DoAvoidCrossingPerimeters,
                    AvoidCrossingInnerOffsetCoeff = profileDTO.AvoidCrossingInnerOffsetCoeff,
                    AvoidCrossingOuterOffsetCoeff = profileDTO.AvoidCrossingOuterOffsetCoeff,
                    DoRetractOnlyWhenCrossingPerimeters = profileDTO.DoRetractOnlyWhenCrossingPerimeters,
                    DoRetractOnLayerChange = profileDTO.DoRetractOnLayerChange,
                    DoCoastAtEnd = profileDTO.DoCoastAtEnd,
                    DoWipeNozzle = profileDTO.DoWipeNozzle,
                    InfillExtensionIntoPerimeters = profileDTO.InfillExtensionIntoPerimeters,
                    MinLayerTimeForSlowing = profileDTO.MinLayerTimeForSlowing,
                    TrimGapRatio = profileDTO.TrimGapRatio,
                    StartGcode = profileDTO.StartGcode,
                    EndGCode = profileDTO.EndGCode,
                    Description = profileDTO.Description,
                    GenerateOverhangInsets = profileDTO.GenerateOverhangInsets,
                    OverhangInsetPFlowMultiplier = profileDTO.OverhangInsetPFlowMultiplier,
                    OverhangInsetPSpeed = profileDTO.OverhangInsetPSpeed,
                    GenerateOverhangInfill = profileDTO.GenerateOverhangInfill,
                    OverhangInfillTemperatureShift = profileDTO.OverhangInfillTemperatureShift,
                    OverhangInfillPExtrusionMult = profileDTO.OverhangInfillPExtrusionMult,
                    OverhangInfillPSpeed = profileDTO.OverhangInfillPSpeed,
                    OverhangInfillPFanSpeed = profileDTO.OverhangInfillPFanSpeed,
                    OverhangInfillPOverrideFanSpeed = profileDTO.OverhangInfillPOverrideFanSpeed,
                    InsetXPExtrusionMultP = profileDTO.InsetXPExtrusionMultP,
                    InsetXPEWCoeff = profileDTO.InsetXPEWCoeff,
                    InsetXPEWMM = profileDTO.InsetXPEWMM,
                    InsetXPCount = profileDTO.InsetXPCount,
                    InsetXPSpeed = profileDTO.InsetXPSpeed,
                    FiberDoZHopAfterCut = profileDTO.FiberDoZHopAfterCut,
                    FiberPrintOrder = profileDTO.FiberPrintOrder,
                    FiberStartMaxSpeed = profileDTO.FiberStartMaxSpeed,
                    FiberStartMinSpeed = profileDTO.FiberStartMinSpeed,
                    FiberStartMinLimitSpeed = profileDTO.FiberStartMinLimitSpeed,
                    FiberNormalMaxSpeed = profileDTO.FiberNormalMaxSpeed,
                    FiberNormalMinSpeed = profileDTO.FiberNormalMinSpeed,
                    FiberNormalMinLimitSpeed = profileDTO.FiberNormalMinLimitSpeed,
                    FiberFinishMaxSpeed = profileDTO.FiberFinishMaxSpeed,
                    FiberFinishMinSpeed = profileDTO.FiberFinishMinSpeed,
                    FiberFinishMinLimitSpeed = profileDTO.FiberFinishMinLimitSpeed,
                    OverrideCorrectionSegmentSpeed = profileDTO.OverrideCorrectionSegmentSpeed,
                    CorrectionMoveSpeed = profileDTO.CorrectionMoveSpeed,
                    CorrectionMoveFiberFeedrate = profileDTO.CorrectionMoveFiberFeedrate,
                    FiberMinRadius = profileDTO.FiberMinRadius,
                    FiberMaxArcSegmentLength = profileDTO.FiberMaxArcSegmentLength,
                    FiberStartLength = profileDTO.FiberStartLength,
                    FiberSlowLength = profileDTO.FiberSlowLength,
                    FiberTensionLength = profileDTO.FiberTensionLength,
                    FiberTensionFeedrate = profileDTO.FiberTensionFeedrate,
                    FiberTensionReleaseFraction = profileDTO.FiberTensionReleaseFraction,
                    FiberAfterCutExtrusionMultP = profileDTO.FiberAfterCutExtrusionMultP,
                    FiberFLExtrusionMultP = profileDTO.FiberFLExtrusionMultP,
                    FiberFLEWMM = profileDTO.FiberFLEWMM,
                    FiberFLThicknessMM = profileDTO.FiberFLThicknessMM,
                    FiberFLSpeedCoeff = profileDTO.FiberFLSpeedCoeff,
                    GenerateFiberInfill = profileDTO.GenerateFiberInfill,
                    InfillFType = profileDTO.InfillFType,
                    InfillFRhombicFillDensity = profileDTO.InfillFRhombicFillDensity,
                    InfillFRhombicFirstRibAngle = profileDTO.InfillFRhombicFirstRibAngle,
                    InfillFRhombicSecondRibAngle = profileDTO.InfillFRhombicSecondRibAngle,
                    InfillFAnisogridFillDensity = profileDTO.InfillFAnisogridFillDensity,
                    InfillFAnisogridFillAngle = profileDTO.InfillFAnisogridFillAngle,
                    InfillFAnisogridRibsAngle = profileDTO.InfillFAnisogridRibsAngle,
                    InfillFIsogridFillDensity = profileDTO.InfillFIsogridFillDensity,
                    InfillFIsogridFillAngle = profileDTO.InfillFIsogridFillAngle,
                    InfillFTetragridFillDensity = profileDTO.InfillFTetragridFillDensity,
                    InfillFTetragridFillAngle = profileDTO.InfillFTetragridFillAngle,
                    InfillFTetragridRibsAngle = profileDTO.InfillFTetragridRibsAngle,
                    InfillFTetragridSideAngle = profileDTO.InfillFTetragridSideAngle,
                    InfillFSolidAngleList = profileDTO.InfillFSolidAngleList,
                    InfillFAnisogridRibPlacement = profileDTO.InfillFAnisogridRibPlacement,
                    GenerateFiberPerimeters = profileDTO.GenerateFiberPerimeters,
                    InsetFOuterCount = profileDTO.InsetFOuterCount,
                    InsetFInnerCount = profileDTO.InsetFInnerCount,
                    InsetXPOuterWithFiberCount = profileDTO.InsetXPOuterWithFiberCount,
                    InsetXPInnerWithFiberCount = profileDTO.InsetXPInnerWithFiberCount,
                    InsetXFEW = profileDTO.InsetXFEW,
                    InsetXFEWMM = profileDTO.InsetXFEWMM,
                    InsetXFExtrusionFPercent = profileDTO.InsetXFExtrusionFPercent,
                    InsetXFSpeedCoeff = profileDTO.InsetXFSpeedCoeff,
                    MinimumPerimeterLength = profileDTO.MinimumPerimeterLength,
                    GenerateSkirt = profileDTO.GenerateSkirt,
                    SkirtExtrusionMultP = profileDTO.SkirtExtrusionMultP,
                    SkirtDistance = profileDTO.SkirtDistance,
                    SkirtLoops = profileDTO.SkirtLoops,
                    InfillFSolidEW = profileDTO.InfillFSolidEW,
                    InfillFSolidExtrusionFPercent = profileDTO.InfillFSolidExtrusionFPercent,
                    InfillFSolidSpeedCoeff = profileDTO.InfillFSolidSpeedCoeff,
                    InfillFSolidMinSegmentLength = profileDTO.InfillFSolidMinSegmentLength,
                    InfillFSolidExtendIntoPerimeters = profileDTO.InfillFSolidExtendIntoPerimeters,
                    InfillPSolidBottomTopLayerCount = profileDTO.InfillPSolidBottomTopLayerCount,
                    InfillPSolidEWMM = profileDTO.InfillPSolidEWMM,
                    InfillPSolidDoThinLayersOnTop = profileDTO.InfillPSolidDoThinLayersOnTop,
                    TopMostSkinInfillPattern = profileDTO.TopMostSkinInfillPattern,
                    TopMostSkinExtrusionMultP = profileDTO.TopMostSkinExtrusionMultP,
                    TopMostSkinEWCoeff = profileDTO.TopMostSkinEWCoeff,
                    TopMostSkinEWMM = profileDTO.TopMostSkinEWMM,
                    TopMostSkinSpeed = profileDTO.TopMostSkinSpeed,
                    TopMostSkinInfillAngle = profileDTO.TopMostSkinInfillAngle,
                    TopMostSkinInfillExtendIntoPerimeterRatio = profileDTO.TopMostSkinInfillExtendIntoPerimeterRatio,
                    TopIntermediateSkinInfillPattern = profileDTO.TopIntermediateSkinInfillPattern,
                    TopIntermediateSkinExtrusionMultP = profileDTO.TopIntermediateSkinExtrusionMultP,
                    TopIntermediateSkinEWCoeff = profileDTO.TopIntermediateSkinEWCoeff,
                    TopIntermediateSkinEWMM = profileDTO.TopIntermediateSkinEWMM,
                    TopIntermediateSkinSpeed = profileDTO.TopIntermediateSkinSpeed,
                    TopIntermediateSkinInfillAngle = profileDTO.TopIntermediateSkinInfillAngle,
                    TopIntermediateSkinInfillAngleStep = profileDTO.TopIntermediateSkinInfillAngleStep,
                    TopIntermediateSkinInfillExtendIntoPerimeterRatio = profileDTO.TopIntermediateSkinInfillExtendIntoPerimeterRatio,
                    BottomSkinInfillPattern = profileDTO.BottomSkinInfillPattern,
                    BottomSkinExtrusionMultP = profileDTO.BottomSkinExtrusionMultP,
                    BottomSkinEWCoeff = profileDTO.BottomSkinEWCoeff,
                    BottomSkinEWMM = profileDTO.BottomSkinEWMM,
                    BottomSkinSpeed = profileDTO.BottomSkinSpeed,
                    BottomSkinInfillAngle = profileDTO.BottomSkinInfillAngle,
                    BottomSkinInfillAngleStep = profileDTO.BottomSkinInfillAngleStep,
                    BottomSkinInfillExtendIntoPerimeterRatio = profileDTO.BottomSkinInfillExtendIntoPerimeterRatio,
                    NozzleContactRadius = profileDTO.NozzleContactRadius,
                    NozzleContactRadiusExtended = profileDTO.NozzleContactRadiusExtended,
                    BottomMostSkinInfillPattern = profileDTO.BottomMostSkinInfillPattern,
                    BottomMostSkinExtrusionMultP = profileDTO.BottomMostSkinExtrusionMultP,
                    BottomMostSkinEWCoeff = profileDTO.BottomMostSkinEWCoeff,
                    BottomMostSkinEWMM = profileDTO.BottomMostSkinEWMM,
                    BottomMostSkinSpeed = profileDTO.BottomMostSkinSpeed,
                    BottomMostSkinInfillAngle = profileDTO.BottomMostSkinInfillAngle,
                    BottomMostSkinInfillExtendIntoPerimeterRatio = profileDTO.BottomMostSkinInfillExtendIntoPerimeterRatio,
                    BottomIntermediateSkinInfillPattern = profileDTO.BottomIntermediateSkinInfillPattern,
                    BottomIntermediateSkinExtrusionMultP = profileDTO.BottomIntermediateSkinExtrusionMultP,
                    BottomIntermediateSkinEWCoeff = profileDTO.BottomIntermediateSkinEWCoeff,
                    BottomIntermediateSkinEWMM = profileDTO.BottomIntermediateSkinEWMM,
                    BottomIntermediateSkinSpeed = profileDTO.BottomIntermediateSkinSpeed,
                    BottomIntermediateSkinInfillAngle = profileDTO.BottomIntermediateSkinInfillAngle,
                    BottomIntermediateSkinInfillAngleStep = profileDTO.BottomIntermediateSkinInfillAngleStep,
                    BottomIntermediateSkinInfillExtendIntoPerimeterRatio = profileDTO.BottomIntermediateSkinInfillExtendIntoPerimeterRatio,
                    BridgeInfillPattern = profileDTO.BridgeInfillPattern,
                    BridgeExtrusionMultP = profileDTO.BridgeExtrusionMultP,
                    BridgeEWCoeff = profileDTO.BridgeEWCoeff,
                    BridgeEWMM = profileDTO.BridgeEWMM,
                    BridgeSpeed = profileDTO.BridgeSpeed,
                    BridgeInfillAngle = profileDTO.BridgeInfillAngle,
                    BridgeInfillExtendIntoPerimeterRatio = profileDTO.BridgeInfillExtendIntoPerimeterRatio,
                    OverhangInfillPattern = profileDTO.OverhangInfillPattern,
                    OverhangExtrusionMultP = profileDTO.OverhangExtrusionMultP,
                    OverhangEWCoeff = profileDTO.OverhangEWCoeff,
                    OverhangEWMM = profileDTO.OverhangEWMM,
                    OverhangSpeed = profileDTO.OverhangSpeed,
                    Percent10OverhangSpeed = profileDTO.Percent10OverhangSpeed,
                    Percent25OverhangSpeed = profileDTO.Percent25OverhangSpeed,
                    Percent50OverhangSpeed = profileDTO.Percent50OverhangSpeed,
                    Percent75OverhangSpeed = profileDTO.Percent75OverhangSpeed,
                    Percent100OverhangSpeed = profileDTO.Percent100OverhangSpeed,
                    EnableSlowDownAtOverhang = profileDTO.EnableSlowDownAtOverhang,
                    EnableSlowDownAtPredictedWallCurl = profileDTO.EnableSlowDownAtPredictedWallCurl,
                    EnableWallSpeedSmoothing = profileDTO.EnableWallSpeedSmoothing,
                    WallSpeedSmoothingCoefficient = profileDTO.WallSpeedSmoothingCoefficient,
                    OverhangInfillAngle = profileDTO.OverhangInfillAngle,
                    OverhangInfillExtendIntoPerimeterRatio = profileDTO.OverhangInfillExtendIntoPerimeterRatio,
                    ReplaceFiberPlasticSolidInfillPattern = profileDTO.ReplaceFiberPlasticSolidInfillPattern,
                    ReplaceFiberPlasticSolidExtrusionMultP = profileDTO.ReplaceFiberPlasticSolidExtrusionMultP,
                    ReplaceFiberPlasticSolidEWCoeff = profileDTO.ReplaceFiberPlasticSolidEWCoeff,
                    ReplaceFiberPlasticSolidEWMM = profileDTO.ReplaceFiberPlasticSolidEWMM,
                    ReplaceFiberPlasticSolidSpeed = profileDTO.ReplaceFiberPlasticSolidSpeed,
                    ReplaceFiberPlasticSolidInfillAngle = profileDTO.ReplaceFiberPlasticSolidInfillAngle,
                    ReplaceFiberPlasticSolidInfillAngleStep = profileDTO.ReplaceFiberPlasticSolidInfillAngleStep,
                    ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio = profileDTO.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio,
                    TopUseMicroInfill = profileDTO.TopUseMicroInfill,
                    PutFiberSeamOnLongestEdgeEnd = profileDTO.PutFiberSeamOnLongestEdgeEnd,
                    GapFillEnabled = profileDTO.GapFillEnabled,
                    GapFillFlowRatio = profileDTO.GapFillFlowRatio,
                    GapFillWidthTransitionTolerance = profileDTO.GapFillWidthTransitionTolerance,
                    GapFillMinLength = profileDTO.GapFillMinLength,
                    GapFillSpeed = profileDTO.GapFillSpeed,
                    WallTransitioningThresholdAngle = profileDTO.WallTransitioningThresholdAngle,
                    WallTransitioningFilterMargin = profileDTO.WallTransitioningFilterMargin,
                    WallTransitionLength = profileDTO.WallTransitionLength,
                    WallDistributionCount = profileDTO.WallDistributionCount,
                    MinimumWallWidth = profileDTO.MinimumWallWidth,
                    MinimumFeatureSize = profileDTO.MinimumFeatureSize,
                    UseClassicWallGenerator = profileDTO.UseClassicWallGenerator,
                    InfillPMicroFillPattern = profileDTO.InfillPMicroFillPattern,
                    InfillPMicroExtrusionMultP = profileDTO.InfillPMicroExtrusionMultP,
                    InfillPMicroEWMM = profileDTO.InfillPMicroEWMM,
                    InfillPMicroSpeed = profileDTO.InfillPMicroSpeed,
                    InfillPMicroFillAngle = profileDTO.InfillPMicroFillAngle,
                    InfillPMicroFillAngleStep = profileDTO.InfillPMicroFillAngleStep,
                    InfillPMicroInfillExtendIntoPerimeterRatio = profileDTO.InfillPMicroInfillExtendIntoPerimeterRatio,
                    GenerateSupport = profileDTO.GenerateSupport,
                    SupportExtrusionMultP = profileDTO.SupportExtrusionMultP,
                    SupportEWCoeff = profileDTO.SupportEWCoeff,
                    SupportEWMM = profileDTO.SupportEWMM,
                    SupportFillType = profileDTO.SupportFillType,
                    SupportFillDensity = profileDTO.SupportFillDensity,
                    ClassicSupportBaseFillAngle = profileDTO.ClassicSupportBaseFillAngle,
                    SupportShellLoopsCount = profileDTO.SupportShellLoopsCount,
                    SupportSpeed = profileDTO.SupportSpeed,
                    SupportDoAirgaps = profileDTO.SupportDoAirgaps,
                    SupportAirGapTop = profileDTO.SupportAirGapTop,
                    SupportAirGapBottom = profileDTO.SupportAirGapBottom,
                    ClassicSupportXYDistance = profileDTO.ClassicSupportXYDistance,
                    ClassicSupportExpansion = profileDTO.ClassicSupportExpansion,
                    SelfSupportDistanceCoeff = profileDTO.SelfSupportDistanceCoeff,
                    GenerateInternalSupport = profileDTO.GenerateInternalSupport,
                    GenerateWipeTower = profileDTO.GenerateWipeTower,
                    WipeTowerPosX = profileDTO.WipeTowerPosX,
                    WipeTowerPosY = profileDTO.WipeTowerPosY,
                    WipeTowerWidth = profileDTO.WipeTowerWidth,
                    WipeTowerLength = profileDTO.WipeTowerLength,
                    WipeTowerLoopsCount = profileDTO.WipeTowerLoopsCount,
                    WipeTowerBrimLoopsCount = profileDTO.WipeTowerBrimLoopsCount,
                    InfillSTopLayerCount = profileDTO.InfillSTopLayerCount,
                    InfillSBottomLayerCount = profileDTO.InfillSBottomLayerCount,
                    CurrentTreeSupportStyle = profileDTO.CurrentTreeSupportStyle,
                    CurrentSupportType = profileDTO.CurrentSupportType,
                    CurrentNormalSupportStyle = profileDTO.CurrentNormalSupportStyle,
                    TreeSupportThresholdAngle = profileDTO.TreeSupportThresholdAngle,
                    TreeSupportBranchDistance = profileDTO.TreeSupportBranchDistance,
                    TreeSupportBranchDiameter = profileDTO.TreeSupportBranchDiameter,
                    TreeSupportBranchAngle = profileDTO.TreeSupportBranchAngle,
                    TreeSupportBranchDiameterAngle = profileDTO.TreeSupportBranchDiameterAngle,
                    TreeSupportAutoBrim = profileDTO.TreeSupportAutoBrim,
                    ClassicSupportAutoBrim = profileDTO.ClassicSupportAutoBrim,
                    TreeSupportBrimWidth = profileDTO.TreeSupportBrimWidth,
                    ClassicSupportBrimWidth = profileDTO.ClassicSupportBrimWidth,
                    TreeSupportTopZDistance = profileDTO.TreeSupportTopZDistance,
                    TreeSupportBottomZDistance = profileDTO.TreeSupportBottomZDistance,
                    TreeSupportUseIndependentLayerHeight = profileDTO.TreeSupportUseIndependentLayerHeight,
                    TreeSupportMinLayerHeight = profileDTO.TreeSupportMinLayerHeight,
                    TreeSupportMaxLayerHeight = profileDTO.TreeSupportMaxLayerHeight,
                    TreeSupportInterfaceFillAngle = profileDTO.TreeSupportInterfaceFillAngle,
                    TreeSupportInterfaceFillAngleStep = profileDTO.TreeSupportInterfaceFillAngleStep,
                    TreeSupportBodyInfillType = profileDTO.TreeSupportBodyInfillType,
                    TreeSupportHybridNormalFillType = profileDTO.TreeSupportHybridNormalFillType,
                    TreeSupportBodyFillDensity = profileDTO.TreeSupportBodyFillDensity,
                    TreeSupportBodyFillAngle = profileDTO.TreeSupportBodyFillAngle,
                    TreeSupportBodyFillAngleStep = profileDTO.TreeSupportBodyFillAngleStep,
                    TreeSupportWallCount = profileDTO.TreeSupportWallCount,
                    TreeSupportMode = profileDTO.TreeSupportMode,
                    TreeSupportCriticalRegionsOnly = profileDTO.TreeSupportCriticalRegionsOnly,
                    TreeSupportRemoveSmallOverhangs = profileDTO.TreeSupportRemoveSmallOverhangs,
                    OrganicTreeSupportBranchAngle = profileDTO.OrganicTreeSupportBranchAngle,
                    OrganicTreeSupportPreferredBranchAngle = profileDTO.OrganicTreeSupportPreferredBranchAngle,
                    OrganicTreeSupportBranchDistance = profileDTO.OrganicTreeSupportBranchDistance,
                    OrganicTreeSupportBranchDiameter = profileDTO.OrganicTreeSupportBranchDiameter,
                    OrganicTreeSupportTipDiameter = profileDTO.OrganicTreeSupportTipDiameter,
                    OrganicTreeSupportTopDensity = profileDTO.OrganicTreeSupportTopDensity,
                    PlasticExtrusionCompensationRatio = profileDTO.PlasticExtrusionCompensationRatio,
                    FiberExtrusionCompensationRatio = profileDTO.FiberExtrusionCompensationRatio,
                    WipeTowerPrintSpeed = profileDTO.WipeTowerPrintSpeed
                };

                profilesMD5.Add(profileMD5);
            }

            return profilesMD5;
        }

        /// <summary>
        /// Keeps each link's own Id, ProjectId, ProfileGroupId, CompositeId and PlasticId.
        /// profileMaterialDTOs must be non-null.
        /// </summary>
        private List<ProfileMaterialMD5> TransformProfileMaterials(IEnumerable<ProfileMaterialDTO> profileMaterialDTOs)
        {
            // Filled in input order.
            var profileMaterialsMD5 = new List<ProfileMaterialMD5>();

            // One pass, one output per link.
            foreach (var profileMaterialDTO in profileMaterialDTOs)
            {
                // Only the ids are hashed, so the digest records which materials a group links to
                // but not the materials' contents, which are hashed through PlasticMD5s and
                // CompositeMD5s.
                var profileMaterialMD5 = new ProfileMaterialMD5
                {
                    Id = profileMaterialDTO.Id,
                    ProjectId = profileMaterialDTO.ProjectId,
                    ProfileGroupId = profileMaterialDTO.ProfileGroupId,
                    CompositeId = profileMaterialDTO.CompositeId,
                    PlasticId = profileMaterialDTO.PlasticId
                };

                // Duplicates are kept.
                profileMaterialsMD5.Add(profileMaterialMD5);
            }

            // Unsorted; the constructor sorts by Id.
            return profileMaterialsMD5;
        }

        /// <summary>
        /// Public, so a caller can change properties on a snapshot and hash it again. The whole
        /// instance, nested lists included, becomes one JSON string; the same property values give
        /// the same string and so the same digest, and any difference in a value gives a different
        /// string.
        /// </summary>
        public string GenerateMD5()
        {
            // Formatting.None leaves out whitespace, so the text depends only on values.
            // ReferenceLoopHandling.Ignore skips a property that points back to an object already
            // being written, instead of throwing. The other settings keep Newtonsoft's defaults:
            // nulls are written, and numbers use the invariant culture, so the digest does not
            // depend on the machine's locale. Doubles are written in round-trip form, so
            // 0.30000000000000004 and 0.3 produce different text.
            var jsonContent = JsonConvert.SerializeObject(this, Formatting.None,
                new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                });
            // The using declaration disposes the hash object when the method returns.
            using var md5 = MD5.Create();
            // UTF-8 gives non-ASCII characters fixed multi-byte forms; for example, é becomes two
            // bytes. The same text therefore always yields the same bytes.
            var inputBytes = Encoding.UTF8.GetBytes(jsonContent);
            // MD5 always produces 16 bytes, whatever the input length.
            var hashBytes = md5.ComputeHash(inputBytes);
            // Collects two hex characters per hash byte.
            var sb = new StringBuilder();
            foreach (var b in hashBytes)
            {
                // The x2 format writes each byte as two lowercase hex digits with a leading zero:
                // 10 becomes "0a" and 255 becomes "ff", so 16 bytes give 32 characters.
                sb.Append(b.ToString("x2"));
            }

            // The same string that RefreshUnionMD5 stores in UnionMD5 and compares ordinally.
            return sb.ToString();
        }

        /// <summary>
        /// Hashing view of one part, filled only by TransformProjectParts. Its lists hold DTO
        /// instances rather than narrowed copies, so every member of a layup rule, every member of
        /// a mask part other than the blanked Model, and the two members kept on each marker all
        /// reach the digest.
        /// </summary>
        public class PartProjectDataMD5
        {
            /// <summary>
            /// Filled from PartDTO.Id but written under the key PartId; renaming it would change
            /// every digest that has parts.
            /// </summary>
            public Guid PartId { get; set; }

            /// <summary>
            /// Nullable; a part without a name writes JSON null.
            /// </summary>
            public string? Name { get; set; }
            /// <summary>
            /// Nullable; a null type writes JSON null, which differs from any enum value.
            /// </summary>
            public ModelType? Type { get; set; }

            /// <summary>
            /// A part's enabled state is hashed, so toggling it changes the digest.
            /// </summary>
            public bool IsEnabled { get; set; }

            /// <summary>
            /// Hashed like IsEnabled; toggling layups alone changes the digest even when LayupRules
            /// stays the same.
            /// </summary>
            public bool IsLayupsEnabled { get; set; }

            /// <summary>
            /// Hashed like IsEnabled; toggling masks alone changes the digest.
            /// </summary>
            public bool IsMasksEnabled { get; set; }

            /// <summary>
            /// Initialized empty, so a default-constructed instance writes [] rather than null.
            /// TransformProjectParts always assigns a sorted list here.
            /// </summary>
            public List<LayupRuleDTO> LayupRules { get; set; } = [];
            /// <summary>
            /// Holds copies whose Model is blanked, sorted by Id.
            /// </summary>
            public List<MaskPartDTO> MaskParts { get; set; } = [];
            /// <summary>
            /// Markers sorted by MarkerType, each with its positions sorted by coordinates and then
            /// by normal.
            /// </summary>
            public List<PartMarkerDataDTO> MarkerDatas { get; set; } = [];
        }

        /// <summary>
        /// Narrowed copy of a plastic: exactly the members TransformPlastics assigns. A member
        /// removed here drops out of every digest, and one added here changes every digest because
        /// it serializes even at its default.
        /// </summary>
        public class PlasticMD5
        {
            /// <summary>
            /// Sort key for PlasticMD5s, and also hashed, so the same plastic under a new Id
            /// changes the digest.
            /// </summary>
            public Guid Id { get; set; }

            /// <summary>
            /// Declared non-nullable but receives PlasticDTO.Name as is; a null name writes JSON
            /// null.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Nullable; a null writes JSON null, which hashes differently from any Guid.
            /// </summary>
            public Guid? ProjectId { get; set; }

            /// <summary>
            /// Copied from the DTO, so changing a plastic's Edition changes the digest.
            /// </summary>
            public Edition Edition { get; set; }

            /// <summary>
            /// Nullable text, hashed verbatim and case-sensitive.
            /// </summary>
            public string? PlasticType { get; set; }

            /// <summary>
            /// Nullable text, hashed verbatim; a trailing space alone changes the digest.
            /// </summary>
            public string? Manufacturer { get; set; }

            /// <summary>
            /// Nullable text, hashed verbatim.
            /// </summary>
            public string? Color { get; set; }

            /// <summary>
            /// A double, written in round-trip form, so 1.75 and 1.7500000000000002 hash
            /// differently.
            /// </summary>
            public double FilamentDiameter { get; set; }

            /// <summary>
            /// A double, hashed alongside the nullable member below, which is written separately.
            /// </summary>
            public double MaxVolumetricSpeed { get; set; }

            /// <summary>
            /// Nullable, unlike the member above; null writes JSON null, so null and 0 hash
            /// differently.
            /// </summary>
            public double? MaxVolumetricSpeedOver { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double ExtrusionMultiplierP { get; set; }

            /// <summary>
            /// An integer, so 200 is written as 200; if this became a double, Newtonsoft would
            /// write 200.0 and every digest would change.
            /// </summary>
            public int TemperaturePrint { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int TemperatureOnFLs { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int TemperatureWait { get; set; }

            /// <summary>
            /// A boolean, written as true or false.
            /// </summary>
            public bool EnablePreheat { get; set; }

            /// <summary>
            /// An integer, hashed whether or not EnablePreheat is set.
            /// </summary>
            public int TemperaturePreheat { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int BedTemperature { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int ChamberTemperature { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int BedTemperatureOnFLs { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double FirstLayersHeight { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int RetractionSpeed { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double RetractionLengthOnTravel { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double RetractionLengthOnToolChange { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double RetractMinimumTravelNoCrossing { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double RetractMinimumTravelOnCrossing { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double CoastAtEndLength { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double WipeNozzleLength { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int ExtrusionSpeedP { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double ExtraLengthP { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double ExtraLengthPOnToolChange { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double ZHopP { get; set; }

            /// <summary>
            /// A boolean; the fan members below are hashed whether it is true or false.
            /// </summary>
            public bool EnablePrintCooling { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double FirstLayersFanHeight { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int FirstLayersFanSpeed { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int RegularFanSpeed { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int MaximumFanSpeed { get; set; }

            /// <summary>
            /// An integer, paired with the nullable member below.
            /// </summary>
            public int LayerTimeForMaxCooling { get; set; }

            /// <summary>
            /// Nullable, unlike the member above; null writes JSON null and differs from 0 in the
            /// digest.
            /// </summary>
            public int? LayerTimeForMaxCoolingOver { get; set; }

            /// <summary>
            /// A boolean, paired with the nullable member below.
            /// </summary>
            public bool EnableSlowDownAtShortPrintTimeLayer { get; set; }

            /// <summary>
            /// Nullable boolean, so it has three distinct JSON forms: true, false and null.
            /// </summary>
            public bool? EnableSlowDownAtShortPrintTimeLayerOver { get; set; }

            /// <summary>
            /// A double, paired with the nullable member below.
            /// </summary>
            public double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; set; }

            /// <summary>
            /// Nullable; null writes JSON null.
            /// </summary>
            public double? MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double Density { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double CostPerSpool { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double SpoolWeight { get; set; }

            /// <summary>
            /// Nullable free text, hashed verbatim, so editing a description alone changes the
            /// digest.
            /// </summary>
            public string? Description { get; set; }
        }

        /// <summary>
        /// Narrowed copy of a composite, holding exactly the members TransformComposites assigns.
        /// Its property order, not the initializer's order, shapes the JSON.
        /// </summary>
        public class CompositeMD5
        {
            /// <summary>
            /// Sort key for CompositeMD5s, and also hashed.
            /// </summary>
            public Guid Id { get; set; }

            /// <summary>
            /// Nullable; null writes JSON null.
            /// </summary>
            public Guid? ProjectId { get; set; }

            /// <summary>
            /// Hashed, so changing the Edition changes the digest.
            /// </summary>
            public Edition Edition { get; set; }

            /// <summary>
            /// Declared non-nullable but copied as is; a null writes JSON null.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Nullable text, hashed verbatim.
            /// </summary>
            public string? FiberName { get; set; }

            /// <summary>
            /// Nullable text, hashed verbatim.
            /// </summary>
            public string? FiberType { get; set; }

            /// <summary>
            /// Nullable text, hashed verbatim.
            /// </summary>
            public string? FiberManufacturer { get; set; }

            /// <summary>
            /// Nullable text, hashed verbatim.
            /// </summary>
            public string? PlasticName { get; set; }

            /// <summary>
            /// Nullable text, hashed verbatim.
            /// </summary>
            public string? PlasticType { get; set; }

            /// <summary>
            /// Nullable text, hashed verbatim.
            /// </summary>
            public string? PlasticManufacturer { get; set; }

            /// <summary>
            /// Nullable text, hashed verbatim.
            /// </summary>
            public string? Color { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double FiberDiameter { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double PlasticDiameter { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double ExtrusionMultiplierP { get; set; }

            /// <summary>
            /// An integer; retyping it to double would change how whole values are written.
            /// </summary>
            public int TemperaturePrint { get; set; }

            /// <summary>
            /// A boolean, written as true or false.
            /// </summary>
            public bool EnablePreheat { get; set; }

            /// <summary>
            /// An integer, hashed whether or not EnablePreheat is set.
            /// </summary>
            public int TemperaturePreheat { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int BedTemperature { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int ChamberTemperature { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int TemperatureWait { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double FirstLayersHeight { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int TemperatureOnFLs { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int BedTemperatureOnFLs { get; set; }

            /// <summary>
            /// A boolean, hashed independently of the fan values below.
            /// </summary>
            public bool EnablePrintCooling { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int RegularFanSpeed { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double FirstLayersFanHeight { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int FirstLayersFanSpeed { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double RetractionLengthOnTravel { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double RetractionLengthOnToolChange { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int ExtrusionSpeedP { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double ExtraLengthP { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double ExtraLengthPOnToolChange { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int RetractionSpeed { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int ExtrusionSpeedF { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double ZHopF { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double ZHopFPauseAdhesion { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double FinishIroningDistance { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double LinearDensity { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double CostPerSpool { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double FiberSpoolLength { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double PrimingLineHeight { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double PlasticDensity { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double PlasticCostPerSpool { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double PlasticSpoolWeight { get; set; }

            /// <summary>
            /// Nullable free text, hashed verbatim.
            /// </summary>
            public string? Description { get; set; }
        }

        /// <summary>
        /// Narrowed copy of an ExtruderPDTO, holding only what TransformExtruderP assigns.
        /// </summary>
        public class ExtruderPMD5
        {
            /// <summary>
            /// Sort key for ExtruderPMD5s, and also hashed.
            /// </summary>
            public Guid Id { get; set; }

            /// <summary>
            /// Nullable; null writes JSON null.
            /// </summary>
            public Guid? ProjectId { get; set; }

            /// <summary>
            /// Non-nullable, so an extruder always writes a printer id.
            /// </summary>
            public Guid PrinterId { get; set; }

            /// <summary>
            /// Declared non-nullable but copied as is; a null writes JSON null.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form, as are the other two offsets.
            /// </summary>
            public double OffsetX { get; set; }

            public double OffsetY { get; set; }

            public double OffsetZ { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double NozzleDiameter { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double HeatupSpeed { get; set; }

            /// <summary>
            /// A boolean; FanIndex below is hashed whether it is true or false.
            /// </summary>
            public bool HasFan { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int FanIndex { get; set; }
        }
        
        /// <summary>
        /// Narrowed copy of an ExtruderCDTO, holding only what TransformExtruderC assigns.
        /// </summary>
        public class ExtruderCMD5
        {
            /// <summary>
            /// Sort key for ExtruderCMD5s, and also hashed.
            /// </summary>
            public Guid Id { get; set; }

            /// <summary>
            /// Nullable; null writes JSON null.
            /// </summary>
            public Guid? ProjectId { get; set; }

            /// <summary>
            /// Non-nullable, so a printer id is always written.
            /// </summary>
            public Guid PrinterId { get; set; }

            /// <summary>
            /// Declared non-nullable but copied as is.
            /// </summary>
            public string Name { get; set; }

            public double OffsetX { get; set; }

            public double OffsetY { get; set; }

            public double OffsetZ { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double CutDistance { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double FiberRestartLength { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double HeatupSpeed { get; set; }

            /// <summary>
            /// An integer, hashed whether or not HasFan is set.
            /// </summary>
            public int FanIndex { get; set; }

            /// <summary>
            /// A boolean, written as true or false.
            /// </summary>
            public bool HasFan { get; set; }

            /// <summary>
            /// Text hashed verbatim, line breaks and whitespace included.
            /// </summary>
            public string CutCode { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double NozzleContactRadius { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double NozzleContactRadiusExtended { get; set; }

            /// <summary>
            /// Nullable; null writes JSON null, which differs from 0 in the digest.
            /// </summary>
            public double? NozzleCDiameter { get; set; }
        }

        /// <summary>
        /// Narrowed copy of a slot: its ids, position Index and Type only.
        /// </summary>
        public class SlotMD5
        {
            /// <summary>
            /// Sort key for SlotMD5s.
            /// </summary>
            public Guid Id { get; set; }

            /// <summary>
            /// Nullable; null writes JSON null.
            /// </summary>
            public Guid? ProjectId { get; set; }

            /// <summary>
            /// Hashed, so moving a slot to another printer changes the digest.
            /// </summary>
            public Guid PrinterId { get; set; }

            /// <summary>
            /// Hashed but not used for sorting; the list is ordered by Id.
            /// </summary>
            public int Index { get; set; }

            /// <summary>
            /// Enum value copied from the DTO; changing it changes the digest.
            /// </summary>
            public SlotType Type { get; set; }
        }

        /// <summary>
        /// Narrowed copy of a printer, holding exactly what TransformPrinters assigns.
        /// </summary>
        public class PrinterMD5
        {
            /// <summary>
            /// Sort key for PrinterMD5s, and also hashed.
            /// </summary>
            public Guid Id { get; set; }
            
            /// <summary>
            /// Nullable; null writes JSON null.
            /// </summary>
            public Guid? ProjectId { get; set; }

            /// <summary>
            /// Declared non-nullable but copied as is.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int TravelSpeedXY { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int TravelSpeedZ { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form, like the other two area sizes.
            /// </summary>
            public double AreaSizeX { get; set; }

            public double AreaSizeY { get; set; }

            public double AreaSizeZ { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form, like the other two home positions.
            /// </summary>
            public double HomeXPosition { get; set; }

            public double HomeYPosition { get; set; }

            public double HomeZPosition { get; set; }

            /// <summary>
            /// A boolean; the chamber index and speed below are hashed whether it is true or false.
            /// </summary>
            public bool HasHeatedChamber { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int HeatedChamberIndex { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double ChamberHeatupSpeed { get; set; }

            /// <summary>
            /// A boolean; TableHeatupSpeed is hashed whether it is true or false.
            /// </summary>
            public bool HasHeatedTable { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double TableHeatupSpeed { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double AdditionalRetract { get; set; }

            /// <summary>
            /// A boolean, written as true or false.
            /// </summary>
            public bool DoUnretractBeforeToolChange { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form.
            /// </summary>
            public double ZLiftOnToolChange { get; set; }
            /// <summary>
            /// A boolean; the acceleration values below are hashed whether it is true or false.
            /// </summary>
            public bool UseAccelerations { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int Inset0Acceleration { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int RegularAcceleration { get; set; }

            /// <summary>
            /// A boolean; the jerk values below are hashed whether it is true or false.
            /// </summary>
            public bool UseJerks { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int Inset0Jerk { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int RegularJerk { get; set; }

            /// <summary>
            /// Enum value copied from the DTO; changing it changes the digest.
            /// </summary>
            public KinematicsType KinematicsType { get; set; }

            /// <summary>
            /// An integer, hashed as written.
            /// </summary>
            public int BlocksBufferSize { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form, as are the per-axis defaults that follow.
            /// </summary>
            public double DefaultAccelerationRetract { get; set; }

            public double DefaultAccelerationX { get; set; }

            public double DefaultAccelerationY { get; set; }

            public double DefaultAccelerationZ { get; set; }

            public double DefaultAccelerationE { get; set; }

            /// <summary>
            /// A double, hashed in round-trip form, as are the other jerk defaults.
            /// </summary>
            public double DefaultJerkX { get; set; }

            public double DefaultJerkY { get; set; }

            public double DefaultJerkZ { get; set; }

            public double DefaultJerkE { get; set; }

            /// <summary>
            /// Enum value copied from the DTO; changing it changes the digest.
            /// </summary>
            public PostprocessorType PostprocessorType { get; set; }

            /// <summary>
            /// A boolean, written as true or false.
            /// </summary>
            public bool UseRelativeExtrusionDistances { get; set; }

            /// <summary>
            /// Nullable G-code text, hashed in full; an added blank line alone changes the digest.
            /// </summary>
            public string? StartGCode { get; set; }

            /// <summary>
            /// Nullable G-code text, hashed in full.
            /// </summary>
            public string? EndGCode { get; set; }

            /// <summary>
            /// Nullable free text, hashed verbatim.
            /// </summary>
            public string? Description { get; set; }

            /// <summary>
            /// Nullable G-code text, hashed in full.
            /// </summary>
            public string? GCodeBeforeExtruderChange { get; set; }

            /// <summary>
            /// Nullable G-code text, hashed in full.
            /// </summary>
            public string? GCodeAfterExtruderChange { get; set; }
        }

        public class ProfileMD5
        {
            public int? HybridSupportMode { get; set; }

            public int? HybridSupportModeOver { get; set; }

            public bool? HybridSupportOnBuildPlateOnly { get; set; }

            public bool? HybridSupportOnBuildPlateOnlyOver { get; set; }

            public int? HybridSupportThresholdAngleDegree { get; set; }

            public int? HybridSupportThresholdAngleDegreeOver { get; set; }

            public bool? HybridSupportCriticalRegionsOnly { get; set; }

            public bool? HybridSupportCriticalRegionsOnlyOver { get; set; }

            public bool? HybridSupportRemoveSmallOverhangs { get; set; }

            public bool? HybridSupportRemoveSmallOverhangsOver { get; set; }

            public double? HybridSupportExpansion { get; set; }

            public double? HybridSupportExpansionOver { get; set; }

            public double? HybridSupportXYDistance { get; set; }

            public double? HybridSupportXYDistanceOver { get; set; }

            public double? HybridSupportTopZDistance { get; set; }

            public double? HybridSupportTopZDistanceOver { get; set; }

            public double? HybridSupportBottomZDistance { get; set; }

            public double? HybridSupportBottomZDistanceOver { get; set; }

            public bool? HybridSupportUseIndependentLayerHeight { get; set; }

            public bool? HybridSupportUseIndependentLayerHeightOver { get; set; }

            public double? HybridSupportMinLayerHeight { get; set; }

            public double? HybridSupportMinLayerHeightOver { get; set; }

            public double? HybridSupportMaxLayerHeight { get; set; }

            public double? HybridSupportMaxLayerHeightOver { get; set; }

            public bool? HybridSupportGenerateTopInterface { get; set; }

            public bool? HybridSupportGenerateTopInterfaceOver { get; set; }

            public int? HybridSupportTopInterfaceLayerCount { get; set; }

            public int? HybridSupportTopInterfaceLayerCountOver { get; set; }

            public bool? HybridSupportGenerateBottomInterface { get; set; }

            public bool? HybridSupportGenerateBottomInterfaceOver { get; set; }

            public int? HybridSupportBottomInterfaceLayerCount { get; set; }

            public int? HybridSupportBottomInterfaceLayerCountOver { get; set; }

            public double? HybridTreeSupportBranchDistance { get; set; }

            public double? HybridTreeSupportBranchDistanceOver { get; set; }

            public double? HybridTreeSupportBranchDiameter { get; set; }

            public double? HybridTreeSupportBranchDiameterOver { get; set; }

            public double? HybridTreeSupportBranchAngle { get; set; }

            public double? HybridTreeSupportBranchAngleOver { get; set; }

            public double? HybridTreeSupportBranchDiameterAngle { get; set; }

            public double? HybridTreeSupportBranchDiameterAngleOver { get; set; }

            public int? HybridTreeSupportBodyInfillType { get; set; }

            public int? HybridTreeSupportBodyInfillTypeOver { get; set; }

            public int? HybridTreeSupportBodyFillDensity { get; set; }

            public int? HybridTreeSupportBodyFillDensityOver { get; set; }

            public double? HybridTreeSupportBodyFillAngle { get; set; }

            public double? HybridTreeSupportBodyFillAngleOver { get; set; }

            public double? HybridTreeSupportBodyFillAngleStep { get; set; }

            public double? HybridTreeSupportBodyFillAngleStepOver { get; set; }

            public int? HybridTreeSupportWallCount { get; set; }

            public int? HybridTreeSupportWallCountOver { get; set; }

            public int? HybridClassicSupportBodyInfillType { get; set; }

            public int? HybridClassicSupportBodyInfillTypeOver { get; set; }

            public double? HybridClassicSupportBasePatternSpacing { get; set; }

            public double? HybridClassicSupportBasePatternSpacingOver { get; set; }

            public double? HybridClassicSupportBaseFillAngle { get; set; }

            public double? HybridClassicSupportBaseFillAngleOver { get; set; }

            public int? HybridClassicSupportWallCount { get; set; }

            public int? HybridClassicSupportWallCountOver { get; set; }

            public int? HybridTreeInterfaceSupportInfillType { get; set; }

            public int? HybridTreeInterfaceSupportInfillTypeOver { get; set; }

            public double? HybridTreeSupportInterfaceFillAngle { get; set; }

            public double? HybridTreeSupportInterfaceFillAngleOver { get; set; }

            public double? HybridTreeSupportInterfaceFillAngleStep { get; set; }

            public double? HybridTreeSupportInterfaceFillAngleStepOver { get; set; }

            public double? HybridTreeSupportTopInterfaceSpacing { get; set; }

            public double? HybridTreeSupportTopInterfaceSpacingOver { get; set; }

            public double? HybridTreeSupportBottomInterfaceSpacing { get; set; }

            public double? HybridTreeSupportBottomInterfaceSpacingOver { get; set; }

            public int? HybridClassicInterfaceSupportInfillType { get; set; }

            public int? HybridClassicInterfaceSupportInfillTypeOver { get; set; }

            public double? HybridClassicSupportTopInterfaceSpacing { get; set; }

            public double? HybridClassicSupportTopInterfaceSpacingOver { get; set; }

            public double? HybridClassicSupportBottomInterfaceSpacing { get; set; }

            public double? HybridClassicSupportBottomInterfaceSpacingOver { get; set; }

            public bool? HybridTreeSupportAutoBrim { get; set; }

            public bool? HybridTreeSupportAutoBrimOver { get; set; }

            public double? HybridTreeSupportBrimWidth { get; set; }

            public double? HybridTreeSupportBrimWidthOver { get; set; }

            public bool? HybridClassicSupportAutoBrim { get; set; }

            public bool? HybridClassicSupportAutoBrimOver { get; set; }

            public double? HybridClassicSupportBrimWidth { get; set; }

            public double? HybridClassicSupportBrimWidthOver { get; set; }
            public int? OrganicTreeSupportBodyInfillType { get; set; }

            public int? OrganicTreeSupportBodyInfillTypeOver { get; set; }

            public int? OrganicTreeSupportBodyFillDensity { get; set; }

            public int? OrganicTreeSupportBodyFillDensityOver { get; set; }

            public double? OrganicTreeSupportBodyFillAngle { get; set; }

            public double? OrganicTreeSupportBodyFillAngleOver { get; set; }

            public double? OrganicTreeSupportBodyFillAngleStep { get; set; }

            public double? OrganicTreeSupportBodyFillAngleStepOver { get; set; }

            public int? OrganicTreeSupportMode { get; set; }

            public int? OrganicTreeSupportModeOver { get; set; }

            public double? OrganicTreeSupportExpansion { get; set; }

            public double? OrganicTreeSupportExpansionOver { get; set; }

            public bool? OrganicTreeSupportAutoBrim { get; set; }

            public bool? OrganicTreeSupportAutoBrimOver { get; set; }

            public double? OrganicTreeSupportBrimWidth { get; set; }

            public double? OrganicTreeSupportBrimWidthOver { get; set; }

            public Guid Id { get; set; }

            public Guid? ProjectId { get; set; }

            public Edition Edition { get; set; }

            public string Name { get; set; }

            public bool IsUniversal { get; set; }

            public bool ProfileEnable { get; set; }

            public bool GenerateBrim { get; set; }

            public bool GenerateBrimInHoles { get; set; }

            public double BrimEWCoeff { get; set; }

            public double BrimEWMM { get; set; }

            public double BrimExtrusionMultP { get; set; }

            public int BrimLoops { get; set; }

            public double BrimDistanceToPart { get; set; }

            public double InfillFCellularEW { get; set; }

            public double InfillFCellularEWMM { get; set; }

            public double InfillFCellularExtrusionFPercent { get; set; }

            public double InfillFCellularSpeedCoeff { get; set; }

            public double InfillFCellularMinSegmentLength { get; set; }

            public double InfillFCellularExtendIntoPerimeters { get; set; }

            public double InfillPCellularExtrusionMultP { get; set; }

            public double InfillPCellularEWCoeff { get; set; }

            public double InfillPCellularEWMM { get; set; }

            public InfillType InfillPCellularFillType { get; set; }

            public int InfillPCellularFillDensity { get; set; }

            public double InfillPCellularFillAngle { get; set; }

            public double InfillPCellularFillAngleStep { get; set; }

            public int InfillPCellularSpeed { get; set; }

            public double Inset0ExtrusionMultP { get; set; }

            public double Inset0EWCoeff { get; set; }

            public double Inset0EWMM { get; set; }

            public int Inset0Count { get; set; }

            public int Inset0Speed { get; set; }

            public double OuterContourExpansion { get; set; }

            public double HolesExpansion { get; set; }

            public double FLExtrusionMultP { get; set; }

            public double FlewCoeff { get; set; }

            public double PlasticFLEWMM { get; set; }

            public double FLThickness { get; set; }

            public int FLSpeed { get; set; }

            public bool GenerateSupportTopInterface { get; set; }

            public bool GenerateSupportBottomInterface { get; set; }

            public int SupportTopInterfaceLayerCount { get; set; }

            public int SupportBottomInterfaceLayerCount { get; set; }

            public double SupportInterfaceExtrusionMultrP { get; set; }

            public int SupportInterfaceShellLoopsCount { get; set; }

            public double SupportInterfaceEWCoeff { get; set; }

            public double SupportInterfaceEWMM { get; set; }

            public int SupportInterfaceFillDensity { get; set; }

            public int SupportInterfaceSpeed { get; set; }

            public TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; set; }

            public double MacroLayerHeight { get; set; }

            public int Inset0RatioToMacro { get; set; }

            public int InsetXPRatioToMacro { get; set; }

            public int InfillRatioToMacro { get; set; }

            public int SupportThickRatioToMacro { get; set; }

            public bool DoZHop { get; set; }

            public bool DoAvoidCrossingPerimeters { get; set; }

            public double AvoidCrossingInnerOffsetCoeff { get; set; }

            public double AvoidCrossingOuterOffsetCoeff { get; set; }

            public bool DoRetractOnlyWhenCrossingPerimeters { get; set; }

            public bool DoRetractOnLayerChange { get; set; }

            public bool DoCoastAtEnd { get; set; }

            public bool DoWipeNozzle { get; set; }

            public double InfillExtensionIntoPerimeters { get; set; }

            public int MinLayerTimeForSlowing { get; set; }

            public double TrimGapRatio { get; set; }

            public string? StartGcode { get; set; }

            public string? EndGCode { get; set; }

            public string? Description { get; set; }

            public bool GenerateOverhangInsets { get; set; }

            public double OverhangInsetPFlowMultiplier { get; set; }

            public int OverhangInsetPSpeed { get; set; }

            public bool GenerateOverhangInfill { get; set; }

            public int OverhangInfillTemperatureShift { get; set; }

            public double OverhangInfillPExtrusionMult { get; set; }

            public int OverhangInfillPSpeed { get; set; }

            public int OverhangInfillPFanSpeed { get; set; }

            public bool OverhangInfillPOverrideFanSpeed { get; set; }

            public double InsetXPExtrusionMultP { get; set; }

            public double InsetXPEWCoeff { get; set; }

            public double InsetXPEWMM { get; set; }

            public int InsetXPCount { get; set; }

            public int InsetXPSpeed { get; set; }

            public bool FiberDoZHopAfterCut { get; set; }

            public FiberPrintOrder FiberPrintOrder { get; set; }

            public int FiberStartMaxSpeed { get; set; }

            public int FiberStartMinSpeed { get; set; }

            public int FiberStartMinLimitSpeed { get; set; }

            public int FiberNormalMaxSpeed { get; set; }

            public int FiberNormalMinSpeed { get; set; }

            public int FiberNormalMinLimitSpeed { get; set; }

            public int FiberFinishMaxSpeed { get; set; }

            public int FiberFinishMinSpeed { get; set; }

            public int FiberFinishMinLimitSpeed { get; set; }

            public bool OverrideCorrectionSegmentSpeed { get; set; }

            public double CorrectionMoveSpeed { get; set; }

            public double CorrectionMoveFiberFeedrate { get; set; }

            public double FiberMinRadius { get; set; }

            public double FiberMaxArcSegmentLength { get; set; }

            public double FiberStartLength { get; set; }

            public double FiberSlowLength { get; set; }

            public double FiberTensionLength { get; set; }

            public double FiberTensionFeedrate { get; set; }

            public double FiberTensionReleaseFraction { get; set; }

            public double FiberAfterCutExtrusionMultP { get; set; }

            public double FiberFLExtrusionMultP { get; set; }

            public double FiberFLEWMM { get; set; }

            public double FiberFLThicknessMM { get; set; }

            public double FiberFLSpeedCoeff { get; set; }

            public bool GenerateFiberInfill { get; set; }

            public FiberInfillType InfillFType { get; set; }

            public int InfillFRhombicFillDensity { get; set; }

            public int InfillFRhombicFirstRibAngle { get; set; }

            public int InfillFRhombicSecondRibAngle { get; set; }

            public int InfillFAnisogridFillDensity { get; set; }

            public int InfillFAnisogridFillAngle { get; set; }

            public int InfillFAnisogridRibsAngle { get; set; }

            public int InfillFIsogridFillDensity { get; set; }

            public int InfillFIsogridFillAngle { get; set; }

            public int InfillFTetragridFillDensity { get; set; }

            public int InfillFTetragridFillAngle { get; set; }

            public int InfillFTetragridRibsAngle { get; set; }

            public int InfillFTetragridSideAngle { get; set; }

            public string? InfillFSolidAngleList { get; set; }

            public AnisogridRibPlacement InfillFAnisogridRibPlacement { get; set; }

            public bool GenerateFiberPerimeters { get; set; }

            public int InsetFOuterCount { get; set; }

            public int InsetFInnerCount { get; set; }

            public int InsetXPOuterWithFiberCount { get; set; }

            public int InsetXPInnerWithFiberCount { get; set; }

            public double InsetXFEW { get; set; }

            public double InsetXFEWMM { get; set; }

            public double InsetXFExtrusionFPercent { get; set; }

            public double InsetXFSpeedCoeff { get; set; }

            public double MinimumPerimeterLength { get; set; }

            public bool GenerateSkirt { get; set; }

            public double SkirtExtrusionMultP { get; set; }

            public double SkirtDistance { get; set; }

            public int SkirtLoops { get; set; }

            public double InfillFSolidEW { get; set; }

            public double InfillFSolidExtrusionFPercent { get; set; }

            public double InfillFSolidSpeedCoeff { get; set; }

            public double InfillFSolidMinSegmentLength { get; set; }

            public double InfillFSolidExtendIntoPerimeters { get; set; }

            public int InfillPSolidBottomTopLayerCount { get; set; }

            public double InfillPSolidEWMM { get; set; }

            public bool InfillPSolidDoThinLayersOnTop { get; set; }

            public SolidInfillType TopMostSkinInfillPattern { get; set; }

            public double TopMostSkinExtrusionMultP { get; set; }

            public double TopMostSkinEWCoeff { get; set; }

            public double TopMostSkinEWMM { get; set; }

            public int TopMostSkinSpeed { get; set; }

            public double TopMostSkinInfillAngle { get; set; }

            public double TopMostSkinInfillExtendIntoPerimeterRatio { get; set; }

            public SolidInfillType TopIntermediateSkinInfillPattern { get; set; }

            public double TopIntermediateSkinExtrusionMultP { get; set; }

            public double TopIntermediateSkinEWCoeff { get; set; }

            public double TopIntermediateSkinEWMM { get; set; }

            public int TopIntermediateSkinSpeed { get; set; }

            public double TopIntermediateSkinInfillAngle { get; set; }

            public double TopIntermediateSkinInfillAngleStep { get; set; }

            public double TopIntermediateSkinInfillExtendIntoPerimeterRatio { get; set; }

            public SolidInfillType BottomSkinInfillPattern { get; set; }

            public double BottomSkinExtrusionMultP { get; set; }

            public double BottomSkinEWCoeff { get; set; }

            public double BottomSkinEWMM { get; set; }

            public int BottomSkinSpeed { get; set; }

            public double BottomSkinInfillAngle { get; set; }

            public double BottomSkinInfillAngleStep { get; set; }

            public double BottomSkinInfillExtendIntoPerimeterRatio { get; set; }

            public double NozzleContactRadius { get; set; }

            public double NozzleContactRadiusExtended { get; set; }

            public SolidInfillType BottomMostSkinInfillPattern { get; set; }

            public double BottomMostSkinExtrusionMultP { get; set; }

            public double BottomMostSkinEWCoeff { get; set; }

            public double BottomMostSkinEWMM { get; set; }

            public int BottomMostSkinSpeed { get; set; }

            public double BottomMostSkinInfillAngle { get; set; }

            public double BottomMostSkinInfillExtendIntoPerimeterRatio { get; set; }

            public SolidInfillType BottomIntermediateSkinInfillPattern { get; set; }

            public double BottomIntermediateSkinExtrusionMultP { get; set; }

            public double BottomIntermediateSkinEWCoeff { get; set; }

            public double BottomIntermediateSkinEWMM { get; set; }

            public int BottomIntermediateSkinSpeed { get; set; }

            public double BottomIntermediateSkinInfillAngle { get; set; }

            public double BottomIntermediateSkinInfillAngleStep { get; set; }

            public double BottomIntermediateSkinInfillExtendIntoPerimeterRatio { get; set; }

            public SolidInfillType BridgeInfillPattern { get; set; }

            public double BridgeExtrusionMultP { get; set; }

            public double BridgeEWCoeff { get; set; }

            public double BridgeEWMM { get; set; }

            public int BridgeSpeed { get; set; }

            public double BridgeInfillAngle { get; set; }

            public double BridgeInfillExtendIntoPerimeterRatio { get; set; }

            public SolidInfillType OverhangInfillPattern { get; set; }

            public double OverhangExtrusionMultP { get; set; }

            public double OverhangEWCoeff { get; set; }

            public double OverhangEWMM { get; set; }

            public int OverhangSpeed { get; set; }

            public int Percent10OverhangSpeed { get; set; }

            public int Percent25OverhangSpeed { get; set; }

            public int Percent50OverhangSpeed { get; set; }

            public int Percent75OverhangSpeed { get; set; }

            public int Percent100OverhangSpeed { get; set; }

            public bool EnableSlowDownAtOverhang { get; set; }

            public bool EnableSlowDownAtPredictedWallCurl { get; set; }

            public bool EnableWallSpeedSmoothing { get; set; }

            public double WallSpeedSmoothingCoefficient { get; set; }

            public double OverhangInfillAngle { get; set; }

            public double OverhangInfillExtendIntoPerimeterRatio { get; set; }

            public SolidInfillType ReplaceFiberPlasticSolidInfillPattern { get; set; }

            public double ReplaceFiberPlasticSolidExtrusionMultP { get; set; }

            public double ReplaceFiberPlasticSolidEWCoeff { get; set; }

            public double ReplaceFiberPlasticSolidEWMM { get; set; }

            public int ReplaceFiberPlasticSolidSpeed { get; set; }

            public double ReplaceFiberPlasticSolidInfillAngle { get; set; }

            public double ReplaceFiberPlasticSolidInfillAngleStep { get; set; }

            public double ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio { get; set; }
            
            public bool TopUseMicroInfill { get; set; }

            public bool PutFiberSeamOnLongestEdgeEnd { get; set; }

            public bool GapFillEnabled { get; set; }

            public double GapFillFlowRatio { get; set; }

            public double GapFillWidthTransitionTolerance { get; set; }

            public double GapFillMinLength { get; set; }

            public int GapFillSpeed { get; set; }

            public double WallTransitioningThresholdAngle { get; set; }

            public double WallTransitioningFilterMargin { get; set; }

            public double WallTransitionLength { get; set; }

            public int WallDistributionCount { get; set; }

            public double MinimumWallWidth { get; set; }

            public double MinimumFeatureSize { get; set; }

            public bool UseClassicWallGenerator { get; set; }

            public MicroInfillType InfillPMicroFillPattern { get; set; }

            public double InfillPMicroExtrusionMultP { get; set; }

            public double InfillPMicroEWMM { get; set; }

            public int InfillPMicroSpeed { get; set; }

            public double InfillPMicroFillAngle { get; set; }

            public double InfillPMicroFillAngleStep { get; set; }

            public double InfillPMicroInfillExtendIntoPerimeterRatio { get; set; }

            public bool GenerateSupport { get; set; }

            public double SupportExtrusionMultP { get; set; }

            public double SupportEWCoeff { get; set; }

            public double SupportEWMM { get; set; }

            public SupportInfillType SupportFillType { get; set; }

            public double SupportFillDensity { get; set; }

            public double ClassicSupportBaseFillAngle { get; set; }

            public int SupportShellLoopsCount { get; set; }

            public int SupportSpeed { get; set; }

            public bool SupportDoAirgaps { get; set; }

            public int SupportAirGapTop { get; set; }

            public double SupportAirGapBottom { get; set; }

            public double ClassicSupportXYDistance { get; set; }

            public double ClassicSupportExpansion { get; set; }

            public double SelfSupportDistanceCoeff { get; set; }

            public bool GenerateInternalSupport { get; set; }

            public bool GenerateWipeTower { get; set; }

            public double WipeTowerPosX { get; set; }

            public double WipeTowerPosY { get; set; }

            public double WipeTowerWidth { get; set; }

            public double WipeTowerLength { get; set; }

            public int WipeTowerLoopsCount { get; set; }

            public int WipeTowerBrimLoopsCount { get; set; }

            public int InfillSTopLayerCount { get; set; }

            public int InfillSBottomLayerCount { get; set; }

            public int? CurrentTreeSupportStyle { get; set; }

            public int? CurrentSupportType { get; set; }

            public int? CurrentNormalSupportStyle { get; set; }

            public int? TreeSupportThresholdAngle { get; set; }
            public double? TreeSupportBranchDistance { get; set; }
            public double? TreeSupportBranchDiameter { get; set; }
            public double? TreeSupportBranchAngle { get; set; }
            public double? TreeSupportBranchDiameterAngle { get; set; }

            public bool TreeSupportAutoBrim { get; set; }

            public double TreeSupportBrimWidth { get; set; }

            public double ClassicSupportBrimWidth { get; set; }
            public bool ClassicSupportAutoBrim { get; set; }

            public double TreeSupportTopZDistance { get; set; }

            public double TreeSupportBottomZDistance { get; set; }

            public bool TreeSupportUseIndependentLayerHeight { get; set; }

            public double TreeSupportMinLayerHeight { get; set; }

            public double TreeSupportMaxLayerHeight { get; set; }

            public double TreeSupportInterfaceFillAngle { get; set; }

            public double TreeSupportInterfaceFillAngleStep { get; set; }

            public int TreeSupportBodyInfillType { get; set; }

            public int TreeSupportHybridNormalFillType { get; set; }

            public int TreeSupportBodyFillDensity { get; set; }

            public double TreeSupportBodyFillAngle { get; set; }

            public double TreeSupportBodyFillAngleStep { get; set; }

            public int TreeSupportWallCount { get; set; }

            public int TreeSupportMode { get; set; }

            public bool TreeSupportCriticalRegionsOnly { get; set; }

            public bool TreeSupportRemoveSmallOverhangs { get; set; }

            public double OrganicTreeSupportBranchAngle { get; set; }

            public double OrganicTreeSupportPreferredBranchAngle { get; set; }

            public double OrganicTreeSupportBranchDistance { get; set; }

            public double OrganicTreeSupportBranchDiameter { get; set; }

            public double OrganicTreeSupportTipDiameter { get; set; }

            public int OrganicTreeSupportTopDensity { get; set; }

            public double PlasticExtrusionCompensationRatio { get; set; }

            public double FiberExtrusionCompensationRatio { get; set; }

            public int? WipeTowerPrintSpeed { get; set; }
        }

        /// <summary>
        /// Narrowed copy of a profile-material link: ids only, as assigned by
        /// TransformProfileMaterials.
        /// </summary>
        public class ProfileMaterialMD5
        {
            /// <summary>
            /// Sort key for ProfileMaterialMD5s, and also hashed.
            /// </summary>
            public Guid Id { get; set; }

            /// <summary>
            /// Nullable; null writes JSON null.
            /// </summary>
            public Guid? ProjectId { get; set; }

            /// <summary>
            /// Non-nullable, so every link writes a group id.
            /// </summary>
            public Guid ProfileGroupId { get; set; }

            /// <summary>
            /// Nullable; a link may carry a composite, a plastic or neither, and each combination
            /// hashes differently.
            /// </summary>
            public Guid? CompositeId { get; set; }

            /// <summary>
            /// Nullable; null writes JSON null, which differs from any Guid.
            /// </summary>
            public Guid? PlasticId { get; set; }
        }
    }
}
