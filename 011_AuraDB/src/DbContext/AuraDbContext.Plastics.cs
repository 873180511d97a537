/*
 * Maps the Plastic entity onto a "Plastics" table through EF Core's fluent API. It gives the
 * entity a Guid key stored as text and pairs most setting columns with a companion column whose
 * name adds "Over". Each base setting is marked required, while each companion is only registered,
 * so EF Core conventions set its nullability from its CLR type. These settings reach EF Core only
 * if this method runs against the model builder while the model is being built.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Aura.Models.Entities;
using System;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
namespace Aura.DB.DbContext
{
    public partial class AuraDbContext : Microsoft.EntityFrameworkCore.DbContext
    {
        /// <summary>
        /// Receives the builder for Plastic and changes it in place; it returns nothing, so the
        /// settings take effect only through that shared builder.
        /// </summary>
        private void ConfigurePlastics(
            EntityTypeBuilder<Plastic> builder)
        {
            // Sets the table name explicitly, so it does not follow the DbSet property name or the
            // class name by convention.
            builder.ToTable("Plastics");
            // Id is the single-column primary key, and the converter configured next also applies
            // to key lookups and comparisons.
            builder.HasKey(a => a.Id);
            // GuidToStringConverter writes each Guid as its 36-character hyphenated string and
            // parses it back on read, so the column is a text type rather than a native Guid type.
            builder.Property(a => a.Id).IsRequired()
                .HasConversion(new GuidToStringConverter());
            // IsRequired makes the column NOT NULL. For non-nullable value types this matches what
            // convention already does; for strings and nullable types it changes the column, so
            // the database rejects a null on save.
            builder.Property(a => a.Edition).IsRequired();
            builder.Property(a => a.Name).IsRequired();
            // No IsRequired here. This companion column, like every later "Over" property, is
            // nullable or not as its CLR type dictates.
            builder.Property(a => a.NameOver);
            builder.Property(a => a.PlasticType).IsRequired();
            builder.Property(a => a.PlasticTypeOver);
            builder.Property(a => a.Manufacturer).IsRequired();
            builder.Property(a => a.ManufacturerOver);
            builder.Property(a => a.Color).IsRequired();
            builder.Property(a => a.ColorOver);
            builder.Property(a => a.FilamentDiameter).IsRequired();
            builder.Property(a => a.FilamentDiameterOver);
            builder.Property(a => a.TemperaturePrint).IsRequired();
            builder.Property(a => a.TemperaturePrintOver);
            builder.Property(a => a.TemperatureOnFLs).IsRequired();
            builder.Property(a => a.TemperatureOnFLsOver);
            builder.Property(a => a.TemperatureWait).IsRequired();
            builder.Property(a => a.TemperatureWaitOver);

            // The pattern holds through the temperature, retraction, extrusion, cooling and cost
            // groups below: each required base column is followed by its unconstrained companion.
            builder.Property(a => a.EnablePreheat).IsRequired();
            builder.Property(a => a.EnablePreheatOver);

            builder.Property(a => a.TemperaturePreheat).IsRequired();
            builder.Property(a => a.TemperaturePreheatOver);

            builder.Property(a => a.BedTemperature).IsRequired();
            builder.Property(a => a.BedTemperatureOver);

            builder.Property(a => a.ChamberTemperature).IsRequired();
            builder.Property(a => a.ChamberTemperatureOver);

            builder.Property(a => a.BedTemperatureOnFLs).IsRequired();
            builder.Property(a => a.BedTemperatureOnFLsOver);

            builder.Property(a => a.FirstLayersHeight).IsRequired();
            builder.Property(a => a.FirstLayersHeightOver);

            builder.Property(a => a.RetractionSpeed).IsRequired();
            builder.Property(a => a.RetractionSpeedOver);
            builder.Property(a => a.RetractionLengthOnTravel).IsRequired();
            builder.Property(a => a.RetractionLengthOnTravelOver);
            builder.Property(a => a.RetractionLengthOnToolChange).IsRequired();
            builder.Property(a => a.RetractionLengthOnToolChangeOver);
            builder.Property(a => a.RetractMinimumTravelNoCrossing).IsRequired();
            builder.Property(a => a.RetractMinimumTravelNoCrossingOver);
            builder.Property(a => a.RetractMinimumTravelOnCrossing).IsRequired();
            builder.Property(a => a.RetractMinimumTravelOnCrossingOver);
            builder.Property(a => a.CoastAtEndLength).IsRequired();
            builder.Property(a => a.CoastAtEndLengthOver);
            builder.Property(a => a.WipeNozzleLength).IsRequired();
            builder.Property(a => a.WipeNozzleLengthOver);

            builder.Property(a => a.ExtrusionSpeedP).IsRequired();
            builder.Property(a => a.ExtrusionSpeedPOver);
            builder.Property(a => a.ExtraLengthP).IsRequired();
            builder.Property(a => a.ExtraLengthPOver);
            builder.Property(a => a.ExtraLengthPOnToolChange).IsRequired();
            builder.Property(a => a.ExtraLengthPOnToolChangeOver);
            builder.Property(a => a.ZhopP).IsRequired();
            builder.Property(a => a.ZhopPOver);

            builder.Property(a => a.EnablePrintCooling).IsRequired();
            builder.Property(a => a.EnablePrintCoolingOver);

            builder.Property(a => a.FirstLayersFanHeight).IsRequired();
            builder.Property(a => a.FirstLayersFanHeightOver);

            builder.Property(a => a.FirstLayersFanSpeed).IsRequired();
            builder.Property(a => a.FirstLayersFanSpeedOver);
            builder.Property(a => a.RegularFanSpeed).IsRequired();
            builder.Property(a => a.RegularFanSpeedOver);
            builder.Property(a => a.MaximumFanSpeed).IsRequired();
            builder.Property(a => a.MaximumFanSpeedOver);

            builder.Property(a => a.LayerTimeForMaxCooling).IsRequired();
            builder.Property(a => a.LayerTimeForMaxCoolingOver);

            builder.Property(a => a.EnableSlowDownAtShortPrintTimeLayer).IsRequired();
            builder.Property(a => a.EnableSlowDownAtShortPrintTimeLayerOver);
            builder.Property(a => a.MinPrintSpeedForSlowDownAtShortPrintTimeLayer).IsRequired();
            builder.Property(a => a.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver);

            // Density, cost and spool weight follow the same required-plus-companion rule as the
            // print settings.
            builder.Property(a => a.Density).IsRequired();
            builder.Property(a => a.DensityOver);
            builder.Property(a => a.CostPerSpool).IsRequired();
            builder.Property(a => a.CostPerSpoolOver);
            builder.Property(a => a.SpoolWeight).IsRequired();
            builder.Property(a => a.SpoolWeightOver);

            // Description keeps the paired layout, with only the base column forced to NOT NULL.
            builder.Property(a => a.Description).IsRequired();
            builder.Property(a => a.DescriptionOver);
            // The last two properties have no companion column. Version is configured only as a
            // required ordinary column; this method does not mark it as a concurrency token.
            builder.Property(a => a.IsBelmetoApproved).IsRequired();
            builder.Property(a => a.Version).IsRequired();
        }
    }
}
