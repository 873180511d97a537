/*
 * Describes, through EF Core's ModelBuilder, the entity model the database should match once the
 * Init migration is applied: eight entity types with their columns, keys, indexes and
 * relationships. Printer owns ExtruderC, ExtruderP and Slot rows through required, cascading
 * foreign keys, and Profile owns ProfileMaterial rows the same way. Each ProfileMaterial may also
 * point at a Composite and a Plastic through optional keys. Nearly every setting column is paired
 * with a nullable column of the same type whose name ends in Over, while the base column is
 * non-nullable or marked required. EF Core reads this method through the migration's TargetModel,
 * so its content must stay in step with the schema this migration creates; the builder only
 * records a model and sends no SQL itself.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Aura.DB.Migrations
{
    public partial class Init : Migration
    {
        /// <summary>
        /// EF Core calls this method when it needs the migration's target model; application code
        /// does not call it. The body works in two passes. First, each entity gets its properties,
        /// key, indexes and table. Later Entity calls then add the relationships and navigations.
        /// Calling Entity again with a name that is already configured reopens the same entity type
        /// instead of adding a second one. That is why ExtruderC, ExtruderP, ProfileMaterial, Slot,
        /// Printer and Profile each appear twice, and why every relationship below refers only to
        /// properties declared earlier.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The annotation is model metadata only. It adds no table, column or index, and
            // changing the string here does not alter the schema that the rest of the method
            // describes.
            modelBuilder
                .HasAnnotation("ProductVersion", "6.0.2");

            // Entities are named by string rather than by CLR type, so this model keeps describing
            // the schema as it stood at this migration even if the classes in Aura.Models.Entities
            // change later. A later rename of a class or property needs a new migration; editing
            // this method does not move it. Composite keeps fiber-side and plastic-side settings
            // as separate columns of one row, for example FiberDiameter and PlasticDiameter side
            // by side.
            modelBuilder.Entity("Aura.Models.Entities.Composite", b =>
                {
                    // The key is a Guid held in a TEXT column. ValueGeneratedOnAdd means EF Core
                    // supplies a new Guid on the client when an entity is added without a key set,
                    // so the database never generates Id values. The same pattern is repeated for
                    // every entity's Id below.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // A non-nullable int becomes a NOT NULL INTEGER column, so every Composite row
                    // must carry a value. Its partner BedTemperatureOver is declared as int?,
                    // which maps to a column that accepts NULL, so a row may leave it unset.
                    b.Property<int>("BedTemperature")
                        .HasColumnType("INTEGER");

                    // Properties are listed in ordinal name order, not in base and Over pairs. For
                    // example, BedTemperature is followed by BedTemperatureOnFLs and
                    // BedTemperatureOnFLsOver before BedTemperatureOver appears. When adding a
                    // setting, find its partner by name rather than by position.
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

                    // The file runs with nullable annotations disabled, so a string property maps
                    // to a nullable column unless IsRequired is applied. Color is therefore NOT
                    // NULL, while ColorOver, which has no IsRequired, accepts NULL. Every required
                    // string in this model follows that split with its Over partner.
                    b.Property<string>("Color")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ColorOver")
                        .HasColumnType("TEXT");

                    // A double maps to a REAL column. CostPerSpoolOver, as double?, is the
                    // nullable REAL partner. With no precision or range configured, the model
                    // places no bound on either value, so any checks on cost figures must live
                    // outside this schema.
                    b.Property<double>("CostPerSpool")
                        .HasColumnType("REAL");

                    b.Property<double?>("CostPerSpoolOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

                    // Edition has no Over partner here, and neither does Version further down. In
                    // every entity that declares them, Edition and Version appear only as plain
                    // non-nullable ints, so each row holds exactly one value for each.
                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    // A bool is stored as an INTEGER column. EnablePreheatOver, as bool?, gives
                    // the row three states rather than two: NULL, false or true. For example,
                    // EnablePreheat true with EnablePreheatOver NULL differs in storage from the
                    // same row with EnablePreheatOver false.
                    b.Property<bool>("EnablePreheat")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("EnablePreheatOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnablePrintCooling")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("EnablePrintCoolingOver")
                        .HasColumnType("INTEGER");

                    // Because of the name ordering, the partner of ExtraLengthP is
                    // ExtraLengthPOver four declarations later. ExtraLengthPOnToolChange and its
                    // own Over column fall between the two.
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

                    // Composite keeps two separate extrusion speed columns, ExtrusionSpeedF and
                    // ExtrusionSpeedP, each with its own Over column. Plastic below has only the P
                    // variant.
                    b.Property<int>("ExtrusionSpeedF")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ExtrusionSpeedFOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExtrusionSpeedP")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ExtrusionSpeedPOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("FiberDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberDiameterOver")
                        .HasColumnType("REAL");

                    // The four required fiber identity strings, FiberManufacturer, FiberName and
                    // FiberType along with their plastic counterparts further down, are NOT NULL
                    // columns. Inserting a Composite with any of them null fails when changes are
                    // saved.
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

                    // IsBelmetoApproved has no Over column. It is a plain per-row flag that
                    // cannot be overridden.
                    b.Property<bool>("IsBelmetoApproved")
                        .HasColumnType("INTEGER");

                    // LinearDensity is a single REAL with its Over partner. This model stores the
                    // value as given and computes nothing from the other fiber columns.
                    b.Property<double>("LinearDensity")
                        .HasColumnType("REAL");

                    b.Property<double?>("LinearDensityOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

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

                    // The plastic-side identity strings of Composite mirror the fiber-side ones:
                    // PlasticManufacturer, PlasticName and PlasticType are required, and their
                    // Over partners are nullable.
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

                    // Composite's temperature settings are all int columns, so only whole numbers
                    // can be stored for them, while length and height settings elsewhere in this
                    // entity use REAL.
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

                    // Version is stored as a plain INTEGER with no Over partner and no
                    // concurrency-token configuration in this model. EF Core therefore treats it
                    // as ordinary data and does not check it on update.
                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    b.Property<double>("ZHopF")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZHopFOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ZHopFPauseAdhesion")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZHopFPauseAdhesionOver")
                        .HasColumnType("REAL");

                    // The primary key is the single Id column. No alternate key or unique index is
                    // declared on Name or on any other column, so two Composite rows may share the
                    // same name.
                    b.HasKey("Id");

                    // The table name is plural and differs from the entity name; raw SQL must use
                    // Composites. The second argument is the schema, and passing null leaves the
                    // table in the provider's default schema.
                    b.ToTable("Composites", (string)null);
                });

            // ExtruderC rows belong to a Printer through PrinterId, as configured further down.
            // Compared with ExtruderP, this entity adds cutting settings (CutCode, CutDistance),
            // FiberRestartLength and two nozzle contact radii. It has no NozzleDiameter.
            modelBuilder.Entity("Aura.Models.Entities.ExtruderC", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // CutCode is a required TEXT column with no maximum length configured. The
                    // model places no limit on its size or format.
                    b.Property<string>("CutCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("CutCodeOver")
                        .HasColumnType("TEXT");

                    b.Property<double>("CutDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("CutDistanceOver")
                        .HasColumnType("REAL");

                    // FanIndex and HasFan are stored independently. Nothing in this model requires
                    // FanIndex to be meaningful only when HasFan is true, so both columns always
                    // hold a value.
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

                    b.Property<double>("HeatupSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("HeatupSpeedOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // NozzleContactRadiusOver follows NozzleContactRadiusExtendedOver here only
                    // because of ordinal name order. Each radius is still paired with its own Over
                    // column.
                    b.Property<double>("NozzleContactRadius")
                        .HasColumnType("REAL");

                    b.Property<double>("NozzleContactRadiusExtended")
                        .HasColumnType("REAL");

                    b.Property<double?>("NozzleContactRadiusExtendedOver")
                        .HasColumnType("REAL");

                    b.Property<double?>("NozzleContactRadiusOver")
                        .HasColumnType("REAL");

                    // The three offsets are separate REAL columns, each with its own nullable Over
                    // partner. A row can therefore leave one axis unset while the others are set.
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

                    // PrinterId is a non-nullable Guid stored as TEXT. The relationship configured
                    // later makes it a required foreign key to Printer.Id, so an ExtruderC cannot
                    // be saved without an existing Printer.
                    b.Property<Guid>("PrinterId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // This index is not unique, so one Printer may have many ExtruderC rows. It
                    // supports lookups by printer and the cascading delete set up later for this
                    // key.
                    b.HasIndex("PrinterId");

                    // The table name is ExtruderCs, with null for the schema. The Printer
                    // navigation declared at the end of the method uses the same spelling, but the
                    // two are matched separately: one is a table name, the other a navigation
                    // name.
                    b.ToTable("ExtruderCs", (string)null);
                });

            // ExtruderP also belongs to a Printer through PrinterId and shares the fan, heat-up,
            // name and offset columns with ExtruderC. In place of the cutting and contact-radius
            // settings, it has NozzleDiameter.
            modelBuilder.Entity("Aura.Models.Entities.ExtruderP", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<int>("FanIndex")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FanIndexOver")
                        .HasColumnType("INTEGER");

                    // As with ExtruderC, HasFan is an INTEGER flag, and HasFanOver is its nullable
                    // three-state partner.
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

                    // NozzleDiameter is a non-nullable REAL, so every ExtruderP row carries a
                    // diameter. NozzleDiameterOver can be NULL to leave it unset.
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

                    // This is the same required Printer foreign key as on ExtruderC. Rows of the
                    // two extruder tables are not linked to each other, only to their Printer.
                    b.Property<Guid>("PrinterId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // This is a non-unique index on the foreign key, so a Printer may own any
                    // number of ExtruderP rows, including none.
                    b.HasIndex("PrinterId");

                    b.ToTable("ExtruderPs", (string)null);
                });

            // Plastic covers much of the plastic side of Composite under different names. For
            // example, Density here matches PlasticDensity there, Manufacturer matches
            // PlasticManufacturer, and SpoolWeight matches PlasticSpoolWeight. This model links
            // none of those columns, so code that copies values between the two tables must map
            // each name itself.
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

                    // CoastAtEndLength exists on Plastic but not on Composite, along with
                    // LayerTimeForMaxCooling, MaximumFanSpeed, the RetractMinimumTravel pair and
                    // WipeNozzleLength. Each has its own nullable Over partner.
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

                    // Density is the plastic's only density column, a required REAL. In Composite,
                    // the corresponding value is split out as PlasticDensity beside a separate
                    // LinearDensity.
                    b.Property<double>("Density")
                        .HasColumnType("REAL");

                    b.Property<double?>("DensityOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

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

                    b.Property<int>("ExtrusionSpeedP")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ExtrusionSpeedPOver")
                        .HasColumnType("INTEGER");

                    // Plastic stores its diameter as FilamentDiameter. Composite uses
                    // FiberDiameter and PlasticDiameter, so the same physical idea has three
                    // property names across the two tables.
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

                    // Plastic also stores this approval flag as a plain bool with no Over partner.
                    // A row has exactly one stored value for it.
                    b.Property<bool>("IsBelmetoApproved")
                        .HasColumnType("INTEGER");

                    // LayerTimeForMaxCooling is an int. Any unit it carries is not recorded
                    // anywhere in this model.
                    b.Property<int>("LayerTimeForMaxCooling")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LayerTimeForMaxCoolingOver")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Manufacturer")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ManufacturerOver")
                        .HasColumnType("TEXT");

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

                    // The two minimum-travel settings, for travel with and without crossing, are
                    // independent REAL columns. Nothing here relates one value to the other.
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

                    b.Property<double>("WipeNozzleLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("WipeNozzleLengthOver")
                        .HasColumnType("REAL");

                    // Property and column names are matched exactly as written. This one is
                    // spelled ZhopP, while Composite uses ZHopF and ZHopFPauseAdhesion, so code
                    // that builds names from strings must keep each spelling.
                    b.Property<double>("ZhopP")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZhopPOver")
                        .HasColumnType("REAL");

                    // Like every entity here, Plastic is keyed only by Id, and no unique index
                    // guards Name or Manufacturer against duplicates.
                    b.HasKey("Id");

                    b.ToTable("Plastics", (string)null);
                });

            // Printer is the parent of ExtruderC, ExtruderP and Slot. Deleting a Printer row
            // removes all of its rows in those three tables through the cascade relationships
            // configured later.
            modelBuilder.Entity("Aura.Models.Entities.Printer", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<double>("AdditionalRetract")
                        .HasColumnType("REAL");

                    b.Property<double?>("AdditionalRetractOver")
                        .HasColumnType("REAL");

                    // The build area is three separate REAL columns for X, Y and Z, each with its
                    // own Over partner. Nothing in this model enforces positive values.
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

                    // BlocksBufferSize is an int column with an Over partner. No range is
                    // configured, so zero or negative values are accepted by the schema.
                    b.Property<int>("BlocksBufferSize")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BlocksBufferSizeOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("ChamberHeatupSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("ChamberHeatupSpeedOver")
                        .HasColumnType("REAL");

                    // The default accelerations and jerks are REAL per axis, with E and Retract
                    // variants for acceleration. The later Inset0 and Regular acceleration and
                    // jerk settings, however, are int. Whole-number values keep both kinds
                    // consistent when copying between them.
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

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

                    b.Property<bool>("DoUnretractBeforeToolChange")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("DoUnretractBeforeToolChangeOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    // EndGCode is a required TEXT column with no maximum length configured, so an
                    // empty string satisfies the schema while NULL does not. StartGCode follows
                    // the same rule.
                    b.Property<string>("EndGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EndGCodeOver")
                        .HasColumnType("TEXT");

                    // HasHeatedChamber and HeatedChamberIndex are stored separately, and
                    // HeatedChamberIndex always holds a value even when the flag is false. This
                    // model does not tie the two together.
                    b.Property<bool>("HasHeatedChamber")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("HasHeatedChamberOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasHeatedTable")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("HasHeatedTableOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("HeatedChamberIndex")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("HeatedChamberIndexOver")
                        .HasColumnType("INTEGER");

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
                    // default acceleration and jerk columns above, so fractional values cannot be
                    // kept here.
                    b.Property<int>("Inset0Acceleration")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Inset0AccelerationOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Inset0Jerk")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Inset0JerkOver")
                        .HasColumnType("INTEGER");

                    // Printer's approval flag is again a plain bool with no Over column, the same
                    // as on Composite, Plastic and Profile.
                    b.Property<bool>("IsBelmetoApproved")
                        .HasColumnType("INTEGER");

                    // KinematicsType is recorded only as an int column with no conversion listed.
                    // The database keeps just the number, so any change to what each number means
                    // would reinterpret rows already stored. PostprocessorType below is stored the
                    // same way.
                    b.Property<int>("KinematicsType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("KinematicsTypeOver")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    b.Property<int>("PostprocessorType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PostprocessorTypeOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RegularAcceleration")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RegularAccelerationOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RegularJerk")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RegularJerkOver")
                        .HasColumnType("INTEGER");

                    // Printer has its own StartGCode and EndGCode. Profile declares columns with
                    // the same names in its own table, and the two are entirely separate.
                    b.Property<string>("StartGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("StartGCodeOver")
                        .HasColumnType("TEXT");

                    b.Property<double>("TableHeatupSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("TableHeatupSpeedOver")
                        .HasColumnType("REAL");

                    // The travel speeds are int columns, XY and Z separately, each with an Over
                    // partner.
                    b.Property<int>("TravelSpeedXY")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TravelSpeedXYOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TravelSpeedZ")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TravelSpeedZOver")
                        .HasColumnType("INTEGER");

                    // UseAccelerations and UseJerks are stored apart from the acceleration and
                    // jerk values. The numeric columns keep their values whatever these flags
                    // hold.
                    b.Property<bool>("UseAccelerations")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("UseAccelerationsOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UseJerks")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("UseJerksOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UseRelativeExtrusionDistances")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("UseRelativeExtrusionDistancesOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    // This name is spelled with a lowercase c in Toolchange, unlike the ToolChange
                    // names in other entities. Since EF Core matches property names exactly, the
                    // spelling must be kept as is.
                    b.Property<double>("ZLiftOnToolchange")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZLiftOnToolchangeOver")
                        .HasColumnType("REAL");

                    // Printer is keyed by Id alone. That Id is the value the PrinterId columns of
                    // ExtruderCs, ExtruderPs and Slots refer to.
                    b.HasKey("Id");

                    b.ToTable("Printers", (string)null);
                });

            // Profile is by far the widest entity here, with well over a hundred settings. Like
            // the others, it pairs each with a nullable Over column, except Id, Edition, Version
            // and the approval flag. Its only child table is ProfileMaterials.
            modelBuilder.Entity("Aura.Models.Entities.Profile", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // AllowGenerateFiber is a bool column whose Over partner is nullable, so it
                    // can hold NULL, false or true.
                    b.Property<bool>("AllowGenerateFiber")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("AllowGenerateFiberOver")
                        .HasColumnType("INTEGER");

                    // The two avoid-crossing offset coefficients are independent REAL columns, and
                    // the model does not relate them to each other.
                    b.Property<double>("AvoidCrossingInnerOffsetCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("AvoidCrossingInnerOffsetCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("AvoidCrossingOuterOffsetCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("AvoidCrossingOuterOffsetCoeffOver")
                        .HasColumnType("REAL");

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

                    // BrimLoops is an int. No range is configured, so a count of zero or below
                    // passes the schema unchecked.
                    b.Property<int>("BrimLoops")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BrimLoopsOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("CorrectionMoveFiberFeedrate")
                        .HasColumnType("REAL");

                    b.Property<double?>("CorrectionMoveFiberFeedrateOver")
                        .HasColumnType("REAL");

                    b.Property<double>("CorrectionMoveSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("CorrectionMoveSpeedOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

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

                    // As in the other entities, Edition stands alone with no Over partner.
                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    b.Property<string>("EndGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EndGCodeOver")
                        .HasColumnType("TEXT");

                    // The FL prefix groups four settings, FLEWCoeff, FLExtrusionMultP, FLSpeed and
                    // FLThickness. FLSpeed is an int, while the other three are REAL.
                    b.Property<double>("FLEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("FLEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("FLExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("FLExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<int>("FLSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FLSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("FLThickness")
                        .HasColumnType("REAL");

                    b.Property<double?>("FLThicknessOver")
                        .HasColumnType("REAL");

                    b.Property<double>("FiberAfterCutExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberAfterCutExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<bool>("FiberDoZHopAfterCut")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("FiberDoZHopAfterCutOver")
                        .HasColumnType("INTEGER");

                    // Fiber speeds come in three groups, Finish, Normal and Start, each with Max,
                    // MinLimit and Min int columns. The schema does not enforce any ordering among
                    // the three values of a group, such as Min not exceeding Max.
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

                    // FiberPrintOrder is kept as an int. Only the number is stored, so the meaning
                    // of each value is not recorded in this schema.
                    b.Property<int>("FiberPrintOrder")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FiberPrintOrderOver")
                        .HasColumnType("INTEGER");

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

                    // The three fiber tension settings are REAL columns. This model places no 0 to
                    // 1 range on FiberTensionReleaseFraction, so any real value is accepted.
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

                    // Name ordering splits this pair as well: GenerateBrim, then
                    // GenerateBrimInHoles and its Over column, and only then GenerateBrimOver.
                    // GenerateSupport further down shows the same pattern.
                    b.Property<bool>("GenerateBrim")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateBrimInHoles")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateBrimInHolesOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateBrimOver")
                        .HasColumnType("INTEGER");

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

                    // GenerateSupport and the two interface flags are stored independently. The
                    // interface flags keep their own values even when GenerateSupport is false.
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

                    b.Property<double>("HolesExpansion")
                        .HasColumnType("REAL");

                    b.Property<double?>("HolesExpansionOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillExtensionIntoPerimeters")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillExtensionIntoPerimetersOver")
                        .HasColumnType("REAL");

                    // The InfillF settings are grouped by pattern name: Anisogrid, Cellular,
                    // Isogrid, Rhombic, Solid and Tetragrid. Each pattern has its own columns, so
                    // changing InfillFType leaves the other patterns' stored values untouched.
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

                    // The Cellular fiber-infill group uses REAL for all five of its settings,
                    // while the grid patterns around it store angles and densities as int.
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

                    // InfillFSolidAngleList holds a whole list in one required TEXT column. This
                    // model sets no format or length on the text, so parsing it is left to the
                    // code that reads it.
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

                    // InfillFType is an int code. Only the number is stored, so renumbering the
                    // choices it selects would change how existing rows read.
                    b.Property<int>("InfillFType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFTypeOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("InfillPCellularEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPCellularEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPCellularExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPCellularExtrusionMultPOver")
                        .HasColumnType("REAL");

                    // Unlike the fiber grid angles, which are int, the plastic infill fill angle
                    // and its step are REAL, so fractional degrees can be stored.
                    b.Property<double>("InfillPCellularFillAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPCellularFillAngleOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPCellularFillAngleStep")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillPCellularFillAngleStepOver")
                        .HasColumnType("REAL");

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

                    // The RatioToMacro settings, here and for Inset0, InsetXP and support
                    // thickness, are int columns. Only whole ratios can be kept.
                    b.Property<int>("InfillRatioToMacro")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillRatioToMacroOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillSBottomTopLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillSBottomTopLayerCountOver")
                        .HasColumnType("INTEGER");

                    // Inset0 settings cover count, extrusion width coefficient, extrusion
                    // multiplier, ratio and speed. Count, ratio and speed are int, and the other
                    // two are REAL.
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

                    // Fiber insets keep separate inner and outer counts. InsetXP further down
                    // keeps inner-with-fiber and outer-with-fiber counts separately as well.
                    b.Property<int>("InsetFInnerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetFInnerCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetFOuterCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetFOuterCountOver")
                        .HasColumnType("INTEGER");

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

                    // IsBelmetoApproved has no override on Profile.
                    b.Property<bool>("IsBelmetoApproved")
                        .HasColumnType("INTEGER");

                    // Unlike the approval flag just above, IsUniversal does have a nullable Over
                    // partner, so the two flags follow different rules.
                    b.Property<bool>("IsUniversal")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("IsUniversalOver")
                        .HasColumnType("INTEGER");

                    // MacroLayerHeight is a REAL, and the several RatioToMacro int columns are
                    // stored alongside it. This model computes no derived height from them.
                    b.Property<double>("MacroLayerHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("MacroLayerHeightOver")
                        .HasColumnType("REAL");

                    b.Property<int>("MinLayerTimeForSlowing")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("MinLayerTimeForSlowingOver")
                        .HasColumnType("INTEGER");

                    // MinimumPerimeterLength is a non-nullable REAL, with no lower bound
                    // configured in the model.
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

                    b.Property<double>("OverhangInfillPExtrusionMult")
                        .HasColumnType("REAL");

                    b.Property<double?>("OverhangInfillPExtrusionMultOver")
                        .HasColumnType("REAL");

                    b.Property<int>("OverhangInfillPFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInfillPFanSpeedOver")
                        .HasColumnType("INTEGER");

                    // OverhangInfillPOverrideFanSpeed is stored separately from
                    // OverhangInfillPFanSpeed, so the fan speed column holds a value whatever the
                    // flag says.
                    b.Property<bool>("OverhangInfillPOverrideFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("OverhangInfillPOverrideFanSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OverhangInfillPSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInfillPSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OverhangInfillTemperatureShift")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInfillTemperatureShiftOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("OverhangInsetPFlowMultiplier")
                        .HasColumnType("REAL");

                    b.Property<double?>("OverhangInsetPFlowMultiplierOver")
                        .HasColumnType("REAL");

                    b.Property<int>("OverhangInsetPSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInsetPSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("OverrideCorrectionSegmentSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("OverrideCorrectionSegmentSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("SelfSupportDistanceCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("SelfSupportDistanceCoeffOver")
                        .HasColumnType("REAL");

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

                    b.Property<string>("StartGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("StartGCodeOver")
                        .HasColumnType("TEXT");

                    // The support air gaps, top and bottom, are int columns. SupportDoAirgaps is a
                    // separate flag that does not clear them.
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

                    b.Property<double>("SupportEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("SupportExpansion")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportExpansionOver")
                        .HasColumnType("REAL");

                    b.Property<double>("SupportExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<int>("SupportFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportFillAngleOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportFillDensityOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportFillType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportFillTypeOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("SupportInterfaceEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportInterfaceEWCoeffOver")
                        .HasColumnType("REAL");

                    // Names are used exactly as declared, and this one carries an r before P. Any
                    // code that refers to it by string must use the same spelling.
                    b.Property<double>("SupportInterfaceExtrusionMultrP")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportInterfaceExtrusionMultrPOver")
                        .HasColumnType("REAL");

                    b.Property<int>("SupportInterfaceFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportInterfaceFillDensityOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportInterfaceFillType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportInterfaceFillTypeOver")
                        .HasColumnType("INTEGER");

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

                    b.Property<int>("SupportThickRatioToMacro")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportThickRatioToMacroOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportTopInterfaceLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportTopInterfaceLayerCountOver")
                        .HasColumnType("INTEGER");

                    // SupportXYDistance is a REAL with a nullable Over partner, like the other
                    // distance settings in Profile.
                    b.Property<double>("SupportXYDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportXYDistanceOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TrimGapRatio")
                        .HasColumnType("REAL");

                    b.Property<double?>("TrimGapRatioOver")
                        .HasColumnType("REAL");

                    // As in the other entities, Version is a plain int with no Over column and no
                    // concurrency-token setting.
                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    // The wipe tower settings cover loop counts as int, and length, width and X
                    // and Y position as REAL. They are stored whether or not GenerateWipeTower is
                    // set.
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

                    // Profile is keyed by Id alone. That Id is the value
                    // ProfileMaterials.ProfileId refers to.
                    b.HasKey("Id");

                    b.ToTable("Profiles", (string)null);
                });

            // ProfileMaterial links one Profile to materials. It has a required ProfileId, plus a
            // CompositeId and a PlasticId that may each be null. The model does not require
            // exactly one of the two to be set, so a row may carry both or neither.
            modelBuilder.Entity("Aura.Models.Entities.ProfileMaterial", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Guid? maps to a TEXT column that accepts NULL. This is what makes the
                    // Composite relationship configured later optional.
                    b.Property<Guid?>("CompositeId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("PlasticId")
                        .HasColumnType("TEXT");

                    // ProfileId is a non-nullable Guid, which makes the Profile relationship
                    // required. A ProfileMaterial cannot be saved without an existing Profile.
                    b.Property<Guid>("ProfileId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Each of the three foreign keys gets its own non-unique index. The same
                    // Composite or Plastic may therefore appear in many rows, and the same pairing
                    // may repeat within one Profile.
                    b.HasIndex("CompositeId");

                    b.HasIndex("PlasticId");

                    b.HasIndex("ProfileId");

                    // The table is ProfileMaterials, the same spelling Profile uses for its
                    // collection navigation. The two names are still set independently.
                    b.ToTable("ProfileMaterials", (string)null);
                });

            // Slot belongs to a Printer through PrinterId and stores only an index and a type,
            // each with a nullable Over partner.
            modelBuilder.Entity("Aura.Models.Entities.Slot", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Slot Index is an int with no uniqueness constraint, so two slots of one
                    // Printer may hold the same index.
                    b.Property<int>("Index")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("IndexOver")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("PrinterId")
                        .HasColumnType("TEXT");

                    // Type is stored as an int code, so the schema keeps only the number.
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TypeOver")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // This is the non-unique foreign key index, allowing any number of slots per
                    // Printer.
                    b.HasIndex("PrinterId");

                    b.ToTable("Slots", (string)null);
                });

            // This is the second pass for ExtruderC, which adds its relationship to Printer now
            // that both entity types and the PrinterId property exist in the model.
            modelBuilder.Entity("Aura.Models.Entities.ExtruderC", b =>
                {
                    // Passing null to HasOne means ExtruderC has no reference navigation back to
                    // its Printer, while WithMany names Printer's ExtruderCs collection. Cascade
                    // means deleting a Printer also deletes its ExtruderC rows. IsRequired means
                    // PrinterId must match an existing Printer.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany("ExtruderCs")
                        .HasForeignKey("PrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.ExtruderP", b =>
                {
                    // This is the same required, cascading link as for ExtruderC, filling
                    // Printer's ExtruderPs collection. Removing a Printer removes its ExtruderP
                    // rows as well.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany("ExtruderPs")
                        .HasForeignKey("PrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.ProfileMaterial", b =>
                {
                    // WithMany without a name means Composite has no collection of the
                    // ProfileMaterials that point at it. With no OnDelete given, EF Core's default
                    // for an optional relationship applies: the database does not cascade, and
                    // tracked dependents have CompositeId set to null when their Composite is
                    // deleted.
                    b.HasOne("Aura.Models.Entities.Composite", null)
                        .WithMany()
                        .HasForeignKey("CompositeId");

                    // The Plastic link follows the same optional, non-cascading pattern as the
                    // Composite link, with no collection navigation on Plastic.
                    b.HasOne("Aura.Models.Entities.Plastic", null)
                        .WithMany()
                        .HasForeignKey("PlasticId");

                    // Only the Profile link cascades, so deleting a Profile deletes its
                    // ProfileMaterial rows. Deleting a Composite or Plastic does not delete any
                    // ProfileMaterial.
                    b.HasOne("Aura.Models.Entities.Profile", null)
                        .WithMany("ProfileMaterials")
                        .HasForeignKey("ProfileId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.Slot", b =>
                {
                    // This is a required, cascading link from Slot to Printer that fills Printer's
                    // Slots collection. Slots are removed together with their Printer.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany("Slots")
                        .HasForeignKey("PrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The navigation names declared here must match the names passed to WithMany above. If
            // one of them is renamed without the other, the model no longer agrees with itself.
            modelBuilder.Entity("Aura.Models.Entities.Printer", b =>
                {
                    b.Navigation("ExtruderCs");

                    b.Navigation("ExtruderPs");

                    b.Navigation("Slots");
                });

            modelBuilder.Entity("Aura.Models.Entities.Profile", b =>
                {
                    // ProfileMaterials is the only navigation declared on Profile, matching the
                    // WithMany name in the ProfileMaterial relationship above.
                    b.Navigation("ProfileMaterials");
                });
#pragma warning restore 612, 618
        }
    }
}
