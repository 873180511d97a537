/*
 * Records the model that ProjectDbContext maps to TEXT, INTEGER and REAL columns, so that Entity
 * Framework Core's migrations tooling can compare a changed model against it and put only the
 * difference into the next migration. BuildModel works in three passes over one ModelBuilder.
 * First, each of the fourteen entity types gets its columns, key and indexes. Next, the foreign
 * keys between them are added. Last, the collection navigations on Printer and Profile are named.
 * Entities and properties are named by strings, so the snapshot does not depend on the entity
 * classes as they currently stand, and most setting tables pair each value column with a nullable
 * column of the same name plus Over.
 */
using System;
using Aura.DB.DbContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Aura.DB.Migrations.ProjectMigrations
{
    [DbContext(typeof(ProjectDbContext))]
    partial class ProjectDbContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Rebuilds the last recorded model on the builder it is given. The migrations tooling
        /// calls it and diffs the result against the model the current entity classes produce, so
        /// every column, key, index and relationship left here is the baseline for the next added
        /// migration. Entities come first, then relationships, then navigations, so that each
        /// relationship is declared after both of its ends already have their key and foreign key
        /// columns on the builder.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Stores the EF Core version as a model annotation that the tooling reads back from
            // the snapshot; changing it alone adds, drops or alters no table.
            modelBuilder.HasAnnotation("ProductVersion", "6.0.2");

            // Composite rows stand alone: the entity has no foreign key of its own, and other
            // tables reach it only through the optional CompositeId columns of ProfileMaterial and
            // SlotExtruderMaterial, set up in the relationship pass. A row holds a fiber group of
            // columns and a plastic group of columns next to print settings, and most value
            // columns have a nullable Over companion.
            modelBuilder.Entity("Aura.Models.Entities.Composite", b =>
                {
                    // The key is a Guid kept in a TEXT column. With ValueGeneratedOnAdd, EF Core
                    // assigns a new Guid when an entity is added without one, so callers need not
                    // set it, and every foreign key that points here is a TEXT column as well.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Base values use non-nullable CLR types, so their columns are NOT NULL, while
                    // the int? companion accepts NULL. Example: a row with BedTemperature 60 and
                    // BedTemperatureOver NULL is valid, but a row with a NULL BedTemperature is
                    // rejected by the column.
                    b.Property<int>("BedTemperature")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BedTemperatureOnFLs")
                        .HasColumnType("INTEGER");

                    // Properties are listed by name, which is why BedTemperatureOnFLsOver comes
                    // before BedTemperatureOver. When adding a column, find its companion by full
                    // name rather than by position in the list.
                    b.Property<int?>("BedTemperatureOnFLsOver")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BedTemperatureOver")
                        .HasColumnType("INTEGER");

                    // ChamberTemperature has no OnFLs variant, unlike BedTemperature and the
                    // TemperatureOnFLs column further down, so here base and companion sit side by
                    // side.
                    b.Property<int>("ChamberTemperature")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ChamberTemperatureOver")
                        .HasColumnType("INTEGER");

                    // IsRequired is what makes a string column NOT NULL. Nullable reference checks
                    // are off in this file, so a string property without it, such as ColorOver
                    // below, becomes a column that accepts NULL.
                    b.Property<string>("Color")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ColorOver")
                        .HasColumnType("TEXT");

                    // Costs and physical quantities use double and land in REAL columns, so a
                    // value such as 24.5 is kept with its fraction instead of being cut to an
                    // integer.
                    b.Property<double>("CostPerSpool")
                        .HasColumnType("REAL");

                    b.Property<double?>("CostPerSpoolOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

                    // Edition, Version and IsBelmetoApproved have no nullable companion, unlike
                    // most columns in this table.
                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    // Booleans are stored in INTEGER columns. The bool? companion gives a row
                    // three states, NULL, false and true, whereas EnablePreheat itself is always
                    // false or true.
                    b.Property<bool>("EnablePreheat")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("EnablePreheatOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnablePrintCooling")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("EnablePrintCoolingOver")
                        .HasColumnType("INTEGER");

                    // ExtraLengthP and ExtraLengthPOnToolChange share a prefix, so both base
                    // columns come first and both companions follow. The pairs are ExtraLengthP
                    // with ExtraLengthPOver, and ExtraLengthPOnToolChange with
                    // ExtraLengthPOnToolChangeOver.
                    b.Property<double>("ExtraLengthP")
                        .HasColumnType("REAL");

                    b.Property<double>("ExtraLengthPOnToolChange")
                        .HasColumnType("REAL");

                    b.Property<double?>("ExtraLengthPOnToolChangeOver")
                        .HasColumnType("REAL");

                    b.Property<double?>("ExtraLengthPOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ExtrusionMultiplierP")
                        .HasColumnType("REAL");

                    b.Property<double?>("ExtrusionMultiplierPOver")
                        .HasColumnType("REAL");

                    // ExtrusionSpeedF and ExtrusionSpeedP are separate INTEGER columns, each with
                    // its own companion; this model does not derive either one from the other.
                    b.Property<int>("ExtrusionSpeedF")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ExtrusionSpeedFOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExtrusionSpeedP")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ExtrusionSpeedPOver")
                        .HasColumnType("INTEGER");

                    // The fiber group begins here with FiberDiameter, FiberManufacturer,
                    // FiberName, FiberSpoolLength and FiberType, each paired with an Over column;
                    // the Plastic* columns further down repeat the pattern for the plastic group.
                    b.Property<double>("FiberDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberDiameterOver")
                        .HasColumnType("REAL");

                    // FiberManufacturer, FiberName and FiberType are all required, so a Composite
                    // cannot be saved without all three text values, while their Over forms may
                    // stay NULL.
                    b.Property<string>("FiberManufacturer")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("FiberManufacturerOver")
                        .HasColumnType("TEXT");

                    b.Property<string>("FiberName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("FiberNameOver")
                        .HasColumnType("TEXT");

                    b.Property<double>("FiberSpoolLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberSpoolLengthOver")
                        .HasColumnType("REAL");

                    b.Property<string>("FiberType")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("FiberTypeOver")
                        .HasColumnType("TEXT");

                    // Distances and heights in this block are REAL, while fan speeds such as
                    // FirstLayersFanSpeed are INTEGER, so a fractional fan speed cannot be stored
                    // in its column.
                    b.Property<double>("FinishIroningDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinishIroningDistanceOver")
                        .HasColumnType("REAL");

                    b.Property<double>("FirstLayersFanHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("FirstLayersFanHeightOver")
                        .HasColumnType("REAL");

                    b.Property<int>("FirstLayersFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FirstLayersFanSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("FirstLayersHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("FirstLayersHeightOver")
                        .HasColumnType("REAL");

                    b.Property<bool>("IsBelmetoApproved")
                        .HasColumnType("INTEGER");

                    b.Property<double>("LinearDensity")
                        .HasColumnType("REAL");

                    b.Property<double?>("LinearDensityOver")
                        .HasColumnType("REAL");

                    // Name is required, like Description and Color, but no unique index exists on
                    // it or on any other text column, so two Composite rows may carry the same
                    // name.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // PlasticCostPerSpool sits beside the CostPerSpool column above; both are
                    // stored REAL values, and the schema computes neither from the other.
                    b.Property<double>("PlasticCostPerSpool")
                        .HasColumnType("REAL");

                    b.Property<double?>("PlasticCostPerSpoolOver")
                        .HasColumnType("REAL");

                    b.Property<double>("PlasticDensity")
                        .HasColumnType("REAL");

                    b.Property<double?>("PlasticDensityOver")
                        .HasColumnType("REAL");

                    b.Property<double>("PlasticDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("PlasticDiameterOver")
                        .HasColumnType("REAL");

                    // PlasticManufacturer, PlasticName and PlasticType are required in the same
                    // way as their fiber counterparts, and each has a companion that accepts NULL.
                    b.Property<string>("PlasticManufacturer")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("PlasticManufacturerOver")
                        .HasColumnType("TEXT");

                    b.Property<string>("PlasticName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("PlasticNameOver")
                        .HasColumnType("TEXT");

                    b.Property<double>("PlasticSpoolWeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("PlasticSpoolWeightOver")
                        .HasColumnType("REAL");

                    b.Property<string>("PlasticType")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("PlasticTypeOver")
                        .HasColumnType("TEXT");

                    b.Property<double>("PrimingLineHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("PrimingLineHeightOver")
                        .HasColumnType("REAL");

                    b.Property<int>("RegularFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RegularFanSpeedOver")
                        .HasColumnType("INTEGER");

                    // The two retraction lengths are REAL while RetractionSpeed is INTEGER, so the
                    // lengths accept fractions and the speed holds whole numbers only.
                    b.Property<double>("RetractionLengthOnToolChange")
                        .HasColumnType("REAL");

                    b.Property<double?>("RetractionLengthOnToolChangeOver")
                        .HasColumnType("REAL");

                    b.Property<double>("RetractionLengthOnTravel")
                        .HasColumnType("REAL");

                    b.Property<double?>("RetractionLengthOnTravelOver")
                        .HasColumnType("REAL");

                    b.Property<int>("RetractionSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RetractionSpeedOver")
                        .HasColumnType("INTEGER");

                    // TemperatureOnFLs, TemperaturePreheat, TemperaturePrint and TemperatureWait
                    // are INTEGER columns with int? companions, the same storage the bed and
                    // chamber temperatures use above.
                    b.Property<int>("TemperatureOnFLs")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TemperatureOnFLsOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TemperaturePreheat")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TemperaturePreheatOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TemperaturePrint")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TemperaturePrintOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TemperatureWait")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TemperatureWaitOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    // Property names are matched as strings, case included. Plastic's similar
                    // column is spelled ZhopP, so a line copied between entities must be given the
                    // exact name of the target property.
                    b.Property<double>("ZHopF")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZHopFOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ZHopFPauseAdhesion")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZHopFPauseAdhesionOver")
                        .HasColumnType("REAL");

                    // Id is the only key. No alternate key or unique index exists on this table,
                    // so uniqueness of any other column is left to the code that writes rows.
                    b.HasKey("Id");

                    // If the context later maps Composite to a different table name, the next
                    // added migration will include a rename of this table.
                    b.ToTable("Composites");
                });

            // ExtruderC rows belong to a Printer. PrinterId is a required foreign key with cascade
            // delete, set up in the relationship pass, and Printer exposes these rows as its
            // ExtruderCs collection; the columns follow the same base-and-Over pattern as the
            // material tables.
            modelBuilder.Entity("Aura.Models.Entities.ExtruderC", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // CutCode is required text, so every ExtruderC row must carry a string here;
                    // CutCodeOver may be NULL.
                    b.Property<string>("CutCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("CutCodeOver")
                        .HasColumnType("TEXT");

                    b.Property<double>("CutDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("CutDistanceOver")
                        .HasColumnType("REAL");

                    // FanIndex is stored independently of HasFan. The schema does not tie them, so
                    // a row may hold a fan index while HasFan is false.
                    b.Property<int>("FanIndex")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FanIndexOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("FiberRestartLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberRestartLengthOver")
                        .HasColumnType("REAL");

                    b.Property<bool>("HasFan")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("HasFanOver")
                        .HasColumnType("INTEGER");

                    // HeatupSpeed is REAL here and in ExtruderP, so both extruder kinds keep
                    // fractional heat-up values.
                    b.Property<double>("HeatupSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("HeatupSpeedOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // Both contact-radius base columns come before either companion because of
                    // name ordering, which puts NozzleContactRadiusOver after
                    // NozzleContactRadiusExtendedOver.
                    b.Property<double>("NozzleContactRadius")
                        .HasColumnType("REAL");

                    b.Property<double>("NozzleContactRadiusExtended")
                        .HasColumnType("REAL");

                    b.Property<double?>("NozzleContactRadiusExtendedOver")
                        .HasColumnType("REAL");

                    b.Property<double?>("NozzleContactRadiusOver")
                        .HasColumnType("REAL");

                    // Unlike the other base values in this entity, NozzleCDiameter is double?, so
                    // it and NozzleCDiameterOver may both be NULL in the same row.
                    b.Property<double?>("NozzleCDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("NozzleCDiameterOver")
                        .HasColumnType("REAL");

                    // OffsetX, OffsetY and OffsetZ are three separate REAL columns, each with its
                    // own companion; no grouped type holds them together in the table.
                    b.Property<double>("OffsetX")
                        .HasColumnType("REAL");

                    b.Property<double?>("OffsetXOver")
                        .HasColumnType("REAL");

                    b.Property<double>("OffsetY")
                        .HasColumnType("REAL");

                    b.Property<double?>("OffsetYOver")
                        .HasColumnType("REAL");

                    b.Property<double>("OffsetZ")
                        .HasColumnType("REAL");

                    b.Property<double?>("OffsetZOver")
                        .HasColumnType("REAL");

                    // PrinterId is Guid, not Guid?, so the column is NOT NULL and every ExtruderC
                    // row must name a printer; the relationship pass turns it into a foreign key
                    // to Printers.
                    b.Property<Guid>("PrinterId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // A non-unique index on PrinterId, so one printer can have any number of
                    // ExtruderC rows, while looking them up by printer and deleting them with
                    // their printer avoid scanning the whole table.
                    b.HasIndex("PrinterId");

                    // Printer's navigation uses the same name, ExtruderCs, and
                    // SlotExtruderMaterial.ExtruderCId also points at rows in this table.
                    b.ToTable("ExtruderCs");
                });

            // ExtruderP mirrors ExtruderC with fewer columns: it keeps fan, heat-up, name and
            // offsets and adds a non-nullable NozzleDiameter, but has no cut, fiber restart or
            // contact-radius columns. It is likewise owned by a Printer through a required
            // PrinterId with cascade delete.
            modelBuilder.Entity("Aura.Models.Entities.ExtruderP", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<int>("FanIndex")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FanIndexOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasFan")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("HasFanOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("HeatupSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("HeatupSpeedOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // NozzleDiameter is a plain double, so, unlike NozzleCDiameter on ExtruderC,
                    // its column is NOT NULL.
                    b.Property<double>("NozzleDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("NozzleDiameterOver")
                        .HasColumnType("REAL");

                    b.Property<double>("OffsetX")
                        .HasColumnType("REAL");

                    b.Property<double?>("OffsetXOver")
                        .HasColumnType("REAL");

                    b.Property<double>("OffsetY")
                        .HasColumnType("REAL");

                    b.Property<double?>("OffsetYOver")
                        .HasColumnType("REAL");

                    b.Property<double>("OffsetZ")
                        .HasColumnType("REAL");

                    b.Property<double?>("OffsetZOver")
                        .HasColumnType("REAL");

                    // A required foreign key to Printers, set up in the relationship pass; its
                    // TEXT type matches the Guid key it points at.
                    b.Property<Guid>("PrinterId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // A non-unique index, as on ExtruderC, so a printer may own many ExtruderP
                    // rows and lookups by printer use the index.
                    b.HasIndex("PrinterId");

                    // SlotExtruderMaterial.ExtruderPId points at rows in this table, and Printer's
                    // ExtruderPs navigation reads from it.
                    b.ToTable("ExtruderPs");
                });

            // Plastic, like Composite, has no foreign key of its own; ProfileMaterial and
            // SlotExtruderMaterial reach it through optional PlasticId columns. Its columns
            // overlap Composite's plastic group under shorter names (Density, FilamentDiameter,
            // Manufacturer, SpoolWeight) and add coasting, cooling, minimum retraction travel and
            // wipe settings.
            modelBuilder.Entity("Aura.Models.Entities.Plastic", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<int>("BedTemperature")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BedTemperatureOnFLs")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BedTemperatureOnFLsOver")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BedTemperatureOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ChamberTemperature")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ChamberTemperatureOver")
                        .HasColumnType("INTEGER");

                    // CoastAtEndLength is REAL with a double? companion; Composite has no matching
                    // column, so this value exists only on Plastic rows.
                    b.Property<double>("CoastAtEndLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("CoastAtEndLengthOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Color")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ColorOver")
                        .HasColumnType("TEXT");

                    b.Property<double>("CostPerSpool")
                        .HasColumnType("REAL");

                    b.Property<double?>("CostPerSpoolOver")
                        .HasColumnType("REAL");

                    // Density here corresponds in shape to Composite's PlasticDensity: both are
                    // REAL, NOT NULL base columns with nullable companions, stored in separate
                    // tables.
                    b.Property<double>("Density")
                        .HasColumnType("REAL");

                    b.Property<double?>("DensityOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

                    // Edition and Version are plain int columns, so a new Plastic row whose
                    // properties are left unset is written with 0 in each rather than NULL.
                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnablePreheat")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("EnablePreheatOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnablePrintCooling")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("EnablePrintCoolingOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("ExtraLengthP")
                        .HasColumnType("REAL");

                    b.Property<double>("ExtraLengthPOnToolChange")
                        .HasColumnType("REAL");

                    b.Property<double?>("ExtraLengthPOnToolChangeOver")
                        .HasColumnType("REAL");

                    b.Property<double?>("ExtraLengthPOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ExtrusionMultiplierP")
                        .HasColumnType("REAL");

                    b.Property<double?>("ExtrusionMultiplierPOver")
                        .HasColumnType("REAL");

                    // Plastic keeps only the P extrusion speed; the F speed that Composite stores
                    // has no column in this table.
                    b.Property<int>("ExtrusionSpeedP")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ExtrusionSpeedPOver")
                        .HasColumnType("INTEGER");

                    // FilamentDiameter takes the place of Composite's PlasticDiameter; it is a
                    // REAL NOT NULL column with a nullable companion.
                    b.Property<double>("FilamentDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("FilamentDiameterOver")
                        .HasColumnType("REAL");

                    b.Property<double>("FirstLayersFanHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("FirstLayersFanHeightOver")
                        .HasColumnType("REAL");

                    b.Property<int>("FirstLayersFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FirstLayersFanSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("FirstLayersHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("FirstLayersHeightOver")
                        .HasColumnType("REAL");

                    b.Property<bool>("IsBelmetoApproved")
                        .HasColumnType("INTEGER");

                    // LayerTimeForMaxCooling is an INTEGER column, so only whole numbers are
                    // stored for it; it has an int? companion like the other cooling values.
                    b.Property<int>("LayerTimeForMaxCooling")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LayerTimeForMaxCoolingOver")
                        .HasColumnType("INTEGER");

                    // Manufacturer is required text, as are Color, Description, Name and
                    // PlasticType in this table, so a Plastic row needs all five strings.
                    b.Property<string>("Manufacturer")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ManufacturerOver")
                        .HasColumnType("TEXT");

                    // MaximumFanSpeed and RegularFanSpeed are separate INTEGER columns, and the
                    // schema places no bound between them.
                    b.Property<int>("MaximumFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("MaximumFanSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    b.Property<string>("PlasticType")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("PlasticTypeOver")
                        .HasColumnType("TEXT");

                    b.Property<int>("RegularFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RegularFanSpeedOver")
                        .HasColumnType("INTEGER");

                    // The two RetractMinimumTravel values are independent REAL columns, each with
                    // its own companion, and both pairs are listed before the retraction lengths
                    // because of name ordering.
                    b.Property<double>("RetractMinimumTravelNoCrossing")
                        .HasColumnType("REAL");

                    b.Property<double?>("RetractMinimumTravelNoCrossingOver")
                        .HasColumnType("REAL");

                    b.Property<double>("RetractMinimumTravelOnCrossing")
                        .HasColumnType("REAL");

                    b.Property<double?>("RetractMinimumTravelOnCrossingOver")
                        .HasColumnType("REAL");

                    b.Property<double>("RetractionLengthOnToolChange")
                        .HasColumnType("REAL");

                    b.Property<double?>("RetractionLengthOnToolChangeOver")
                        .HasColumnType("REAL");

                    b.Property<double>("RetractionLengthOnTravel")
                        .HasColumnType("REAL");

                    b.Property<double?>("RetractionLengthOnTravelOver")
                        .HasColumnType("REAL");

                    b.Property<int>("RetractionSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RetractionSpeedOver")
                        .HasColumnType("INTEGER");

                    // SpoolWeight is REAL, like Composite's PlasticSpoolWeight, so fractional
                    // weights are kept.
                    b.Property<double>("SpoolWeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("SpoolWeightOver")
                        .HasColumnType("REAL");

                    b.Property<int>("TemperatureOnFLs")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TemperatureOnFLsOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TemperaturePreheat")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TemperaturePreheatOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TemperaturePrint")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TemperaturePrintOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TemperatureWait")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TemperatureWaitOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    // WipeNozzleLength is a REAL NOT NULL column with a double? companion; it has
                    // no counterpart in Composite.
                    b.Property<double>("WipeNozzleLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("WipeNozzleLengthOver")
                        .HasColumnType("REAL");

                    // This column is spelled ZhopP, with a lower-case h, and the string must match
                    // the entity property exactly for the mapping to hold.
                    b.Property<double>("ZhopP")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZhopPOver")
                        .HasColumnType("REAL");

                    // Id is the only key; the PlasticId columns in ProfileMaterial and
                    // SlotExtruderMaterial point at it.
                    b.HasKey("Id");

                    // Rows are stored in the Plastics table, which the relationship pass
                    // references from two other tables without cascade delete.
                    b.ToTable("Plastics");
                });

            // Printer is the parent of three owned collections: ExtruderCs, ExtruderPs and Slots
            // all cascade from it. SettingsSet refers to it through an optional PrinterId that
            // does not cascade. Its columns cover motion limits, build area, heating options and
            // G-code text, most with Over companions.
            modelBuilder.Entity("Aura.Models.Entities.Printer", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // AdditionalRetract is REAL with a double? companion, the same storage the
                    // rest of Printer's lengths use.
                    b.Property<double>("AdditionalRetract")
                        .HasColumnType("REAL");

                    b.Property<double?>("AdditionalRetractOver")
                        .HasColumnType("REAL");

                    // AreaSizeX, AreaSizeY and AreaSizeZ are three REAL columns with companions;
                    // nothing in the schema bounds them or relates them to the home positions
                    // further down.
                    b.Property<double>("AreaSizeX")
                        .HasColumnType("REAL");

                    b.Property<double?>("AreaSizeXOver")
                        .HasColumnType("REAL");

                    b.Property<double>("AreaSizeY")
                        .HasColumnType("REAL");

                    b.Property<double?>("AreaSizeYOver")
                        .HasColumnType("REAL");

                    b.Property<double>("AreaSizeZ")
                        .HasColumnType("REAL");

                    b.Property<double?>("AreaSizeZOver")
                        .HasColumnType("REAL");

                    // BlocksBufferSize is an INTEGER column, so only whole counts can be stored in
                    // it.
                    b.Property<int>("BlocksBufferSize")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BlocksBufferSizeOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("ChamberHeatupSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("ChamberHeatupSpeedOver")
                        .HasColumnType("REAL");

                    // The DefaultAcceleration* and DefaultJerk* columns are REAL, while
                    // RegularAcceleration, RegularJerk, Inset0Acceleration and Inset0Jerk further
                    // down are INTEGER, so a fractional value fits the first set but not the
                    // second.
                    b.Property<double>("DefaultAccelerationE")
                        .HasColumnType("REAL");

                    b.Property<double?>("DefaultAccelerationEOver")
                        .HasColumnType("REAL");

                    b.Property<double>("DefaultAccelerationRetract")
                        .HasColumnType("REAL");

                    b.Property<double?>("DefaultAccelerationRetractOver")
                        .HasColumnType("REAL");

                    b.Property<double>("DefaultAccelerationX")
                        .HasColumnType("REAL");

                    b.Property<double?>("DefaultAccelerationXOver")
                        .HasColumnType("REAL");

                    b.Property<double>("DefaultAccelerationY")
                        .HasColumnType("REAL");

                    b.Property<double?>("DefaultAccelerationYOver")
                        .HasColumnType("REAL");

                    b.Property<double>("DefaultAccelerationZ")
                        .HasColumnType("REAL");

                    b.Property<double?>("DefaultAccelerationZOver")
                        .HasColumnType("REAL");

                    b.Property<double>("DefaultJerkE")
                        .HasColumnType("REAL");

                    b.Property<double?>("DefaultJerkEOver")
                        .HasColumnType("REAL");

                    b.Property<double>("DefaultJerkX")
                        .HasColumnType("REAL");

                    b.Property<double?>("DefaultJerkXOver")
                        .HasColumnType("REAL");

                    b.Property<double>("DefaultJerkY")
                        .HasColumnType("REAL");

                    b.Property<double?>("DefaultJerkYOver")
                        .HasColumnType("REAL");

                    b.Property<double>("DefaultJerkZ")
                        .HasColumnType("REAL");

                    b.Property<double?>("DefaultJerkZOver")
                        .HasColumnType("REAL");

                    // Description is required text, so a Printer row needs a string here while
                    // DescriptionOver may be NULL.
                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

                    // DoUnretractBeforeToolChange is a bool in an INTEGER column; its bool?
                    // companion adds a NULL state.
                    b.Property<bool>("DoUnretractBeforeToolChange")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("DoUnretractBeforeToolChangeOver")
                        .HasColumnType("INTEGER");

                    // Edition is a plain int with no companion, so an unset value is written as 0.
                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    // EndGCode and StartGCode are required TEXT, so a Printer row needs both
                    // strings. The before and after extruder-change G-code columns at the end of
                    // this entity are not required and may be NULL.
                    b.Property<string>("EndGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EndGCodeOver")
                        .HasColumnType("TEXT");

                    // HasHeatedChamber and HasHeatedTable are stored apart from
                    // ChamberHeatupSpeed, TableHeatupSpeed and HeatedChamberIndex; a row can hold
                    // a heat-up speed while its flag is false.
                    b.Property<bool>("HasHeatedChamber")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("HasHeatedChamberOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasHeatedTable")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("HasHeatedTableOver")
                        .HasColumnType("INTEGER");

                    // HeatedChamberIndex is an INTEGER column with an int? companion, and the
                    // schema does not link it to any other table.
                    b.Property<int>("HeatedChamberIndex")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("HeatedChamberIndexOver")
                        .HasColumnType("INTEGER");

                    // HomeXPosition, HomeYPosition and HomeZPosition are three REAL columns with
                    // companions; the schema places no limit on their values.
                    b.Property<double>("HomeXPosition")
                        .HasColumnType("REAL");

                    b.Property<double?>("HomeXPositionOver")
                        .HasColumnType("REAL");

                    b.Property<double>("HomeYPosition")
                        .HasColumnType("REAL");

                    b.Property<double?>("HomeYPositionOver")
                        .HasColumnType("REAL");

                    b.Property<double>("HomeZPosition")
                        .HasColumnType("REAL");

                    b.Property<double?>("HomeZPositionOver")
                        .HasColumnType("REAL");

                    // Inset0Acceleration and Inset0Jerk are INTEGER columns, unlike the REAL
                    // Default* motion values above.
                    b.Property<int>("Inset0Acceleration")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Inset0AccelerationOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Inset0Jerk")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Inset0JerkOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsBelmetoApproved")
                        .HasColumnType("INTEGER");

                    // KinematicsType is a plain INTEGER; the model gives no list of allowed
                    // values, so the column accepts any int.
                    b.Property<int>("KinematicsType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("KinematicsTypeOver")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // PostprocessorType is also a plain INTEGER with an int? companion; the schema
                    // does not check its range.
                    b.Property<int>("PostprocessorType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PostprocessorTypeOver")
                        .HasColumnType("INTEGER");

                    // RegularAcceleration and RegularJerk are INTEGER columns, so fractional
                    // values set on the entity cannot be kept here.
                    b.Property<int>("RegularAcceleration")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RegularAccelerationOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RegularJerk")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RegularJerkOver")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StartGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("StartGCodeOver")
                        .HasColumnType("TEXT");

                    b.Property<double>("TableHeatupSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("TableHeatupSpeedOver")
                        .HasColumnType("REAL");

                    // TravelSpeedXY and TravelSpeedZ are separate INTEGER columns, so the XY and Z
                    // speeds are stored as whole numbers with their own companions.
                    b.Property<int>("TravelSpeedXY")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TravelSpeedXYOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TravelSpeedZ")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TravelSpeedZOver")
                        .HasColumnType("INTEGER");

                    // UseAccelerations and UseJerks are stored apart from the acceleration and
                    // jerk values, so those values stay in the row even when a flag is false.
                    b.Property<bool>("UseAccelerations")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("UseAccelerationsOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UseJerks")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("UseJerksOver")
                        .HasColumnType("INTEGER");

                    // UseRelativeExtrusionDistances is a bool in an INTEGER column with a bool?
                    // companion.
                    b.Property<bool>("UseRelativeExtrusionDistances")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("UseRelativeExtrusionDistancesOver")
                        .HasColumnType("INTEGER");

                    // Version is a plain int with no companion, placed here by name ordering.
                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    // ZLiftOnToolchange is REAL; its name is spelled with a lower-case c, and the
                    // string must match the property exactly.
                    b.Property<double>("ZLiftOnToolchange")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZLiftOnToolchangeOver")
                        .HasColumnType("REAL");

                    // GCodeBeforeExtruderChange and GCodeAfterExtruderChange are the only base
                    // strings in Printer without IsRequired, so they and their companions all
                    // accept NULL; they also sit outside name order, after ZLiftOnToolchange.
                    b.Property<string>("GCodeBeforeExtruderChange")
                        .HasColumnType("TEXT");

                    b.Property<string>("GCodeBeforeExtruderChangeOver")
                        .HasColumnType("TEXT");

                    b.Property<string>("GCodeAfterExtruderChange")
                        .HasColumnType("TEXT");

                    b.Property<string>("GCodeAfterExtruderChangeOver")
                        .HasColumnType("TEXT");

                    // Id is the key that ExtruderC, ExtruderP, Slot and SettingsSet point at
                    // through their PrinterId columns.
                    b.HasKey("Id");

                    // Rows are stored in the Printers table. Deleting one cascades to Slots,
                    // ExtruderCs and ExtruderPs through the relationships configured below.
                    b.ToTable("Printers");
                });

            // Profile is the widest table. Every tuning column except Edition, Version and
            // IsBelmetoApproved has an "Over" companion, and the pairs are not always listed next
            // to each other.
            modelBuilder.Entity("Aura.Models.Entities.Profile", b =>
                {
                    // Profile's Guid key is filled on add, and the ProfileMaterial and SettingsSet
                    // tables point at it.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // AllowGenerateFiber is stored separately from GenerateFiberInfill,
                    // GenerateFiberPerimeters and MustGenerateFiberPerimeters; the schema does not
                    // tie these flags together.
                    b.Property<bool>("AllowGenerateFiber")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("AllowGenerateFiberOver")
                        .HasColumnType("INTEGER");

                    // The two AvoidCrossing offset coefficients are REAL columns, independent of
                    // the DoAvoidCrossingPerimeters flag stored further down.
                    b.Property<double>("AvoidCrossingInnerOffsetCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("AvoidCrossingInnerOffsetCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("AvoidCrossingOuterOffsetCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("AvoidCrossingOuterOffsetCoeffOver")
                        .HasColumnType("REAL");

                    // The Brim* values (distance, EWCoeff, extrusion multiplier, loops) are stored
                    // apart from the GenerateBrim flag, so they stay in the row whether or not the
                    // flag is set.
                    b.Property<double>("BrimDistanceToPart")
                        .HasColumnType("REAL");

                    b.Property<double?>("BrimDistanceToPartOver")
                        .HasColumnType("REAL");

                    b.Property<double>("BrimEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("BrimEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("BrimExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("BrimExtrusionMultPOver")
                        .HasColumnType("REAL");

                    // BrimLoops is INTEGER, so loop counts are whole numbers, while the other Brim
                    // values are REAL.
                    b.Property<int>("BrimLoops")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BrimLoopsOver")
                        .HasColumnType("INTEGER");

                    // CorrectionMoveFiberFeedrate and CorrectionMoveSpeed are REAL columns,
                    // independent of the OverrideCorrectionSegmentSpeed flag further down.
                    b.Property<double>("CorrectionMoveFiberFeedrate")
                        .HasColumnType("REAL");

                    b.Property<double?>("CorrectionMoveFiberFeedrateOver")
                        .HasColumnType("REAL");

                    b.Property<double>("CorrectionMoveSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("CorrectionMoveSpeedOver")
                        .HasColumnType("REAL");

                    // Description is required text; Profile also requires Name, StartGCode,
                    // EndGCode and InfillFSolidAngleList.
                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

                    // Six Do* flags follow, from DoAvoidCrossingPerimeters to DoZHop, each a bool
                    // in an INTEGER column with a bool? companion.
                    b.Property<bool>("DoAvoidCrossingPerimeters")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("DoAvoidCrossingPerimetersOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DoCoastAtEnd")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("DoCoastAtEndOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DoRetractOnLayerChange")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("DoRetractOnLayerChangeOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DoRetractOnlyWhenCrossingPerimeters")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("DoRetractOnlyWhenCrossingPerimetersOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DoWipeNozzle")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("DoWipeNozzleOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DoZHop")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("DoZHopOver")
                        .HasColumnType("INTEGER");

                    // Edition is a plain int, so an unset value is written as 0; it sits among the
                    // Do* and EndGCode columns only because of name ordering.
                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    // Profile keeps its own required StartGCode and EndGCode columns, separate
                    // from the Printer columns of the same names; the schema does not combine or
                    // copy them.
                    b.Property<string>("EndGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EndGCodeOver")
                        .HasColumnType("TEXT");

                    // The FL* group, with FLEWCoeff, FLExtrusionMultP, FLSpeed and FLThickness,
                    // mixes REAL and INTEGER columns, each with a matching nullable companion.
                    b.Property<double>("FLEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("FLEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("FLExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("FLExtrusionMultPOver")
                        .HasColumnType("REAL");

                    // FLSpeed is INTEGER while FLThickness is REAL, so the speed holds whole
                    // numbers only.
                    b.Property<int>("FLSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FLSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("FLThickness")
                        .HasColumnType("REAL");

                    b.Property<double?>("FLThicknessOver")
                        .HasColumnType("REAL");

                    // FiberAfterCutExtrusionMultP is REAL with a companion and is stored apart
                    // from the FiberDoZHopAfterCut flag below.
                    b.Property<double>("FiberAfterCutExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberAfterCutExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<bool>("FiberDoZHopAfterCut")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("FiberDoZHopAfterCutOver")
                        .HasColumnType("INTEGER");

                    // Fiber speeds come in three groups, Finish, Normal and Start, each with
                    // MaxSpeed, MinLimitSpeed and MinSpeed, giving nine INTEGER columns and nine
                    // companions; the schema does not require a group's minimum to stay below its
                    // maximum.
                    b.Property<int>("FiberFinishMaxSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FiberFinishMaxSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FiberFinishMinLimitSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FiberFinishMinLimitSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FiberFinishMinSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FiberFinishMinSpeedOver")
                        .HasColumnType("INTEGER");

                    // FiberMaxArcSegmentLength and FiberMinRadius are REAL columns with companions
                    // and no bounds in the schema.
                    b.Property<double>("FiberMaxArcSegmentLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberMaxArcSegmentLengthOver")
                        .HasColumnType("REAL");

                    b.Property<double>("FiberMinRadius")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberMinRadiusOver")
                        .HasColumnType("REAL");

                    b.Property<int>("FiberNormalMaxSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FiberNormalMaxSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FiberNormalMinLimitSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FiberNormalMinLimitSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FiberNormalMinSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FiberNormalMinSpeedOver")
                        .HasColumnType("INTEGER");

                    // FiberPrintOrder is a plain INTEGER with an int? companion; the model gives
                    // no list of allowed values.
                    b.Property<int>("FiberPrintOrder")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FiberPrintOrderOver")
                        .HasColumnType("INTEGER");

                    // FiberSlowLength and FiberStartLength are REAL lengths, each with a double?
                    // companion.
                    b.Property<double>("FiberSlowLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberSlowLengthOver")
                        .HasColumnType("REAL");

                    b.Property<double>("FiberStartLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberStartLengthOver")
                        .HasColumnType("REAL");

                    b.Property<int>("FiberStartMaxSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FiberStartMaxSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FiberStartMinLimitSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FiberStartMinLimitSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FiberStartMinSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FiberStartMinSpeedOver")
                        .HasColumnType("INTEGER");

                    // The three FiberTension values are REAL, and the schema puts no range on any
                    // of them, FiberTensionReleaseFraction included.
                    b.Property<double>("FiberTensionFeedrate")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberTensionFeedrateOver")
                        .HasColumnType("REAL");

                    b.Property<double>("FiberTensionLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberTensionLengthOver")
                        .HasColumnType("REAL");

                    b.Property<double>("FiberTensionReleaseFraction")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberTensionReleaseFractionOver")
                        .HasColumnType("REAL");

                    // GenerateBrimOver comes after GenerateBrimInHoles and its companion because
                    // of name ordering, and the same split happens for GenerateSupport and
                    // GenerateSupportOver below.
                    b.Property<bool>("GenerateBrim")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateBrimInHoles")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateBrimInHolesOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateBrimOver")
                        .HasColumnType("INTEGER");

                    // GenerateFiberInfill and GenerateFiberPerimeters also exist as plain NOT NULL
                    // columns on LayupRule and MaskRule, which keep their own values rather than
                    // reading these.
                    b.Property<bool>("GenerateFiberInfill")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateFiberInfillOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateFiberPerimeters")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateFiberPerimetersOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateInternalSupport")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateInternalSupportOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateOverhangInfill")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateOverhangInfillOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateOverhangInsets")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateOverhangInsetsOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateSkirt")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateSkirtOver")
                        .HasColumnType("INTEGER");

                    // GenerateSupport's companion sits after GenerateSupportBottomInterfaceOver,
                    // three properties down, because of name ordering.
                    b.Property<bool>("GenerateSupport")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateSupportBottomInterface")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateSupportBottomInterfaceOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateSupportOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateSupportTopInterface")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateSupportTopInterfaceOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateWipeTower")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateWipeTowerOver")
                        .HasColumnType("INTEGER");

                    // HolesExpansion and OuterContourExpansion further down are independent REAL
                    // columns with companions.
                    b.Property<double>("HolesExpansion")
                        .HasColumnType("REAL");

                    b.Property<double?>("HolesExpansionOver")
                        .HasColumnType("REAL");

                    // InfillExtensionIntoPerimeters is a separate column from the
                    // InfillExtendIntoPerimeterRatio* columns added at the end of this entity, and
                    // nothing here copies one into another.
                    b.Property<double>("InfillExtensionIntoPerimeters")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillExtensionIntoPerimetersOver")
                        .HasColumnType("REAL");

                    // The InfillF* settings are grouped by pattern: Anisogrid, Cellular, Isogrid,
                    // Rhombic, Solid and Tetragrid. InfillFType further down is a separate INTEGER
                    // that the schema does not link to these groups.
                    b.Property<int>("InfillFAnisogridFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFAnisogridFillAngleOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFAnisogridFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFAnisogridFillDensityOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFAnisogridRibPlacement")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFAnisogridRibPlacementOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFAnisogridRibsAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFAnisogridRibsAngleOver")
                        .HasColumnType("INTEGER");

                    // The Cellular and Solid groups each keep five REAL settings: EW,
                    // ExtendIntoPerimeters, ExtrusionFPercent, MinSegmentLength and SpeedCoeff,
                    // each with a companion.
                    b.Property<double>("InfillFCellularEW")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillFCellularEWOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillFCellularExtendIntoPerimeters")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillFCellularExtendIntoPerimetersOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillFCellularExtrusionFPercent")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillFCellularExtrusionFPercentOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillFCellularMinSegmentLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillFCellularMinSegmentLengthOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillFCellularSpeedCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillFCellularSpeedCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<int>("InfillFIsogridFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFIsogridFillAngleOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFIsogridFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFIsogridFillDensityOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFRhombicFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFRhombicFillDensityOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFRhombicFirstRibAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFRhombicFirstRibAngleOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFRhombicSecondRibAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFRhombicSecondRibAngleOver")
                        .HasColumnType("INTEGER");

                    // Angles for the solid pattern are held in one required TEXT value rather than
                    // a child table, so the schema has no view of how many angles the value holds
                    // or how they are separated.
                    b.Property<string>("InfillFSolidAngleList")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("InfillFSolidAngleListOver")
                        .HasColumnType("TEXT");

                    b.Property<double>("InfillFSolidEW")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillFSolidEWOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillFSolidExtendIntoPerimeters")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillFSolidExtendIntoPerimetersOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillFSolidExtrusionFPercent")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillFSolidExtrusionFPercentOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillFSolidMinSegmentLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillFSolidMinSegmentLengthOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillFSolidSpeedCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillFSolidSpeedCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<int>("InfillFTetragridFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFTetragridFillAngleOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFTetragridFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFTetragridFillDensityOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFTetragridRibsAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFTetragridRibsAngleOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFTetragridSideAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFTetragridSideAngleOver")
                        .HasColumnType("INTEGER");

                    // InfillFType is a plain INTEGER with an int? companion; LayupRule and
                    // MaskRule keep their own NOT NULL InfillFType.
                    b.Property<int>("InfillFType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFTypeOver")
                        .HasColumnType("INTEGER");

                    // The InfillPCellular group mixes REAL coefficients and angles with INTEGER
                    // density, fill type and speed, each with a companion.
                    b.Property<double>("InfillPCellularEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPCellularEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPCellularExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPCellularExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPCellularFillAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPCellularFillAngleOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPCellularFillAngleStep")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPCellularFillAngleStepOver")
                        .HasColumnType("REAL");

                    // InfillPCellularFillDensity is INTEGER while the fill angle and step are
                    // REAL, so density is stored as a whole number.
                    b.Property<int>("InfillPCellularFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillPCellularFillDensityOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillPCellularFillType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillPCellularFillTypeOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillPCellularSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillPCellularSpeedOver")
                        .HasColumnType("INTEGER");

                    // Inset0PrintOrder and its companion sit between the InfillPCellular and
                    // InfillPSolid groups, out of name order; position in this list has no effect
                    // on which columns exist.
                    b.Property<int>("Inset0PrintOrder")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Inset0PrintOrderOver")
                        .HasColumnType("INTEGER");

                    // The InfillPSolid group begins with a bool flag, then REAL coefficients and
                    // angles, then an INTEGER speed.
                    b.Property<bool>("InfillPSolidDoThinLayersOnTop")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("InfillPSolidDoThinLayersOnTopOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("InfillPSolidEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPSolidEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPSolidExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPSolidExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPSolidFillAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPSolidFillAngleOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPSolidFillAngleStep")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPSolidFillAngleStepOver")
                        .HasColumnType("REAL");

                    b.Property<int>("InfillPSolidSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillPSolidSpeedOver")
                        .HasColumnType("INTEGER");

                    // The InfillPMicro group stores six settings, with its fill pattern and speed
                    // as INTEGER and the rest as REAL.
                    b.Property<double>("InfillPMicroEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPMicroEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPMicroExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPMicroExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPMicroFillAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPMicroFillAngleOver")
                        .HasColumnType("REAL");

                    b.Property<int>("InfillPMicroFillPattern")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillPMicroFillPatternOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("InfillPMicroInfillExtendIntoPerimeterRatio")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPMicroInfillExtendIntoPerimeterRatioOver")
                        .HasColumnType("REAL");

                    b.Property<int>("InfillPMicroSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillPMicroSpeedOver")
                        .HasColumnType("INTEGER");

                    // BottomSkin, TopIntermediateSkin and TopMostSkin each repeat the same six
                    // settings: EWCoeff, ExtrusionMultP, InfillAngle,
                    // InfillExtendIntoPerimeterRatio, InfillPattern and Speed. A change to one
                    // skin group's columns does not carry over to the other two.
                    b.Property<double>("BottomSkinEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("BottomSkinEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("BottomSkinExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("BottomSkinExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<double>("BottomSkinInfillAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("BottomSkinInfillAngleOver")
                        .HasColumnType("REAL");

                    b.Property<double>("BottomSkinInfillExtendIntoPerimeterRatio")
                        .HasColumnType("REAL");

                    b.Property<double?>("BottomSkinInfillExtendIntoPerimeterRatioOver")
                        .HasColumnType("REAL");

                    b.Property<int>("BottomSkinInfillPattern")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BottomSkinInfillPatternOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BottomSkinSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BottomSkinSpeedOver")
                        .HasColumnType("INTEGER");

                    // The TopIntermediateSkin group has the same six columns and types as
                    // BottomSkin above.
                    b.Property<double>("TopIntermediateSkinEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("TopIntermediateSkinEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TopIntermediateSkinExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("TopIntermediateSkinExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TopIntermediateSkinInfillAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("TopIntermediateSkinInfillAngleOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TopIntermediateSkinInfillExtendIntoPerimeterRatio")
                        .HasColumnType("REAL");

                    b.Property<double?>("TopIntermediateSkinInfillExtendIntoPerimeterRatioOver")
                        .HasColumnType("REAL");

                    b.Property<int>("TopIntermediateSkinInfillPattern")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TopIntermediateSkinInfillPatternOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TopIntermediateSkinSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TopIntermediateSkinSpeedOver")
                        .HasColumnType("INTEGER");

                    // The TopMostSkin group is the third copy of the same six-column layout.
                    b.Property<double>("TopMostSkinEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("TopMostSkinEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TopMostSkinExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("TopMostSkinExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TopMostSkinInfillAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("TopMostSkinInfillAngleOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TopMostSkinInfillExtendIntoPerimeterRatio")
                        .HasColumnType("REAL");

                    b.Property<double?>("TopMostSkinInfillExtendIntoPerimeterRatioOver")
                        .HasColumnType("REAL");

                    b.Property<int>("TopMostSkinInfillPattern")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TopMostSkinInfillPatternOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TopMostSkinSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TopMostSkinSpeedOver")
                        .HasColumnType("INTEGER");

                    // InfillRatioToMacro is INTEGER, as are Inset0RatioToMacro,
                    // InsetXPRatioToMacro and SupportThickRatioToMacro, so all the ratio-to-macro
                    // values are stored as whole numbers.
                    b.Property<int>("InfillRatioToMacro")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillRatioToMacroOver")
                        .HasColumnType("INTEGER");

                    // InfillSBottomTopLayerCount is int? in both base and companion, so a Profile
                    // row may leave both NULL, whereas MaskRule keeps the same name as a NOT NULL
                    // int.
                    b.Property<int?>("InfillSBottomTopLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillSBottomTopLayerCountOver")
                        .HasColumnType("INTEGER");

                    // Inset0Count is a plain INTEGER with a companion; LayupRule and MaskRule keep
                    // their own NOT NULL copies of it.
                    b.Property<int>("Inset0Count")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Inset0CountOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("Inset0EWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("Inset0EWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("Inset0ExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("Inset0ExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<int>("Inset0RatioToMacro")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Inset0RatioToMacroOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Inset0Speed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Inset0SpeedOver")
                        .HasColumnType("INTEGER");

                    // InsetFInnerCount and InsetFOuterCount are separate INTEGER counts, each with
                    // an int? companion.
                    b.Property<int>("InsetFInnerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetFInnerCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetFOuterCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetFOuterCountOver")
                        .HasColumnType("INTEGER");

                    // The InsetXF* values (EW, ExtrusionFPercent, SpeedCoeff) are REAL, and the
                    // InsetXFCalcOrder integer for the same group is stored at the end of this
                    // entity.
                    b.Property<double>("InsetXFEW")
                        .HasColumnType("REAL");

                    b.Property<double?>("InsetXFEWOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InsetXFExtrusionFPercent")
                        .HasColumnType("REAL");

                    b.Property<double?>("InsetXFExtrusionFPercentOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InsetXFSpeedCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("InsetXFSpeedCoeffOver")
                        .HasColumnType("REAL");

                    // The InsetXP* group holds INTEGER counts, ratio and speed next to REAL
                    // coefficients, all with companions.
                    b.Property<int>("InsetXPCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetXPCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("InsetXPEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("InsetXPEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InsetXPExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("InsetXPExtrusionMultPOver")
                        .HasColumnType("REAL");

                    // InsetXPInnerWithFiberCount and InsetXPOuterWithFiberCount are independent
                    // INTEGER counts, copied again as NOT NULL columns on LayupRule and MaskRule.
                    b.Property<int>("InsetXPInnerWithFiberCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetXPInnerWithFiberCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetXPOuterWithFiberCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetXPOuterWithFiberCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetXPRatioToMacro")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetXPRatioToMacroOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetXPSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetXPSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsBelmetoApproved")
                        .HasColumnType("INTEGER");

                    // IsUniversal, unlike the approval flag two columns up, has a bool? companion.
                    b.Property<bool>("IsUniversal")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("IsUniversalOver")
                        .HasColumnType("INTEGER");

                    // MacroLayerHeight is REAL with a companion; the INTEGER ratio-to-macro
                    // columns are stored separately and nothing here computes between them.
                    b.Property<double>("MacroLayerHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("MacroLayerHeightOver")
                        .HasColumnType("REAL");

                    // MinLayerTimeForSlowing is INTEGER, so only whole numbers are stored for it.
                    b.Property<int>("MinLayerTimeForSlowing")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("MinLayerTimeForSlowingOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("MinimumPerimeterLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("MinimumPerimeterLengthOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    b.Property<double>("OuterContourExpansion")
                        .HasColumnType("REAL");

                    b.Property<double?>("OuterContourExpansionOver")
                        .HasColumnType("REAL");

                    // The OverhangInfillP* settings mix REAL, INTEGER and bool columns, each with
                    // a nullable companion.
                    b.Property<double>("OverhangInfillPExtrusionMult")
                        .HasColumnType("REAL");

                    b.Property<double?>("OverhangInfillPExtrusionMultOver")
                        .HasColumnType("REAL");

                    b.Property<int>("OverhangInfillPFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInfillPFanSpeedOver")
                        .HasColumnType("INTEGER");

                    // This bool has a companion whose name ends in OverrideFanSpeedOver; both are
                    // plain column names, and the strings must match the entity properties
                    // exactly.
                    b.Property<bool>("OverhangInfillPOverrideFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("OverhangInfillPOverrideFanSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OverhangInfillPSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInfillPSpeedOver")
                        .HasColumnType("INTEGER");

                    // OverhangInfillTemperatureShift is a plain INTEGER; the column itself accepts
                    // negative as well as positive values.
                    b.Property<int>("OverhangInfillTemperatureShift")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInfillTemperatureShiftOver")
                        .HasColumnType("INTEGER");

                    // The OverhangInsetP pair holds a REAL flow multiplier and an INTEGER speed,
                    // each with a companion.
                    b.Property<double>("OverhangInsetPFlowMultiplier")
                        .HasColumnType("REAL");

                    b.Property<double?>("OverhangInsetPFlowMultiplierOver")
                        .HasColumnType("REAL");

                    b.Property<int>("OverhangInsetPSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInsetPSpeedOver")
                        .HasColumnType("INTEGER");

                    // OverrideCorrectionSegmentSpeed is stored apart from CorrectionMoveSpeed, so
                    // the speed stays in the row whatever the flag holds.
                    b.Property<bool>("OverrideCorrectionSegmentSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("OverrideCorrectionSegmentSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("SelfSupportDistanceCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("SelfSupportDistanceCoeffOver")
                        .HasColumnType("REAL");

                    // The Skirt* values (distance, extrusion multiplier, loops) are stored apart
                    // from the GenerateSkirt flag, with SkirtLoops as INTEGER.
                    b.Property<double>("SkirtDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("SkirtDistanceOver")
                        .HasColumnType("REAL");

                    b.Property<double>("SkirtExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("SkirtExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<int>("SkirtLoops")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SkirtLoopsOver")
                        .HasColumnType("INTEGER");

                    // StartGCode is required text, like EndGCode earlier in this entity.
                    b.Property<string>("StartGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("StartGCodeOver")
                        .HasColumnType("TEXT");

                    // Both support air gaps are INTEGER columns, stored apart from the
                    // SupportDoAirgaps flag below.
                    b.Property<int>("SupportAirGapBottom")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportAirGapBottomOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportAirGapTop")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportAirGapTopOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportBottomInterfaceLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportBottomInterfaceLayerCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("SupportDoAirgaps")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("SupportDoAirgapsOver")
                        .HasColumnType("INTEGER");

                    // SupportEWCoeff is REAL; SupportInterfaceEWCoeff further down is a separate
                    // column for the interface.
                    b.Property<double>("SupportEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportEWCoeffOver")
                        .HasColumnType("REAL");

                    // Classic* and Tree* support settings live side by side in the same row, each
                    // with its own companion, so switching between them changes no schema.
                    b.Property<double>("ClassicSupportExpansion")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportExpansionOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TreeSupportExpansion")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportExpansionOver")
                        .HasColumnType("REAL");

                    b.Property<double>("SupportExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ClassicSupportBaseFillAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportBaseFillAngleOver")
                        .HasColumnType("REAL");

                    b.Property<int>("SupportFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportFillDensityOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ClassicSupportBasePattern")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ClassicSupportBasePatternOver")
                        .HasColumnType("INTEGER");

                    // SupportBasePatternSpacing and ClassicSupportBasePatternSpacing are two
                    // distinct REAL columns; the schema does not link their values.
                    b.Property<double>("SupportBasePatternSpacing")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportBasePatternSpacingOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ClassicSupportBasePatternSpacing")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportBasePatternSpacingOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TreeSupportTopInterfaceSpacing")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportTopInterfaceSpacingOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TreeSupportBottomInterfaceSpacing")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBottomInterfaceSpacingOver")
                        .HasColumnType("REAL");

                    // ClassicSupportInterfaceFillType and the TreeSupportInterfaceFillType column
                    // further down are separate INTEGER columns.
                    b.Property<int>("ClassicSupportInterfaceFillType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ClassicSupportInterfaceFillTypeOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("ClassicSupportTopInterfaceSpacing")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportTopInterfaceSpacingOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ClassicSupportBottomInterfaceSpacing")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportBottomInterfaceSpacingOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ClassicSupportInterfaceFillAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportInterfaceFillAngleOver")
                        .HasColumnType("REAL");

                    // ClassicSupportInterfaceFillAngleStep is INTEGER, while the InfillP* fill
                    // angle steps are REAL, so this step holds whole numbers only.
                    b.Property<int>("ClassicSupportInterfaceFillAngleStep")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ClassicSupportInterfaceFillAngleStepOver")
                        .HasColumnType("INTEGER");

                    // SupportThresholdAngleDegree is INTEGER, so a threshold angle is stored in
                    // whole degrees.
                    b.Property<int>("SupportThresholdAngleDegree")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportThresholdAngleDegreeOver")
                        .HasColumnType("INTEGER");

                    // The top and bottom Z distances for classic support are independent REAL
                    // columns, each with a companion.
                    b.Property<double>("ClassicSupportTopZDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportTopZDistanceOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ClassicSupportBottomZDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportBottomZDistanceOver")
                        .HasColumnType("REAL");

                    // ClassicSupportUseIndependentLayerHeight is stored apart from the min and max
                    // layer heights that follow, which stay in the row whatever the flag holds.
                    b.Property<bool>("ClassicSupportUseIndependentLayerHeight")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("ClassicSupportUseIndependentLayerHeightOver")
                        .HasColumnType("INTEGER");

                    // The schema does not require ClassicSupportMinLayerHeight to be at most
                    // ClassicSupportMaxLayerHeight; a row with min 0.3 and max 0.1 is accepted.
                    b.Property<double>("ClassicSupportMinLayerHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportMinLayerHeightOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ClassicSupportMaxLayerHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportMaxLayerHeightOver")
                        .HasColumnType("REAL");

                    b.Property<bool>("ClassicSupportRemoveSmallOverhang")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("ClassicSupportRemoveSmallOverhangOver")
                        .HasColumnType("INTEGER");

                    // ClassicSupportWallCount's companion comes three properties later, after the
                    // brim width and auto-brim pairs, so the two are not adjacent.
                    b.Property<int>("ClassicSupportWallCount")
                        .HasColumnType("INTEGER");

                    // ClassicSupportBrimWidth is REAL and ClassicSupportAutoBrim is bool, each
                    // with a companion, independent of the GenerateBrim flag.
                    b.Property<double>("ClassicSupportBrimWidth")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportBrimWidthOver")
                        .HasColumnType("REAL");

                    b.Property<bool>("ClassicSupportAutoBrim")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("ClassicSupportAutoBrimOver")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ClassicSupportWallCountOver")
                        .HasColumnType("INTEGER");

                    // SupportFillType is a plain INTEGER with a companion; the model gives no list
                    // of allowed values.
                    b.Property<int>("SupportFillType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportFillTypeOver")
                        .HasColumnType("INTEGER");

                    // The SupportInterface* group holds REAL coefficients and INTEGER density,
                    // loops count and speed.
                    b.Property<double>("SupportInterfaceEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportInterfaceEWCoeffOver")
                        .HasColumnType("REAL");

                    // The property string must match the entity's property name letter for letter,
                    // or the snapshot will describe a column the entity does not have.
                    b.Property<double>("SupportInterfaceExtrusionMultrP")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportInterfaceExtrusionMultrPOver")
                        .HasColumnType("REAL");

                    b.Property<int>("SupportInterfaceFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportInterfaceFillDensityOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TreeSupportInterfaceFillType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TreeSupportInterfaceFillTypeOver")
                        .HasColumnType("INTEGER");

                    // SupportInterfaceShellLoopsCount and SupportShellLoopsCount are separate
                    // INTEGER counts, one for the interface and one for the support body.
                    b.Property<int>("SupportInterfaceShellLoopsCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportInterfaceShellLoopsCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportInterfaceSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportInterfaceSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportShellLoopsCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportShellLoopsCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportSpeedOver")
                        .HasColumnType("INTEGER");

                    // SupportThickRatioToMacro is INTEGER, like the other ratio-to-macro columns.
                    b.Property<int>("SupportThickRatioToMacro")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportThickRatioToMacroOver")
                        .HasColumnType("INTEGER");

                    // SupportTopInterfaceLayerCount and SupportBottomInterfaceLayerCount are
                    // separate INTEGER columns, stored apart from the GenerateSupportTopInterface
                    // and GenerateSupportBottomInterface flags.
                    b.Property<int>("SupportTopInterfaceLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportTopInterfaceLayerCountOver")
                        .HasColumnType("INTEGER");

                    // ClassicSupportXYDistance is REAL with a companion and no bound in the
                    // schema.
                    b.Property<double>("ClassicSupportXYDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportXYDistanceOver")
                        .HasColumnType("REAL");

                    // TrimGapRatio is REAL with a double? companion.
                    b.Property<double>("TrimGapRatio")
                        .HasColumnType("REAL");

                    b.Property<double?>("TrimGapRatioOver")
                        .HasColumnType("REAL");

                    // Version is a plain int with no companion, so an unset value is written as 0.
                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    // The WipeTower* group holds loop counts as INTEGER and length, width and
                    // position as REAL, stored apart from the GenerateWipeTower flag.
                    b.Property<int>("WipeTowerBrimLoopsCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("WipeTowerBrimLoopsCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("WipeTowerLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("WipeTowerLengthOver")
                        .HasColumnType("REAL");

                    b.Property<int>("WipeTowerLoopsCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("WipeTowerLoopsCountOver")
                        .HasColumnType("INTEGER");

                    // WipeTowerPosX and WipeTowerPosY are REAL coordinates, and nothing in the
                    // schema checks them against the Printer area size.
                    b.Property<double>("WipeTowerPosX")
                        .HasColumnType("REAL");

                    b.Property<double?>("WipeTowerPosXOver")
                        .HasColumnType("REAL");

                    b.Property<double>("WipeTowerPosY")
                        .HasColumnType("REAL");

                    b.Property<double?>("WipeTowerPosYOver")
                        .HasColumnType("REAL");

                    b.Property<double>("WipeTowerWidth")
                        .HasColumnType("REAL");

                    b.Property<double?>("WipeTowerWidthOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillSTopLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("InfillSTopLayerCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("InfillSBottomLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("InfillSBottomLayerCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("CurrentTreeSupportStyle")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("CurrentTreeSupportStyleOver")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("TreeSupportThresholdAngle")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("TreeSupportThresholdAngleOver")
                        .HasColumnType("INTEGER");

                    // The four TreeSupportBranch values are double? in REAL columns, base and
                    // companion alike, so a Profile row may store NULL for both.
                    b.Property<double?>("TreeSupportBranchDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBranchDistanceOver")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBranchDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBranchDiameterOver")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBranchAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBranchAngleOver")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBranchDiameterAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBranchDiameterAngleOver")
                        .HasColumnType("REAL");

                    // WipeTowerPrintSpeed is int? for base and companion, unlike the other wipe
                    // tower values, so both columns accept NULL.
                    b.Property<int?>("WipeTowerPrintSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("WipeTowerPrintSpeedOver")
                        .HasColumnType("INTEGER");

                    // EnableArcFitting is a bool in an INTEGER column with a bool? companion.
                    b.Property<bool>("EnableArcFitting")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("EnableArcFittingOver")
                        .HasColumnType("INTEGER");

                    // InsetXFCalcOrder is a plain INTEGER with an int? companion, placed at the
                    // end rather than with the other InsetXF* columns.
                    b.Property<int>("InsetXFCalcOrder")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetXFCalcOrderOver")
                        .HasColumnType("INTEGER");

                    // IsSpiralVase is a bool column with a companion, independent of every other
                    // flag in the row.
                    b.Property<bool>("IsSpiralVase")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("IsSpiralVaseOver")
                        .HasColumnType("INTEGER");

                    // MustGenerateFiberPerimeters is stored separately from
                    // GenerateFiberPerimeters, and the schema does not make one depend on the
                    // other.
                    b.Property<bool>("MustGenerateFiberPerimeters")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("MustGenerateFiberPerimetersOver")
                        .HasColumnType("INTEGER");

                    // The PlasticSolid and PlasticCellular extend-into-perimeter ratios are REAL
                    // pairs, separate from InfillExtensionIntoPerimeters and the skin ratio
                    // columns.
                    b.Property<double>("InfillExtendIntoPerimeterRatioPlasticSolid")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillExtendIntoPerimeterRatioPlasticSolidOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillExtendIntoPerimeterRatioPlasticCellular")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillExtendIntoPerimeterRatioPlasticCellularOver")
                        .HasColumnType("REAL");

                    // Id is the key that ProfileMaterial.ProfileId and SettingsSet.ProfileId point
                    // at.
                    b.HasKey("Id");

                    // Rows are stored in the Profiles table. Deleting one cascades to its
                    // ProfileMaterials rows, while SettingsSet rows that point at it are not
                    // deleted by cascade.
                    b.ToTable("Profiles");
                });

            // ProfileMaterial links one Profile to a Composite or a Plastic. ProfileId is required
            // and cascades from Profile, while CompositeId and PlasticId are optional and do not
            // cascade; the schema allows both, either or neither of those two to be set.
            modelBuilder.Entity("Aura.Models.Entities.ProfileMaterial", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // CompositeId is Guid?, so the column accepts NULL; the relationship pass
                    // makes it an optional foreign key to Composites.
                    b.Property<Guid?>("CompositeId")
                        .HasColumnType("TEXT");

                    // PlasticId is likewise Guid? and becomes an optional foreign key to Plastics.
                    b.Property<Guid?>("PlasticId")
                        .HasColumnType("TEXT");

                    // ProfileId is Guid, so the column is NOT NULL and each row must belong to a
                    // Profile.
                    b.Property<Guid>("ProfileId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The model has one non-unique index for each of the three foreign keys, so
                    // lookups by Composite, Plastic or Profile use an index and a material may
                    // appear in many rows.
                    b.HasIndex("CompositeId");

                    b.HasIndex("PlasticId");

                    b.HasIndex("ProfileId");

                    // Profile's ProfileMaterials navigation reads from this table.
                    b.ToTable("ProfileMaterials");
                });

            // LayupRule keeps a per-Part copy of a subset of Profile's infill and inset settings
            // without Over companions, so every setting here is NOT NULL. A rule is tied to a Part
            // through a required PartId that cascades on delete.
            modelBuilder.Entity("Aura.Models.Entities.Project.LayupRule", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // EndHeightMM and StartHeightMM are REAL columns, and the schema does not
                    // require StartHeightMM to be at most EndHeightMM.
                    b.Property<double>("EndHeightMM")
                        .HasColumnType("REAL");

                    b.Property<bool>("GenerateFiberInfill")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateFiberPerimeters")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFAnisogridFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFAnisogridFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFAnisogridRibsAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFIsogridFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFIsogridFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFRhombicFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFRhombicFirstRibAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFRhombicSecondRibAngle")
                        .HasColumnType("INTEGER");

                    // InfillFSolidAngleList is required TEXT here as in Profile, so a LayupRule
                    // cannot be saved without it.
                    b.Property<string>("InfillFSolidAngleList")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("InfillFTetragridFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFTetragridFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFTetragridRibsAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFTetragridSideAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFType")
                        .HasColumnType("INTEGER");

                    b.Property<double>("InfillPCellularFillAngle")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPCellularFillAngleStep")
                        .HasColumnType("REAL");

                    b.Property<int>("InfillPCellularFillDensity")
                        .HasColumnType("INTEGER");

                    // InfillPCellularAnchorLengthMM, InfillPCellularAnchorMaximumLengthMM and
                    // InfillPCellularMultiLineCount exist on LayupRule and MaskRule but not on
                    // Profile, so these values have no profile-level column.
                    b.Property<double>("InfillPCellularAnchorLengthMM")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPCellularAnchorMaximumLengthMM")
                        .HasColumnType("REAL");

                    b.Property<int>("InfillPCellularMultiLineCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillPCellularFillType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Inset0Count")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetFInnerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetFOuterCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetXPCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetXPInnerWithFiberCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetXPOuterWithFiberCount")
                        .HasColumnType("INTEGER");

                    // LayerIndex is a plain INTEGER stored next to the height range; the schema
                    // does not derive either from the other.
                    b.Property<int>("LayerIndex")
                        .HasColumnType("INTEGER");

                    // PartId is Guid, so the column is NOT NULL; the relationship pass makes it a
                    // required foreign key to Parts with cascade delete.
                    b.Property<Guid>("PartId")
                        .HasColumnType("TEXT");

                    // Priority is a plain INTEGER with no unique index, so two rules for the same
                    // Part may share a priority.
                    b.Property<int>("Priority")
                        .HasColumnType("INTEGER");

                    b.Property<double>("StartHeightMM")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    // A non-unique index on PartId lets a Part have many LayupRule rows and
                    // supports the cascade when a Part is deleted.
                    b.HasIndex("PartId");

                    // Part has no navigation to this table, so LayupRule rows for a Part are
                    // reached by querying on PartId.
                    b.ToTable("LayupRules");
                });

            // MaskRule carries the same per-Part settings as LayupRule, plus layer counts,
            // MaskType, Model, Name and Type, but no height range. Like LayupRule, it belongs to a
            // Part through a required PartId that cascades on delete.
            modelBuilder.Entity("Aura.Models.Entities.Project.MaskRule", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<bool>("GenerateFiberInfill")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateFiberPerimeters")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFAnisogridFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFAnisogridFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFAnisogridRibsAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFIsogridFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFIsogridFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFRhombicFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFRhombicFirstRibAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFRhombicSecondRibAngle")
                        .HasColumnType("INTEGER");

                    b.Property<string>("InfillFSolidAngleList")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("InfillFTetragridFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFTetragridFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFTetragridRibsAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFTetragridSideAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFType")
                        .HasColumnType("INTEGER");

                    b.Property<double>("InfillPCellularFillAngle")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPCellularFillAngleStep")
                        .HasColumnType("REAL");

                    b.Property<int>("InfillPCellularFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<double>("InfillPCellularAnchorLengthMM")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPCellularAnchorMaximumLengthMM")
                        .HasColumnType("REAL");

                    b.Property<int>("InfillPCellularMultiLineCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillPCellularFillType")
                        .HasColumnType("INTEGER");

                    // InfillSBottomTopLayerCount is NOT NULL here, while Profile keeps it as int?
                    // in both columns.
                    b.Property<int>("InfillSBottomTopLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Inset0Count")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetFInnerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetFOuterCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetXPCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetXPInnerWithFiberCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetXPOuterWithFiberCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LayerIndex")
                        .HasColumnType("INTEGER");

                    // MaskType is an INTEGER and Type further down is required TEXT, so the two
                    // are separate columns with different storage.
                    b.Property<int>("MaskType")
                        .HasColumnType("INTEGER");

                    // Model is required TEXT, the same storage Part uses for its Model column; the
                    // schema does not link the two values.
                    b.Property<string>("Model")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Name is required text and has no unique index, so masks on one Part may
                    // share a name.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("PartId")
                        .HasColumnType("TEXT");

                    b.Property<int>("Priority")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Type")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("InfillSTopLayerCount")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillSBottomLayerCount")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // A non-unique index on PartId, as on LayupRule, so a Part may have many
                    // masks.
                    b.HasIndex("PartId");

                    // Part has no navigation to this table, so MaskRule rows are reached by
                    // querying on PartId.
                    b.ToTable("MaskRules");
                });

            // Part is referenced by LayupRule and MaskRule, both of which cascade on delete; in
            // this model Part has no foreign key of its own, not even to Project.
            modelBuilder.Entity("Aura.Models.Entities.Project.Part", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // IsEnabled, IsLayupsEnabled and IsMasksEnabled are independent bool columns
                    // without companions; the schema does not stop rules from existing while a
                    // flag is false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsLayupsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsMasksEnabled")
                        .HasColumnType("INTEGER");

                    // Model is required TEXT, so a Part needs a string here, and the schema says
                    // nothing about its format.
                    b.Property<string>("Model")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Type is required TEXT on Part, whereas Slot stores its Type as an INTEGER.
                    b.Property<string>("Type")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Id is the key that LayupRule.PartId and MaskRule.PartId point at.
                    b.HasKey("Id");

                    // Deleting a Part cascades to its LayupRules and MaskRules rows through the
                    // relationships below.
                    b.ToTable("Parts");
                });

            // Project stands alone in this model: no foreign key points to it and it points to
            // none, so its rows are not tied to Parts or SettingsSets by the schema.
            modelBuilder.Entity("Aura.Models.Entities.Project.Project", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsBelmetoApproved")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Thumbnail256, Thumbnail56 and Thumbnail80 are all required TEXT, so a
                    // Project row needs a string in each of the three.
                    b.Property<string>("Thumbnail256")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Thumbnail56")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Thumbnail80")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Data is the only base string in Project without IsRequired, so it is the one
                    // text column that accepts NULL.
                    b.Property<string>("Data")
                        .HasColumnType("TEXT");

                    // Id is the only key, and no other table references it here.
                    b.HasKey("Id");

                    // Rows are stored in the Projects table, which no relationship in this model
                    // touches.
                    b.ToTable("Projects");
                });

            // SettingsSet holds twelve optional references: ten *SemId columns pointing at
            // SlotExtruderMaterial, plus PrinterId and ProfileId. None of them cascades, so
            // deleting a referenced row does not remove the SettingsSet.
            modelBuilder.Entity("Aura.Models.Entities.Project.SettingsSet", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Each *SemId is Guid?, so the column accepts NULL and a SettingsSet may leave
                    // any of these choices unset.
                    b.Property<Guid?>("BrimSemId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("InfillFSemId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("InfillPCellularSemId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("InfillPSemId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("Inset0SemId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("InsetXfSemId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("InsetXpSemId")
                        .HasColumnType("TEXT");

                    // PrinterId is Guid? here, unlike on ExtruderC, ExtruderP and Slot, so a
                    // SettingsSet does not need a printer.
                    b.Property<Guid?>("PrinterId")
                        .HasColumnType("TEXT");

                    // ProfileId is Guid?, so a SettingsSet may have no profile.
                    b.Property<Guid?>("ProfileId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SkirtSemId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SupportInterfaceSemId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SupportSemId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The model adds twelve non-unique indexes, one per foreign key, so many
                    // SettingsSets may reference the same row and each reference can be looked up
                    // without a scan.
                    b.HasIndex("BrimSemId");

                    b.HasIndex("InfillFSemId");

                    b.HasIndex("InfillPCellularSemId");

                    b.HasIndex("InfillPSemId");

                    b.HasIndex("Inset0SemId");

                    b.HasIndex("InsetXfSemId");

                    b.HasIndex("InsetXpSemId");

                    b.HasIndex("PrinterId");

                    b.HasIndex("ProfileId");

                    b.HasIndex("SkirtSemId");

                    b.HasIndex("SupportInterfaceSemId");

                    b.HasIndex("SupportSemId");

                    // Rows are stored in the SettingsSets table; no other table in this model
                    // points at it.
                    b.ToTable("SettingsSets");
                });

            // SlotExtruderMaterial ties one Slot to optional extruder and material choices. SlotId
            // is required and cascades from Slot, while CompositeId, ExtruderCId, ExtruderPId and
            // PlasticId are optional and do not cascade. The schema allows any mix of the optional
            // four to be set.
            modelBuilder.Entity("Aura.Models.Entities.Project.SlotExtruderMaterial", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // CompositeId and PlasticId are both Guid?, so a row may name a composite, a
                    // plastic, both or neither.
                    b.Property<Guid?>("CompositeId")
                        .HasColumnType("TEXT");

                    // ExtruderCId and ExtruderPId are likewise Guid?, and nothing in the schema
                    // requires either one to belong to the Slot's printer.
                    b.Property<Guid?>("ExtruderCId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("ExtruderPId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("PlasticId")
                        .HasColumnType("TEXT");

                    // SlotId is Guid, so the column is NOT NULL and each row must belong to a
                    // Slot.
                    b.Property<Guid>("SlotId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // One non-unique index per foreign key, five in all, so lookups by any
                    // referenced row use an index.
                    b.HasIndex("CompositeId");

                    b.HasIndex("ExtruderCId");

                    b.HasIndex("ExtruderPId");

                    b.HasIndex("PlasticId");

                    b.HasIndex("SlotId");

                    // The ten *SemId columns of SettingsSet point at rows in this table.
                    b.ToTable("SlotExtruderMaterials");
                });

            // Slot belongs to a Printer through a required PrinterId that cascades on delete and
            // is exposed as Printer.Slots. Index and Type each have an Over companion.
            modelBuilder.Entity("Aura.Models.Entities.Slot", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Index is a plain INTEGER with no unique index, so two slots on one printer
                    // may hold the same value.
                    b.Property<int>("Index")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("IndexOver")
                        .HasColumnType("INTEGER");

                    // PrinterId is Guid, so the column is NOT NULL and every Slot must name a
                    // printer.
                    b.Property<Guid>("PrinterId")
                        .HasColumnType("TEXT");

                    // Type is an INTEGER here, unlike the required TEXT Type on Part and MaskRule.
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TypeOver")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // A non-unique index on PrinterId, so a printer may have many slots and
                    // deleting a printer finds them through the index.
                    b.HasIndex("PrinterId");

                    // SlotExtruderMaterial.SlotId points at rows in this table, with cascade
                    // delete.
                    b.ToTable("Slots");
                });

            // The relationship pass starts here. Each block reopens an entity declared above and
            // adds only foreign keys, and the column types declared earlier must match the keys
            // they point at.
            modelBuilder.Entity("Aura.Models.Entities.ExtruderC", b =>
                {
                    // ExtruderC has no navigation back to Printer, shown by the null, while
                    // Printer gets the ExtruderCs collection. Cascade means deleting a Printer
                    // also deletes its ExtruderC rows, and IsRequired keeps PrinterId pointing at
                    // an existing printer.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany("ExtruderCs")
                        .HasForeignKey("PrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.ExtruderP", b =>
                {
                    // The same required, cascading link as ExtruderC, with Printer exposing these
                    // rows as ExtruderPs.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany("ExtruderPs")
                        .HasForeignKey("PrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.ProfileMaterial", b =>
                {
                    // An optional link with no OnDelete given, so EF Core's default for an
                    // optional relationship applies and deleting a Composite does not cascade to
                    // ProfileMaterial rows. WithMany() without a name means Composite has no
                    // collection of them.
                    b.HasOne("Aura.Models.Entities.Composite", null)
                        .WithMany()
                        .HasForeignKey("CompositeId");

                    // The same optional, non-cascading link to Plastic, again with no navigation
                    // on either side.
                    b.HasOne("Aura.Models.Entities.Plastic", null)
                        .WithMany()
                        .HasForeignKey("PlasticId");

                    // The one required link of ProfileMaterial. Deleting a Profile deletes its
                    // ProfileMaterial rows, and Profile exposes them as ProfileMaterials.
                    b.HasOne("Aura.Models.Entities.Profile", null)
                        .WithMany("ProfileMaterials")
                        .HasForeignKey("ProfileId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.Project.LayupRule", b =>
                {
                    // A required, cascading link from LayupRule to Part. Neither side has a
                    // navigation, so rules are found by PartId alone.
                    b.HasOne("Aura.Models.Entities.Project.Part", null)
                        .WithMany()
                        .HasForeignKey("PartId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.Project.MaskRule", b =>
                {
                    // The same required, cascading link for MaskRule. Example: deleting a Part
                    // with three layup rules and two masks removes all five rule rows.
                    b.HasOne("Aura.Models.Entities.Project.Part", null)
                        .WithMany()
                        .HasForeignKey("PartId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.Project.SettingsSet", b =>
                {
                    // Each *SemId gets its own optional relationship to SlotExtruderMaterial, ten
                    // in all, none with cascade and none with a navigation. Deleting a
                    // SlotExtruderMaterial therefore does not remove any SettingsSet that points
                    // at it.
                    b.HasOne("Aura.Models.Entities.Project.SlotExtruderMaterial", null)
                        .WithMany()
                        .HasForeignKey("BrimSemId");

                    b.HasOne("Aura.Models.Entities.Project.SlotExtruderMaterial", null)
                        .WithMany()
                        .HasForeignKey("InfillFSemId");

                    b.HasOne("Aura.Models.Entities.Project.SlotExtruderMaterial", null)
                        .WithMany()
                        .HasForeignKey("InfillPCellularSemId");

                    b.HasOne("Aura.Models.Entities.Project.SlotExtruderMaterial", null)
                        .WithMany()
                        .HasForeignKey("InfillPSemId");

                    b.HasOne("Aura.Models.Entities.Project.SlotExtruderMaterial", null)
                        .WithMany()
                        .HasForeignKey("Inset0SemId");

                    b.HasOne("Aura.Models.Entities.Project.SlotExtruderMaterial", null)
                        .WithMany()
                        .HasForeignKey("InsetXfSemId");

                    b.HasOne("Aura.Models.Entities.Project.SlotExtruderMaterial", null)
                        .WithMany()
                        .HasForeignKey("InsetXpSemId");

                    // An optional link to Printer with no cascade, separate from the owned
                    // ExtruderC, ExtruderP and Slot collections that do cascade.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany()
                        .HasForeignKey("PrinterId");

                    // An optional link to Profile with no cascade, unlike ProfileMaterial, which
                    // cascades from Profile.
                    b.HasOne("Aura.Models.Entities.Profile", null)
                        .WithMany()
                        .HasForeignKey("ProfileId");

                    b.HasOne("Aura.Models.Entities.Project.SlotExtruderMaterial", null)
                        .WithMany()
                        .HasForeignKey("SkirtSemId");

                    b.HasOne("Aura.Models.Entities.Project.SlotExtruderMaterial", null)
                        .WithMany()
                        .HasForeignKey("SupportInterfaceSemId");

                    b.HasOne("Aura.Models.Entities.Project.SlotExtruderMaterial", null)
                        .WithMany()
                        .HasForeignKey("SupportSemId");
                });

            modelBuilder.Entity("Aura.Models.Entities.Project.SlotExtruderMaterial", b =>
                {
                    // Optional, non-cascading link to Composite, matching the nullable CompositeId
                    // column declared earlier.
                    b.HasOne("Aura.Models.Entities.Composite", null)
                        .WithMany()
                        .HasForeignKey("CompositeId");

                    // Optional link to ExtruderC without cascade. A Printer delete does remove
                    // ExtruderC rows, but this link itself carries no delete rule.
                    b.HasOne("Aura.Models.Entities.ExtruderC", null)
                        .WithMany()
                        .HasForeignKey("ExtruderCId");

                    // Optional link to ExtruderP, also without cascade.
                    b.HasOne("Aura.Models.Entities.ExtruderP", null)
                        .WithMany()
                        .HasForeignKey("ExtruderPId");

                    // Optional link to Plastic, without cascade.
                    b.HasOne("Aura.Models.Entities.Plastic", null)
                        .WithMany()
                        .HasForeignKey("PlasticId");

                    // The only required link on SlotExtruderMaterial. Deleting a Slot deletes its
                    // SlotExtruderMaterial rows, and since Slot cascades from Printer, deleting a
                    // Printer with two slots of three rows each removes two Slot rows and six
                    // SlotExtruderMaterial rows.
                    b.HasOne("Aura.Models.Entities.Slot", null)
                        .WithMany()
                        .HasForeignKey("SlotId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.Slot", b =>
                {
                    // Required, cascading link from Slot to Printer, exposed as Printer.Slots;
                    // this is the first step of the Printer-to-Slot-to-SlotExtruderMaterial
                    // cascade chain.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany("Slots")
                        .HasForeignKey("PrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Names the three collections that the earlier WithMany calls referred to; a
            // navigation named here must also exist on the Printer entity for the model to match.
            modelBuilder.Entity("Aura.Models.Entities.Printer", b =>
                {
                    b.Navigation("ExtruderCs");

                    b.Navigation("ExtruderPs");

                    b.Navigation("Slots");
                });

            modelBuilder.Entity("Aura.Models.Entities.Profile", b =>
                {
                    // Profile has one collection, ProfileMaterials. Its other dependents,
                    // SettingsSet rows, are reached only through their ProfileId.
                    b.Navigation("ProfileMaterials");
                });
#pragma warning restore 612, 618
        }
    }
}
