/*
 * Maps the Composite entity onto a relational table for Entity Framework Core by configuring its
 * key, its Id storage format and which columns must be non-null. The settings are grouped into
 * base and Over columns, and only the base column of each pair is marked required, so Over columns
 * can be left empty wherever their property types allow. The builder is mutated in place, and the
 * configuration is applied by Entity Framework when it builds the model, before any query runs.
 */
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext;

public partial class AuraDbContext : Microsoft.EntityFrameworkCore.DbContext
{
    /// <summary>
    /// Maps Composite onto the Composites table. Every setting except Id, Edition,
    /// IsBelmetoApproved and Version is paired with a same-named column ending in Over, and each
    /// pair is listed together, so a new setting takes two lines here.
    /// </summary>
    private void ConfigureComposite(EntityTypeBuilder<Composite> builder)
    {
        // Fixes the table name explicitly, so renaming the entity class or its DbSet property does
        // not rename or recreate the table in migrations.
        builder.ToTable("Composites");


        // Id alone forms the primary key, so inserting a second row with an Id already present
        // fails on the key constraint rather than overwriting.
        builder.HasKey(a => a.Id);
        // The converter writes the Guid as its string form and parses it back on read, so the
        // column holds text, and queries filtering by Id compare against that converted text.
        builder.Property(a => a.Id).IsRequired().HasConversion<GuidToStringConverter>();
        // Edition is required but has no Over column, so it cannot be left empty the way the Over
        // settings can.
        builder.Property(a => a.Edition).IsRequired();
        builder.Property(a => a.Name).IsRequired();
        // No IsRequired is applied to any Over column, so whether each one accepts null follows
        // its property type under Entity Framework conventions: a nullable type gives a nullable
        // column, a non-nullable value type still gives a required one.
        builder.Property(a => a.NameOver);
        builder.Property(a => a.FiberName).IsRequired();
        builder.Property(a => a.FiberNameOver);
        builder.Property(a => a.FiberType).IsRequired();
        builder.Property(a => a.FiberTypeOver);
        builder.Property(a => a.FiberManufacturer).IsRequired();
        builder.Property(a => a.FiberManufacturerOver);
        builder.Property(a => a.PlasticName).IsRequired();
        builder.Property(a => a.PlasticNameOver);
        builder.Property(a => a.PlasticType).IsRequired();
        builder.Property(a => a.PlasticTypeOver);
        builder.Property(a => a.PlasticManufacturer).IsRequired();
        builder.Property(a => a.PlasticManufacturerOver);
        builder.Property(a => a.Color).IsRequired();
        builder.Property(a => a.ColorOver);
        builder.Property(a => a.FiberDiameter).IsRequired();
        builder.Property(a => a.FiberDiameterOver);
        builder.Property(a => a.PlasticDiameter).IsRequired();
        builder.Property(a => a.PlasticDiameterOver);
        // Each remaining base setting follows the same pattern: IsRequired makes its column
        // non-null, and its Over column directly after it is left to convention.
        builder.Property(a => a.ExtrusionMultiplierP).IsRequired();
        builder.Property(a => a.ExtrusionMultiplierPOver);
        builder.Property(a => a.TemperaturePrint).IsRequired();
        builder.Property(a => a.TemperaturePrintOver);
        builder.Property(a => a.EnablePreheat).IsRequired();
        builder.Property(a => a.EnablePreheatOver);
        builder.Property(a => a.TemperaturePreheat).IsRequired();
        builder.Property(a => a.TemperaturePreheatOver);
        builder.Property(a => a.BedTemperature).IsRequired();
        builder.Property(a => a.BedTemperatureOver);
        builder.Property(a => a.ChamberTemperature).IsRequired();
        builder.Property(a => a.ChamberTemperatureOver);
        builder.Property(a => a.TemperatureWait).IsRequired();
        builder.Property(a => a.TemperatureWaitOver);
        builder.Property(a => a.FirstLayersHeight).IsRequired();
        builder.Property(a => a.FirstLayersHeightOver);
        builder.Property(a => a.TemperatureOnFLs).IsRequired();
        builder.Property(a => a.TemperatureOnFLsOver);
        builder.Property(a => a.BedTemperatureOnFLs).IsRequired();
        builder.Property(a => a.BedTemperatureOnFLsOver);
        builder.Property(a => a.EnablePrintCooling).IsRequired();
        builder.Property(a => a.EnablePrintCoolingOver);
        builder.Property(a => a.RegularFanSpeed).IsRequired();
        builder.Property(a => a.RegularFanSpeedOver);
        builder.Property(a => a.FirstLayersFanHeight).IsRequired();
        builder.Property(a => a.FirstLayersFanHeightOver);
        builder.Property(a => a.FirstLayersFanSpeed).IsRequired();
        builder.Property(a => a.FirstLayersFanSpeedOver);
        builder.Property(a => a.RetractionLengthOnTravel).IsRequired();
        builder.Property(a => a.RetractionLengthOnTravelOver);
        builder.Property(a => a.RetractionLengthOnToolChange).IsRequired();
        builder.Property(a => a.RetractionLengthOnToolChangeOver);
        builder.Property(a => a.ExtrusionSpeedP).IsRequired();
        builder.Property(a => a.ExtrusionSpeedPOver);
        builder.Property(a => a.ExtraLengthP).IsRequired();
        builder.Property(a => a.ExtraLengthPOver);
        builder.Property(a => a.ExtraLengthPOnToolChange).IsRequired();
        builder.Property(a => a.ExtraLengthPOnToolChangeOver);
        builder.Property(a => a.RetractionSpeed).IsRequired();
        builder.Property(a => a.RetractionSpeedOver);
        builder.Property(a => a.ExtrusionSpeedF).IsRequired();
        builder.Property(a => a.ExtrusionSpeedFOver);
        builder.Property(a => a.ZHopF).IsRequired();
        builder.Property(a => a.ZHopFOver);
        builder.Property(a => a.ZHopFPauseAdhesion).IsRequired();
        builder.Property(a => a.ZHopFPauseAdhesionOver);
        builder.Property(a => a.FinishIroningDistance).IsRequired();
        builder.Property(a => a.FinishIroningDistanceOver);
        builder.Property(a => a.LinearDensity).IsRequired();
        builder.Property(a => a.LinearDensityOver);
        builder.Property(a => a.CostPerSpool).IsRequired();
        builder.Property(a => a.CostPerSpoolOver);
        builder.Property(a => a.FiberSpoolLength).IsRequired();
        builder.Property(a => a.FiberSpoolLengthOver);
        builder.Property(a => a.PrimingLineHeight).IsRequired();
        builder.Property(a => a.PrimingLineHeightOver);
        builder.Property(a => a.PlasticDensity).IsRequired();
        builder.Property(a => a.PlasticDensityOver);
        builder.Property(a => a.PlasticCostPerSpool).IsRequired();
        builder.Property(a => a.PlasticCostPerSpoolOver);
        builder.Property(a => a.PlasticSpoolWeight).IsRequired();
        builder.Property(a => a.PlasticSpoolWeightOver);
        // These two columns are required and have no Over partners, so there is nothing beside
        // them to hold a second value.
        builder.Property(a => a.IsBelmetoApproved).IsRequired();
        builder.Property(a => a.Version).IsRequired();
        // Description is listed after Version, away from the other pairs, but it still has its own
        // Over column below it, so the pairing holds here as well.
        builder.Property(a => a.Description).IsRequired();
        builder.Property(a => a.DescriptionOver);
    }
}
