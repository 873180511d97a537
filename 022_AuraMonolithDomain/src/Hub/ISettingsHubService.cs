/*
 * Defines an asynchronous contract with three kinds of members, and every one of them returns a
 * Task with no result. The first kind takes the SignalR caller context of one connection, in
 * Add/Delete pairs per entity kind. The second kind receives domain entities or id lists when
 * records are created, deleted or replaced as a whole. The third, and largest, kind receives a
 * change to one field as a ScopedId plus a required base value and a nullable override value.
 * Callers can only await completion or observe a thrown exception, because no member hands data
 * back.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura2.Aura.Models.Enums;
using Microsoft.AspNetCore.SignalR;

namespace Aura.Monolith.Domain.Hub
{
    public interface ISettingsHubService
    {
        #region Groups

        /// <summary>
        /// Group membership is offered as five Add/Delete pairs, for Project, Plastic, Composite,
        /// Printer and Profile; extruders, slots and profile materials have no pair of their own.
        /// Each method takes only the context, so the connection is identified by
        /// Context.ConnectionId and any project or company scoping has to come from Context.User
        /// claims or Context.Items rather than from a parameter.
        /// </summary>
        Task AddToProjectGroupAsync(HubCallerContext context);
        /// <summary>
        /// Mirrors AddToProjectGroupAsync with the same single context argument, so a caller
        /// leaving the project view passes the same connection context it joined with.
        /// </summary>
        Task DeleteFromProjectGroupAsync(HubCallerContext context);
        Task AddToPlasticGroupAsync(HubCallerContext context);
        Task DeleteFromPlasticGroupAsync(HubCallerContext context);
        Task AddToCompositeGroupAsync(HubCallerContext context);
        Task DeleteFromCompositeGroupAsync(HubCallerContext context);
        /// <summary>
        /// The printer pair follows the same context-only shape as the material pairs above, with
        /// nothing in the signature naming which printer is meant.
        /// </summary>
        Task AddToPrinterGroupAsync(HubCallerContext context);
        Task DeleteFromPrinterGroupAsync(HubCallerContext context);
        Task AddToProfileGroupAsync(HubCallerContext context);
        Task DeleteFromProfileGroupAsync(HubCallerContext context);
        #endregion
        #region Create

        /// <summary>
        /// Single-record creation notifications each receive the whole entity object rather than an
        /// id, so an implementation can forward or read any field without another lookup. Printers
        /// are passed as PrinterProperties, not a type named Printer, and nothing here returns a
        /// created id.
        /// </summary>
        Task OnCreateProjectAsync(Project project);
        Task OnCreatePlasticAsync(Plastic plastic);
        Task OnCreateCompositeAsync(Composite composite);
        /// <summary>
        /// ExtruderP and ExtruderC are created through separate methods with their own entity
        /// types; each also has a plural variant further down taking a sequence.
        /// </summary>
        Task OnCreateExtruderPAsync(ExtruderP extruderP);
        Task OnCreateExtruderCAsync(ExtruderC extruderC);      
        Task OnCreatePrinterAsync(PrinterProperties printerProperties);
        Task OnCreateProfileAsync(Profile profile);
        /// <summary>
        /// Slot and ProfileMaterial creation also come in a single form here and a plural form
        /// below, so a caller adding one record and a caller adding many reach different members.
        /// </summary>
        Task OnCreateSlotAsync(Slot slot);
        Task OnCreateProfileMaterialAsync(ProfileMaterial profileMaterial);

        /// <summary>
        /// The plural create methods take IEnumerable, which may be a deferred LINQ query;
        /// enumerating it twice re-runs that query, so an implementation that needs two passes
        /// should materialise it once, for example with ToList. An empty sequence is a legal
        /// argument, and the signature does not rule out null.
        /// </summary>
        Task OnCreateExtruderCsAsync(IEnumerable<ExtruderC> extruderCs);

        /// <summary>
        /// The plural name here is ExtruderPsAsync, while the matching plural delete is spelled
        /// OnDeleteExtrudersPAsync, so searches for one will not find the other.
        /// </summary>
        Task OnCreateExtruderPsAsync(IEnumerable<ExtruderP> extruderPs);

        Task OnCreateSlotsAsync(IEnumerable<Slot> slots);

        /// <summary>
        /// The parameter is named pms and carries ProfileMaterial items; the same IEnumerable rules
        /// as OnCreateExtruderCsAsync apply.
        /// </summary>
        Task OnCreateProfileMaterialsAsync(IEnumerable<ProfileMaterial> pms);


        #endregion

        #region Delete

        /// <summary>
        /// Project deletion is the only delete that takes raw Guids instead of a ScopedId. All
        /// three parameters share the Guid type, so the compiler cannot catch a call that swaps id,
        /// companyId and userId; pass them positionally in exactly this order or by name.
        /// </summary>
        Task OnDeleteProjectAsync(Guid id, Guid companyId, Guid userId);
        /// <summary>
        /// Every delete except the project one identifies its record with a ScopedId, the same key
        /// type the per-field update methods use below.
        /// </summary>
        Task OnDeletePlasticAsync(ScopedId id);
        Task OnDeleteCompositeAsync(ScopedId id);
        Task OnDeleteExtruderPAsync(ScopedId id);
        /// <summary>
        /// Bulk deletes take a List&lt;ScopedId&gt;, unlike the bulk creates, which take
        /// IEnumerable; callers holding a query must call ToList first. Bulk variants exist only
        /// for ExtruderP, ExtruderC, Slot and PM, matching the kinds that have plural creates.
        /// </summary>
        Task OnDeleteExtrudersPAsync(List<ScopedId> ids);
        Task OnDeleteExtruderCAsync(ScopedId id);
        Task OnDeleteExtrudersCAsync(List<ScopedId> ids);
        Task OnDeletePrinterAsync(ScopedId id);
        Task OnDeleteProfileAsync(ScopedId id);
        Task OnDeleteSlotAsync(ScopedId id);
        Task OnDeleteSlotsAsync(List<ScopedId> ids);
        /// <summary>
        /// PM is the delete-side name for what the create methods call ProfileMaterial; the single
        /// and list forms follow the same ScopedId and List&lt;ScopedId&gt; shapes as the extruder
        /// deletes.
        /// </summary>
        Task OnDeletePMAsync(ScopedId id);
        Task OnDeletePMsAsync(List<ScopedId> ids);

        #endregion

        #region Update

        /// <summary>
        /// Whole-entity updates pass the complete object, while the regions below pass one field at
        /// a time; there is no whole-object update here for Project or ProfileMaterial.
        /// </summary>
        Task OnUpdatePlasticAsync(Plastic plastic);
        Task OnUpdateCompositeAsync(Composite composite);
        Task OnUpdateExtruderPAsync(ExtruderP extruderP);
        Task OnUpdateExtruderCAsync(ExtruderC extruderC);
        Task OnUpdatePrinterAsync(PrinterProperties printerProperties);
        /// <summary>
        /// Profile has two whole-entity updates with an identical Profile parameter, this one and
        /// OnUpdateProfileSetupAsync, so the compiler cannot tell which a caller meant; choose by
        /// method name.
        /// </summary>
        Task OnUpdateProfileAsync(Profile profile);
        Task OnUpdateProfileSetupAsync(Profile profile);
        Task OnUpdateSlotAsync(Slot slot);

        #region Composite

        /// <summary>
        /// Composite field updates each take the record's ScopedId, the field's base value and an
        /// override whose type is the nullable form of the base type, so null can be sent for the
        /// override while the base must be given. For value types the base cannot be null, so a
        /// caller without a base value must still supply one.
        /// </summary>
        Task OnUpdateCompositeNameAsync(ScopedId id, string @base, string? @override);
        Task OnUpdateCompositeFiberNameAsync(ScopedId id, string @base, string? @override);
        Task OnUpdateCompositeFiberTypeAsync(ScopedId id, string @base, string? @override);
        Task OnUpdateCompositeFiberManufacturerAsync(ScopedId id, string @base, string? @override);
        Task OnUpdateCompositePlasticNameAsync(ScopedId id, string @base, string? @override);
        Task OnUpdateCompositePlasticTypeAsync(ScopedId id, string @base, string? @override);
        Task OnUpdateCompositePlasticManufacturerAsync(ScopedId id, string @base, string? @override);
        /// <summary>
        /// Color is one of the few string fields whose base is also nullable, so both values may be
        /// null here, unlike Name or Description, whose base is a non-nullable string.
        /// </summary>
        Task OnUpdateCompositeColorAsync(ScopedId id, string? @base, string? @override);
        /// <summary>
        /// Numeric fields keep their storage type in the signature: diameters, lengths and heights
        /// are double, while temperatures, speeds and fan values are int, so an int temperature
        /// cannot carry a fractional value through this call.
        /// </summary>
        Task OnUpdateCompositeFiberDiameterAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositePlasticDiameterAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositeExtrusionMultiplierPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositeTemperaturePrintAsync(ScopedId id, int @base, int? @override);
        /// <summary>
        /// Boolean settings use bool for the base and bool? for the override, giving three override
        /// states: true, false and null.
        /// </summary>
        Task OnUpdateCompositeEnablePreheatAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateCompositeTemperaturePreheatAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateCompositeBedTemperatureAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateCompositeChamberTemperatureAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateCompositeTemperatureWaitAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateCompositeFirstLayersHeightAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositeTemperatureOnFLsAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateCompositeBedTemperatureOnFLsAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateCompositeEnablePrintCoolingAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateCompositeRegularFanSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateCompositeFirstLayersFanHeightAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositeFirstLayersFanSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateCompositeRetractionLengthOnTravelAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositeRetractionLengthOnToolChangeAsync(ScopedId id, double @base, double? @override);
        /// <summary>
        /// ExtrusionSpeedP and ExtrusionSpeedF are both int, but ExtraLengthP and the ZHopF pair
        /// below are double; check each signature rather than assuming one type across a group.
        /// </summary>
        Task OnUpdateCompositeExtrusionSpeedPAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateCompositeExtraLengthPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositeExtraLengthPOnToolChangeAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositeRetractionSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateCompositeExtrusionSpeedFAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateCompositeZHopFAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositeZHopFPauseAdhesionAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositeFinishIroningDistanceAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositeLinearDensityAsync(ScopedId id, double @base, double? @override);
        /// <summary>
        /// Composite carries two cost fields, CostPerSpool and PlasticCostPerSpool, both double
        /// with nullable overrides; the plastic-side density and spool weight follow in the same
        /// shape.
        /// </summary>
        Task OnUpdateCompositeCostPerSpoolAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositeFiberSpoolLengthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositePrimingLineHeightAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositePlasticDensityAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositePlasticCostPerSpoolAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositePlasticSpoolWeightAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateCompositeDescriptionAsync(ScopedId id, string @base, string? @override);
        /// <summary>
        /// Version updates are the only per-field calls with no override parameter: just the
        /// ScopedId and an int base. The same shape recurs for Plastic, Printer and Profile.
        /// </summary>
        Task OnUpdateCompositeVersionAsync(ScopedId id, int @base);
        #endregion
        #region ExtruderC

        /// <summary>
        /// ExtruderC field updates follow the same ScopedId, base and nullable-override pattern as
        /// the Composite region.
        /// </summary>
        Task OnUpdateExtruderCNameAsync(ScopedId id, string @base, string? @override);
        Task OnUpdateExtruderCOffsetXAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateExtruderCOffsetYAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateExtruderCOffsetZAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateExtruderCCutDistanceAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateExtruderCFiberRestartLengthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateExtruderCHeatupSpeedAsync(ScopedId id, double @base, double? @override);
        /// <summary>
        /// FanIndex is an int while HasFan is a separate bool, so the two travel in independent
        /// calls and nothing in the signatures ties one to the other.
        /// </summary>
        Task OnUpdateExtruderCFanIndexAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateExtruderCHasFanAsync(ScopedId id, bool @base, bool? @override);
        /// <summary>
        /// CutCode is a string with a nullable base as well as a nullable override, so a null base
        /// is a valid argument for this field.
        /// </summary>
        Task OnUpdateExtruderCCutCodeAsync(ScopedId id, string? @base, string? @override);
        Task OnUpdateExtruderCNozzleContactRadiusAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateExtruderCNozzleContactRadiusExtendedAsync(ScopedId id, double @base, double? @override);
        #endregion
        #region ExtruderP

        /// <summary>
        /// ExtruderP exposes a smaller field set than ExtruderC: it has NozzleDiameter, which
        /// ExtruderC lacks, and no cut or nozzle-contact fields.
        /// </summary>
        Task OnUpdateExtruderPNameAsync(ScopedId id, string @base, string? @override);
        Task OnUpdateExtruderPOffsetXAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateExtruderPOffsetYAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateExtruderPOffsetZAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateExtruderPNozzleDiameterAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateExtruderPHeatupSpeedAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateExtruderPHasFanAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateExtruderPFanIndexAsync(ScopedId id, int @base, int? @override);
        #endregion
        #region Plastic

        /// <summary>
        /// Plastic field updates use the same ScopedId, base and nullable-override shape; many
        /// names match the Composite region, and those that match carry the same int, double or
        /// bool types, with the Version method again taking only a base.
        /// </summary>
        Task OnUpdatePlasticNameAsync(ScopedId id, string @base, string? @override);
        /// <summary>
        /// The field name here really is PlasticType on a Plastic, so the method name repeats the
        /// word; implementations must match this exact spelling.
        /// </summary>
        Task OnUpdatePlasticPlasticTypeAsync(ScopedId id, string @base, string? @override);
        Task OnUpdatePlasticManufacturerAsync(ScopedId id, string @base, string? @override);
        /// <summary>
        /// As with Composite color, both the base and the override of this string field are
        /// nullable.
        /// </summary>
        Task OnUpdatePlasticColorAsync(ScopedId id, string? @base, string? @override);
        Task OnUpdatePlasticFilamentDiameterAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticExtrusionMultiplierPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticTemperaturePrintAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePlasticTemperatureOnFLsAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePlasticTemperatureWaitAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePlasticEnablePreheatAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdatePlasticTemperaturePreheatAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePlasticBedTemperatureAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePlasticChamberTemperatureAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePlasticBedTemperatureOnFLsAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePlasticFirstLayersHeightAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticRetractionSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePlasticRetractionLengthOnTravelAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticRetractionLengthOnToolChangeAsync(ScopedId id, double @base, double? @override);
        /// <summary>
        /// The two RetractMinimumTravel fields are doubles that differ only by the NoCrossing and
        /// OnCrossing suffix; the signatures are identical, so a swapped call still compiles.
        /// </summary>
        Task OnUpdatePlasticRetractMinimumTravelNoCrossingAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticRetractMinimumTravelOnCrossingAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticCoastAtEndLengthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticWipeNozzleLengthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticExtrusionSpeedPAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePlasticExtraLengthPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticExtraLengthPOnToolChangeAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticZhopPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticEnablePrintCoolingAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdatePlasticFirstLayersFanHeightAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticFirstLayersFanSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePlasticRegularFanSpeedAsync(ScopedId id, int @base, int? @override);
        /// <summary>
        /// Fan speeds here are int, while LayerTimeForMaxCooling is also int but MaxVolumetricSpeed
        /// is double.
        /// </summary>
        Task OnUpdatePlasticMaximumFanSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePlasticLayerTimeForMaxCoolingAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePlasticMaxVolumetricSpeedAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticEnableSlowDownAtShortPrintTimeLayerAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdatePlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayerAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticDensityAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticCostPerSpoolAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticSpoolWeightAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePlasticDescriptionAsync(ScopedId id, string @base, string? @override);
        /// <summary>
        /// Plastic version, like the other version methods, takes no override.
        /// </summary>
        Task OnUpdatePlasticVersionAsync(ScopedId id, int @base);
        #endregion
        #region Printer

        /// <summary>
        /// Printer field updates are keyed by ScopedId and mirror the fields of PrinterProperties
        /// passed to OnCreatePrinterAsync and OnUpdatePrinterAsync.
        /// </summary>
        Task OnUpdatePrinterNameAsync(ScopedId id, string @base, string? @override);
        Task OnUpdatePrinterTravelSpeedXYAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterTravelSpeedZAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterAreaSizeXAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterAreaSizeYAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterAreaSizeZAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterHomeXPositionAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterHomeYPositionAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterHomeZPositionAsync(ScopedId id, double @base, double? @override);
        /// <summary>
        /// Chamber and table settings come as bool flags plus separate numeric values, such as
        /// HeatedChamberIndex and the heat-up speeds, and each arrives in its own call.
        /// </summary>
        Task OnUpdatePrinterHasHeatedChamberAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdatePrinterHeatedChamberIndexAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterChamberHeatupSpeedAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterHasHeatedTableAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdatePrinterTableHeatupSpeedAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterAdditionalRetractAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterDoUnretractBeforeToolChangeAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdatePrinterZLiftOnToolchangeAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterUseAccelerationsAsync(ScopedId id, bool @base, bool? @override);
        /// <summary>
        /// Per-feature accelerations are all int, while the DefaultAcceleration and DefaultJerk
        /// fields further down are double, so values moved between the two groups need a
        /// conversion.
        /// </summary>
        Task OnUpdatePrinterInset0AccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterOverhangSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterInsetXPAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterTopMostSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterTopIntermediateSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterBottomIntermediateSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterBottomMostSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterBridgeSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterBottomSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterCellularInfillAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterInsetXFAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterFiberInfillAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterWipeTowerAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterFiberPreparationAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterSkirtAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterBrimAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterSupportIslandAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterSupportIslandInterfaceAccelerationAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterRegularAccelerationAsync(ScopedId id, int @base, int? @override);
        /// <summary>
        /// UseJerks is a bool switch sent separately from the int jerk values Inset0Jerk and
        /// RegularJerk.
        /// </summary>
        Task OnUpdatePrinterUseJerksAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdatePrinterInset0JerkAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterRegularJerkAsync(ScopedId id, int @base, int? @override);
        /// <summary>
        /// Enum-typed fields take the enum as base and its nullable form as override, so the
        /// override can be null while the base is always a defined or cast enum value.
        /// </summary>
        Task OnUpdatePrinterKinematicsTypeAsync(ScopedId id, KinematicsType @base, KinematicsType? @override);
        Task OnUpdatePrinterBlocksBufferSizeAsync(ScopedId id, int @base, int? @override);
        Task OnUpdatePrinterDefaultAccelerationRetractAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterDefaultAccelerationXAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterDefaultAccelerationYAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterDefaultAccelerationZAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterDefaultAccelerationEAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterDefaultJerkXAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterDefaultJerkYAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterDefaultJerkZAsync(ScopedId id, double @base, double? @override);
        Task OnUpdatePrinterDefaultJerkEAsync(ScopedId id, double @base, double? @override);
        /// <summary>
        /// PostprocessorType follows the same enum base with nullable-enum override shape as
        /// KinematicsType.
        /// </summary>
        Task OnUpdatePrinterPostprocessorTypeAsync(ScopedId id, PostprocessorType @base, PostprocessorType? @override);
        Task OnUpdatePrinterUseRelativeExtrusionDistancesAsync(ScopedId id, bool @base, bool? @override);
        /// <summary>
        /// Start and end G-code are passed as strings with a non-nullable base; the contract sets
        /// no length or format rule, so multi-line text is carried as one string argument.
        /// </summary>
        Task OnUpdatePrinterStartGCodeAsync(ScopedId id, string @base, string? @override);
        Task OnUpdatePrinterEndGCodeAsync(ScopedId id, string @base, string? @override);
        Task OnUpdatePrinterDescriptionAsync(ScopedId id, string @base, string? @override);
        Task OnUpdatePrinterVersionAsync(ScopedId id, int @base);
        #endregion
        #region Profile

        /// <summary>
        /// Profile field updates form the largest group, with the same ScopedId, base and
        /// nullable-override pattern across bool, int, double, string and several enum types.
        /// </summary>
        Task OnUpdateProfileGenerateBrimAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileGenerateBrimInHolesAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileBrimEWCoeffAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileBrimExtrusionMultPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileBrimLoopsAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileBrimDistanceToPartAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillFCellularEWAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillFCellularExtrusionFPercentAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillFCellularSpeedCoeffAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillFCellularMinSegmentLengthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillFCellularExtendIntoPerimetersAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillPCellularExtrusionMultPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillPCellularEWCoeffAsync(ScopedId id, double @base, double? @override);
        /// <summary>
        /// InfillType is the enum for the plastic cellular fill; the fiber infill uses a different
        /// enum, FiberInfillType, further down.
        /// </summary>
        Task OnUpdateProfileInfillPCellularFillTypeAsync(ScopedId id, InfillType @base, InfillType? @override);
        Task OnUpdateProfileInfillPCellularFillDensityAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillPCellularFillAngleAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillPCellularFillAngleStepAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillPCellularSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInset0ExtrusionMultPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInset0EWCoeffAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInset0CountAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInset0SpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileOuterContourExpansionAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileHolesExpansionAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileFLExtrusionMultPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileFLEWCoeffAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileFLThicknessAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileFLSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileGenerateSupportTopInterfaceAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileGenerateSupportBottomInterfaceAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileSupportTopInterfaceLayerCountAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileSupportBottomInterfaceLayerCountAsync(ScopedId id, int @base, int? @override);
        /// <summary>
        /// The method name contains MultrP where neighbouring methods use MultP; an implementation
        /// has to match this spelling exactly to satisfy the interface.
        /// </summary>
        Task OnUpdateProfileSupportInterfaceExtrusionMultrPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileSupportInterfaceShellLoopsCountAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileSupportInterfaceEWCoeffAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileSupportInterfaceFillDensityAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileSupportInterfaceSpeedAsync(ScopedId id, int @base, int? @override);
        /// <summary>
        /// TreeInterfaceSupportInfillType is its own enum, distinct from SupportInfillType used by
        /// OnUpdateProfileSupportFillTypeAsync.
        /// </summary>
        Task OnUpdateProfileTreeInterfaceSupportInfillTypeAsync(ScopedId id, TreeInterfaceSupportInfillType @base, TreeInterfaceSupportInfillType? @override);
        /// <summary>
        /// MacroLayerHeight is a double, while the RatioToMacro fields that follow are int.
        /// </summary>
        Task OnUpdateProfileMacroLayerHeightAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInset0RatioToMacroAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInsetXPRatioToMacroAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillRatioToMacroAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileSupportThickRatioToMacroAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileDoZHopAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileDoAvoidCrossingPerimetersAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileAvoidCrossingInnerOffsetCoeffAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileAvoidCrossingOuterOffsetCoeffAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileDoRetractOnlyWhenCrossingPerimetersAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileDoRetractOnLayerChangeAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileDoCoastAtEndAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileDoWipeNozzleAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileInfillExtensionIntoPerimetersAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileMinLayerTimeForSlowingAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileTrimGapRatioAsync(ScopedId id, double @base, double? @override);
        /// <summary>
        /// Profile has its own start and end G-code strings, separate from the printer-level pair,
        /// each with a non-nullable base.
        /// </summary>
        Task OnUpdateProfileStartGCodeAsync(ScopedId id, string @base, string? @override);
        Task OnUpdateProfileEndGCodeAsync(ScopedId id, string @base, string? @override);
        Task OnUpdateProfileDescriptionAsync(ScopedId id, string @base, string? @override);
        Task OnUpdateProfileGenerateOverhangInsetsAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileOverhangInsetPFlowMultiplierAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileOverhangInsetPSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileGenerateOverhangInfillAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileOverhangInfillTemperatureShiftAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileOverhangInfillPExtrusionMultAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileOverhangInfillPSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileOverhangInfillPFanSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileOverhangInfillPOverrideFanSpeedAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileInsetXPExtrusionMultPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInsetXPEWCoeffAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInsetXPCountAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInsetXPSpeedAsync(ScopedId id, int @base, int? @override);
        /// <summary>
        /// Profile Name and IsUniversal sit in the middle of the region; the order of members in an
        /// interface has no effect on implementers.
        /// </summary>
        Task OnUpdateProfileNameAsync(ScopedId id, string @base, string? @override);
        Task OnUpdateProfileIsUniversalAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileFiberDoZHopAfterCutAsync(ScopedId id, bool @base, bool? @override);
        /// <summary>
        /// FiberPrintOrder is passed as an enum with a nullable-enum override.
        /// </summary>
        Task OnUpdateProfileFiberPrintOrderAsync(ScopedId id, FiberPrintOrder @base, FiberPrintOrder? @override);
        /// <summary>
        /// Fiber speeds come as nine int fields, Start, Normal and Finish, each with Max, Min and
        /// MinLimit. Each is updated in its own call, so no signature enforces that a minimum stays
        /// at or below its maximum.
        /// </summary>
        Task OnUpdateProfileFiberStartMaxSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileFiberStartMinSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileFiberStartMinLimitSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileFiberNormalMaxSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileFiberNormalMinSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileFiberNormalMinLimitSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileFiberFinishMaxSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileFiberFinishMinSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileFiberFinishMinLimitSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileOverrideCorrectionSegmentSpeedAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileCorrectionMoveSpeedAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileCorrectionMoveFiberFeedrateAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileFiberMinRadiusAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileFiberMaxArcSegmentLengthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileFiberStartLengthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileFiberSlowLengthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileFiberTensionLengthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileFiberTensionFeedrateAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileFiberTensionReleaseFractionAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileFiberAfterCutExtrusionMultPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileGenerateFiberInfillAsync(ScopedId id, bool @base, bool? @override);
        /// <summary>
        /// FiberInfillType selects among fiber infill variants, and the Rhombic, Anisogrid, Isogrid
        /// and Tetragrid fields below are each updated in separate calls whatever type is selected.
        /// </summary>
        Task OnUpdateProfileInfillFTypeAsync(ScopedId id, FiberInfillType @base, FiberInfillType? @override);
        Task OnUpdateProfileInfillFRhombicFillDensityAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillFRhombicFirstRibAngleAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillFRhombicSecondRibAngleAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillFAnisogridFillDensityAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillFAnisogridFillAngleAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillFAnisogridRibsAngleAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillFIsogridFillDensityAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillFIsogridFillAngleAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillFTetragridFillDensityAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillFTetragridFillAngleAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillFTetragridRibsAngleAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillFTetragridSideAngleAsync(ScopedId id, int @base, int? @override);
        /// <summary>
        /// SolidAngleList travels as a plain string; the contract defines no list format, so how
        /// the string is split is left to the code reading it.
        /// </summary>
        Task OnUpdateProfileInfillFSolidAngleListAsync(ScopedId id, string @base, string? @override);
        /// <summary>
        /// AnisogridRibPlacement is another enum field with the enum base and nullable-enum
        /// override shape.
        /// </summary>
        Task OnUpdateProfileInfillFAnisogridRibPlacementAsync(ScopedId id, AnisogridRibPlacement @base, AnisogridRibPlacement? @override);
        Task OnUpdateProfileGenerateFiberPerimetersAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileInsetFOuterCountAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInsetFInnerCountAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInsetXPOuterWithFiberCountAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInsetXPInnerWithFiberCountAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInsetXFEWAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInsetXFExtrusionFPercentAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInsetXFSpeedCoeffAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileMinimumPerimeterLengthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileGenerateSkirtAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileSkirtExtrusionMultPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileSkirtDistanceAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileSkirtLoopsAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillFSolidEWAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillFSolidExtrusionFPercentAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillFSolidSpeedCoeffAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillFSolidMinSegmentLengthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillFSolidExtendIntoPerimetersAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileInfillSBottomTopLayerCountAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileInfillPSolidDoThinLayersOnTopAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileGenerateSupportAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileSupportExtrusionMultPAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileSupportEWCoeffAsync(ScopedId id, double @base, double? @override);
        /// <summary>
        /// SupportInfillType governs the support fill. SupportFillDensity is a double, whereas
        /// SupportInterfaceFillDensity and the fiber fill densities are int.
        /// </summary>
        Task OnUpdateProfileSupportFillTypeAsync(ScopedId id, SupportInfillType @base, SupportInfillType? @override);
        Task OnUpdateProfileSupportFillDensityAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileClassicSupportBaseFillAngleAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileSupportShellLoopsCountAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileSupportSpeedAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileSupportDoAirgapsAsync(ScopedId id, bool @base, bool? @override);
        /// <summary>
        /// SupportAirGapTop is int while SupportAirGapBottom is double, though the names are
        /// parallel; pass each the type its signature requires.
        /// </summary>
        Task OnUpdateProfileSupportAirGapTopAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileSupportAirGapBottomAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileClassicSupportXYDistanceAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileClassicSupportExpansionAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileSelfSupportDistanceCoeffAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileGenerateInternalSupportAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileGenerateWipeTowerAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileWipeTowerPosXAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileWipeTowerPosYAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileWipeTowerWidthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileWipeTowerLengthAsync(ScopedId id, double @base, double? @override);
        Task OnUpdateProfileWipeTowerLoopsCountAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileWipeTowerBrimLoopsCountAsync(ScopedId id, int @base, int? @override);
        /// <summary>
        /// Profile version again takes only a base; the update methods that follow it are ordinary
        /// base-and-override fields.
        /// </summary>
        Task OnUpdateProfileVersionAsync(ScopedId id, int @base);
        Task OnUpdateProfileInsetXFCalcOrderAsync(ScopedId id, int @base, int? @override);
        Task OnUpdateProfileMustGenerateFiberPerimetersAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileEnableArcFittingAsync(ScopedId id, bool @base, bool? @override);
        Task OnUpdateProfileIsSpiralVaseAsync(ScopedId id, bool @base, bool? @override);
        #endregion
        #region Slot

        /// <summary>
        /// Slot field updates cover only Index and Type, both with nullable overrides.
        /// </summary>
        Task OnUpdateSlotIndexAsync(ScopedId id, int @base, int? @override);
        /// <summary>
        /// SlotType is an enum passed as base with a nullable-enum override, like the other
        /// enum-typed fields.
        /// </summary>
        Task OnUpdateSlotTypeAsync(ScopedId id, SlotType @base, SlotType? @override);
        #endregion

        #endregion
    }
}
