/*
 * Declares the asynchronous callbacks an implementer has to provide in order to be told about
 * settings changes. New objects arrive as whole DTOs, either one at a time or wrapped in a
 * collection type. Deletions arrive as identifiers. Edits arrive either as a whole DTO or as one
 * property per call. Every method returns a plain Task and passes nothing back, so data flows only
 * into the implementer. The interface holds no state and enforces no order between create, update
 * and delete calls.
 */
using Aura.API.Contract;

using Aura.Models.DTO.Settings;

using Aura.Monolith.API.Contract.Responses.Project;

using Aura.Util.Hubs;

using System;
using System.Threading.Tasks;

namespace Aura.Monolith.API.Contract.HubClient;

/// <summary>
/// Adding, removing or renaming a member here breaks every class that implements the interface. C#
/// requires each implementer to supply all members with matching names, parameter types and return
/// type. No member has a default body, so there is no fallback behaviour. The base IHubClient adds
/// whatever members it declares on top of these.
/// </summary>
public interface ISettingsHubClient : IHubClient
{
    #region Create Batch 1
    /// <summary>
    /// Project creation is the only create callback whose payload type does not carry the DTO
    /// suffix. It also belongs to the only entity whose delete takes a plain Guid.
    /// </summary>
    Task ReceiveCreateProject(OpenProjectResponse project);
    /// <summary>
    /// A single-object create callback receives the complete new object as its only argument.
    /// Unlike the delete and per-property callbacks, no separate ScopedId is passed alongside it.
    /// </summary>
    Task ReceiveCreatePlastic(PlasticDTO plastic);
    Task ReceiveCreateExtruderC(ExtruderCDTO extruderC);
    /// <summary>
    /// The plural create callbacks take a dedicated collection type, here ExtruderCDTOs, rather
    /// than a List. The plural delete callbacks take List&lt;ScopedId&gt; instead. Changing either
    /// shape changes the contract for every implementer.
    /// </summary>
    Task ReceiveCreateExtruderCs(ExtruderCDTOs extruderCs);
    Task ReceiveCreateExtruderP(ExtruderPDTO extruderP);
    /// <summary>
    /// ExtruderC, ExtruderP, Slot and PM each have both a singular and a plural create callback.
    /// The interface does not say which one a given creation comes through, so an implementer must
    /// handle both.
    /// </summary>
    Task ReceiveCreateExtruderPs(ExtruderPDTOs extruderPs);
    #endregion

    #region Create Batch 2
    /// <summary>
    /// The second create region follows the same pattern as the first. Region directives have no
    /// effect on the compiled contract, so members can move between regions without changing it.
    /// </summary>
    Task ReceiveCreateComposite(CompositeDTO composite);
    Task ReceiveCreatePrinter(PrinterDTO printer);
    Task ReceiveCreateSlot(SlotDTO slot);
    /// <summary>
    /// Composite, Printer and Profile have only a single-object create callback. Slot has a wrapper
    /// type for several slots at once.
    /// </summary>
    Task ReceiveCreateSlots(SlotDTOs slots);
    Task ReceiveCreateProfile(ProfileDTO profile);
    Task ReceiveCreatePM(ProfileMaterialDTO profileMaterial);     // ProfileMaterial
    Task ReceiveCreatePMs(ProfileMaterialDTOs profileMaterials);  // ProfileMaterials
    #endregion

    #region Delete
    /// <summary>
    /// Projects are the only entity deleted by a plain Guid. Every other delete takes a ScopedId or
    /// a list of them, so project identifiers and the other ids are not interchangeable at this
    /// boundary.
    /// </summary>
    Task ReceiveDeleteProject(Guid id);
    /// <summary>
    /// Only the identifier of the removed object is passed, never a DTO. Anything the implementer
    /// needs about that object must come from what it received earlier through create or update
    /// calls.
    /// </summary>
    Task ReceiveDeletePlastic(ScopedId id);
    Task ReceiveDeleteExtruderC(ScopedId id);
    /// <summary>
    /// The list type is written with its full namespace because the file has no using directive for
    /// System.Collections.Generic. Plural delete names put the s before the suffix (ExtrudersC),
    /// while the create side uses ExtruderCs, so each spelling must be matched exactly. By type, an
    /// empty list or one with repeated ids is a valid argument.
    /// </summary>
    Task ReceiveDeleteExtrudersC(System.Collections.Generic.List<ScopedId> ids);
    Task ReceiveDeleteExtruderP(ScopedId id);
    Task ReceiveDeleteExtrudersP(System.Collections.Generic.List<ScopedId> ids);
    Task ReceiveDeleteComposite(ScopedId id);
    Task ReceiveDeletePrinter(ScopedId id);
    Task ReceiveDeleteProfile(ScopedId id);
    Task ReceiveDeleteSlot(ScopedId id);
    /// <summary>
    /// Slots and PMs use the same List&lt;ScopedId&gt; shape for bulk removal as the extruder
    /// deletes. One routine that walks a List&lt;ScopedId&gt; can therefore serve all four plural
    /// deletes.
    /// </summary>
    Task ReceiveDeleteSlots(System.Collections.Generic.List<ScopedId> ids);
    Task ReceiveDeletePM(ScopedId id); // ProfileMaterial
    Task ReceiveDeletePMs(System.Collections.Generic.List<ScopedId> ids); // ProfileMaterial
    #endregion

