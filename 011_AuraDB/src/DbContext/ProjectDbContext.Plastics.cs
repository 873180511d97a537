/*
 * Maps the Plastic entity onto the "Plastics" table with the EF Core fluent API. ConfigurePlastics
 * receives the entity builder for Plastic, names the table, sets the key and converts it to text,
 * then declares each setting column. Nearly every setting appears twice: a required base column
 * and an optional companion whose name ends in "Over". The last two columns, the approval flag and
 * Version, have no such companion.
 */
using Microsoft.EntityFrameworkCore;
using System;
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext
{
    public partial class ProjectDbContext : Microsoft.EntityFrameworkCore.DbContext
    {
        /// <summary>
        /// Each call on the builder only records mapping metadata; nothing reaches the database
        /// until the model is built and a schema is created or migrated from it.
        /// </summary>
        private void ConfigurePlastics(EntityTypeBuilder<Plastic> builder)
        {
            // Naming the table fixes it to "Plastics" regardless of any DbSet property name or the
            // class name EF Core would otherwise use.
            builder.ToTable("Plastics");
            builder.HasKey(p => p.Id);
            // GuidToStringConverter stores the Guid key as text rather than a native GUID column,
            // so filters on Id compare string forms and any external row must hold the same
            // textual layout to match.
            builder.Property(p => p.Id).IsRequired().HasConversion<GuidToStringConverter>();
            // IsRequired makes the column NOT NULL, so saving a Plastic whose mapped property is
            // null fails instead of storing a missing value.
            builder.Property(p => p.Edition).IsRequired();
            builder.Property(p => p.Name).IsRequired();
            // The "Over" columns get no IsRequired, so their nullability follows the CLR type of
            // each property: nullable properties become nullable columns, while non-nullable value
            // types still map to NOT NULL.
            builder.Property(p => p.NameOver);
            builder.Property(p => p.PlasticType).IsRequired();
            builder.Property(p => p.PlasticTypeOver);
            builder.Property(p => p.Manufacturer).IsRequired();
            builder.Property(p => p.ManufacturerOver);
            builder.Property(p => p.Color).IsRequired();
            builder.Property(p => p.ColorOver);
            builder.Property(p => p.FilamentDiameter).IsRequired();
            builder.Property(p => p.FilamentDiameterOver);
            builder.Property(p => p.TemperaturePrint).IsRequired();
            builder.Property(p => p.TemperaturePrintOver);
            // The OnFLs and FLs-height pair stay separate columns from the regular temperatures,
            // so each can be set and overridden independently.
            builder.Property(p => p.TemperatureOnFLs).IsRequired();
            builder.Property(p => p.TemperatureOnFLsOver);
            builder.Property(p => p.TemperatureWait).IsRequired();
            builder.Property(p => p.TemperatureWaitOver);
            builder.Property(p => p.EnablePreheat).IsRequired();
            builder.Property(p => p.EnablePreheatOver);
            builder.Property(p => p.TemperaturePreheat).IsRequired();
            builder.Property(p => p.TemperaturePreheatOver);
            builder.Property(p => p.BedTemperature).IsRequired();
            builder.Property(p => p.BedTemperatureOver);
            builder.Property(p => p.ChamberTemperature).IsRequired();
            builder.Property(p => p.ChamberTemperatureOver);
            builder.Property(p => p.BedTemperatureOnFLs).IsRequired();
            builder.Property(p => p.BedTemperatureOnFLsOver);
            builder.Property(p => p.FirstLayersHeight).IsRequired();
            builder.Property(p => p.FirstLayersHeightOver);
            builder.Property(p => p.RetractionSpeed).IsRequired();
            builder.Property(p => p.RetractionSpeedOver);
            builder.Property(p => p.RetractionLengthOnTravel).IsRequired();
            builder.Property(p => p.RetractionLengthOnTravelOver);
            builder.Property(p => p.RetractionLengthOnToolChange).IsRequired();
            builder.Property(p => p.RetractionLengthOnToolChangeOver);
            builder.Property(p => p.RetractMinimumTravelNoCrossing).IsRequired();
            builder.Property(p => p.RetractMinimumTravelNoCrossingOver);
            builder.Property(p => p.RetractMinimumTravelOnCrossing).IsRequired();
            builder.Property(p => p.RetractMinimumTravelOnCrossingOver);
            builder.Property(p => p.CoastAtEndLength).IsRequired();
            builder.Property(p => p.CoastAtEndLengthOver);
            builder.Property(p => p.WipeNozzleLength).IsRequired();
            builder.Property(p => p.WipeNozzleLengthOver);
            builder.Property(p => p.ExtrusionSpeedP).IsRequired();
            builder.Property(p => p.ExtrusionSpeedPOver);
            builder.Property(p => p.ExtraLengthP).IsRequired();
            builder.Property(p => p.ExtraLengthPOver);
            builder.Property(p => p.ExtraLengthPOnToolChange).IsRequired();
            builder.Property(p => p.ExtraLengthPOnToolChangeOver);
            builder.Property(p => p.ZhopP).IsRequired();
            builder.Property(p => p.ZhopPOver);
            builder.Property(p => p.EnablePrintCooling).IsRequired();
            builder.Property(p => p.EnablePrintCoolingOver);
            builder.Property(p => p.FirstLayersFanHeight).IsRequired();
            builder.Property(p => p.FirstLayersFanHeightOver);
            builder.Property(p => p.FirstLayersFanSpeed).IsRequired();
            builder.Property(p => p.FirstLayersFanSpeedOver);
            builder.Property(p => p.RegularFanSpeed).IsRequired();
            builder.Property(p => p.RegularFanSpeedOver);
            builder.Property(p => p.MaximumFanSpeed).IsRequired();
            builder.Property(p => p.MaximumFanSpeedOver);
            builder.Property(p => p.LayerTimeForMaxCooling).IsRequired();
            builder.Property(p => p.LayerTimeForMaxCoolingOver);
            builder.Property(p => p.EnableSlowDownAtShortPrintTimeLayer).IsRequired();
            builder.Property(p => p.EnableSlowDownAtShortPrintTimeLayerOver);
            builder.Property(p => p.MinPrintSpeedForSlowDownAtShortPrintTimeLayer).IsRequired();
            builder.Property(p => p.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver);
            // Density, cost and spool weight follow the same required-plus-optional pairing as the
            // printing settings above.
            builder.Property(p => p.Density).IsRequired();
            builder.Property(p => p.DensityOver);
            builder.Property(p => p.CostPerSpool).IsRequired();
            builder.Property(p => p.CostPerSpoolOver);
            builder.Property(p => p.SpoolWeight).IsRequired();
            builder.Property(p => p.SpoolWeightOver);
            // For a string, required forbids null but still accepts an empty string.
            builder.Property(p => p.Description).IsRequired();
            builder.Property(p => p.DescriptionOver);
            // The approval flag and Version below are each stored once, with no optional companion
            // column.
            builder.Property(p => p.IsBelmetoApproved).IsRequired();
            builder.Property(p => p.Version).IsRequired();
        }
    }
}
