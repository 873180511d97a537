/*
 * Wraps the shared printer settings model in an entity scoped to a company, an optional user and
 * an optional project. It adds source tracking and child collections of slots, two extruder kinds
 * and setting sets. FromAuraModel and ToAuraModel copy every setting field across in both
 * directions: scope comes from a ScopedId going in, and only an id is kept going out. DeepCopy
 * builds on FromAuraModel and then copies the children in a fixed order. Extruders come first,
 * then slots, whose slot-extruder-material links are re-pointed at the new extruders, then setting
 * sets, whose material references are filled from those links. Create starts from the base model's
 * own Create and wraps it the same way.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entitites;
using SettingSet = Aura.Monolith.Domain.Entitites.SettingSet;
using Aura2.Aura.Models.Enums;
using PlasticModel = Aura.Models.Entities.Plastic;
using Aura.Models.Entities;

namespace Aura.Monolith.Domain.Entities
{
    /// <summary>
    /// Inherits every printer setting and its Over companion from the base model and adds the scope
    /// ids, source tracking and child collections. The scope is fixed at construction except for
    /// UserId, which stays settable.
    /// </summary>
    public class PrinterProperties : Models.Entities.Printer, IScopedEntity
    {
        /// <summary>
        /// Readonly backing field, written only by the constructor or the CompanyId init accessor,
        /// so the company scope cannot change once the object is built.
        /// </summary>
        private readonly Guid _companyId;
        /// <summary>
        /// Not readonly, unlike the other two scope fields, because UserId has a normal setter and
        /// can be reassigned after construction.
        /// </summary>
        private Guid? _userId;
        /// <summary>
        /// Readonly like the company field, so ProjectId can only be set at construction or in an
        /// object initializer.
        /// </summary>
        private readonly Guid? _projectId;

        /// <summary>
        /// Integer key kept alongside the Guid Id and passed to each child's DeepCopy. None of the
        /// constructors or factories here assign it, so a fresh instance holds 0 until something
        /// else sets it.
        /// </summary>
        public int Key { get; set; }

        /// <summary>
        /// Virtual, with an init accessor over the readonly field, so it can be given in an object
        /// initializer but not changed later.
        /// </summary>
        public virtual Guid CompanyId 
            { get => _companyId; init => _companyId = value; }

        /// <summary>
        /// The only scope property with a full setter, so a printer can be moved to another user,
        /// or to none, without rebuilding it.
        /// </summary>
        public virtual Guid? UserId 
            { get => _userId; set => _userId = value; }

        public virtual Guid? ProjectId 
            { get => _projectId; init => _projectId = value; }

        /// <summary>
        /// Where the settings came from. The constructor defaults it to ManualCreate, and
        /// FromAuraModel carries it over only when the source object is itself a PrinterProperties.
        /// </summary>
        public PrinterPropertiesSourceType SourceType { get; set; }
        /// <summary>
        /// Stored as given. FromAuraModel copies it from a PrinterProperties source and leaves it
        /// null for a plain base printer.
        /// </summary>
        public Guid? SourceProjectId { get; set; }
        /// <summary>
        /// First AP template profile id, before user copied it to ProjectPrinter.
        /// </summary>
        public Guid? OriginalApTemplateId { get; set; }

        /// <summary>
        /// Child collections start as empty lists so that Any and Select in DeepCopy work on a
        /// freshly built instance. DeepCopy replaces each one with a new list of copies rather than
        /// adding to it.
        /// </summary>
        public IEnumerable<Slot> Slots { get; set; } = new List<Slot>();
        public IEnumerable<ExtruderP> ExtruderPs { get; set; } = new List<ExtruderP>();
        public IEnumerable<ExtruderC> ExtruderCs { get; set; } = new List<ExtruderC>();
        /// <summary>
        /// Setting sets are the last children copied in DeepCopy, because their material references
        /// are chosen from the already re-linked slots.
        /// </summary>
        public IEnumerable<SettingSet> SettingSets { get; set; } = new List<SettingSet>();

        /// <summary>
        /// Leaves the scope fields, source fields and Key at their default values, with empty child
        /// collections. Being protected, it is reachable only from derived types or by reflection.
        /// </summary>
        protected PrinterProperties() { }

        /// <summary>
        /// Forwards the id, edition, approval flag, version and every setting with its nullable
        /// Over companion to the base constructor, in the base's parameter order. It then stores
        /// the scope and source values that only this type holds. The three trailing parameters are
        /// optional, so callers that omit them get a ManualCreate entity with no source project and
        /// no original template.
        /// </summary>
        public PrinterProperties(
            Guid id,
            Guid companyId,
            Guid? userId,
            Guid? projectId,
            Edition edition,
            bool isBelmetoApproved,
            int version,
            string name,
            string? nameOver,
            int travelSpeedXY,
            int? travelSpeedXYOver,
            int travelSpeedZ,
            int? travelSpeedZOver,
            double areaSizeX,
            double? areaSizeXOver,
            double areaSizeY,
            double? areaSizeYOver,
            double areaSizeZ,
            double? areaSizeZOver,
            double homeXPosition,
            double? homeXPositionOver,
            double homeYPosition,
            double? homeYPositionOver,
            double homeZPosition,
            double? homeZPositionOver,
            bool hasHeatedChamber,
            bool? hasHeatedChamberOver,
            int heatedChamberIndex,
            int? heatedChamberIndexOver,
            double chamberHeatupSpeed,
            double? chamberHeatupSpeedOver,
            bool hasHeatedTable,
            bool? hasHeatedTableOver,
            double tableHeatupSpeed,
            double? tableHeatupSpeedOver,
            double additionalRetract,
            double? additionalRetractOver,
            bool doUnretractBeforeToolChange,
            bool? doUnretractBeforeToolChangeOver,
            double zLiftOnToolchange,
            double? zLiftOnToolchangeOver,
            bool useAccelerations,
            bool? useAccelerationsOver,
            int inset0Acceleration,
            int? inset0AccelerationOver,
            int overhangSolidInfillAcceleration,
            int? overhangSolidInfillAccelerationOver,
            int insetXPAcceleration,
            int? insetXPAccelerationOver,
            int solidInfillAcceleration,
            int? solidInfillAccelerationOver,
            int topMostSolidInfillAcceleration,
            int? topMostSolidInfillAccelerationOver,
            int topIntermediateSolidInfillAcceleration,
            int? topIntermediateSolidInfillAccelerationOver,
            int bottomIntermediateSolidInfillAcceleration,
            int? bottomIntermediateSolidInfillAccelerationOver,
            int bottomMostSolidInfillAcceleration,
            int? bottomMostSolidInfillAccelerationOver,
            int bridgeSolidInfillAcceleration,
            int? bridgeSolidInfillAccelerationOver,
            int bottomSolidInfillAcceleration,
            int? bottomSolidInfillAccelerationOver,
            int cellularInfillAcceleration,
            int? cellularInfillAccelerationOver,
            int insetXFAcceleration,
            int? insetXFAccelerationOver,
            int fiberInfillAcceleration,
            int? fiberInfillAccelerationOver,
            int wipeTowerAcceleration,
            int? wipeTowerAccelerationOver,
            int fiberPreparationAcceleration,
            int? fiberPreparationAccelerationOver,
            int skirtAcceleration,
            int? skirtAccelerationOver,
            int brimAcceleration,
            int? brimAccelerationOver,
            int supportIslandAcceleration,
            int? supportIslandAccelerationOver,
            int supportIslandInterfaceAcceleration,
            int? supportIslandInterfaceAccelerationOver,
            int regularAcceleration,
            int? regularAccelerationOver,
            bool useJerks,
            bool? useJerksOver,
            int inset0Jerk,
            int? inset0JerkOver,
            int regularJerk,
            int? regularJerkOver,
            KinematicsType kinematicsType,
            KinematicsType? kinematicsTypeOver,
            int blocksBufferSize,
            int? blocksBufferSizeOver,
            double defaultAccelerationRetract,
            double? defaultAccelerationRetractOver,
            double defaultAccelerationX,
            double? defaultAccelerationXOver,
            double defaultAccelerationY,
            double? defaultAccelerationYOver,
            double defaultAccelerationZ,
            double? defaultAccelerationZOver,
            double defaultAccelerationE,
            double? defaultAccelerationEOver,
            double defaultJerkX,
            double? defaultJerkXOver,
            double defaultJerkY,
            double? defaultJerkYOver,
            double defaultJerkZ,
            double? defaultJerkZOver,
            double defaultJerkE,
            double? defaultJerkEOver,
            PostprocessorType postprocessorType,
            PostprocessorType? postprocessorTypeOver,
            bool useRelativeExtrusionDistances,
            bool? useRelativeExtrusionDistancesOver,
            string? startGCode,
            string? startGCodeOver,
            string? endGCode,
            string? endGCodeOver,
            string? description,
            string? descriptionOver,
            string? gCodeBeforeExtruderChange,
            string? gCodeBeforeExtruderChangeOver,
            string? gCodeAfterExtruderChange,
            string? gCodeAfterExtruderChangeOver,
            PrinterPropertiesSourceType sourceType = PrinterPropertiesSourceType.ManualCreate,
            Guid? sourceProjectId = null,
            Guid? originalApTemplateId = null)
            : base(
                id,
                edition,
                isBelmetoApproved,
                version,
                name,
                nameOver,
                travelSpeedXY,
                travelSpeedXYOver,
                travelSpeedZ,
                travelSpeedZOver,
                areaSizeX,
                areaSizeXOver,
                areaSizeY,
                areaSizeYOver,
                areaSizeZ,
                areaSizeZOver,
                homeXPosition,
                homeXPositionOver,
                homeYPosition,
                homeYPositionOver,
                homeZPosition,
                homeZPositionOver,
                hasHeatedChamber,
                hasHeatedChamberOver,
                heatedChamberIndex,
                heatedChamberIndexOver,
                chamberHeatupSpeed,
                chamberHeatupSpeedOver,
                hasHeatedTable,
                hasHeatedTableOver,
                tableHeatupSpeed,
                tableHeatupSpeedOver,
                additionalRetract,
                additionalRetractOver,
                doUnretractBeforeToolChange,
                doUnretractBeforeToolChangeOver,
                zLiftOnToolchange,
                zLiftOnToolchangeOver,
                useAccelerations,
                useAccelerationsOver,
                inset0Acceleration,
                inset0AccelerationOver,
                overhangSolidInfillAcceleration,
                overhangSolidInfillAccelerationOver,
                insetXPAcceleration,
                insetXPAccelerationOver,
                solidInfillAcceleration,
                solidInfillAccelerationOver,
                topMostSolidInfillAcceleration,
                topMostSolidInfillAccelerationOver,
                topIntermediateSolidInfillAcceleration,
                topIntermediateSolidInfillAccelerationOver,
                bottomIntermediateSolidInfillAcceleration,
                bottomIntermediateSolidInfillAccelerationOver,
                bottomMostSolidInfillAcceleration,
                bottomMostSolidInfillAccelerationOver,
                bridgeSolidInfillAcceleration,
                bridgeSolidInfillAccelerationOver,
                bottomSolidInfillAcceleration,
                bottomSolidInfillAccelerationOver,
                cellularInfillAcceleration,
                cellularInfillAccelerationOver,
                insetXFAcceleration,
                insetXFAccelerationOver,
                fiberInfillAcceleration,
                fiberInfillAccelerationOver,
                wipeTowerAcceleration,
                wipeTowerAccelerationOver,
                fiberPreparationAcceleration,
                fiberPreparationAccelerationOver,
                skirtAcceleration,
                skirtAccelerationOver,
                brimAcceleration,
                brimAccelerationOver,
                supportIslandAcceleration,
                supportIslandAccelerationOver,
                supportIslandInterfaceAcceleration,
                supportIslandInterfaceAccelerationOver,
                regularAcceleration,
                regularAccelerationOver,
                useJerks,
                useJerksOver,
                inset0Jerk,
                inset0JerkOver,
                regularJerk,
                regularJerkOver,
                kinematicsType,
                kinematicsTypeOver,
                blocksBufferSize,
                blocksBufferSizeOver,
                defaultAccelerationRetract,
                defaultAccelerationRetractOver,
                defaultAccelerationX,
                defaultAccelerationXOver,
                defaultAccelerationY,
                defaultAccelerationYOver,
                defaultAccelerationZ,
                defaultAccelerationZOver,
                defaultAccelerationE,
                defaultAccelerationEOver,
                defaultJerkX,
                defaultJerkXOver,
                defaultJerkY,
                defaultJerkYOver,
                defaultJerkZ,
                defaultJerkZOver,
                defaultJerkE,
                defaultJerkEOver,
                postprocessorType,
                postprocessorTypeOver,
                useRelativeExtrusionDistances,
                useRelativeExtrusionDistancesOver,
                startGCode,
                startGCodeOver,
                endGCode,
                endGCodeOver,
                description,
                descriptionOver,
                gCodeBeforeExtruderChange,
                gCodeBeforeExtruderChangeOver,
                gCodeAfterExtruderChange,
                gCodeAfterExtruderChangeOver)
        {
            // Assigned straight to the backing fields rather than through the properties, since
            // the readonly fields can only be written here or through the init accessors.
            _companyId = companyId;
            _userId = userId;
            _projectId = projectId;

            // Source values go through the public setters, so they remain editable after
            // construction.
            SourceType = sourceType;
            SourceProjectId = sourceProjectId;
            // Kept as passed, so a copy made through FromAuraModel from a PrinterProperties keeps
            // the same first template id as its source.
            OriginalApTemplateId = originalApTemplateId;
        }

        /// <summary>
        /// Builds a copy under targetId's scope, then copies every child collection onto it. The
        /// order is fixed because links between children are resolved against the new objects:
        /// extruders before slots, slots before setting sets. When isAP is null the source's
        /// approval flag is kept, while true or false replaces it on the copy.
        /// </summary>
        public PrinterProperties DeepCopy(
                ScopedId targetId,
                bool? isAP = null)
        {
            // Child ids are kept only when the copy reuses this printer's own id, for example when
            // the same printer goes to another scope. Any other target id gives every child a
            // fresh Guid, so the copy's children never share ids with the source's children.
            var keepIds = targetId.Id == Id;

            // FromAuraModel copies the settings, Type and source fields but no children and no
            // Key, so the collections below are filled in separately.
            var printer = FromAuraModel(targetId, this, isAP);

            // Each child gets the target scope with only its Id swapped, plus the new printer's Id
            // and Key. ExtruderPs and ExtruderCs must be assigned before the slot loop, because
            // that loop looks up extruder ids in these new lists.
            printer.ExtruderPs = ExtruderPs.Select(a => a.DeepCopy(targetId with { Id = keepIds ? a.Id : Guid.NewGuid() }, printer.Id, printer.Key)).ToList();
            printer.ExtruderCs = ExtruderCs.Select(a => a.DeepCopy(targetId with { Id = keepIds ? a.Id : Guid.NewGuid() }, printer.Id, printer.Key)).ToList();
            // Slots are copied after both extruder lists, and ToList materialises the results so
            // that the loop below edits the same slot objects that end up on the copy.
            printer.Slots = Slots.Select(a => a.DeepCopy(targetId with { Id = keepIds ? a.Id : Guid.NewGuid() }, printer.Id, printer.Key)).ToList();
            // When the copy has no slots, no slot-extruder-material links need re-pointing and the
            // whole block is skipped.
            if (printer.Slots.Any())
            {
                foreach (var slot in printer.Slots ?? [])
                {
                    // Slots without links are skipped; for the others, each link's extruder ids
                    // are rewritten in place.
                    if (slot.SlotExtruderMaterials.Any())
                    {
                        foreach (var sem in slot.SlotExtruderMaterials)
                        {
                            // Each link is pointed at the first copied extruder of each kind whose
                            // PrinterId equals the link's PrinterId, or at null when none matches.
                            // This replaces extruder ids that were handed new Guids when keepIds
                            // was false.
                            sem.ExtruderCId = printer.ExtruderCs.FirstOrDefault(a => a.PrinterId == sem.PrinterId)?.Id;
                            sem.ExtruderPId = printer.ExtruderPs.FirstOrDefault(a => a.PrinterId == sem.PrinterId)?.Id;
                            // ExtruderCId is cleared when CompositeId is null, and ExtruderPId
                            // when PlasticId is null, even if a matching extruder was found above.
                            // For example, a link with PlasticId set and CompositeId null ends
                            // with only ExtruderPId filled.
                            if (sem.CompositeId == null)
                            {
                                sem.ExtruderCId = null;
                            }
                            if (sem.PlasticId == null)
                            {
                                sem.ExtruderPId = null;
                            }
                        }
                    }
                }
            }
            // Setting sets are copied last, once every slot link holds its final extruder ids,
            // because the loop below reads those ids to decide which link each setting set points
            // at.
            printer.SettingSets = SettingSets.Select(a => a.DeepCopy(targetId with { Id = keepIds ? a.Id : Guid.NewGuid() }, printer.Id, printer.Key)).ToList();
            if (printer.SettingSets.Any())
            {
                // Every setting set is walked against every link of every slot. When several links
                // qualify, the last one visited in slot order wins, so all setting sets end up
                // pointing at the same links.
                foreach (var s in printer.SettingSets ?? [])
                {
                    foreach (var slot in printer.Slots ?? [])
                    {
                        foreach (var sem in slot.SlotExtruderMaterials)
                        {
                            // A link with only ExtruderCId set fills the InsetXF and InfillF
                            // references. A link with both extruder ids set, or neither, changes
                            // nothing on the setting set.
                            if (sem.ExtruderCId != null && sem.ExtruderPId == null)
                            {
                                s.InsetXFSemId = sem.Id;
                                s.InfillFSemId = sem.Id;
                            }
                            // A link with only ExtruderPId set fills all eight of these references
                            // at once. One such link therefore gives Inset0, InsetXP, infill,
                            // cellular infill, support, support interface, brim and skirt the same
                            // link id.
                            if (sem.ExtruderCId == null && sem.ExtruderPId != null)
                            {
                                s.Inset0SemId = sem.Id;
                                s.InsetXPSemId = sem.Id;
                                s.InfillPSemId = sem.Id;
                                s.InfillPCellularSemId = sem.Id;
                                s.SupportSemId = sem.Id;
                                s.SupportInterfaceSemId = sem.Id;
                                s.BrimSemId = sem.Id;
                                s.SkirtSemId = sem.Id;
                            }
                        }
                    }
                }
            }

            // Returns the new entity, whose Id and scope come from targetId.
            return printer;
        }

        /// <summary>
        /// Takes the base model's default printer and wraps it in targetId's scope. The base object
        /// is not a PrinterProperties, so the result has SourceType ManualCreate and no source
        /// project or original template.
        /// </summary>
        public static PrinterProperties Create(ScopedId targetId) {
            var printer = Models.Entities.Printer.Create();
            return FromAuraModel(targetId, printer);
        }

        /// <summary>
        /// Hides the base type's member of the same name and accepts any base printer, including a
        /// PrinterProperties. It copies every setting field one by one and takes the scope from
        /// targetId. It does not copy Key or the child collections, so the result starts with empty
        /// lists.
        /// </summary>
        public static new PrinterProperties FromAuraModel(
            ScopedId targetId,
            Models.Entities.Printer printer,
            bool? isAP = null)
        {
            // Null when the input is a plain base printer. In that case the source fields below
            // fall back to ManualCreate and null.
            var fromImport = printer as PrinterProperties;
            // Deconstructs the scope in the order id, company, user, project, which must line up
            // with the named arguments that follow.
            var (id, companyId, userId, projectId) = targetId;
            return new PrinterProperties(
                id: id,
                companyId: companyId,
                userId: userId,
                projectId: projectId,
                edition: printer.Edition,
                isBelmetoApproved: isAP ?? printer.IsBelmetoApproved,
                version: printer.Version,
                name: printer.Name,
                nameOver: printer.NameOver,
                travelSpeedXY: printer.TravelSpeedXY,
                travelSpeedXYOver: printer.TravelSpeedXYOver,
                travelSpeedZ: printer.TravelSpeedZ,
                travelSpeedZOver: printer.TravelSpeedZOver,
                areaSizeX: printer.AreaSizeX,
                areaSizeXOver: printer.AreaSizeXOver,
                areaSizeY: printer.AreaSizeY,
                areaSizeYOver: printer.AreaSizeYOver,
                areaSizeZ: printer.AreaSizeZ,
                areaSizeZOver: printer.AreaSizeZOver,
                homeXPosition: printer.HomeXPosition,
                homeXPositionOver: printer.HomeXPositionOver,
                homeYPosition: printer.HomeYPosition,
                homeYPositionOver: printer.HomeYPositionOver,
                homeZPosition: printer.HomeZPosition,
                homeZPositionOver: printer.HomeZPositionOver,
                hasHeatedChamber: printer.HasHeatedChamber,
                hasHeatedChamberOver: printer.HasHeatedChamberOver,
                heatedChamberIndex: printer.HeatedChamberIndex,
                heatedChamberIndexOver: printer.HeatedChamberIndexOver,
                chamberHeatupSpeed: printer.ChamberHeatupSpeed,
                chamberHeatupSpeedOver: printer.ChamberHeatupSpeedOver,
                hasHeatedTable: printer.HasHeatedTable,
                hasHeatedTableOver: printer.HasHeatedTableOver,
                tableHeatupSpeed: printer.TableHeatupSpeed,
                tableHeatupSpeedOver: printer.TableHeatupSpeedOver,
                additionalRetract: printer.AdditionalRetract,
                additionalRetractOver: printer.AdditionalRetractOver,
                doUnretractBeforeToolChange: printer.DoUnretractBeforeToolChange,
                doUnretractBeforeToolChangeOver: printer.DoUnretractBeforeToolChangeOver,
                zLiftOnToolchange: printer.ZLiftOnToolchange,
                zLiftOnToolchangeOver: printer.ZLiftOnToolchangeOver,
                useAccelerations: printer.UseAccelerations,
                useAccelerationsOver: printer.UseAccelerationsOver,
                inset0Acceleration: printer.Inset0Acceleration,
                inset0AccelerationOver: printer.Inset0AccelerationOver,
                overhangSolidInfillAcceleration: printer.OverhangSolidInfillAcceleration,
                overhangSolidInfillAccelerationOver: printer.OverhangSolidInfillAccelerationOver,
                insetXPAcceleration: printer.InsetXPAcceleration,
                insetXPAccelerationOver: printer.InsetXPAccelerationOver,
                solidInfillAcceleration: printer.SolidInfillAcceleration,
                solidInfillAccelerationOver: printer.SolidInfillAccelerationOver,
                topMostSolidInfillAcceleration: printer.TopMostSolidInfillAcceleration,
                topMostSolidInfillAccelerationOver: printer.TopMostSolidInfillAccelerationOver,
                topIntermediateSolidInfillAcceleration: printer.TopIntermediateSolidInfillAcceleration,
                topIntermediateSolidInfillAccelerationOver: printer.TopIntermediateSolidInfillAccelerationOver,
                bottomIntermediateSolidInfillAcceleration: printer.BottomIntermediateSolidInfillAcceleration,
                bottomIntermediateSolidInfillAccelerationOver: printer.BottomIntermediateSolidInfillAccelerationOver,
                bottomMostSolidInfillAcceleration: printer.BottomMostSolidInfillAcceleration,
                bottomMostSolidInfillAccelerationOver: printer.BottomMostSolidInfillAccelerationOver,
                bridgeSolidInfillAcceleration: printer.BridgeSolidInfillAcceleration,
                bridgeSolidInfillAccelerationOver: printer.BridgeSolidInfillAccelerationOver,
                bottomSolidInfillAcceleration: printer.BottomSolidInfillAcceleration,
                bottomSolidInfillAccelerationOver: printer.BottomSolidInfillAccelerationOver,
                cellularInfillAcceleration: printer.CellularInfillAcceleration,
                cellularInfillAccelerationOver: printer.CellularInfillAccelerationOver,
                insetXFAcceleration: printer.InsetXFAcceleration,
                insetXFAccelerationOver: printer.InsetXFAccelerationOver,
                fiberInfillAcceleration: printer.FiberInfillAcceleration,
                fiberInfillAccelerationOver: printer.FiberInfillAccelerationOver,
                wipeTowerAcceleration: printer.WipeTowerAcceleration,
                wipeTowerAccelerationOver: printer.WipeTowerAccelerationOver,
                fiberPreparationAcceleration: printer.FiberPreparationAcceleration,
                fiberPreparationAccelerationOver: printer.FiberPreparationAccelerationOver,
                skirtAcceleration: printer.SkirtAcceleration,
                skirtAccelerationOver: printer.SkirtAccelerationOver,
                brimAcceleration: printer.BrimAcceleration,
                brimAccelerationOver: printer.BrimAccelerationOver,
                supportIslandAcceleration: printer.SupportIslandAcceleration,
                supportIslandAccelerationOver: printer.SupportIslandAccelerationOver,
                supportIslandInterfaceAcceleration: printer.SupportIslandInterfaceAcceleration,
                supportIslandInterfaceAccelerationOver: printer.SupportIslandInterfaceAccelerationOver,
                regularAcceleration: printer.RegularAcceleration,
                regularAccelerationOver: printer.RegularAccelerationOver,
                useJerks: printer.UseJerks,
                useJerksOver: printer.UseJerksOver,
                inset0Jerk: printer.Inset0Jerk,
                inset0JerkOver: printer.Inset0JerkOver,
                regularJerk: printer.RegularJerk,
                regularJerkOver: printer.RegularJerkOver,
                kinematicsType: printer.KinematicsType,
                kinematicsTypeOver: printer.KinematicsTypeOver,
                blocksBufferSize: printer.BlocksBufferSize,
                blocksBufferSizeOver: printer.BlocksBufferSizeOver,
                defaultAccelerationRetract: printer.DefaultAccelerationRetract,
                defaultAccelerationRetractOver: printer.DefaultAccelerationRetractOver,
                defaultAccelerationX: printer.DefaultAccelerationX,
                defaultAccelerationXOver: printer.DefaultAccelerationXOver,
                defaultAccelerationY: printer.DefaultAccelerationY,
                defaultAccelerationYOver: printer.DefaultAccelerationYOver,
                defaultAccelerationZ: printer.DefaultAccelerationZ,
                defaultAccelerationZOver: printer.DefaultAccelerationZOver,
                defaultAccelerationE: printer.DefaultAccelerationE,
                defaultAccelerationEOver: printer.DefaultAccelerationEOver,
                defaultJerkX: printer.DefaultJerkX,
                defaultJerkXOver: printer.DefaultJerkXOver,
                defaultJerkY: printer.DefaultJerkY,
                defaultJerkYOver: printer.DefaultJerkYOver,
                defaultJerkZ: printer.DefaultJerkZ,
                defaultJerkZOver: printer.DefaultJerkZOver,
                defaultJerkE: printer.DefaultJerkE,
                defaultJerkEOver: printer.DefaultJerkEOver,
                postprocessorType: printer.PostprocessorType,
                postprocessorTypeOver: printer.PostprocessorTypeOver,
                useRelativeExtrusionDistances: printer.UseRelativeExtrusionDistances,
                useRelativeExtrusionDistancesOver: printer.UseRelativeExtrusionDistancesOver,
                startGCode: printer.StartGCode,
                startGCodeOver: printer.StartGCodeOver,
                endGCode: printer.EndGCode,
                endGCodeOver: printer.EndGCodeOver,
                description: printer.Description,
                descriptionOver: printer.DescriptionOver,
                gCodeBeforeExtruderChange: printer.GCodeBeforeExtruderChange,
                gCodeBeforeExtruderChangeOver: printer.GCodeBeforeExtruderChangeOver,
                gCodeAfterExtruderChange: printer.GCodeAfterExtruderChange,
                gCodeAfterExtruderChangeOver: printer.GCodeAfterExtruderChangeOver,
                sourceType: fromImport?.SourceType ?? PrinterPropertiesSourceType.ManualCreate,
                sourceProjectId: fromImport?.SourceProjectId,
                originalApTemplateId: fromImport?.OriginalApTemplateId
                )
            {
                // Type is set in the initializer because this type's constructor has no Type
                // parameter. Without this line the result would keep Type's default value.
                Type = printer.Type
            };
        }

        /// <summary>
        /// Maps back to the plain base model under the given id, dropping the scope, source fields,
        /// Key and child collections. isAP overrides the approval flag as in FromAuraModel. A
        /// FromAuraModel then ToAuraModel round trip keeps every setting and Type, but not those
        /// extra fields.
        /// </summary>
        public static Models.Entities.Printer ToAuraModel(Guid id, PrinterProperties printer, bool? isAP = null)
        {
            return new Models.Entities.Printer(
                id: id,
                edition: printer.Edition,
                isBelmetoApproved: isAP ?? printer.IsBelmetoApproved,
                version: printer.Version,
                name: printer.Name,
                nameOver: printer.NameOver,
                travelSpeedXY: printer.TravelSpeedXY,
                travelSpeedXYOver: printer.TravelSpeedXYOver,
                travelSpeedZ: printer.TravelSpeedZ,
                travelSpeedZOver: printer.TravelSpeedZOver,
                areaSizeX: printer.AreaSizeX,
                areaSizeXOver: printer.AreaSizeXOver,
                areaSizeY: printer.AreaSizeY,
                areaSizeYOver: printer.AreaSizeYOver,
                areaSizeZ: printer.AreaSizeZ,
                areaSizeZOver: printer.AreaSizeZOver,
                homeXPosition: printer.HomeXPosition,
                homeXPositionOver: printer.HomeXPositionOver,
                homeYPosition: printer.HomeYPosition,
                homeYPositionOver: printer.HomeYPositionOver,
                homeZPosition: printer.HomeZPosition,
                homeZPositionOver: printer.HomeZPositionOver,
                hasHeatedChamber: printer.HasHeatedChamber,
                hasHeatedChamberOver: printer.HasHeatedChamberOver,
                heatedChamberIndex: printer.HeatedChamberIndex,
                heatedChamberIndexOver: printer.HeatedChamberIndexOver,
                chamberHeatupSpeed: printer.ChamberHeatupSpeed,
                chamberHeatupSpeedOver: printer.ChamberHeatupSpeedOver,
                hasHeatedTable: printer.HasHeatedTable,
                hasHeatedTableOver: printer.HasHeatedTableOver,
                tableHeatupSpeed: printer.TableHeatupSpeed,
                tableHeatupSpeedOver: printer.TableHeatupSpeedOver,
                additionalRetract: printer.AdditionalRetract,
                additionalRetractOver: printer.AdditionalRetractOver,
                doUnretractBeforeToolChange: printer.DoUnretractBeforeToolChange,
                doUnretractBeforeToolChangeOver: printer.DoUnretractBeforeToolChangeOver,
                zLiftOnToolchange: printer.ZLiftOnToolchange,
                zLiftOnToolchangeOver: printer.ZLiftOnToolchangeOver,
                useAccelerations: printer.UseAccelerations,
                useAccelerationsOver: printer.UseAccelerationsOver,
                inset0Acceleration: printer.Inset0Acceleration,
                inset0AccelerationOver: printer.Inset0AccelerationOver,
                overhangSolidInfillAcceleration: printer.OverhangSolidInfillAcceleration,
                overhangSolidInfillAccelerationOver: printer.OverhangSolidInfillAccelerationOver,
                insetXPAcceleration: printer.InsetXPAcceleration,
                insetXPAccelerationOver: printer.InsetXPAccelerationOver,
                solidInfillAcceleration: printer.SolidInfillAcceleration,
                solidInfillAccelerationOver: printer.SolidInfillAccelerationOver,
                topMostSolidInfillAcceleration: printer.TopMostSolidInfillAcceleration,
                topMostSolidInfillAccelerationOver: printer.TopMostSolidInfillAccelerationOver,
                topIntermediateSolidInfillAcceleration: printer.TopIntermediateSolidInfillAcceleration,
                topIntermediateSolidInfillAccelerationOver: printer.TopIntermediateSolidInfillAccelerationOver,
                bottomIntermediateSolidInfillAcceleration: printer.BottomIntermediateSolidInfillAcceleration,
                bottomIntermediateSolidInfillAccelerationOver: printer.BottomIntermediateSolidInfillAccelerationOver,
                bottomMostSolidInfillAcceleration: printer.BottomMostSolidInfillAcceleration,
                bottomMostSolidInfillAccelerationOver: printer.BottomMostSolidInfillAccelerationOver,
                bridgeSolidInfillAcceleration: printer.BridgeSolidInfillAcceleration,
                bridgeSolidInfillAccelerationOver: printer.BridgeSolidInfillAccelerationOver,
                bottomSolidInfillAcceleration: printer.BottomSolidInfillAcceleration,
                bottomSolidInfillAccelerationOver: printer.BottomSolidInfillAccelerationOver,
                cellularInfillAcceleration: printer.CellularInfillAcceleration,
                cellularInfillAccelerationOver: printer.CellularInfillAccelerationOver,
                insetXFAcceleration: printer.InsetXFAcceleration,
                insetXFAccelerationOver: printer.InsetXFAccelerationOver,
                fiberInfillAcceleration: printer.FiberInfillAcceleration,
                fiberInfillAccelerationOver: printer.FiberInfillAccelerationOver,
                wipeTowerAcceleration: printer.WipeTowerAcceleration,
                wipeTowerAccelerationOver: printer.WipeTowerAccelerationOver,
                fiberPreparationAcceleration: printer.FiberPreparationAcceleration,
                fiberPreparationAccelerationOver: printer.FiberPreparationAccelerationOver,
                skirtAcceleration: printer.SkirtAcceleration,
                skirtAccelerationOver: printer.SkirtAccelerationOver,
                brimAcceleration: printer.BrimAcceleration,
                brimAccelerationOver: printer.BrimAccelerationOver,
                supportIslandAcceleration: printer.SupportIslandAcceleration,
                supportIslandAccelerationOver: printer.SupportIslandAccelerationOver,
                supportIslandInterfaceAcceleration: printer.SupportIslandInterfaceAcceleration,
                supportIslandInterfaceAccelerationOver: printer.SupportIslandInterfaceAccelerationOver,
                regularAcceleration: printer.RegularAcceleration,
                regularAccelerationOver: printer.RegularAccelerationOver,
                useJerks: printer.UseJerks,
                useJerksOver: printer.UseJerksOver,
                inset0Jerk: printer.Inset0Jerk,
                inset0JerkOver: printer.Inset0JerkOver,
                regularJerk: printer.RegularJerk,
                regularJerkOver: printer.RegularJerkOver,
                kinematicsType: printer.KinematicsType,
                kinematicsTypeOver: printer.KinematicsTypeOver,
                blocksBufferSize: printer.BlocksBufferSize,
                blocksBufferSizeOver: printer.BlocksBufferSizeOver,
                defaultAccelerationRetract: printer.DefaultAccelerationRetract,
                defaultAccelerationRetractOver: printer.DefaultAccelerationRetractOver,
                defaultAccelerationX: printer.DefaultAccelerationX,
                defaultAccelerationXOver: printer.DefaultAccelerationXOver,
                defaultAccelerationY: printer.DefaultAccelerationY,
                defaultAccelerationYOver: printer.DefaultAccelerationYOver,
                defaultAccelerationZ: printer.DefaultAccelerationZ,
                defaultAccelerationZOver: printer.DefaultAccelerationZOver,
                defaultAccelerationE: printer.DefaultAccelerationE,
                defaultAccelerationEOver: printer.DefaultAccelerationEOver,
                defaultJerkX: printer.DefaultJerkX,
                defaultJerkXOver: printer.DefaultJerkXOver,
                defaultJerkY: printer.DefaultJerkY,
                defaultJerkYOver: printer.DefaultJerkYOver,
                defaultJerkZ: printer.DefaultJerkZ,
                defaultJerkZOver: printer.DefaultJerkZOver,
                defaultJerkE: printer.DefaultJerkE,
                defaultJerkEOver: printer.DefaultJerkEOver,
                postprocessorType: printer.PostprocessorType,
                postprocessorTypeOver: printer.PostprocessorTypeOver,
                useRelativeExtrusionDistances: printer.UseRelativeExtrusionDistances,
                useRelativeExtrusionDistancesOver: printer.UseRelativeExtrusionDistancesOver,
                startGCode: printer.StartGCode,
                startGCodeOver: printer.StartGCodeOver,
                endGCode: printer.EndGCode,
                endGCodeOver: printer.EndGCodeOver,
                description: printer.Description,
                descriptionOver: printer.DescriptionOver,
                gCodeBeforeExtruderChange: printer.GCodeBeforeExtruderChange,
                gCodeBeforeExtruderChangeOver: printer.GCodeBeforeExtruderChangeOver,
                gCodeAfterExtruderChange: printer.GCodeAfterExtruderChange,
                gCodeAfterExtruderChangeOver: printer.GCodeAfterExtruderChangeOver
                )
            {
                // Type is copied after construction here too, so both directions carry it.
                Type = printer.Type
            };
        }

        /// <summary>
        /// Nested inside the entity, so code outside it names the type as
        /// PrinterProperties.PrinterPropertiesSourceType.
        /// </summary>
        public enum PrinterPropertiesSourceType
        {
            /// <summary>
            /// First member, so it is also the enum's default value. The constructor and
            /// FromAuraModel both fall back to it.
            /// </summary>
            ManualCreate,
            TempProjectCache, //projectid is in sourceprojectid, printerid does not exist at all, slots etc. doesnt exist,
            Manual,
            User
        }
    }
}
