/*
 * Describes to EF Core the relational schema behind the context named in the DbContext attribute:
 * eight tables with their columns, column types, primary keys, indexes and foreign keys.
 * BuildModel fills the builder in three passes. The first gives each entity's columns, key and
 * table name. The second adds the relationships that link the entities. The third declares the
 * collection navigations those relationships expose on Printer and Profile. Most setting columns
 * come in pairs: a non-nullable base column, and a nullable partner with the same name plus an
 * Over suffix.
 */
using System;
using Aura.DB.DbContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace Aura.DB.Migrations
{
    [DbContext(typeof(AuraDbContext))]
    partial class AuraDbContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// EF Core's migration tooling calls this override to learn the schema the database is
        /// expected to have. It compares that model with the one built from the current entity
        /// classes to work out what a new migration must change. It only describes the schema; no
        /// database is read or written here. Each entity and property is named by string, and each
        /// property's CLR type is given explicitly in the generic argument.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "6.0.2");

            // The Composite settings table. Its properties appear in name order, so a base column
            // and its Over partner are not always adjacent. For example, BedTemperatureOnFLs and
            // its partner sit between BedTemperature and BedTemperatureOver. Apart from Id, every
            // column here that is not named in the note further down has an Over partner.
            modelBuilder.Entity("Aura.Models.Entities.Composite", b =>
                {
                    // The primary key column. ValueGeneratedOnAdd lets EF Core supply a new Guid
                    // when a Composite is added without a key, so callers need not create one. The
                    // Guid is kept as text in a TEXT column, not as a binary value.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // A non-nullable int becomes a NOT NULL INTEGER column, so every Composite row
                    // holds a bed temperature. An entity saved without ever setting it stores the
                    // CLR default 0, not NULL.
                    b.Property<int>("BedTemperature")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BedTemperatureOnFLs")
                        .HasColumnType("INTEGER");

                    // The nullable partner of BedTemperatureOnFLs. Because int? maps to a nullable
                    // column, a row can hold BedTemperatureOnFLs = 60 with this column NULL, or
                    // with this column = 70. A 0 stored here is a real value and is not the same
                    // as NULL.
                    b.Property<int?>("BedTemperatureOnFLsOver")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BedTemperatureOver")
                        .HasColumnType("INTEGER");

                    // Every temperature in this table is an int property in an INTEGER column, so
                    // it holds whole numbers only. A value such as 215.5 has no place in it, and
                    // the entity must round it before it reaches the row.
                    b.Property<int>("ChamberTemperature")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ChamberTemperatureOver")
                        .HasColumnType("INTEGER");

                    // With nullable reference types disabled, a string property is nullable unless
                    // IsRequired is set. Here it is set, so Color is a NOT NULL TEXT column, and
                    // the database rejects an insert of a Composite whose Color is null.
                    b.Property<string>("Color")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // ColorOver has no IsRequired, so it is a nullable TEXT column. The same split
                    // holds for every string in this model: each base string column is required,
                    // and each string Over partner is nullable.
                    b.Property<string>("ColorOver")
                        .HasColumnType("TEXT");

                    // Each double property maps to a REAL column, which holds binary
                    // floating-point values. A cost such as 19.99 is stored as the nearest double,
                    // not as an exact decimal, so an exact equality comparison on it in a query
                    // can fail to match.
                    b.Property<double>("CostPerSpool")
                        .HasColumnType("REAL");

                    b.Property<double?>("CostPerSpoolOver")
                        .HasColumnType("REAL");

                    // Description is required text like Color. The column declares no length
                    // limit, so the stored value can be as long as the entity's string.
                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

                    // Edition, Version and IsBelmetoApproved have no Over column, so a user
                    // override cannot change them. They are stored once per row, like the key.
                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    // A bool maps to an INTEGER column that holds 1 for true and 0 for false.
                    // Because it is non-nullable, every row holds one of those two values.
                    b.Property<bool>("EnablePreheat")
                        .HasColumnType("INTEGER");

                    // bool? gives the partner a third state. It can be NULL as well as 1 or 0, so
                    // a false stored here is distinct from having no value at all.
                    b.Property<bool?>("EnablePreheatOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnablePrintCooling")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("EnablePrintCoolingOver")
                        .HasColumnType("INTEGER");

                    // ExtraLengthP and ExtraLengthPOnToolChange are independent REAL columns, each
                    // with its own partner. Name order places the OnToolChange pair between
                    // ExtraLengthP and ExtraLengthPOver, which is why the four are interleaved.
                    b.Property<double>("ExtraLengthP")
                        .HasColumnType("REAL");

                    b.Property<double>("ExtraLengthPOnToolChange")
                        .HasColumnType("REAL");

                    b.Property<double?>("ExtraLengthPOnToolChangeOver")
                        .HasColumnType("REAL");

                    b.Property<double?>("ExtraLengthPOver")
                        .HasColumnType("REAL");

                    // ExtrusionMultiplierP is a REAL factor, not an integer percent. A value such
                    // as 1.05 keeps its fraction in this column.
                    b.Property<double>("ExtrusionMultiplierP")
                        .HasColumnType("REAL");

                    b.Property<double?>("ExtrusionMultiplierPOver")
                        .HasColumnType("REAL");

                    // Composite keeps two extrusion speeds, ExtrusionSpeedF and ExtrusionSpeedP.
                    // Each is an int with an int? partner. The Plastic table further down has only
                    // the P variant.
                    b.Property<int>("ExtrusionSpeedF")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ExtrusionSpeedFOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExtrusionSpeedP")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ExtrusionSpeedPOver")
                        .HasColumnType("INTEGER");

                    // The Fiber-prefixed columns form one group of material data: diameter,
                    // manufacturer, name, spool length and type. A parallel Plastic-prefixed group
                    // appears further down, so a single Composite row describes both materials,
                    // and every text field in both groups is required.
                    b.Property<double>("FiberDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberDiameterOver")
                        .HasColumnType("REAL");

                    // FiberManufacturer, FiberName and FiberType are the text members of the fiber
                    // group. All three are NOT NULL, so a Composite cannot be saved with any of
                    // them null, even when the matching Over partner is set.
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

                    // FiberSpoolLength is REAL. The plastic group further down describes its spool
                    // by PlasticSpoolWeight instead, so the two materials in a row are sized by
                    // different measures.
                    b.Property<double>("FiberSpoolLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberSpoolLengthOver")
                        .HasColumnType("REAL");

                    b.Property<string>("FiberType")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("FiberTypeOver")
                        .HasColumnType("TEXT");

                    // FinishIroningDistance exists only in this table. So do PrimingLineHeight,
                    // LinearDensity, ExtrusionSpeedF, ZHopF and ZHopFPauseAdhesion. Plastic shares
                    // only the temperature, fan, retraction, extra-length and extrusion-multiplier
                    // groups with Composite.
                    b.Property<double>("FinishIroningDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinishIroningDistanceOver")
                        .HasColumnType("REAL");

                    // FirstLayersFanHeight and FirstLayersHeight are REAL, while
                    // FirstLayersFanSpeed below is INTEGER. A height of 0.3 is therefore kept as
                    // written, but a fan speed must be a whole number.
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

                    // Name is required, and the table has no index on it, unique or otherwise. Two
                    // Composite rows may carry the same name, and a search by name reads the whole
                    // table.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // The start of the Plastic-prefixed group: cost per spool, density, diameter,
                    // manufacturer, name, spool weight and type. Each has a partner, so this group
                    // alone adds fourteen columns to the row.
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

                    // PlasticManufacturer, PlasticName and PlasticType are required text, matching
                    // the required text members of the fiber group above.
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

                    // PrimingLineHeight is a REAL with a nullable partner, like the other length
                    // settings in this table.
                    b.Property<double>("PrimingLineHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("PrimingLineHeightOver")
                        .HasColumnType("REAL");

                    // RegularFanSpeed is INTEGER. The table has no column for a maximum fan speed,
                    // unlike Plastic.
                    b.Property<int>("RegularFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RegularFanSpeedOver")
                        .HasColumnType("INTEGER");

                    // The two retraction lengths are REAL and the retraction speed below is
                    // INTEGER. A length such as 0.8 fits, but the speed must be whole.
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

                    // Four temperature settings follow: first layers, preheat, print and wait.
                    // Each is an int with an int? partner, which makes eight INTEGER columns, and
                    // none of them is constrained relative to the others.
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

                    // ZHopF and ZHopFPauseAdhesion are REAL pairs. The matching Plastic column
                    // further down is spelled ZhopP, and each column name follows its property
                    // name exactly.
                    b.Property<double>("ZHopF")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZHopFOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ZHopFPauseAdhesion")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZHopFPauseAdhesionOver")
                        .HasColumnType("REAL");

                    // Id is the table's only key, and Composites has no other index. A lookup by
                    // any setting column, Name included, has no index to use.
                    b.HasKey("Id");

                    // Maps the entity to the Composites table. In the second pass,
                    // ProfileMaterial.CompositeId is linked to this table's key.
                    b.ToTable("Composites");
                });

            // The ExtruderC table. These extruder rows carry the cut, restart and nozzle-contact
            // columns. Each row belongs to one Printer through PrinterId, a relationship set up in
            // the second pass further down.
            modelBuilder.Entity("Aura.Models.Entities.ExtruderC", b =>
                {
                    // The same Guid key pattern as Composite: the value is supplied on add when
                    // missing and is stored as text.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // CutCode is required TEXT with a nullable partner. No length limit is
                    // declared, so a multi-line command block fits in one value.
                    b.Property<string>("CutCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("CutCodeOver")
                        .HasColumnType("TEXT");

                    // CutDistance and FiberRestartLength are REAL pairs. Only this extruder table
                    // has them.
                    b.Property<double>("CutDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("CutDistanceOver")
                        .HasColumnType("REAL");

                    // FanIndex is an int and HasFan is a bool, in separate columns. The schema
                    // allows any FanIndex value when HasFan is 0, because nothing here ties the
                    // two together.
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

                    // HeatupSpeed is REAL here, as it is in ExtruderP.
                    b.Property<double>("HeatupSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("HeatupSpeedOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // Two contact radii, plain and extended, both REAL with partners. In name
                    // order both base columns come before either partner.
                    b.Property<double>("NozzleContactRadius")
                        .HasColumnType("REAL");

                    b.Property<double>("NozzleContactRadiusExtended")
                        .HasColumnType("REAL");

                    b.Property<double?>("NozzleContactRadiusExtendedOver")
                        .HasColumnType("REAL");

                    b.Property<double?>("NozzleContactRadiusOver")
                        .HasColumnType("REAL");

                    // NozzleCDiameter is named differently from ExtruderP's NozzleDiameter, so
                    // code that reads nozzle size from both tables must use the two different
                    // column names.
                    b.Property<double>("NozzleCDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("NozzleCDiameterOver")
                        .HasColumnType("REAL");

                    // OffsetX, OffsetY and OffsetZ are three REAL pairs, each with its own
                    // partner.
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

                    // A non-nullable Guid with no partner, so every ExtruderC row must name a
                    // printer. The relationship below makes it a required foreign key with cascade
                    // delete.
                    b.Property<Guid>("PrinterId")
                        .HasColumnType("TEXT");

                    // Id is the primary key. PrinterId is indexed separately below.
                    b.HasKey("Id");

                    // A non-unique index on PrinterId. Many extruders can share one printer, and
                    // fetching a printer's extruders can use the index instead of scanning the
                    // table.
                    b.HasIndex("PrinterId");

                    // The table is ExtruderCs, which is also the name given to Printer's
                    // collection navigation in the relationship pass.
                    b.ToTable("ExtruderCs");
                });

            // The ExtruderP table shares the fan, heat-up, name, offset and printer columns with
            // ExtruderC. It has a single NozzleDiameter and none of the cut, restart or
            // contact-radius columns.
            modelBuilder.Entity("Aura.Models.Entities.ExtruderP", b =>
                {
                    // The Guid key, supplied on add when missing and stored as text.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // FanIndex and HasFan follow the same unlinked pattern as in ExtruderC: a fan
                    // index may be stored on a row whose HasFan is false.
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

                    // Name is required text, and nothing makes it unique per printer. Two
                    // extruders of one printer may carry the same name.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // NozzleDiameter is REAL with a partner. It is the counterpart of ExtruderC's
                    // NozzleCDiameter.
                    b.Property<double>("NozzleDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("NozzleDiameterOver")
                        .HasColumnType("REAL");

                    // The three axis offsets are REAL pairs, as in ExtruderC.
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

                    // A required Printer key with no partner. Cascade delete is configured for it
                    // in the relationship pass.
                    b.Property<Guid>("PrinterId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // A non-unique PrinterId index, so a printer's ExtruderP rows can be found
                    // without a table scan.
                    b.HasIndex("PrinterId");

                    // The table is ExtruderPs, also the name of the matching collection on
                    // Printer.
                    b.ToTable("ExtruderPs");
                });

            // The Plastic table. It shares the temperature, fan, retraction, extra-length and
            // extrusion groups with Composite, and adds coasting, density, fan-limit,
            // minimum-travel and wipe columns. Its properties are again in name order.
            modelBuilder.Entity("Aura.Models.Entities.Plastic", b =>
                {
                    // The Guid key, supplied on add when missing and stored as text.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // The bed temperatures follow the same int and int? pattern as Composite, with
                    // the OnFLs pair interleaved by name order.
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

                    // CoastAtEndLength is a REAL pair that exists only in this table.
                    b.Property<double>("CoastAtEndLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("CoastAtEndLengthOver")
                        .HasColumnType("REAL");

                    // Color is required text, and ColorOver is nullable text.
                    b.Property<string>("Color")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ColorOver")
                        .HasColumnType("TEXT");

                    // CostPerSpool is REAL, so money values are binary floating point here too.
                    b.Property<double>("CostPerSpool")
                        .HasColumnType("REAL");

                    b.Property<double?>("CostPerSpoolOver")
                        .HasColumnType("REAL");

                    // Density is a single REAL pair. Composite keeps its densities in columns
                    // named PlasticDensity and LinearDensity, so the same idea has different
                    // column names in the two tables.
                    b.Property<double>("Density")
                        .HasColumnType("REAL");

                    b.Property<double?>("DensityOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

                    // Plastic also keeps Edition, Version and the approval flag as plain columns
                    // with no partner, each NOT NULL.
                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    // The preheat and print-cooling flags are bool pairs stored as 0 or 1, with a
                    // nullable partner for each.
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

                    // ExtrusionMultiplierP is a REAL factor with a partner, as in Composite.
                    b.Property<double>("ExtrusionMultiplierP")
                        .HasColumnType("REAL");

                    b.Property<double?>("ExtrusionMultiplierPOver")
                        .HasColumnType("REAL");

                    // Only the P extrusion speed exists here. Composite also has an F variant.
                    b.Property<int>("ExtrusionSpeedP")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ExtrusionSpeedPOver")
                        .HasColumnType("INTEGER");

                    // FilamentDiameter is this table's diameter column. Composite names its
                    // diameters PlasticDiameter and FiberDiameter.
                    b.Property<double>("FilamentDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("FilamentDiameterOver")
                        .HasColumnType("REAL");

                    // The first-layer fan height and layer height are REAL, and the first-layer
                    // fan speed is INTEGER, as in Composite.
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

                    // LayerTimeForMaxCooling is an int pair. It holds whole units only, whatever
                    // unit the entity uses.
                    b.Property<int>("LayerTimeForMaxCooling")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LayerTimeForMaxCoolingOver")
                        .HasColumnType("INTEGER");

                    // Manufacturer is required text. In Composite the same kind of data lives in
                    // PlasticManufacturer and FiberManufacturer.
                    b.Property<string>("Manufacturer")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ManufacturerOver")
                        .HasColumnType("TEXT");

                    // MaximumFanSpeed and RegularFanSpeed are separate INTEGER pairs. The schema
                    // does not require the regular speed to be at or below the maximum.
                    b.Property<int>("MaximumFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("MaximumFanSpeedOver")
                        .HasColumnType("INTEGER");

                    // Name is required, with no unique index, so duplicate plastic names are
                    // allowed.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // PlasticType is required text with a nullable partner.
                    b.Property<string>("PlasticType")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("PlasticTypeOver")
                        .HasColumnType("TEXT");

                    b.Property<int>("RegularFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RegularFanSpeedOver")
                        .HasColumnType("INTEGER");

                    // Two minimum-travel distances, one without crossing and one on crossing. Both
                    // are REAL pairs that exist only in this table.
                    b.Property<double>("RetractMinimumTravelNoCrossing")
                        .HasColumnType("REAL");

                    b.Property<double?>("RetractMinimumTravelNoCrossingOver")
                        .HasColumnType("REAL");

                    b.Property<double>("RetractMinimumTravelOnCrossing")
                        .HasColumnType("REAL");

                    b.Property<double?>("RetractMinimumTravelOnCrossingOver")
                        .HasColumnType("REAL");

                    // The retraction lengths are REAL and the retraction speed below is INTEGER,
                    // as in Composite.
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

                    // SpoolWeight is a REAL pair.
                    b.Property<double>("SpoolWeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("SpoolWeightOver")
                        .HasColumnType("REAL");

                    // The same four temperature pairs as Composite, making eight INTEGER columns.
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

                    // WipeNozzleLength is a REAL pair that exists only in this table.
                    b.Property<double>("WipeNozzleLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("WipeNozzleLengthOver")
                        .HasColumnType("REAL");

                    // ZhopP is spelled with a lowercase h, unlike Composite's ZHopF. Column names
                    // follow property names exactly, so queries must match this spelling.
                    b.Property<double>("ZhopP")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZhopPOver")
                        .HasColumnType("REAL");

                    // Id is the only key, and Plastics has no other index.
                    b.HasKey("Id");

                    // Maps the entity to the Plastics table. ProfileMaterial.PlasticId points
                    // here.
                    b.ToTable("Plastics");
                });

            // The Printer table holds machine settings: build area, accelerations and jerks, home
            // positions, heating, G-code scripts and motion flags. It is the parent of the
            // ExtruderC, ExtruderP and Slot rows. Its properties are mostly in name order, with
            // the extruder-change G-code columns at the end.
            modelBuilder.Entity("Aura.Models.Entities.Printer", b =>
                {
                    // The Guid key. It is the value that ExtruderC, ExtruderP and Slot rows hold
                    // in PrinterId.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // AdditionalRetract is a REAL pair.
                    b.Property<double>("AdditionalRetract")
                        .HasColumnType("REAL");

                    b.Property<double?>("AdditionalRetractOver")
                        .HasColumnType("REAL");

                    // The build area is given by AreaSizeX, AreaSizeY and AreaSizeZ, three REAL
                    // pairs with no constraint on sign or size.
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

                    // BlocksBufferSize is an int pair, so it holds whole counts only.
                    b.Property<int>("BlocksBufferSize")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BlocksBufferSizeOver")
                        .HasColumnType("INTEGER");

                    // ChamberHeatupSpeed is REAL. TableHeatupSpeed, further down, uses the same
                    // type.
                    b.Property<double>("ChamberHeatupSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("ChamberHeatupSpeedOver")
                        .HasColumnType("REAL");

                    // The default accelerations cover E, Retract, X, Y and Z: five REAL pairs.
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

                    // The default jerks cover E, X, Y and Z: four REAL pairs. There is no retract
                    // jerk to match the retract acceleration.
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

                    // Description is required text with a nullable partner.
                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

                    // DoUnretractBeforeToolChange is a bool pair stored as 0 or 1, with NULL
                    // allowed only in the partner.
                    b.Property<bool>("DoUnretractBeforeToolChange")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("DoUnretractBeforeToolChangeOver")
                        .HasColumnType("INTEGER");

                    // Edition, Version and IsBelmetoApproved have no Over column on Printer
                    // either, so they cannot carry a user override.
                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    // EndGCode is required TEXT with no length limit declared, so a multi-line
                    // script is kept whole in one value.
                    b.Property<string>("EndGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EndGCodeOver")
                        .HasColumnType("TEXT");

                    // HasHeatedChamber and HasHeatedTable are bool pairs. HeatedChamberIndex below
                    // is stored regardless of whether HasHeatedChamber is set.
                    b.Property<bool>("HasHeatedChamber")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("HasHeatedChamberOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HasHeatedTable")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("HasHeatedTableOver")
                        .HasColumnType("INTEGER");

                    // HeatedChamberIndex is an int pair that is not linked to any Slot or extruder
                    // row by a foreign key.
                    b.Property<int>("HeatedChamberIndex")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("HeatedChamberIndexOver")
                        .HasColumnType("INTEGER");

                    // HomeXPosition, HomeYPosition and HomeZPosition are three REAL pairs.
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

                    // Inset0Acceleration, Inset0Jerk, RegularAcceleration and RegularJerk are
                    // INTEGER, while the Default acceleration and jerk columns above are REAL.
                    // These columns hold whole numbers only.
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

                    // KinematicsType is stored as a plain integer. The schema keeps no list of
                    // allowed values, so any int fits the column.
                    b.Property<int>("KinematicsType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("KinematicsTypeOver")
                        .HasColumnType("INTEGER");

                    // Name is required, with no unique index on the table.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // PostprocessorType is another plain int pair. What each number stands for is
                    // not recorded in the schema.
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

                    // StartGCode is required TEXT with a nullable partner, the counterpart of
                    // EndGCode.
                    b.Property<string>("StartGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("StartGCodeOver")
                        .HasColumnType("TEXT");

                    // TableHeatupSpeed is REAL.
                    b.Property<double>("TableHeatupSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("TableHeatupSpeedOver")
                        .HasColumnType("REAL");

                    // TravelSpeedXY and TravelSpeedZ are INTEGER pairs.
                    b.Property<int>("TravelSpeedXY")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TravelSpeedXYOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TravelSpeedZ")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TravelSpeedZOver")
                        .HasColumnType("INTEGER");

                    // UseAccelerations and UseJerks are flags stored separately from the
                    // acceleration and jerk values. Those values stay in their rows whichever way
                    // the flags are set.
                    b.Property<bool>("UseAccelerations")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("UseAccelerationsOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UseJerks")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("UseJerksOver")
                        .HasColumnType("INTEGER");

                    // UseRelativeExtrusionDistances is a bool pair.
                    b.Property<bool>("UseRelativeExtrusionDistances")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("UseRelativeExtrusionDistancesOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    // ZLiftOnToolchange is a REAL pair.
                    b.Property<double>("ZLiftOnToolchange")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZLiftOnToolchangeOver")
                        .HasColumnType("REAL");

                    // GCodeBeforeExtruderChange and GCodeAfterExtruderChange are required TEXT
                    // with nullable partners. They are listed after Version, out of name order;
                    // their place in this list does not change the table.
                    b.Property<string>("GCodeBeforeExtruderChange")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("GCodeBeforeExtruderChangeOver")
                        .HasColumnType("TEXT");

                    b.Property<string>("GCodeAfterExtruderChange")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("GCodeAfterExtruderChangeOver")
                        .HasColumnType("TEXT");

                    // Id is the only key, and Printers has no other index.
                    b.HasKey("Id");

                    // Maps the entity to the Printers table. Extruder and slot rows refer to this
                    // table's key.
                    b.ToTable("Printers");
                });

            // The Profile table is the largest table here. It holds print-process settings: brim,
            // skirt, support (shared, classic and tree), wipe tower, fiber motion, fiber and
            // plastic infill patterns, skins, insets, overhangs and G-code scripts. Unlike the
            // earlier entities, its properties are not all in name order, so a base column's
            // partner must be found by name, not by position.
            modelBuilder.Entity("Aura.Models.Entities.Profile", b =>
                {
                    // The Guid key. It is the value that ProfileMaterial rows hold in ProfileId.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // AllowGenerateFiber is a bool pair.
                    b.Property<bool>("AllowGenerateFiber")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("AllowGenerateFiberOver")
                        .HasColumnType("INTEGER");

                    // The inner and outer avoid-crossing offsets are REAL coefficients with
                    // partners.
                    b.Property<double>("AvoidCrossingInnerOffsetCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("AvoidCrossingInnerOffsetCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("AvoidCrossingOuterOffsetCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("AvoidCrossingOuterOffsetCoeffOver")
                        .HasColumnType("REAL");

                    // The brim group is made of distance, EW coefficient, extrusion multiplier and
                    // loop count. The loop count is INTEGER and the other three are REAL.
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

                    b.Property<int>("BrimLoops")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BrimLoopsOver")
                        .HasColumnType("INTEGER");

                    // CorrectionMoveFiberFeedrate and CorrectionMoveSpeed are REAL pairs.
                    b.Property<double>("CorrectionMoveFiberFeedrate")
                        .HasColumnType("REAL");

                    b.Property<double?>("CorrectionMoveFiberFeedrateOver")
                        .HasColumnType("REAL");

                    b.Property<double>("CorrectionMoveSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("CorrectionMoveSpeedOver")
                        .HasColumnType("REAL");

                    // Description is required text with a nullable partner.
                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

                    // The Do flags cover avoid-crossing, coast-at-end, retract on layer change,
                    // retract only when crossing, wipe nozzle and z-hop. They are six bool pairs
                    // stored as 0 or 1.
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

                    // Edition, Version and IsBelmetoApproved have no Over column on Profile, so a
                    // user override cannot change them.
                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    // Profile has its own StartGCode and EndGCode columns, each with a partner.
                    // The schema has no foreign key between Profile and Printer, so the two sets
                    // of scripts are stored independently.
                    b.Property<string>("EndGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EndGCodeOver")
                        .HasColumnType("TEXT");

                    // The FL group holds EW coefficient, extrusion multiplier, speed and
                    // thickness. FLSpeed is INTEGER and the rest are REAL.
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

                    // FiberAfterCutExtrusionMultP is a REAL pair.
                    b.Property<double>("FiberAfterCutExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberAfterCutExtrusionMultPOver")
                        .HasColumnType("REAL");

                    // FiberDoZHopAfterCut is a bool pair.
                    b.Property<bool>("FiberDoZHopAfterCut")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("FiberDoZHopAfterCutOver")
                        .HasColumnType("INTEGER");

                    // The fiber speeds come as Max, MinLimit and Min triples for the Finish,
                    // Normal and Start phases. Three phases times three speeds, each with a
                    // partner, makes 18 INTEGER columns. The schema does not require Min to be at
                    // or below Max.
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

                    // FiberMaxArcSegmentLength and FiberMinRadius are REAL pairs.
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

                    // FiberPrintOrder is an int pair whose values are not listed in the schema.
                    b.Property<int>("FiberPrintOrder")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FiberPrintOrderOver")
                        .HasColumnType("INTEGER");

                    // FiberSlowLength and FiberStartLength are REAL pairs.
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

                    // The fiber tension settings are feedrate, length and release fraction, all
                    // REAL. The fraction column accepts any double, not only values between 0 and
                    // 1.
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

                    // Name order places GenerateBrimInHoles and its partner between GenerateBrim
                    // and GenerateBrimOver. The support bottom interface flag sits the same way
                    // between GenerateSupport and GenerateSupportOver. Each flag still has its own
                    // partner.
                    b.Property<bool>("GenerateBrim")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateBrimInHoles")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateBrimInHolesOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateBrimOver")
                        .HasColumnType("INTEGER");

                    // GenerateFiberInfill and GenerateFiberPerimeters are separate bool pairs.
                    b.Property<bool>("GenerateFiberInfill")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateFiberInfillOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("GenerateFiberPerimeters")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateFiberPerimetersOver")
                        .HasColumnType("INTEGER");

                    // The internal-support and overhang flags are bool pairs stored as 0 or 1.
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

                    // GenerateWipeTower is a bool pair. The wipe tower's size and position columns
                    // are further down.
                    b.Property<bool>("GenerateWipeTower")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateWipeTowerOver")
                        .HasColumnType("INTEGER");

                    // HolesExpansion is a REAL pair, and a negative value fits the column as well
                    // as a positive one.
                    b.Property<double>("HolesExpansion")
                        .HasColumnType("REAL");

                    b.Property<double?>("HolesExpansionOver")
                        .HasColumnType("REAL");

                    // InfillExtensionIntoPerimeters is a REAL pair, separate from the per-pattern
                    // extend columns that follow.
                    b.Property<double>("InfillExtensionIntoPerimeters")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillExtensionIntoPerimetersOver")
                        .HasColumnType("REAL");

                    // The InfillF Anisogrid group holds fill angle, fill density, rib placement
                    // and ribs angle, four INTEGER pairs. These angles are whole degrees in
                    // whatever unit the entity uses.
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

                    // The InfillF Cellular group holds EW, extend into perimeters, extrusion
                    // percent, minimum segment length and speed coefficient, five REAL pairs.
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

                    // The Isogrid group has two INTEGER pairs, fill angle and fill density.
                    b.Property<int>("InfillFIsogridFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFIsogridFillAngleOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFIsogridFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFIsogridFillDensityOver")
                        .HasColumnType("INTEGER");

                    // The Rhombic group has three INTEGER pairs: fill density and two rib angles.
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

                    // InfillFSolidAngleList is required TEXT holding a list in a single value. The
                    // schema keeps no separate rows for the list's items and does not define how
                    // they are separated.
                    b.Property<string>("InfillFSolidAngleList")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("InfillFSolidAngleListOver")
                        .HasColumnType("TEXT");

                    // The InfillF Solid group repeats the five REAL pair names of the Cellular
                    // group, under the Solid prefix.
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

                    // The Tetragrid group holds fill angle, fill density, ribs angle and side
                    // angle, four INTEGER pairs.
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

                    // InfillFType is an int pair. The schema does not tie its value to which of
                    // the pattern groups above is filled in; every group is stored in every row.
                    b.Property<int>("InfillFType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFTypeOver")
                        .HasColumnType("INTEGER");

                    // The InfillP Cellular group has EW coefficient, extrusion multiplier, fill
                    // angle and angle step as REAL, and fill density, fill type and speed as
                    // INTEGER.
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

                    // Inset0PrintOrder sits between the plastic infill groups. Its place in this
                    // list has no meaning, and its partner follows directly.
                    b.Property<int>("Inset0PrintOrder")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Inset0PrintOrderOver")
                        .HasColumnType("INTEGER");

                    // The InfillP Solid group has a thin-layers-on-top flag, REAL EW coefficient,
                    // extrusion multiplier, fill angle and angle step, and an INTEGER speed.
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

                    // The InfillP Micro group has REAL EW coefficient, extrusion multiplier, fill
                    // angle and extend ratio, and INTEGER fill pattern and speed.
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

                    // The BottomSkin group holds six settings: EW coefficient, extrusion
                    // multiplier, infill angle, extend ratio, infill pattern and speed. With
                    // partners that makes 12 columns. TopIntermediateSkin and TopMostSkin below
                    // repeat the same six names.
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

                    // The TopIntermediateSkin group has the same shape and types as BottomSkin:
                    // four REAL pairs and two INTEGER pairs.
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

                    // The TopMostSkin group, the third skin group, has the same 12-column shape
                    // again.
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

                    // InfillRatioToMacro is INTEGER, as are the other RatioToMacro columns for
                    // Inset0, InsetXP and support thickness. MacroLayerHeight is REAL.
                    b.Property<int>("InfillRatioToMacro")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillRatioToMacroOver")
                        .HasColumnType("INTEGER");

                    // InfillSBottomTopLayerCount is an int pair. The separate top and bottom
                    // counts are near the end of this entity.
                    b.Property<int>("InfillSBottomTopLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillSBottomTopLayerCountOver")
                        .HasColumnType("INTEGER");

                    // The Inset0 group holds count, EW coefficient, extrusion multiplier, ratio to
                    // macro and speed. The count, ratio and speed are INTEGER.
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

                    // InsetFInnerCount and InsetFOuterCount are INTEGER pairs.
                    b.Property<int>("InsetFInnerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetFInnerCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetFOuterCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetFOuterCountOver")
                        .HasColumnType("INTEGER");

                    // The InsetXF group holds EW, extrusion percent and speed coefficient, three
                    // REAL pairs.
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

                    // The InsetXP group holds count, EW coefficient, extrusion multiplier, inner
                    // and outer with-fiber counts, ratio to macro and speed. The counts, ratio and
                    // speed are INTEGER.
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

                    b.Property<bool>("IsBelmetoApproved")
                        .HasColumnType("INTEGER");

                    // IsUniversal is a bool pair. Unlike the approval flag just above it, it has a
                    // partner.
                    b.Property<bool>("IsUniversal")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("IsUniversalOver")
                        .HasColumnType("INTEGER");

                    // MacroLayerHeight is a REAL pair.
                    b.Property<double>("MacroLayerHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("MacroLayerHeightOver")
                        .HasColumnType("REAL");

                    // MinLayerTimeForSlowing is an int pair, so it holds whole units only.
                    b.Property<int>("MinLayerTimeForSlowing")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("MinLayerTimeForSlowingOver")
                        .HasColumnType("INTEGER");

                    // MinimumPerimeterLength is a REAL pair.
                    b.Property<double>("MinimumPerimeterLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("MinimumPerimeterLengthOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // OuterContourExpansion is a REAL pair that can also hold a negative value.
                    b.Property<double>("OuterContourExpansion")
                        .HasColumnType("REAL");

                    b.Property<double?>("OuterContourExpansionOver")
                        .HasColumnType("REAL");

                    // The OverhangInfillP group holds extrusion multiplier, fan speed, a fan-speed
                    // flag and speed. Only the multiplier is REAL.
                    b.Property<double>("OverhangInfillPExtrusionMult")
                        .HasColumnType("REAL");

                    b.Property<double?>("OverhangInfillPExtrusionMultOver")
                        .HasColumnType("REAL");

                    b.Property<int>("OverhangInfillPFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInfillPFanSpeedOver")
                        .HasColumnType("INTEGER");

                    // Override in this name is part of the setting itself. Its partner is
                    // OverhangInfillPOverrideFanSpeedOver, so the Over suffix still marks the
                    // partner.
                    b.Property<bool>("OverhangInfillPOverrideFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("OverhangInfillPOverrideFanSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OverhangInfillPSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInfillPSpeedOver")
                        .HasColumnType("INTEGER");

                    // OverhangInfillTemperatureShift is a signed int pair, so a shift such as -10
                    // fits the column as well as +10.
                    b.Property<int>("OverhangInfillTemperatureShift")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInfillTemperatureShiftOver")
                        .HasColumnType("INTEGER");

                    // OverhangInsetPFlowMultiplier is REAL and OverhangInsetPSpeed is INTEGER.
                    b.Property<double>("OverhangInsetPFlowMultiplier")
                        .HasColumnType("REAL");

                    b.Property<double?>("OverhangInsetPFlowMultiplierOver")
                        .HasColumnType("REAL");

                    b.Property<int>("OverhangInsetPSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInsetPSpeedOver")
                        .HasColumnType("INTEGER");

                    // OverrideCorrectionSegmentSpeed follows the same naming as the fan-speed
                    // flag: Override begins the setting's name, and Over ends its partner's name.
                    b.Property<bool>("OverrideCorrectionSegmentSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("OverrideCorrectionSegmentSpeedOver")
                        .HasColumnType("INTEGER");

                    // SelfSupportDistanceCoeff is a REAL pair.
                    b.Property<double>("SelfSupportDistanceCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("SelfSupportDistanceCoeffOver")
                        .HasColumnType("REAL");

                    // The skirt group holds distance and extrusion multiplier as REAL, and loops
                    // as INTEGER.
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

                    // StartGCode is required TEXT with a nullable partner.
                    b.Property<string>("StartGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("StartGCodeOver")
                        .HasColumnType("TEXT");

                    // The support air gaps are INTEGER pairs. SupportDoAirgaps below is stored
                    // independently of them.
                    b.Property<int>("SupportAirGapBottom")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportAirGapBottomOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportAirGapTop")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportAirGapTopOver")
                        .HasColumnType("INTEGER");

                    // SupportBottomInterfaceLayerCount is an int pair.
                    b.Property<int>("SupportBottomInterfaceLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportBottomInterfaceLayerCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("SupportDoAirgaps")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("SupportDoAirgapsOver")
                        .HasColumnType("INTEGER");

                    // SupportEWCoeff is a REAL pair.
                    b.Property<double>("SupportEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportEWCoeffOver")
                        .HasColumnType("REAL");

                    // Support settings come in three prefixes: shared Support, ClassicSupport and
                    // TreeSupport. Here the classic and tree expansions are separate REAL pairs,
                    // and the prefixes interleave through the rest of this list.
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

                    // ClassicSupportBaseFillAngle is a REAL pair.
                    b.Property<double>("ClassicSupportBaseFillAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportBaseFillAngleOver")
                        .HasColumnType("REAL");

                    // SupportFillDensity is an int pair.
                    b.Property<int>("SupportFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportFillDensityOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ClassicSupportBasePattern")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ClassicSupportBasePatternOver")
                        .HasColumnType("INTEGER");

                    // SupportBasePatternSpacing and ClassicSupportBasePatternSpacing are two
                    // distinct REAL pairs, so the shared and the classic value are stored side by
                    // side.
                    b.Property<double>("SupportBasePatternSpacing")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportBasePatternSpacingOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ClassicSupportBasePatternSpacing")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportBasePatternSpacingOver")
                        .HasColumnType("REAL");

                    // The tree support top and bottom interface spacings are REAL pairs.
                    b.Property<double>("TreeSupportTopInterfaceSpacing")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportTopInterfaceSpacingOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TreeSupportBottomInterfaceSpacing")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBottomInterfaceSpacingOver")
                        .HasColumnType("REAL");

                    // ClassicSupportInterfaceFillType is an int pair. The tree support variant is
                    // stored in its own column further down.
                    b.Property<int>("ClassicSupportInterfaceFillType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ClassicSupportInterfaceFillTypeOver")
                        .HasColumnType("INTEGER");

                    // The classic support top and bottom interface spacings are REAL pairs,
                    // separate from the tree support ones.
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

                    // ClassicSupportInterfaceFillAngleStep is INTEGER, while the InfillP fill
                    // angle steps are REAL. The two kinds of step accept different values.
                    b.Property<int>("ClassicSupportInterfaceFillAngleStep")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ClassicSupportInterfaceFillAngleStepOver")
                        .HasColumnType("INTEGER");

                    // SupportThresholdAngleDegree is an int pair.
                    b.Property<int>("SupportThresholdAngleDegree")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportThresholdAngleDegreeOver")
                        .HasColumnType("INTEGER");

                    // The classic support top and bottom Z distances are REAL pairs.
                    b.Property<double>("ClassicSupportTopZDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportTopZDistanceOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ClassicSupportBottomZDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportBottomZDistanceOver")
                        .HasColumnType("REAL");

                    // The independent-layer-height flag is followed by a REAL minimum and a REAL
                    // maximum. The schema does not require the minimum to be at or below the
                    // maximum.
                    b.Property<bool>("ClassicSupportUseIndependentLayerHeight")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("ClassicSupportUseIndependentLayerHeightOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("ClassicSupportMinLayerHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportMinLayerHeightOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ClassicSupportMaxLayerHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportMaxLayerHeightOver")
                        .HasColumnType("REAL");

                    // ClassicSupportRemoveSmallOverhang is a bool pair.
                    b.Property<bool>("ClassicSupportRemoveSmallOverhang")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("ClassicSupportRemoveSmallOverhangOver")
                        .HasColumnType("INTEGER");

                    // ClassicSupportWallCount's partner is listed after the brim columns that
                    // follow. Columns pair by name only, never by their position in this list.
                    b.Property<int>("ClassicSupportWallCount")
                        .HasColumnType("INTEGER");

                    // ClassicSupportBrimWidth is REAL and ClassicSupportAutoBrim is bool, each
                    // with a partner.
                    b.Property<double>("ClassicSupportBrimWidth")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportBrimWidthOver")
                        .HasColumnType("REAL");

                    b.Property<bool>("ClassicSupportAutoBrim")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("ClassicSupportAutoBrimOver")
                        .HasColumnType("INTEGER");

                    // The partner of ClassicSupportWallCount, nullable like the other Over
                    // columns.
                    b.Property<int?>("ClassicSupportWallCountOver")
                        .HasColumnType("INTEGER");

                    // SupportFillType is an int pair.
                    b.Property<int>("SupportFillType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportFillTypeOver")
                        .HasColumnType("INTEGER");

                    // The SupportInterface group holds EW coefficient and extrusion multiplier as
                    // REAL, and fill density, shell loops and speed as INTEGER. The multiplier's
                    // name is spelled SupportInterfaceExtrusionMultrP.
                    b.Property<double>("SupportInterfaceEWCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportInterfaceEWCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("SupportInterfaceExtrusionMultrP")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportInterfaceExtrusionMultrPOver")
                        .HasColumnType("REAL");

                    b.Property<int>("SupportInterfaceFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportInterfaceFillDensityOver")
                        .HasColumnType("INTEGER");

                    // TreeSupportInterfaceFillType is the tree counterpart of the classic
                    // interface fill type, stored in its own int pair.
                    b.Property<int>("TreeSupportInterfaceFillType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TreeSupportInterfaceFillTypeOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportInterfaceShellLoopsCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportInterfaceShellLoopsCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportInterfaceSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportInterfaceSpeedOver")
                        .HasColumnType("INTEGER");

                    // SupportShellLoopsCount and SupportSpeed are INTEGER pairs.
                    b.Property<int>("SupportShellLoopsCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportShellLoopsCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SupportSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportSpeedOver")
                        .HasColumnType("INTEGER");

                    // SupportThickRatioToMacro is an int pair.
                    b.Property<int>("SupportThickRatioToMacro")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportThickRatioToMacroOver")
                        .HasColumnType("INTEGER");

                    // SupportTopInterfaceLayerCount is an int pair.
                    b.Property<int>("SupportTopInterfaceLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SupportTopInterfaceLayerCountOver")
                        .HasColumnType("INTEGER");

                    // ClassicSupportXYDistance is a REAL pair.
                    b.Property<double>("ClassicSupportXYDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClassicSupportXYDistanceOver")
                        .HasColumnType("REAL");

                    // TrimGapRatio is a REAL pair, and the schema places no range on it.
                    b.Property<double>("TrimGapRatio")
                        .HasColumnType("REAL");

                    b.Property<double?>("TrimGapRatioOver")
                        .HasColumnType("REAL");

                    // Version is a plain int with no partner.
                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    // The wipe tower group holds brim loops and loops as INTEGER, and length, X
                    // and Y position and width as REAL, each with a partner.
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

                    b.Property<double>("InfillSTopLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("InfillSTopLayerCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("InfillSBottomLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("InfillSBottomLayerCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("CurrentTreeSupportStyle")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("CurrentTreeSupportStyleOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("TreeSupportThresholdAngle")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("TreeSupportThresholdAngleOver")
                        .HasColumnType("INTEGER");

                    // The tree support branch group holds distance, diameter, angle and diameter
                    // angle, four REAL pairs.
                    b.Property<double>("TreeSupportBranchDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBranchDistanceOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TreeSupportBranchDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBranchDiameterOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TreeSupportBranchAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBranchAngleOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TreeSupportBranchDiameterAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("TreeSupportBranchDiameterAngleOver")
                        .HasColumnType("REAL");

                    // EnableArcFitting is a bool pair.
                    b.Property<bool>("EnableArcFitting")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("EnableArcFittingOver")
                        .HasColumnType("INTEGER");

                    // InsetXFCalcOrder is an int pair.
                    b.Property<int>("InsetXFCalcOrder")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetXFCalcOrderOver")
                        .HasColumnType("INTEGER");

                    // IsSpiralVase is a bool pair.
                    b.Property<bool>("IsSpiralVase")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("IsSpiralVaseOver")
                        .HasColumnType("INTEGER");

                    // MustGenerateFiberPerimeters is a separate column from
                    // GenerateFiberPerimeters above, so both flags are stored in every row.
                    b.Property<bool>("MustGenerateFiberPerimeters")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("MustGenerateFiberPerimetersOver")
                        .HasColumnType("INTEGER");

                    // The plastic solid and plastic cellular extend ratios are REAL pairs. They
                    // sit at the end of the Profile list, outside name order.
                    b.Property<double>("InfillExtendIntoPerimeterRatioPlasticSolid")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillExtendIntoPerimeterRatioPlasticSolidOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillExtendIntoPerimeterRatioPlasticCellular")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillExtendIntoPerimeterRatioPlasticCellularOver")
                        .HasColumnType("REAL");

                    // Id is the only key, and Profiles has no other index.
                    b.HasKey("Id");

                    // Maps the entity to the Profiles table. ProfileMaterial.ProfileId points
                    // here.
                    b.ToTable("Profiles");
                });

            // A link table joining a Profile to materials. It holds only a key and three foreign
            // keys, with no setting columns and no Over partners.
            modelBuilder.Entity("Aura.Models.Entities.ProfileMaterial", b =>
                {
                    // The Guid key, supplied on add when missing.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // CompositeId is a nullable Guid. The schema does not require exactly one of
                    // CompositeId and PlasticId, so a row may hold both, either one or neither.
                    b.Property<Guid?>("CompositeId")
                        .HasColumnType("TEXT");

                    // PlasticId is a nullable Guid pointing into Plastics when set.
                    b.Property<Guid?>("PlasticId")
                        .HasColumnType("TEXT");

                    // ProfileId is a non-nullable Guid, so every link row must name a profile.
                    b.Property<Guid>("ProfileId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Each foreign key gets its own non-unique index. Finding the links of a
                    // profile, a plastic or a composite therefore avoids a table scan, and
                    // duplicate links are not prevented.
                    b.HasIndex("CompositeId");

                    b.HasIndex("PlasticId");

                    b.HasIndex("ProfileId");

                    // Maps the entity to the ProfileMaterials table.
                    b.ToTable("ProfileMaterials");
                });

            // The Slot table holds rows belonging to a printer. Each row carries an Index and a
            // Type, each an int with an int? partner.
            modelBuilder.Entity("Aura.Models.Entities.Slot", b =>
                {
                    // The Guid key, supplied on add when missing.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Index is an int pair. Only PrinterId is indexed, and not uniquely, so two
                    // slots of one printer may share the same Index value.
                    b.Property<int>("Index")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("IndexOver")
                        .HasColumnType("INTEGER");

                    // A required Printer key with no partner. Cascade delete is configured for it
                    // in the relationship pass.
                    b.Property<Guid>("PrinterId")
                        .HasColumnType("TEXT");

                    // Type is an int pair whose allowed values are not listed in the schema.
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TypeOver")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // A non-unique index on PrinterId, used to find a printer's slots.
                    b.HasIndex("PrinterId");

                    // Maps the entity to the Slots table, also the name of Printer's collection
                    // navigation.
                    b.ToTable("Slots");
                });

            // The second pass starts here. Calling Entity again with a name already declared
            // returns that same entity's builder, so these calls add relationships and create no
            // new entity. Relationships come after every entity's columns so each referenced
            // entity and foreign key property already exists.
            modelBuilder.Entity("Aura.Models.Entities.ExtruderC", b =>
                {
                    // The null argument gives ExtruderC no reference navigation back to Printer,
                    // while WithMany names Printer's ExtruderCs collection. Cascade means deleting
                    // a printer deletes its rows here. For example, a printer with 2 ExtruderC, 1
                    // ExtruderP and 4 Slot rows takes all 7 with it.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany("ExtruderCs")
                        .HasForeignKey("PrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.ExtruderP", b =>
                {
                    // The same required, cascading link for ExtruderP rows, exposed on Printer as
                    // the ExtruderPs collection.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany("ExtruderPs")
                        .HasForeignKey("PrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The three ProfileMaterial relationships, each using one of the foreign key columns
            // declared above.
            modelBuilder.Entity("Aura.Models.Entities.ProfileMaterial", b =>
                {
                    // WithMany has no name, so Composite gets no collection of link rows. No
                    // OnDelete is given, so EF Core's default for an optional relationship
                    // applies; it does not cascade, and deleting a Composite never deletes the
                    // link rows that name it.
                    b.HasOne("Aura.Models.Entities.Composite", null)
                        .WithMany()
                        .HasForeignKey("CompositeId");

                    // The same optional, non-cascading link to Plastic, with no navigation on
                    // either side.
                    b.HasOne("Aura.Models.Entities.Plastic", null)
                        .WithMany()
                        .HasForeignKey("PlasticId");

                    // A required link with cascade delete. Deleting a profile that has 3
                    // ProfileMaterial rows removes those 3 rows, while the Plastic and Composite
                    // rows they named are untouched.
                    b.HasOne("Aura.Models.Entities.Profile", null)
                        .WithMany("ProfileMaterials")
                        .HasForeignKey("ProfileId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Slot reopens for its single relationship to Printer.
            modelBuilder.Entity("Aura.Models.Entities.Slot", b =>
                {
                    // A required, cascading link for Slot rows, exposed on Printer as the Slots
                    // collection. There is no navigation from Slot back to Printer.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany("Slots")
                        .HasForeignKey("PrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The third pass. Each Navigation call names a collection that a WithMany call above
            // created, so these calls must come after the relationships they refer to.
            modelBuilder.Entity("Aura.Models.Entities.Printer", b =>
                {
                    // ExtruderCs is the collection created by the ExtruderC relationship.
                    b.Navigation("ExtruderCs");

                    // ExtruderPs is the collection created by the ExtruderP relationship.
                    b.Navigation("ExtruderPs");

                    // Slots is the collection created by the Slot relationship.
                    b.Navigation("Slots");
                });

            // Profile exposes one collection, the one created by the required ProfileMaterial
            // relationship.
            modelBuilder.Entity("Aura.Models.Entities.Profile", b =>
                {
                    // ProfileMaterials is the only navigation on Profile. Composite and Plastic
                    // expose none toward the link rows.
                    b.Navigation("ProfileMaterials");
                });
#pragma warning restore 612, 618
        }
    }
}
