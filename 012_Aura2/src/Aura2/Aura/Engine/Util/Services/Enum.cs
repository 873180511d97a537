/*
 * Lists the states a generation run can be in and the codes for each pipeline stage it reports.
 * GenerationStageCode uses explicit numbers. Code 0 is unknown, 1 to 80 and 85 are working stages,
 * and 81 to 84 repeat the end states of GenerationState as codes.
 */
namespace Aura2.Aura.Engine.Util.Services;

/// <summary>
/// Members are numbered implicitly from 0, so a default GenerationState is Idle.
/// </summary>
public enum GenerationState
{
    Idle,
    Running,
    Cancelling,
    Cancelled,
    Failed,
    Completed,
}

/// <summary>
/// Every value is fixed explicitly, so inserting a member shifts none of the others. A new stage
/// needs an unused number, 86 or above with the current set.
/// </summary>
public enum GenerationStageCode
{
    Unknown = 0,

    Started = 1,
    GeneratingThumbnail = 2,
    SerializingProjectData = 3,
    LoadingUserContext = 4,
    PreparingSliceInputs = 5,
    DecodingSliceMeshes = 6,
    SlicingModels = 7,
    BuildingLayerContours = 8,
    FinalizingLayerContours = 9,
    MaterializingModelLayers = 10,
    CollectingLayerContours = 11,
    GeneratingOuterWalls = 12,
    PreparingAdaptiveWallOutline = 13,
    BuildingAdaptiveWallTopology = 14,
    GeneratingAdaptiveWallPaths = 15,
    StitchingAdaptiveWallPaths = 16,
    SimplifyingAdaptiveWallPaths = 17,
    FinalizingAdaptiveWallCoverage = 18,
    PreparingToolpathAreas = 19,
    ClassifyingExternalSurfaces = 20,
    MappingSurfaceOwnership = 21,
    ClassifyingMacroSolidOwnership = 22,
    ClassifyingToolpathAreas = 23,
    GeneratingInnerWalls = 24,
    GeneratingInnerWallsFirstPass = 25,
    GeneratingInnerWallsSecondPass = 26,
    TransferringPerimetersToMicroLayers = 27,
    GeneratingFiberPerimeters = 28,
    ResolvingFiberSolidOwnership = 29,
    ResolvingSolidOwnership = 30,
    FinalizingSolidOwnership = 31,
    PreparingMacroSolidOwnership = 32,
    DistributingMacroSolidOwnership = 33,
    PreparingLayerSolidDomains = 34,
    ExcludingSolidFromMacroResiduals = 35,
    ResolvingLayerSolidOwnership = 36,
    MergingInnerWalls = 37,
    ProcessingNarrowGaps = 38,
    GeneratingTopSurface = 39,
    GeneratingTopSolid = 40,
    GeneratingBridge = 41,
    GeneratingBottomSurface = 42,
    GeneratingBottomSolid = 43,
    GeneratingOverhang = 44,
    GeneratingOrdinarySolid = 45,
    GeneratingMicroInfill = 46,
    GeneratingSparseAndFiberInfill = 47,
    PreparingSparseInfillAreas = 48,
    PropagatingMacroInfillToMicroLayers = 49,
    RecordingFinalLayerCoverage = 50,
    MaterializingPrintLayers = 51,
    ClassifyingSupportAreas = 52,
    PreparingClassicSupportLayers = 53,
    GeneratingClassicSupportContacts = 54,
    PropagatingClassicSupport = 55,
    PlanningClassicSupportLayers = 56,
    TrimmingClassicSupportLayers = 57,
    FinalizingClassicSupportAreas = 58,
    PrecalculatingOrganicTreeVolumes = 59,
    GeneratingOrganicTreeInitialAreas = 60,
    GrowingOrganicTreeBranches = 61,
    SmoothingOrganicTreeBranches = 62,
    SlicingOrganicTreeBranches = 63,
    DetectingTreeOverhangs = 64,
    GeneratingTreeContacts = 65,
    DroppingTreeNodes = 66,
    SmoothingTreeNodes = 67,
    BuildingTreeLayerAreas = 68,
    FinalizingTreeLayerAreas = 69,
    ResolvingSupportOwnership = 70,
    ProcessingSupportLayers = 71,
    GeneratingSupportPaths = 72,
    GeneratingFirstLayerPaths = 73,
    ModelToolpathsCompleted = 74,
    PreparingBlocks = 75,
    AnalyzingCurledPerimeters = 76,
    GeneratingBlocks = 77,
    BlocksCompleted = 78,
    GeneratingCode = 79,
    MarkingOverhangWalls = 80,

    /// <summary>
    /// These four share names with GenerationState members but not values: Cancelling is 2 there
    /// and 81 here, so casting one enum to the other does not map these states.
    /// </summary>
    Cancelling = 81,
    Cancelled = 82,
    Failed = 83,
    Completed = 84,

    /// <summary>
    /// This working stage is numbered after the end codes, so a check such as code &gt;= Cancelling
    /// would also match it.
    /// </summary>
    GeneratingSparseInfill = 85,
}
