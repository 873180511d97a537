/*
 * Describes to Entity Framework Core the whole model that ProjectDbContext has once the Init
 * migration is applied, so the migrations framework knows the model this migration targets.
 * BuildTargetModel fills one ModelBuilder in three passes. First it declares each of the fourteen
 * entity types with its columns, SQLite storage types (TEXT, INTEGER, REAL), primary key, indexes
 * and table name. Then it wires the foreign-key relationships between them. Last it names the
 * collection navigations on Printer and Profile. Every entity, including the targets of
 * relationships, is named by its full type name as a string rather than by a CLR type.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Aura.DB.Migrations.ProjectMigrations
{
    [DbContext(typeof(DbContext.ProjectDbContext))]
    [Migration("20220329112831_Init")]
    public partial class Init : Migration
    {
        /// <summary>
        /// The Migration base class creates a ModelBuilder, passes it in, and reads the finished
        /// model as this migration's target model. Nothing is returned: every call below mutates
        /// modelBuilder. An entity that is named again later, such as ExtruderC, Printer or Profile
        /// in the relationship pass, adds to its earlier configuration instead of replacing it.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // ProductVersion is an annotation on the model itself; it records the EF Core release
            // that shaped this description and adds no table or column.
            modelBuilder
                .HasAnnotation("ProductVersion", "6.0.2");

            // Composites rows keep the fiber-prefixed columns and the Plastic-prefixed columns
            // side by side in one row. The block lists the columns first and ends with the key and
            // the table name, the same layout every entity block below follows.
            modelBuilder.Entity("Aura.Models.Entities.Composite", b =>
                {
                    // Every entity in this model uses this key shape: a Guid Id stored as TEXT and
                    // marked ValueGeneratedOnAdd. EF Core therefore creates the Guid on the client
                    // when an entity is added without one set, and no database-side generation is
                    // needed to insert a row.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // A non-nullable int becomes a NOT NULL INTEGER column. The model configures
                    // no default value anywhere, so EF Core writes whatever the property holds; an
                    // entity that never sets this temperature is saved with 0 rather than
                    // rejected.
                    b.Property<int>("BedTemperature")
                        .HasColumnType("INTEGER");

                    // The name is used exactly as it stands. This setting also takes two columns,
                    // a NOT NULL value here and the nullable Over column that follows in name
                    // order.
                    b.Property<int>("BedTemperatureOnFLs")
                        .HasColumnType("INTEGER");

                    // An int? property gives an INTEGER column that accepts NULL. A row may hold
                    // BedTemperatureOnFLs = 60 with BedTemperatureOnFLsOver = NULL, or 60 with 70;
                    // the model places no rule that links the two values.
                    b.Property<int?>("BedTemperatureOnFLsOver")
                        .HasColumnType("INTEGER");

                    // Within this block the properties run in ordinal name order. That is why
                    // BedTemperatureOnFLsOver sorts before BedTemperatureOver, and why an Over
                    // column does not always sit right after its partner. The order has no effect
                    // on keys or lookups.
                    b.Property<int?>("BedTemperatureOver")
                        .HasColumnType("INTEGER");

                    // None of the temperature columns carries a range or check, so any int value
                    // the property holds, negative or large, is stored unchanged.
                    b.Property<int>("ChamberTemperature")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ChamberTemperatureOver")
                        .HasColumnType("INTEGER");

                    // Nullable reference annotations are disabled in this file, so a string type
                    // says nothing about nullability. IsRequired is what makes Color a NOT NULL
                    // TEXT column. The constraint refuses only NULL; it checks neither the content
                    // nor the length of the text.
                    b.Property<string>("Color")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Without IsRequired, ColorOver stays nullable, so a row with a colour in
                    // Color and NULL here is valid. In every string pair of this model the base
                    // column is required and its Over column is not. No maximum length is
                    // configured for any column.
                    b.Property<string>("ColorOver")
                        .HasColumnType("TEXT");

                    // A double maps to REAL, SQLite's 8-byte floating-point storage. A cost such
                    // as 19.99 is therefore held as the nearest double, not as an exact decimal,
                    // and sums of many costs can carry small rounding differences.
                    b.Property<double>("CostPerSpool")
                        .HasColumnType("REAL");

                    b.Property<double?>("CostPerSpoolOver")
                        .HasColumnType("REAL");

                    // Description is required text, like Name and Color. If it is NULL, the insert
                    // fails at the database with a NOT NULL constraint error, which SaveChanges
                    // reports as an update exception.
                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DescriptionOver")
                        .HasColumnType("TEXT");

                    // Edition has no Over partner, and neither do Version and the approval flag
                    // further down. These columns exist once per row and are NOT NULL.
                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    // SQLite has no boolean storage class, so EF Core keeps a bool in an INTEGER
                    // column as 0 or 1.
                    b.Property<bool>("EnablePreheat")
                        .HasColumnType("INTEGER");

                    // A bool? column has three states: NULL, 0 or 1. Reading it gives null, false
                    // or true, and the model supplies no default that would turn NULL into either
                    // value.
                    b.Property<bool?>("EnablePreheatOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnablePrintCooling")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("EnablePrintCoolingOver")
                        .HasColumnType("INTEGER");

                    // ExtraLengthP and ExtraLengthPOnToolChange are separate REAL settings, each
                    // with its own Over column. In name order ExtraLengthPOnToolChangeOver lands
                    // between them and ExtraLengthPOver.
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

                    // Composite declares both ExtrusionSpeedF and ExtrusionSpeedP, while Plastic
                    // below declares only ExtrusionSpeedP. Each is a NOT NULL INTEGER with a
                    // nullable Over partner.
                    b.Property<int>("ExtrusionSpeedF")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ExtrusionSpeedFOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ExtrusionSpeedP")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ExtrusionSpeedPOver")
                        .HasColumnType("INTEGER");

                    // FiberDiameter here and PlasticDiameter further down are two distinct REAL
                    // columns of the same row. Plastic calls its own diameter FilamentDiameter, so
                    // column names do not line up one to one between Composites and Plastics.
                    b.Property<double>("FiberDiameter")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberDiameterOver")
                        .HasColumnType("REAL");

                    // The fiber manufacturer, name and type are required, so a Composites row
                    // cannot be inserted while any of them is NULL. Their Over columns may stay
                    // NULL.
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

                    // The model attaches no unit, precision or range to any REAL column,
                    // FiberSpoolLength included. The stored value is the double that was set.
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

                    // FirstLayersFanSpeed is an INTEGER, while FirstLayersFanHeight and
                    // FirstLayersHeight are REAL. Column types follow the property types one for
                    // one throughout the model.
                    b.Property<int>("FirstLayersFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FirstLayersFanSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("FirstLayersHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("FirstLayersHeightOver")
                        .HasColumnType("REAL");

                    // The approval flag has neither an Over column nor a nullable form, so every
                    // Composites row stores it as 0 or 1.
                    b.Property<bool>("IsBelmetoApproved")
                        .HasColumnType("INTEGER");

                    b.Property<double>("LinearDensity")
                        .HasColumnType("REAL");

                    b.Property<double?>("LinearDensityOver")
                        .HasColumnType("REAL");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // The Plastic-prefixed columns repeat in Composite the kind of data a Plastics
                    // row holds (cost, density, diameter, manufacturer, name, type, spool weight),
                    // but as plain columns. Composites has no foreign key to Plastics, so changing
                    // a Plastics row leaves these values as they are.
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

                    // PlasticManufacturer, PlasticName and PlasticType are required just like the
                    // fiber strings, so a composite row needs both sets filled in before it can be
                    // saved.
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

                    // With no default configured, a new entity that never sets PrimingLineHeight
                    // is saved with 0.0 in this NOT NULL REAL column.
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

                    // RetractionSpeed is an INTEGER, while both retraction lengths around it are
                    // REAL, so only the lengths can keep fractional values.
                    b.Property<int>("RetractionSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RetractionSpeedOver")
                        .HasColumnType("INTEGER");

                    // The temperatures for first layers, preheat, print and wait follow the same
                    // pattern: four NOT NULL INTEGER columns, each with an INTEGER Over column
                    // that accepts NULL, for eight columns in all.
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

                    // Version, like Edition, is a plain NOT NULL INTEGER. Neither is marked as a
                    // concurrency token, so EF Core does not compare either one when it updates a
                    // row.
                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    // ZHopF and ZHopFPauseAdhesion close the column list, each as a REAL with a
                    // nullable REAL Over partner.
                    b.Property<double>("ZHopF")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZHopFOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ZHopFPauseAdhesion")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZHopFPauseAdhesionOver")
                        .HasColumnType("REAL");

                    // HasKey makes Id the primary key. The change tracker refuses two tracked
                    // instances with the same key, and SQLite refuses a second row with the same
                    // Guid text.
                    b.HasKey("Id");

                    // ToTable fixes the table name instead of leaving it to convention. The cast
                    // of null selects the overload that also takes a schema; a null schema means
                    // none, which fits SQLite, where the EF Core provider does not use schemas.
                    b.ToTable("Composites", (string)null);
                });

            // ExtruderCs rows each belong to one printer through the required PrinterId column at
            // the end of the list. The link to Printers is declared in the relationship pass.
            modelBuilder.Entity("Aura.Models.Entities.ExtruderC", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // CutCode is required TEXT with a nullable Over partner. The model never looks
                    // inside the text, so content of any length, including several lines, is
                    // stored as it is.
                    b.Property<string>("CutCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("CutCodeOver")
                        .HasColumnType("TEXT");

                    b.Property<double>("CutDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("CutDistanceOver")
                        .HasColumnType("REAL");

                    // FanIndex and HasFan are stored independently; nothing in the model ties a
                    // FanIndex value to HasFan being 1.
                    b.Property<int>("FanIndex")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FanIndexOver")
                        .HasColumnType("INTEGER");

                    // FiberRestartLength and CutDistance are ExtruderC-only REAL settings;
                    // ExtruderP has no counterpart for either.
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

                    // NozzleContactRadius and NozzleContactRadiusExtended each take a NOT NULL
                    // REAL column and a nullable Over column, four columns for the pair.
                    b.Property<double>("NozzleContactRadius")
                        .HasColumnType("REAL");

                    b.Property<double>("NozzleContactRadiusExtended")
                        .HasColumnType("REAL");

                    b.Property<double?>("NozzleContactRadiusExtendedOver")
                        .HasColumnType("REAL");

                    b.Property<double?>("NozzleContactRadiusOver")
                        .HasColumnType("REAL");

                    // The three offsets take six columns: OffsetX, OffsetY and OffsetZ as NOT NULL
                    // REAL values, each with a nullable Over partner.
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

                    // PrinterId is a non-nullable Guid, so the column is NOT NULL TEXT and every
                    // ExtruderC row must name a printer. Here it is only a property; the
                    // relationship pass makes it a foreign key to Printers with cascade delete.
                    b.Property<Guid>("PrinterId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The index on PrinterId is not unique, so any number of extruders can share
                    // one printer. Lookups by printer and the cascade from Printers can find
                    // matching rows without scanning the table.
                    b.HasIndex("PrinterId");

                    b.ToTable("ExtruderCs", (string)null);
                });

            // ExtruderP has the same fan, heat-up, name and offset columns as ExtruderC and adds
            // NozzleDiameter. It has none of the cut, fiber-restart or nozzle-contact columns, and
            // it also hangs off a printer through PrinterId.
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

                    // NozzleDiameter is a NOT NULL REAL with an Over partner. As with every double
                    // here, no minimum is configured, so 0 or a negative value is stored as given.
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

                    // This PrinterId is NOT NULL as well, and the relationship pass makes it a
                    // second cascade-deleted child collection of Printer, next to ExtruderCs.
                    b.Property<Guid>("PrinterId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // This is the same non-unique PrinterId index as on ExtruderC, serving printer
                    // lookups and the cascade from Printers.
                    b.HasIndex("PrinterId");

                    b.ToTable("ExtruderPs", (string)null);
                });

            // Plastics has no foreign keys of its own. ProfileMaterials and SlotExtruderMaterials
            // point to it through optional PlasticId columns, so neither link cascades into them
            // when a plastic is deleted.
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

                    // CoastAtEndLength appears in Plastic but not in Composite. It is a REAL pair
                    // like the other lengths.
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

                    // Plastic stores its density as Density/DensityOver, where Composite uses
                    // PlasticDensity/PlasticDensityOver for the same kind of value.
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

                    // FilamentDiameter is Plastic's only diameter column. Composite holds two
                    // diameters, one for the fiber and one for the plastic.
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

                    // LayerTimeForMaxCooling is a NOT NULL INTEGER with an Over partner; only
                    // whole numbers can be stored in it.
                    b.Property<int>("LayerTimeForMaxCooling")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LayerTimeForMaxCoolingOver")
                        .HasColumnType("INTEGER");

                    // In Plastic the required manufacturer column is simply Manufacturer.
                    // Composite splits the same idea into FiberManufacturer and
                    // PlasticManufacturer.
                    b.Property<string>("Manufacturer")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ManufacturerOver")
                        .HasColumnType("TEXT");

                    // MaximumFanSpeed and RegularFanSpeed are separate INTEGER pairs. The model
                    // does not check one against the other, so any two ints are stored as given.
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

                    // RetractMinimumTravelNoCrossing and RetractMinimumTravelOnCrossing exist only
                    // in Plastic. Each is a NOT NULL REAL with its own Over column.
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

                    // SpoolWeight is Plastic's name for what Composite stores as
                    // PlasticSpoolWeight. Both are REAL pairs.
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

                    // WipeNozzleLength and ZhopP are the last Plastic settings. ZhopP is spelled
                    // as it stands, which differs from Composite's ZHopF.
                    b.Property<double>("WipeNozzleLength")
                        .HasColumnType("REAL");

                    b.Property<double?>("WipeNozzleLengthOver")
                        .HasColumnType("REAL");

                    b.Property<double>("ZhopP")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZhopPOver")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    // Plastics is the table that the optional PlasticId foreign keys of
                    // ProfileMaterials and SlotExtruderMaterials reference.
                    b.ToTable("Plastics", (string)null);
                });

            // Printer is the principal of three cascading one-to-many relationships (ExtruderCs,
            // ExtruderPs, Slots) and the optional target of SettingsSet.PrinterId. Its own columns
            // hold machine settings in NOT NULL/Over pairs.
            modelBuilder.Entity("Aura.Models.Entities.Printer", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // AdditionalRetract is a NOT NULL REAL with a nullable REAL Over, the pattern
                    // most Printer settings follow.
                    b.Property<double>("AdditionalRetract")
                        .HasColumnType("REAL");

                    b.Property<double?>("AdditionalRetractOver")
                        .HasColumnType("REAL");

                    // AreaSizeX, AreaSizeY and AreaSizeZ are three independent REAL pairs; the
                    // model relates them to no other column.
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

                    // BlocksBufferSize is an INTEGER pair, so only whole numbers fit.
                    b.Property<int>("BlocksBufferSize")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BlocksBufferSizeOver")
                        .HasColumnType("INTEGER");

                    b.Property<double>("ChamberHeatupSpeed")
                        .HasColumnType("REAL");

                    b.Property<double?>("ChamberHeatupSpeedOver")
                        .HasColumnType("REAL");

                    // The default accelerations for E, Retract, X, Y and Z are REAL.
                    // RegularAcceleration and Inset0Acceleration further down are INTEGER, so only
                    // the defaults can hold fractions.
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

                    // Default jerks exist for E, X, Y and Z, four REAL pairs; unlike the
                    // accelerations, there is no Retract jerk column.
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

                    // DoUnretractBeforeToolChange is a bool stored as INTEGER 0/1, with a bool?
                    // Over that can also be NULL.
                    b.Property<bool>("DoUnretractBeforeToolChange")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("DoUnretractBeforeToolChangeOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    // EndGCode and StartGCode are required TEXT with no length limit, so a whole
                    // block of printer commands fits in one cell. Their Over columns may be NULL.
                    b.Property<string>("EndGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EndGCodeOver")
                        .HasColumnType("TEXT");

                    // HasHeatedChamber, HasHeatedTable and HeatedChamberIndex are stored
                    // independently; an index value stays in its row even when HasHeatedChamber is
                    // 0.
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

                    // The three home positions are REAL pairs, so fractional coordinates are kept.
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

                    // Inset0Acceleration and Inset0Jerk are INTEGER pairs, unlike the REAL default
                    // accelerations and jerks above.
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

                    // KinematicsType is a plain INTEGER pair. The model lists no allowed values,
                    // so any int the property holds is written as that number.
                    b.Property<int>("KinematicsType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("KinematicsTypeOver")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("NameOver")
                        .HasColumnType("TEXT");

                    // PostprocessorType follows the same pattern: the INTEGER holds the number the
                    // property carries, and the Over column may be NULL.
                    b.Property<int>("PostprocessorType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PostprocessorTypeOver")
                        .HasColumnType("INTEGER");

                    // RegularAcceleration and RegularJerk are INTEGER pairs that sit next to the
                    // Inset0 ones.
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

                    // TravelSpeedXY and TravelSpeedZ are INTEGER pairs, so travel speeds are whole
                    // numbers.
                    b.Property<int>("TravelSpeedXY")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TravelSpeedXYOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TravelSpeedZ")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TravelSpeedZOver")
                        .HasColumnType("INTEGER");

                    // UseAccelerations and UseJerks are bool pairs. The acceleration and jerk
                    // values stay stored whatever these flags hold; the columns are independent.
                    b.Property<bool>("UseAccelerations")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("UseAccelerationsOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UseJerks")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("UseJerksOver")
                        .HasColumnType("INTEGER");

                    // UseRelativeExtrusionDistances is one more bool/bool? pair stored as INTEGER.
                    b.Property<bool>("UseRelativeExtrusionDistances")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("UseRelativeExtrusionDistancesOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    // ZLiftOnToolchange is the last Printer setting, a REAL pair; the key and
                    // table name follow.
                    b.Property<double>("ZLiftOnToolchange")
                        .HasColumnType("REAL");

                    b.Property<double?>("ZLiftOnToolchangeOver")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    // Printers is referenced by ExtruderCs, ExtruderPs and Slots with cascade
                    // delete, and by SettingsSets without it.
                    b.ToTable("Printers", (string)null);
                });

            // Profile has by far the most columns in the model, almost all in NOT NULL/Over pairs.
            // It owns ProfileMaterials through a cascading relationship and is the optional target
            // of SettingsSet.ProfileId.
            modelBuilder.Entity("Aura.Models.Entities.Profile", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // AllowGenerateFiber is a bool pair stored as INTEGER. Its Over column can be
                    // NULL, 0 or 1.
                    b.Property<bool>("AllowGenerateFiber")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("AllowGenerateFiberOver")
                        .HasColumnType("INTEGER");

                    // The two AvoidCrossing offset coefficients are REAL pairs with no range, so
                    // any double is stored.
                    b.Property<double>("AvoidCrossingInnerOffsetCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("AvoidCrossingInnerOffsetCoeffOver")
                        .HasColumnType("REAL");

                    b.Property<double>("AvoidCrossingOuterOffsetCoeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("AvoidCrossingOuterOffsetCoeffOver")
                        .HasColumnType("REAL");

                    // The Brim settings (distance to part, EW coefficient, extrusion multiplier,
                    // loops) are each a pair. BrimLoops is INTEGER; the other three are REAL.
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

                    // BrimLoops is an INTEGER with no lower bound in the model, so 0 or a negative
                    // count is stored as given.
                    b.Property<int>("BrimLoops")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BrimLoopsOver")
                        .HasColumnType("INTEGER");

                    // CorrectionMoveFiberFeedrate and CorrectionMoveSpeed are REAL pairs.
                    // OverrideCorrectionSegmentSpeed further down is a separate bool pair.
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

                    // The Do-prefixed switches (avoid crossing perimeters, coast at end, retract
                    // on layer change, retract only when crossing perimeters, wipe nozzle, Z hop)
                    // are each a bool/bool? pair stored as INTEGER.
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

                    b.Property<int>("Edition")
                        .HasColumnType("INTEGER");

                    // Profile has its own required EndGCode and StartGCode TEXT columns, separate
                    // from Printer's columns with the same names. No key links the two tables, so
                    // the values are stored separately.
                    b.Property<string>("EndGCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EndGCodeOver")
                        .HasColumnType("TEXT");

                    // The FL settings keep their names as they stand: FLEWCoeff, FLExtrusionMultP
                    // and FLThickness are REAL, while FLSpeed is INTEGER. Each has an Over
                    // partner.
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

                    // FiberAfterCutExtrusionMultP is a REAL pair, and FiberDoZHopAfterCut a bool
                    // pair.
                    b.Property<double>("FiberAfterCutExtrusionMultP")
                        .HasColumnType("REAL");

                    b.Property<double?>("FiberAfterCutExtrusionMultPOver")
                        .HasColumnType("REAL");

                    b.Property<bool>("FiberDoZHopAfterCut")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("FiberDoZHopAfterCutOver")
                        .HasColumnType("INTEGER");

                    // The fiber speeds come in three phases (Start, Normal, Finish), each with
                    // Max, MinLimit and Min values: nine NOT NULL INTEGER columns and nine
                    // nullable Over columns. The values are stored independently, with no ordering
                    // check among them.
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

                    // FiberMaxArcSegmentLength and FiberMinRadius are REAL pairs; a value of 0 is
                    // stored like any other.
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

                    // FiberPrintOrder is an INTEGER pair holding whatever number the property
                    // carries.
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

                    // The three FiberTension values are REAL pairs. FiberTensionReleaseFraction
                    // has no bound, so values outside 0 to 1 are stored unchanged.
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

                    // The Generate switches are stored apart from the settings they sit beside.
                    // Setting GenerateBrim to 0 leaves BrimLoops and the other Brim columns in the
                    // row.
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

                    // GenerateSupport and the two support-interface switches are separate bool
                    // pairs, so each can be 0 or 1 regardless of the others.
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

                    // GenerateWipeTower is a bool pair. The WipeTower sizes and position near the
                    // end of the list keep their values whatever it holds.
                    b.Property<bool>("GenerateWipeTower")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("GenerateWipeTowerOver")
                        .HasColumnType("INTEGER");

                    // HolesExpansion and InfillExtensionIntoPerimeters are REAL pairs with no sign
                    // restriction.
                    b.Property<double>("HolesExpansion")
                        .HasColumnType("REAL");

                    b.Property<double?>("HolesExpansionOver")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillExtensionIntoPerimeters")
                        .HasColumnType("REAL");

                    b.Property<double?>("InfillExtensionIntoPerimetersOver")
                        .HasColumnType("REAL");

                    // The InfillF columns come in groups per pattern name: Anisogrid, Cellular,
                    // Isogrid, Rhombic, Solid and Tetragrid. Every group is stored in every row,
                    // whatever value InfillFType holds.
                    b.Property<int>("InfillFAnisogridFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFAnisogridFillAngleOver")
                        .HasColumnType("INTEGER");

                    // The Anisogrid angles, density and rib placement are INTEGER pairs, so angles
                    // here are whole numbers.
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

                    // The InfillFCellular values (EW, extend into perimeters, extrusion F percent,
                    // minimum segment length, speed coefficient) are all REAL pairs.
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

                    // The Isogrid group has only a fill angle and a fill density, both INTEGER
                    // pairs.
                    b.Property<int>("InfillFIsogridFillAngle")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFIsogridFillAngleOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InfillFIsogridFillDensity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFIsogridFillDensityOver")
                        .HasColumnType("INTEGER");

                    // The Rhombic group holds a density and two rib angles, all INTEGER pairs.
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

                    // InfillFSolidAngleList keeps a whole list in one required TEXT column. The
                    // model does not parse or check it, so its format is whatever the writing code
                    // puts there.
                    b.Property<string>("InfillFSolidAngleList")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("InfillFSolidAngleListOver")
                        .HasColumnType("TEXT");

                    // The InfillFSolid numeric values mirror the Cellular group one for one: EW,
                    // extend into perimeters, extrusion F percent, minimum segment length and
                    // speed coefficient, all REAL pairs.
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

                    // InfillFType is an INTEGER pair; the model leaves its range open.
                    b.Property<int>("InfillFType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillFTypeOver")
                        .HasColumnType("INTEGER");

                    // InfillP angles are REAL, while the InfillF angles above are INTEGER. The
                    // same kind of setting therefore keeps fractions in one family of columns but
                    // not in the other.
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

                    // InfillPCellularFillDensity, FillType and Speed are INTEGER pairs, next to
                    // the REAL EW coefficient, extrusion multiplier, angle and angle step.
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

                    b.Property<int>("Inset0PrintOrder")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Inset0PrintOrderOver")
                        .HasColumnType("INTEGER");

                    // InfillPSolidDoThinLayersOnTop is a bool pair placed among the REAL and
                    // INTEGER InfillPSolid settings.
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

                    // InfillRatioToMacro is one of four INTEGER RatioToMacro pairs, with
                    // Inset0RatioToMacro, InsetXPRatioToMacro and SupportThickRatioToMacro; whole
                    // numbers only.
                    b.Property<int>("InfillRatioToMacro")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillRatioToMacroOver")
                        .HasColumnType("INTEGER");

                    // InfillSBottomTopLayerCount is an INTEGER count pair. MaskRule repeats it as
                    // a plain column, while LayupRule does not have it.
                    b.Property<int>("InfillSBottomTopLayerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InfillSBottomTopLayerCountOver")
                        .HasColumnType("INTEGER");

                    // The Inset0 settings (count, EW coefficient, extrusion multiplier, ratio to
                    // macro, speed) mix INTEGER and REAL pairs.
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

                    // InsetFInnerCount and InsetFOuterCount are INTEGER pairs that LayupRule and
                    // MaskRule also store, as plain NOT NULL columns.
                    b.Property<int>("InsetFInnerCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetFInnerCountOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsetFOuterCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("InsetFOuterCountOver")
                        .HasColumnType("INTEGER");

                    // The InsetXF values (EW, extrusion F percent, speed coefficient) are REAL
                    // pairs.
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

                    // InsetXPInnerWithFiberCount and InsetXPOuterWithFiberCount are INTEGER pairs
                    // next to InsetXPCount; the model does not compare them with it.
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

                    // Unlike the approval flag just above it, IsUniversal has a bool? Over column.
                    b.Property<bool>("IsUniversal")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("IsUniversalOver")
                        .HasColumnType("INTEGER");

                    // MacroLayerHeight is a REAL pair; the RatioToMacro integers are stored
                    // separately and are not derived from it by the model.
                    b.Property<double>("MacroLayerHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("MacroLayerHeightOver")
                        .HasColumnType("REAL");

                    // MinLayerTimeForSlowing is an INTEGER pair, and MinimumPerimeterLength a REAL
                    // pair.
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

                    // The OverhangInfillP settings keep OverrideFanSpeed as a bool pair and
                    // FanSpeed as an INTEGER pair. Both are stored whatever the other holds.
                    b.Property<double>("OverhangInfillPExtrusionMult")
                        .HasColumnType("REAL");

                    b.Property<double?>("OverhangInfillPExtrusionMultOver")
                        .HasColumnType("REAL");

                    b.Property<int>("OverhangInfillPFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInfillPFanSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("OverhangInfillPOverrideFanSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("OverhangInfillPOverrideFanSpeedOver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OverhangInfillPSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInfillPSpeedOver")
                        .HasColumnType("INTEGER");

                    // OverhangInfillTemperatureShift is an INTEGER pair with no sign restriction,
                    // so a negative shift is stored as given.
                    b.Property<int>("OverhangInfillTemperatureShift")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInfillTemperatureShiftOver")
                        .HasColumnType("INTEGER");

                    // OverhangInsetPFlowMultiplier is REAL and OverhangInsetPSpeed INTEGER, each
                    // with an Over column.
                    b.Property<double>("OverhangInsetPFlowMultiplier")
                        .HasColumnType("REAL");

                    b.Property<double?>("OverhangInsetPFlowMultiplierOver")
                        .HasColumnType("REAL");

                    b.Property<int>("OverhangInsetPSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OverhangInsetPSpeedOver")
                        .HasColumnType("INTEGER");

                    // OverrideCorrectionSegmentSpeed is a bool pair, stored apart from the
                    // CorrectionMove speeds it sits with by name.
                    b.Property<bool>("OverrideCorrectionSegmentSpeed")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("OverrideCorrectionSegmentSpeedOver")
                        .HasColumnType("INTEGER");

                    // SelfSupportDistanceCoeff is a REAL pair. The Skirt settings that follow are
                    // REAL except SkirtLoops, which is INTEGER.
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

                    // SupportAirGapBottom and SupportAirGapTop are INTEGER pairs. SupportDoAirgaps
                    // is a separate bool pair, so the gap values stay stored when it is 0.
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

                    // SupportFillAngle, SupportFillDensity and SupportFillType are INTEGER pairs.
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

                    // The name SupportInterfaceExtrusionMultrP is used as it stands; it is a REAL
                    // pair like the other extrusion multipliers.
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

                    // The shell loop counts for support and support interface are separate INTEGER
                    // pairs.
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

                    // SupportXYDistance and TrimGapRatio are REAL pairs with no range.
                    b.Property<double>("SupportXYDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("SupportXYDistanceOver")
                        .HasColumnType("REAL");

                    b.Property<double>("TrimGapRatio")
                        .HasColumnType("REAL");

                    b.Property<double?>("TrimGapRatioOver")
                        .HasColumnType("REAL");

                    // Version is a plain NOT NULL INTEGER without an Over column, as in the other
                    // settings entities.
                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    // The WipeTower group holds brim loops and loops as INTEGER pairs, and length,
                    // width and position X/Y as REAL pairs.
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

                    b.HasKey("Id");

                    // Profiles is the table that ProfileMaterials references with cascade delete
                    // and that SettingsSets references optionally.
                    b.ToTable("Profiles", (string)null);
                });

            // ProfileMaterial is a link row with no settings of its own. It ties one profile to a
            // composite, a plastic, both or neither, since the model leaves that combination open.
            modelBuilder.Entity("Aura.Models.Entities.ProfileMaterial", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // CompositeId is a Guid? column, so it may be NULL. The relationship pass
                    // makes it an optional foreign key to Composites without cascade.
                    b.Property<Guid?>("CompositeId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("PlasticId")
                        .HasColumnType("TEXT");

                    // ProfileId is a non-nullable Guid. It becomes the required, cascading foreign
                    // key to Profiles, so deleting a profile removes its ProfileMaterials rows.
                    b.Property<Guid>("ProfileId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Each of the three foreign-key columns gets its own non-unique index, so one
                    // composite, plastic or profile can appear in many rows.
                    b.HasIndex("CompositeId");

                    b.HasIndex("PlasticId");

                    b.HasIndex("ProfileId");

                    b.ToTable("ProfileMaterials", (string)null);
                });

            // LayupRule stores plain NOT NULL values with no Over columns. It repeats a subset of
            // Profile's fiber, infill and inset settings, together with a height range, a layer
            // index and a priority, and belongs to a Part.
            modelBuilder.Entity("Aura.Models.Entities.Project.LayupRule", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // EndHeightMM and StartHeightMM are two independent REAL columns; no
                    // constraint in the model links them.
                    b.Property<double>("EndHeightMM")
                        .HasColumnType("REAL");

                    // These two Generate switches are plain bools, stored as 0/1 with no NULL
                    // state, unlike their Profile counterparts.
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

                    // InfillFSolidAngleList is required TEXT here too, with no Over column and no
                    // format enforced by the model.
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

                    // InfillPCellularFillAngle and its step stay REAL here, matching Profile's
                    // type for the same names.
                    b.Property<double>("InfillPCellularFillAngle")
                        .HasColumnType("REAL");

                    b.Property<double>("InfillPCellularFillAngleStep")
                        .HasColumnType("REAL");

                    b.Property<int>("InfillPCellularFillDensity")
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

                    // LayerIndex and Priority are plain INTEGER columns. Nothing in the model
                    // makes them unique per part, so two rules of one part can share the same
                    // value.
                    b.Property<int>("LayerIndex")
                        .HasColumnType("INTEGER");

                    // PartId is required. The relationship pass makes it a cascading foreign key
                    // to Parts, so deleting a part deletes its layup rules.
                    b.Property<Guid>("PartId")
                        .HasColumnType("TEXT");

                    b.Property<int>("Priority")
                        .HasColumnType("INTEGER");

                    b.Property<double>("StartHeightMM")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    // The non-unique PartId index lets one part hold many layup rules and supports
                    // the cascade from Parts.
                    b.HasIndex("PartId");

                    b.ToTable("LayupRules", (string)null);
                });

            // MaskRule repeats LayupRule's fiber, infill and inset columns as plain values, adds
            // InfillSBottomTopLayerCount, and replaces the height range with its own Model, Name,
            // Type and MaskType columns. It belongs to a Part.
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

                    b.Property<int>("InfillPCellularFillType")
                        .HasColumnType("INTEGER");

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

                    // MaskType is an INTEGER, while the separate Type column below is required
                    // TEXT. The two are stored independently.
                    b.Property<int>("MaskType")
                        .HasColumnType("INTEGER");

                    // Model is required TEXT with no length limit, so the stored value can be
                    // arbitrarily long.
                    b.Property<string>("Model")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // PartId is required and, as with LayupRule, becomes a cascading foreign key
                    // to Parts.
                    b.Property<Guid>("PartId")
                        .HasColumnType("TEXT");

                    b.Property<int>("Priority")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Type")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The PartId index is non-unique, so a part can have any number of mask rules.
                    b.HasIndex("PartId");

                    b.ToTable("MaskRules", (string)null);
                });

            // Part is the principal of LayupRule and MaskRule, which both cascade from it. It
            // carries no foreign key itself, so it is not tied to a Project in this model.
            modelBuilder.Entity("Aura.Models.Entities.Project.Part", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // IsEnabled, IsLayupsEnabled and IsMasksEnabled are plain bools stored as 0/1.
                    // The rule rows stay in place whatever these flags hold.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsLayupsEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsMasksEnabled")
                        .HasColumnType("INTEGER");

                    // Model, Name and Type are required TEXT columns, the same trio that MaskRule
                    // carries.
                    b.Property<string>("Model")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Type")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Parts", (string)null);
                });

            // Project stands alone: no other entity in this model holds a key to it, and it holds
            // none.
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

                    // The three thumbnail columns are required TEXT with no length limit, so a row
                    // cannot be saved while any of them is NULL.
                    b.Property<string>("Thumbnail256")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Thumbnail56")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Thumbnail80")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Projects", (string)null);
                });

            // SettingsSet holds only optional references: ten to SlotExtruderMaterial under
            // Sem-suffixed names, plus one each to Printer and Profile. None cascades, so it owns
            // none of the rows it points to.
            modelBuilder.Entity("Aura.Models.Entities.Project.SettingsSet", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Each Sem column is a Guid? stored as nullable TEXT. Several of them may
                    // point to the same SlotExtruderMaterials row, because the relationships are
                    // one-to-many from that side.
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

                    // PrinterId here is nullable, unlike the required PrinterId of extruders and
                    // slots, so a settings set can exist without a printer.
                    b.Property<Guid?>("PrinterId")
                        .HasColumnType("TEXT");

                    // ProfileId is likewise nullable; a settings set may name no profile.
                    b.Property<Guid?>("ProfileId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SkirtSemId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SupportInterfaceSemId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SupportSemId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Each of the twelve foreign-key columns gets its own non-unique index, so
                    // lookups in either direction along any reference can use an index.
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

                    b.ToTable("SettingsSets", (string)null);
                });

            // SlotExtruderMaterial belongs to one slot, which is required and cascading. It may
            // point to an extruder of either kind and to a plastic or composite, all optionally.
            modelBuilder.Entity("Aura.Models.Entities.Project.SlotExtruderMaterial", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // CompositeId and PlasticId are both nullable, so a row may name either
                    // material, both, or none; the model enforces no choice between them.
                    b.Property<Guid?>("CompositeId")
                        .HasColumnType("TEXT");

                    // ExtruderCId and ExtruderPId are separate nullable references, one per
                    // extruder table, since the two extruder kinds live in different tables.
                    b.Property<Guid?>("ExtruderCId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("ExtruderPId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("PlasticId")
                        .HasColumnType("TEXT");

                    // SlotId is a non-nullable Guid that becomes the required, cascading foreign
                    // key to Slots.
                    b.Property<Guid>("SlotId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Each of the five foreign-key columns gets a non-unique index.
                    b.HasIndex("CompositeId");

                    b.HasIndex("ExtruderCId");

                    b.HasIndex("ExtruderPId");

                    b.HasIndex("PlasticId");

                    b.HasIndex("SlotId");

                    b.ToTable("SlotExtruderMaterials", (string)null);
                });

            // Slot belongs to a printer through the required PrinterId and is the principal that
            // SlotExtruderMaterials cascade from.
            modelBuilder.Entity("Aura.Models.Entities.Slot", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Index is a NOT NULL INTEGER with a nullable Over column. No unique index
                    // covers it, so two slots of one printer may share an Index value.
                    b.Property<int>("Index")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("IndexOver")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("PrinterId")
                        .HasColumnType("TEXT");

                    // Slot's Type is an INTEGER pair, while Part and MaskRule store a column named
                    // Type as TEXT.
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TypeOver")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // The non-unique PrinterId index lets a printer hold many slots and serves the
                    // cascade from Printers.
                    b.HasIndex("PrinterId");

                    b.ToTable("Slots", (string)null);
                });

            // The relationship pass starts here and names entities already declared above. Each
            // HasOne passes null as the navigation name, so no dependent in this model has a
            // reference navigation back to its principal.
            modelBuilder.Entity("Aura.Models.Entities.ExtruderC", b =>
                {
                    // Required with Cascade: deleting a printer deletes its ExtruderCs rows, and
                    // EF Core also deletes the tracked ones. WithMany("ExtruderCs") names the
                    // collection on Printer that the navigation list at the end configures.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany("ExtruderCs")
                        .HasForeignKey("PrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.ExtruderP", b =>
                {
                    // This is the same required cascading link for ExtruderPs, exposed through the
                    // ExtruderPs collection on Printer.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany("ExtruderPs")
                        .HasForeignKey("PrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.ProfileMaterial", b =>
                {
                    // OnDelete is not given for this optional link, so EF Core's default for
                    // optional relationships, ClientSetNull, applies. Deleting a composite does
                    // not cascade at the database, and ProfileMaterials the context is tracking
                    // get CompositeId set to null.
                    b.HasOne("Aura.Models.Entities.Composite", null)
                        .WithMany()
                        .HasForeignKey("CompositeId");

                    // The optional PlasticId link behaves the same way as CompositeId: no cascade,
                    // and tracked dependents have their key set to null when the plastic is
                    // deleted.
                    b.HasOne("Aura.Models.Entities.Plastic", null)
                        .WithMany()
                        .HasForeignKey("PlasticId");

                    // Profile is the owning side: deleting a profile cascades to its
                    // ProfileMaterials rows, which Profile exposes through the ProfileMaterials
                    // collection.
                    b.HasOne("Aura.Models.Entities.Profile", null)
                        .WithMany("ProfileMaterials")
                        .HasForeignKey("ProfileId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.Project.LayupRule", b =>
                {
                    // WithMany() gives Part no collection navigation. Deleting a part still
                    // cascades to its LayupRules rows through PartId.
                    b.HasOne("Aura.Models.Entities.Project.Part", null)
                        .WithMany()
                        .HasForeignKey("PartId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.Project.MaskRule", b =>
                {
                    // MaskRules cascade from Part in the same way as LayupRules, also without a
                    // collection on Part.
                    b.HasOne("Aura.Models.Entities.Project.Part", null)
                        .WithMany()
                        .HasForeignKey("PartId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.Project.SettingsSet", b =>
                {
                    // The ten Sem references all follow this pattern: optional, no collection on
                    // SlotExtruderMaterial, and no cascade. Deleting a SlotExtruderMaterials row
                    // leaves the SettingsSets row in place; only tracked sets have the matching
                    // Sem key set to null.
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

                    // The optional printer link gives Printer no collection for settings sets,
                    // which is why Printer's navigation list names only ExtruderCs, ExtruderPs and
                    // Slots.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany()
                        .HasForeignKey("PrinterId");

                    // The optional profile link likewise adds no collection to Profile;
                    // ProfileMaterials is its only collection.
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
                    // The four optional links from SlotExtruderMaterial, to Composite, ExtruderC,
                    // ExtruderP and Plastic, do not cascade; tracked rows have the matching key
                    // set to null when the target is deleted.
                    b.HasOne("Aura.Models.Entities.Composite", null)
                        .WithMany()
                        .HasForeignKey("CompositeId");

                    b.HasOne("Aura.Models.Entities.ExtruderC", null)
                        .WithMany()
                        .HasForeignKey("ExtruderCId");

                    b.HasOne("Aura.Models.Entities.ExtruderP", null)
                        .WithMany()
                        .HasForeignKey("ExtruderPId");

                    b.HasOne("Aura.Models.Entities.Plastic", null)
                        .WithMany()
                        .HasForeignKey("PlasticId");

                    // Only the slot link is required and cascading. With Slot itself cascading
                    // from Printer, a printer with 2 slots holding 3 SlotExtruderMaterials rows
                    // each reaches 2 + 6 = 8 dependent rows through this chain, besides its
                    // extruders.
                    b.HasOne("Aura.Models.Entities.Slot", null)
                        .WithMany()
                        .HasForeignKey("SlotId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Aura.Models.Entities.Slot", b =>
                {
                    // Slots cascade from Printer and are exposed through Printer's Slots
                    // collection, the first step of the chain that continues to
                    // SlotExtruderMaterials.
                    b.HasOne("Aura.Models.Entities.Printer", null)
                        .WithMany("Slots")
                        .HasForeignKey("PrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // This final pass names the collection navigations that the WithMany calls above
            // referred to by string. Printer gets three, and Profile below gets one.
            modelBuilder.Entity("Aura.Models.Entities.Printer", b =>
                {
                    b.Navigation("ExtruderCs");

                    b.Navigation("ExtruderPs");

                    b.Navigation("Slots");
                });

            // ProfileMaterials is the only collection navigation on Profile; the optional
            // SettingsSet link adds none.
            modelBuilder.Entity("Aura.Models.Entities.Profile", b =>
                {
                    b.Navigation("ProfileMaterials");
                });
#pragma warning restore 612, 618
        }
    }
}