    #region Update Aggregate
    /// <summary>
    /// Each whole-object update takes the same DTO type as the matching create callback. An
    /// implementer can reuse one mapping routine for both paths. The per-property callbacks further
    /// down carry a single field instead.
    /// </summary>
    Task ReceiveUpdatePlastic(PlasticDTO plastic);
    Task ReceiveUpdateComposite(CompositeDTO composite);
    Task ReceiveUpdateExtruderP(ExtruderPDTO extruderP);
    Task ReceiveUpdateExtruderC(ExtruderCDTO extruderC);
    Task ReceiveUpdatePrinter(PrinterDTO printer);
    /// <summary>
    /// ReceiveUpdateProfile and ReceiveUpdateProfileSetup take the same ProfileDTO type, so the
    /// payload alone cannot tell them apart. The implementer learns which kind of update it
    /// received only from which method was called.
    /// </summary>
    Task ReceiveUpdateProfile(ProfileDTO profile);
    Task ReceiveUpdateProfileSetup(ProfileDTO profile);

    /// <summary>
    /// Slot has this whole-object update plus two per-property callbacks at the end of the
    /// interface.
    /// </summary>
    Task ReceiveUpdateSlot(SlotDTO slot);
    #endregion

    #region UpdateProperty Plastic
    /// <summary>
    /// Per-property callbacks share one shape: the ScopedId of the target, a non-nullable base
    /// value, and an override of the same type that may be null. For example, (id, "PLA", null)
    /// carries a base and no override, while (id, "PLA", "X") carries both. The signature only
    /// transports the two values and does not merge them.
    /// </summary>
    Task ReceiveUpdatePlasticName(ScopedId id, string @base, string? @override);
    Task ReceiveUpdatePlasticPlasticType(ScopedId id, string @base, string? @override);
    Task ReceiveUpdatePlasticManufacturer(ScopedId id, string @base, string? @override);
    Task ReceiveUpdatePlasticColor(ScopedId id, string @base, string? @override);
    /// <summary>
    /// Each numeric property is typed as either double or int, and that type limits what can
    /// arrive. A diameter such as 1.75 passes intact here, while an int member such as
    /// TemperaturePrint only ever carries whole numbers.
    /// </summary>
    Task ReceiveUpdatePlasticFilamentDiameter(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticExtrusionMultiplierP(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticTemperaturePrint(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePlasticTemperatureOnFLs(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePlasticTemperatureWait(ScopedId id, int @base, int? @override);
    /// <summary>
    /// Boolean properties also have a nullable override. Each call can therefore carry one of three
    /// override states: true, false or null.
    /// </summary>
    Task ReceiveUpdatePlasticEnablePreheat(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdatePlasticTemperaturePreheat(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePlasticBedTemperature(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePlasticChamberTemperature(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePlasticBedTemperatureOnFLs(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePlasticFirstLayersHeight(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticRetractionSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePlasticRetractionLengthOnTravel(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticRetractionLengthOnToolChange(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticRetractMinimumTravelNoCrossing(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticRetractMinimumTravelOnCrossing(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticCoastAtEndLength(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticWipeNozzleLength(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticExtrusionSpeedP(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePlasticExtraLengthP(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticExtraLengthPOnToolChange(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticZhopP(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticEnablePrintCooling(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdatePlasticFirstLayersFanHeight(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticFirstLayersFanSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePlasticRegularFanSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePlasticMaximumFanSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePlasticLayerTimeForMaxCooling(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePlasticMaxVolumetricSpeed(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticEnableSlowDownAtShortPrintTimeLayer(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdatePlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayer(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticDensity(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticCostPerSpool(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticSpoolWeight(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePlasticDescription(ScopedId id, string @base, string? @override);
    /// <summary>
    /// The Version callbacks are the only per-property members without an override parameter.
    /// Plastic, Composite, Printer and Profile each have one, and each passes only an int base.
    /// </summary>
    Task ReceiveUpdatePlasticVersion(ScopedId id, int @base);
    #endregion

    #region UpdateProperty ExtruderC
    /// <summary>
    /// ExtruderC properties use the same ScopedId, base and override shape as Plastic. The ScopedId
    /// type does not say what kind of object it names, so only the method name tells the
    /// implementer which entity the id belongs to.
    /// </summary>
    Task ReceiveUpdateExtruderCName(ScopedId id, string @base, string? @override);
    Task ReceiveUpdateExtruderCOffsetX(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateExtruderCOffsetY(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateExtruderCOffsetZ(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateExtruderCCutDistance(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateExtruderCFiberRestartLength(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateExtruderCHeatupSpeed(ScopedId id, double @base, double? @override);
    /// <summary>
    /// FanIndex and HasFan arrive as separate calls. An implementer tracking both sees them change
    /// one at a time and may hold the new value of one while the other is still the old value.
    /// </summary>
    Task ReceiveUpdateExtruderCFanIndex(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateExtruderCHasFan(ScopedId id, bool @base, bool? @override);
    /// <summary>
    /// CutCode is a string property. Its base is declared non-nullable and its override nullable,
    /// as for every string member here.
    /// </summary>
    Task ReceiveUpdateExtruderCCutCode(ScopedId id, string @base, string? @override);
    Task ReceiveUpdateExtruderCNozzleContactRadius(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateExtruderCNozzleContactRadiusExtended(ScopedId id, double @base, double? @override);
    #endregion

    #region UpdateProperty ExtruderP
    /// <summary>
    /// ExtruderP shares the offset, heat-up and fan members with ExtruderC, adds NozzleDiameter,
    /// and has no cut or fiber-restart members. Same-named properties such as OffsetX still have
    /// separate callbacks for each extruder kind, so each needs its own implementing method.
    /// </summary>
    Task ReceiveUpdateExtruderPName(ScopedId id, string @base, string? @override);
    Task ReceiveUpdateExtruderPOffsetX(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateExtruderPOffsetY(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateExtruderPOffsetZ(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateExtruderPNozzleDiameter(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateExtruderPHeatupSpeed(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateExtruderPHasFan(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateExtruderPFanIndex(ScopedId id, int @base, int? @override);
    #endregion

    #region UpdateProperty Composite
    /// <summary>
    /// Composite callbacks name their first parameter compositeId instead of id. This does not
    /// change parameter types, but callers that pass named arguments through this interface must
    /// use compositeId for these members.
    /// </summary>
    Task ReceiveUpdateCompositeName(ScopedId compositeId, string @base, string? @override);
    Task ReceiveUpdateCompositeFiberName(ScopedId compositeId, string @base, string? @override);
    Task ReceiveUpdateCompositeFiberType(ScopedId compositeId, string @base, string? @override);
    Task ReceiveUpdateCompositeFiberManufacturer(ScopedId compositeId, string @base, string? @override);
    Task ReceiveUpdateCompositePlasticName(ScopedId compositeId, string @base, string? @override);
    Task ReceiveUpdateCompositePlasticType(ScopedId compositeId, string @base, string? @override);
    Task ReceiveUpdateCompositePlasticManufacturer(ScopedId compositeId, string @base, string? @override);
    Task ReceiveUpdateCompositeColor(ScopedId compositeId, string @base, string? @override);
    /// <summary>
    /// Composite carries separate fiber and plastic diameters, each a double with its own callback,
    /// so a change to one arrives without the other.
    /// </summary>
    Task ReceiveUpdateCompositeFiberDiameter(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositePlasticDiameter(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeExtrusionMultiplierP(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeTemperaturePrint(ScopedId compositeId, int @base, int? @override);
    Task ReceiveUpdateCompositeEnablePreheat(ScopedId compositeId, bool @base, bool? @override);
    Task ReceiveUpdateCompositeTemperaturePreheat(ScopedId compositeId, int @base, int? @override);
    Task ReceiveUpdateCompositeBedTemperature(ScopedId compositeId, int @base, int? @override);
    Task ReceiveUpdateCompositeChamberTemperature(ScopedId compositeId, int @base, int? @override);
    Task ReceiveUpdateCompositeTemperatureWait(ScopedId compositeId, int @base, int? @override);
    Task ReceiveUpdateCompositeFirstLayersHeight(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeTemperatureOnFLs(ScopedId compositeId, int @base, int? @override);
    Task ReceiveUpdateCompositeBedTemperatureOnFLs(ScopedId compositeId, int @base, int? @override);
    Task ReceiveUpdateCompositeEnablePrintCooling(ScopedId compositeId, bool @base, bool? @override);
    Task ReceiveUpdateCompositeRegularFanSpeed(ScopedId compositeId, int @base, int? @override);
    Task ReceiveUpdateCompositeFirstLayersFanHeight(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeFirstLayersFanSpeed(ScopedId compositeId, int @base, int? @override);
    Task ReceiveUpdateCompositeRetractionLengthOnTravel(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeRetractionLengthOnToolChange(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeExtrusionSpeedP(ScopedId compositeId, int @base, int? @override);
    Task ReceiveUpdateCompositeExtraLengthP(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeExtraLengthPOnToolChange(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeRetractionSpeed(ScopedId compositeId, int @base, int? @override);
    Task ReceiveUpdateCompositeExtraSpeedF(ScopedId compositeId, int @base, int? @override);
    Task ReceiveUpdateCompositeZHopF(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeZHopFPauseAdhesion(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeFinishIroningDistance(ScopedId compositeId, double @base, double? @override);
    /// <summary>
    /// LinearDensity belongs to the composite as a whole. PlasticDensity, PlasticCostPerSpool and
    /// PlasticSpoolWeight below are separate doubles with their own callbacks.
    /// </summary>
    Task ReceiveUpdateCompositeLinearDensity(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeCostPerSpool(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeFiberSpoolLength(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositePrimingLineHeight(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositePlasticDensity(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositePlasticCostPerSpool(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositePlasticSpoolWeight(ScopedId compositeId, double @base, double? @override);
    Task ReceiveUpdateCompositeDescription(ScopedId compositeId, string @base, string? @override);
    /// <summary>
    /// Like the other Version members, this carries only an int base and no override.
    /// </summary>
    Task ReceiveUpdateCompositeVersion(ScopedId compositeId, int @base);
    #endregion

    #region UpdateProperty Printer
    /// <summary>
    /// Printer strings include Name, StartGCode, EndGCode and Description. All use the same base
    /// and nullable-override shape.
    /// </summary>
    Task ReceiveUpdatePrinterName(ScopedId id, string @base, string? @override);
    Task ReceiveUpdatePrinterTravelSpeedXY(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterTravelSpeedZ(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterAreaSizeX(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterAreaSizeY(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterAreaSizeZ(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterHomeXPosition(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterHomeYPosition(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterHomeZPosition(ScopedId id, double @base, double? @override);
    /// <summary>
    /// HasHeatedChamber, HeatedChamberIndex and ChamberHeatupSpeed arrive independently. Nothing in
    /// the signatures ties them together, so an index change can arrive while the flag's last value
    /// was false.
    /// </summary>
    Task ReceiveUpdatePrinterHasHeatedChamber(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdatePrinterHeatedChamberIndex(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterChamberHeatupSpeed(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterHasHeatedTable(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdatePrinterTableHeatupSpeed(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterAdditionalRetract(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterDoUnretractBeforeToolChange(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdatePrinterZLiftOnToolchange(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterUseAccelerations(ScopedId id, bool @base, bool? @override);
    /// <summary>
    /// The per-feature acceleration members from Inset0 through Regular are all int. The
    /// DefaultAcceleration members further down are double, so a value like 1500.5 fits only the
    /// latter.
    /// </summary>
    Task ReceiveUpdatePrinterInset0Acceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterOverhangSolidInfillAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterInsetXPAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterSolidInfillAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterTopMostSolidInfillAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterTopIntermediateSolidInfillAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterBottomIntermediateSolidInfillAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterBottomMostSolidInfillAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterBridgeSolidInfillAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterBottomSolidInfillAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterCellularInfillAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterInsetXFAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterFiberInfillAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterWipeTowerAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterFiberPreparationAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterSkirtAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterBrimAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterSupportIslandAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterSupportIslandInterfaceAcceleration(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterRegularAcceleration(ScopedId id, int @base, int? @override);
    /// <summary>
    /// UseJerks is a separate switch from the jerk values, just as UseAccelerations is for
    /// accelerations. Inset0Jerk and RegularJerk are int, while the DefaultJerk members are double.
    /// </summary>
    Task ReceiveUpdatePrinterUseJerks(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdatePrinterInset0Jerk(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterRegularJerk(ScopedId id, int @base, int? @override);
    /// <summary>
    /// An enum property takes the enum as its base and the nullable enum as its override. The type
    /// is written with its full Aura2.Aura.Models.Enums namespace because no using directive
    /// imports it. Adding values to the enum leaves this signature unchanged.
    /// </summary>
    Task ReceiveUpdatePrinterKinematicsType(ScopedId id, Aura2.Aura.Models.Enums.KinematicsType @base, Aura2.Aura.Models.Enums.KinematicsType? @override);
    Task ReceiveUpdatePrinterBlocksBufferSize(ScopedId id, int @base, int? @override);
    Task ReceiveUpdatePrinterDefaultAccelerationRetract(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterDefaultAccelerationX(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterDefaultAccelerationY(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterDefaultAccelerationZ(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterDefaultAccelerationE(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterDefaultJerkX(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterDefaultJerkY(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterDefaultJerkZ(ScopedId id, double @base, double? @override);
    Task ReceiveUpdatePrinterDefaultJerkE(ScopedId id, double @base, double? @override);
    /// <summary>
    /// PostprocessorType follows the same enum pattern as KinematicsType, with the full namespace
    /// on both base and override.
    /// </summary>
    Task ReceiveUpdatePrinterPostprocessorType(ScopedId id, Aura2.Aura.Models.Enums.PostprocessorType @base, Aura2.Aura.Models.Enums.PostprocessorType? @override);
    Task ReceiveUpdatePrinterUseRelativeExtrusionDistances(ScopedId id, bool @base, bool? @override);
    /// <summary>
    /// G-code is passed as one string, so each call carries the complete start or end text rather
    /// than a change to part of it.
    /// </summary>
    Task ReceiveUpdatePrinterStartGCode(ScopedId id, string @base, string? @override);
    Task ReceiveUpdatePrinterEndGCode(ScopedId id, string @base, string? @override);
    Task ReceiveUpdatePrinterDescription(ScopedId id, string @base, string? @override);
    /// <summary>
    /// The printer's version is an int base with no override, matching the other Version callbacks.
    /// </summary>
    Task ReceiveUpdatePrinterVersion(ScopedId id, int @base);
    #endregion

    #region UpdateProperty Profile
    #region Profile::Brim
    /// <summary>
    /// Profile members are grouped into nested regions by topic, and some region labels repeat.
    /// Regions only aid reading, so a member's region is not part of its contract.
    /// </summary>
    Task ReceiveUpdateProfileGenerateBrim(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileGenerateBrimInHoles(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileBrimEWCoeff(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileBrimExtrusionMultP(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileBrimLoops(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileBrimDistanceToPart(ScopedId id, double @base, double? @override);
    #endregion

    #region Profile::InfillFCellular
    /// <summary>
    /// This region holds both InfillFCellular and InfillPCellular members. The letter after Infill
    /// in each method name, not the region, separates the two sets.
    /// </summary>
    Task ReceiveUpdateProfileInfillFCellularEW(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInfillFCellularExtrusionFPercent(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInfillFCellularSpeedCoeff(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInfillFCellularMinSegmentLength(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInfillFCellularExtendIntoPerimeters(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInfillPCellularExtrusionMultP(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInfillPCellularEWCoeff(ScopedId id, double @base, double? @override);
    /// <summary>
    /// FillType is the only enum in this group. FillDensity is an int, while FillAngle and
    /// FillAngleStep are doubles, so an angle of 22.5 can be carried but a density cannot be
    /// fractional.
    /// </summary>
    Task ReceiveUpdateProfileInfillPCellularFillType(ScopedId id, Aura2.Aura.Models.Enums.InfillType @base, Aura2.Aura.Models.Enums.InfillType? @override);
    Task ReceiveUpdateProfileInfillPCellularFillDensity(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillPCellularFillAngle(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInfillPCellularFillAngleStep(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInfillPCellularSpeed(ScopedId id, int @base, int? @override);
    #endregion

    #region Profile::Insets
    /// <summary>
    /// Among the Inset0 members, Count and Speed are int, while ExtrusionMultP and EWCoeff are
    /// double.
    /// </summary>
    Task ReceiveUpdateProfileInset0ExtrusionMultP(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInset0EWCoeff(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInset0Count(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInset0Speed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileOuterContourExpansion(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileHolesExpansion(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileFLExtrusionMultP(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileFLEWCoeffToNormal(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileFLThickness(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileFLSpeed(ScopedId id, int @base, int? @override);
    #endregion

    #region Profile::Support
    /// <summary>
    /// The top and bottom interface Generate flags are separate from their layer counts below. A
    /// count can therefore change while generation is switched off.
    /// </summary>
    Task ReceiveUpdateProfileGenerateSupportTopInterface(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileGenerateSupportBottomInterface(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileSupportTopInterfaceLayerCount(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileSupportBottomInterfaceLayerCount(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileSupportInterfaceExtrusionMultrP(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileSupportInterfaceShellLoopsCount(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileSupportInterfaceEWCoeff(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileSupportInterfaceFillDensity(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileSupportInterfaceSpeed(ScopedId id, int @base, int? @override);
    /// <summary>
    /// This member uses TreeInterfaceSupportInfillType, a different enum from the SupportInfillType
    /// taken by SupportFillType in the later Support region.
    /// </summary>
    Task ReceiveUpdateProfileTreeInterfaceSupportInfillType(ScopedId id, Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType @base, Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType? @override);
    #endregion

    #region Profile::Variable
    /// <summary>
    /// MacroLayerHeight is a double, while the four RatioToMacro members are int, so a ratio can
    /// only be a whole number such as 2.
    /// </summary>
    Task ReceiveUpdateProfileMacroLayerHeight(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInset0RatioToMacro(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInsetXPRatioToMacro(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillRatioToMacro(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileSupportThickRatioToMacro(ScopedId id, int @base, int? @override);
    #endregion

    #region Profile::Layer
    /// <summary>
    /// DoAvoidCrossingPerimeters and its inner and outer offset coefficients arrive as three
    /// separate calls. An implementer may see a coefficient change while avoidance is off.
    /// </summary>
    Task ReceiveUpdateProfileDoZHop(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileDoAvoidCrossingPerimeters(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileAvoidCrossingInnerOffsetCoeff(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileAvoidCrossingOuterOffsetCoeff(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileDoRetractOnlyWhenCrossingPerimeters(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileDoRetractOnLayerChange(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileDoCoastAtEnd(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileDoWipeNozzle(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileInfillExtensionIntoPerimeters(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileMinLayerTimeForSlowing(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileTrimGapRatio(ScopedId id, double @base, double? @override);
    /// <summary>
    /// Profiles have their own start and end G-code strings, separate from the printer's. The two
    /// levels therefore arrive through different callbacks with the same shape.
    /// </summary>
    Task ReceiveUpdateProfileStartGCode(ScopedId id, string @base, string? @override);
    Task ReceiveUpdateProfileEndGCode(ScopedId id, string @base, string? @override);
    /// <summary>
    /// Profile's version sits in the Layer region but, like the other Version members, takes only
    /// an int base.
    /// </summary>
    Task ReceiveUpdateProfileVersion(ScopedId id, int @base);
    #endregion

    #region Profile::Profile
    Task ReceiveUpdateProfileDescription(ScopedId id, string @base, string? @override);
    #endregion

    #region Profile::OverhangInsets
    /// <summary>
    /// GenerateOverhangInsets is a bool switch. Its flow multiplier is a double and its speed an
    /// int, each updated on its own.
    /// </summary>
    Task ReceiveUpdateProfileGenerateOverhangInsets(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileOverhangInsetPFlowMultiplier(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileOverhangInsetPSpeed(ScopedId id, int @base, int? @override);
    #endregion

    #region Profile::OverhangInfill
    /// <summary>
    /// OverhangInfillTemperatureShift is a signed int, so by type it can carry negative values.
    /// OverrideFanSpeed (bool) and FanSpeed (int) are separate members with separate calls.
    /// </summary>
    Task ReceiveUpdateProfileGenerateOverhangInfill(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileOverhangInfillTemperatureShift(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileOverhangInfillPExtrusionMult(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileOverhangInfillPSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileOverhangInfillPFanSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileOverhangInfillPOverrideFanSpeed(ScopedId id, bool @base, bool? @override);
    #endregion

    #region Profile::InsetXP
    /// <summary>
    /// InsetXP mirrors the Inset0 group: ExtrusionMultP and EWCoeff are doubles, Count and Speed
    /// are ints.
    /// </summary>
    Task ReceiveUpdateProfileInsetXPExtrusionMultP(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInsetXPEWCoeff(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInsetXPCount(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInsetXPSpeed(ScopedId id, int @base, int? @override);
    #endregion

    #region Profile::Fiber
    #region Fiber::Profile
    /// <summary>
    /// Name, AllowGenerateFiber and IsUniversal sit under a Fiber region label but have the same
    /// per-property shape as every other profile member.
    /// </summary>
    Task ReceiveUpdateProfileName(ScopedId id, string @base, string? @override);
    Task ReceiveUpdateProfileAllowGenerateFiber(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileIsUniversal(ScopedId id, bool @base, bool? @override);
    #endregion

    #region Fiber::Profile
    Task ReceiveUpdateProfileFiberDoZHopAfterCut(ScopedId id, bool @base, bool? @override);
    /// <summary>
    /// FiberPrintOrder is an enum. The speed members after it come in Start, Normal and Finish
    /// groups of Max, Min and MinLimit, nine int members in all.
    /// </summary>
    Task ReceiveUpdateProfileFiberPrintOrder(ScopedId id, Aura2.Aura.Models.Enums.FiberPrintOrder @base, Aura2.Aura.Models.Enums.FiberPrintOrder? @override);
    Task ReceiveUpdateProfileFiberStartMaxSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileFiberStartMinSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileFiberStartMinLimitSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileFiberNormalMaxSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileFiberNormalMinSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileFiberNormalMinLimitSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileFiberFinishMaxSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileFiberFinishMinSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileFiberFinishMinLimitSpeed(ScopedId id, int @base, int? @override);
    /// <summary>
    /// OverrideCorrectionSegmentSpeed is a bool sent separately from the two correction doubles
    /// that follow. A speed change can arrive whatever the flag's last value was.
    /// </summary>
    Task ReceiveUpdateProfileOverrideCorrectionSegmentSpeed(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileCorrectionMoveSpeed(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileCorrectionMoveFiberFeedrate(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileFiberMinRadius(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileFiberMaxArcSegmentLength(ScopedId id, double @base, double? @override);
    #endregion

    #region Fiber::Profile
    /// <summary>
    /// The fiber length, feedrate and fraction members in this group are all doubles.
    /// </summary>
    Task ReceiveUpdateProfileFiberStartLength(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileFiberSlowLength(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileFiberTensionLength(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileFiberTensionFFeedrate(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileFiberTensionReleaseFraction(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileFiberAfterCutExtrusionMultP(ScopedId id, double @base, double? @override);
    #endregion

    #region Fiber::Profile
    /// <summary>
    /// All Rhombic, Anisogrid, Isogrid and Tetragrid density and angle members below are int, so
    /// fractional angles such as 22.5 cannot be carried. InfillFType is an enum sent separately
    /// from them.
    /// </summary>
    Task ReceiveUpdateProfileGenerateFiberInfill(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileInfillFType(ScopedId id, Aura2.Aura.Models.Enums.FiberInfillType @base, Aura2.Aura.Models.Enums.FiberInfillType? @override);
    Task ReceiveUpdateProfileInfillFRhombicFillDensity(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillFRhombicFirstRibAngle(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillFRhombicSecondRibAngle(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillFAnisogridFillDensity(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillFAnisogridFillAngle(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillFAnisogridRibsAngle(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillFIsogridFillDensity(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillFIsogridFillAngle(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillFTetragridFillDensity(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillFTetragridFillAngle(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillFTetragridRibsAngle(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillFTetragridSideAngle(ScopedId id, int @base, int? @override);
    /// <summary>
    /// SolidAngleList is a single string rather than a collection. This signature places no format
    /// on its contents.
    /// </summary>
    Task ReceiveUpdateProfileInfillFSolidAngleList(ScopedId id, string @base, string? @override);
    /// <summary>
    /// AnisogridRibPlacement is an enum, so it can carry only that enum's values plus null in the
    /// override position.
    /// </summary>
    Task ReceiveUpdateProfileInfillFAnisogridRibPlacement(ScopedId id, Aura2.Aura.Models.Enums.AnisogridRibPlacement @base, Aura2.Aura.Models.Enums.AnisogridRibPlacement? @override);
    #endregion

    #region Fiber::Profile
    /// <summary>
    /// Here the counts are int, while EW, ExtrusionFPercent and SpeedCoeff are doubles.
    /// GenerateFiberPerimeters is a separate bool switch.
    /// </summary>
    Task ReceiveUpdateProfileGenerateFiberPerimeters(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileInsetFOuterCount(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInsetFInnerCount(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInsetXPOuterWithFiberCount(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInsetXPInnerWithFiberCount(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInsetXFEW(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInsetXFExtrusionFPercent(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInsetXFSpeedCoeff(ScopedId id, double @base, double? @override);
    #endregion

    #region Fiber::Profile
    /// <summary>
    /// MinimumPerimeterLength is a lone double in its own region, with the usual base and nullable
    /// override.
    /// </summary>
    Task ReceiveUpdateProfileMinimumPerimeterLength(ScopedId id, double @base, double? @override);
    #endregion
    #endregion

    #region Profile::Skirt
    /// <summary>
    /// The skirt has a bool switch, two double settings and an int loop count, each with its own
    /// callback.
    /// </summary>
    Task ReceiveUpdateProfileGenerateSkirt(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileSkirtExtrusionMultP(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileSkirtDistance(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileSkirtLoops(ScopedId id, int @base, int? @override);
    #endregion

    #region Profile::InfillFSolid
    /// <summary>
    /// InfillFSolid has the same five members as the fiber part of InfillFCellular, all doubles.
    /// Each set still has its own callbacks.
    /// </summary>
    Task ReceiveUpdateProfileInfillFSolidEW(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInfillFSolidExtrusionFPercent(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInfillFSolidSpeedCoeff(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInfillFSolidMinSegmentLength(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileInfillFSolidExtendIntoPerimeters(ScopedId id, double @base, double? @override);
    #endregion

    #region Profile::InfillPSolid
    /// <summary>
    /// The bottom/top layer count is an int, and DoThinLayersOnTop is a bool.
    /// </summary>
    Task ReceiveUpdateProfileInfillSBottomTopLayerCount(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileInfillPSolidDoThinLayersOnTop(ScopedId id, bool @base, bool? @override);
    #endregion

    #region Profile::Support
    Task ReceiveUpdateProfileGenerateSupport(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileSupportExtrusionMultP(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileSupportEWCoeff(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileSupportFillType(ScopedId id, Aura2.Aura.Models.Enums.SupportInfillType @base, Aura2.Aura.Models.Enums.SupportInfillType? @override);
    /// <summary>
    /// SupportFillDensity is a double here, while SupportInterfaceFillDensity in the earlier
    /// Support region is an int. A value such as 15.5 can be carried only by this member.
    /// </summary>
    Task ReceiveUpdateProfileSupportFillDensity(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileClassicSupportBaseFillAngle(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileSupportShellLoopsCount(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileSupportSpeed(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileSupportDoAirgaps(ScopedId id, bool @base, bool? @override);
    /// <summary>
    /// SupportAirGapTop is an int while SupportAirGapBottom is a double, so the two gaps do not
    /// share a value type.
    /// </summary>
    Task ReceiveUpdateProfileSupportAirGapTop(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileSupportAirGapBottom(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileClassicSupportXYDistance(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileClassicSupportExpansion(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileSelfSupportDistanceCoeff(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileGenerateInternalSupport(ScopedId id, bool @base, bool? @override);
    #endregion

    #region Profile::WipeTower
    /// <summary>
    /// Wipe tower position and size members are doubles, and its two loop counts are ints.
    /// </summary>
    Task ReceiveUpdateProfileGenerateWipeTower(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileWipeTowerPosX(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileWipeTowerPosY(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileWipeTowerWidth(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileWipeTowerLength(ScopedId id, double @base, double? @override);
    Task ReceiveUpdateProfileWipeTowerLoopsCount(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateProfileWipeTowerBrimLoopsCount(ScopedId id, int @base, int? @override);
    #endregion

    #region Profile::WipeTower
    /// <summary>
    /// These four members sit under a second WipeTower label. The label is only a region name and
    /// does not link them to the wipe tower settings above.
    /// </summary>
    Task ReceiveUpdateProfileInsetXFCalcOrder(ScopedId id, int @base, int? @override);
    /// <summary>
    /// MustGenerateFiberPerimeters is a separate bool from GenerateFiberPerimeters, and each has
    /// its own callback.
    /// </summary>
    Task ReceiveUpdateProfileMustGenerateFiberPerimeters(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileEnableArcFitting(ScopedId id, bool @base, bool? @override);
    Task ReceiveUpdateProfileIsSpiralVase(ScopedId id, bool @base, bool? @override);
    #endregion
    #endregion

    #region UpdateProperty Slot
    /// <summary>
    /// Slot's per-property callbacks are SlotIndex (int) and SlotType (enum). Both use the same
    /// ScopedId, base and nullable override shape as the rest.
    /// </summary>
    Task ReceiveUpdateSlotSlotIndex(ScopedId id, int @base, int? @override);
    Task ReceiveUpdateSlotSlotType(ScopedId id, Aura2.Aura.Models.Enums.SlotType @base, Aura2.Aura.Models.Enums.SlotType? @override);
    #endregion
}
