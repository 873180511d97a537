/*
 * Maps the Composite entity onto the "Composites" table for ProjectDbContext. ConfigureComposite
 * takes an EntityTypeBuilder for Composite and registers its key, a string conversion for Id, and
 * its columns; it only records model metadata and reads or writes no data. Most settings come in
 * pairs: a base property marked required and a matching property with the Over suffix, whose
 * nullability is left to EF Core's conventions. The mapping takes effect only when this method is
 * called with the builder while the model is being built.
 */
using System;
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext;

public partial class ProjectDbContext : Microsoft.EntityFrameworkCore.DbContext
{
    /// <summary>
    /// The order of the Property calls carries no meaning. Each call adds or updates metadata for
    /// one member, and calling Property again for the same member refines that same entry.
    /// </summary>
    private void ConfigureComposite(EntityTypeBuilder<Composite> builder)
    {
        builder.ToTable("Composites");
        // Id is the primary key, so two rows with the same Guid cannot be stored, and the change
        // tracker will not track two Composite instances that share an Id.
        builder.HasKey(a => a.Id);
        // GuidToStringConverter writes the Guid as text and parses it back when reading, so the
        // key column is a string type. Raw SQL that filters on Id must compare against the Guid's
        // string form.
        builder.Property(p => p.Id)
            .IsRequired()
            .HasConversion<GuidToStringConverter>();
        // IsRequired makes the column NOT NULL. For a reference-typed property, saving a null
        // value fails at the database; for a non-nullable value type, it matches what EF Core
        // would infer anyway. Edition has no Over partner; from Name onward, each setting is
        // followed by its Over column.
        builder.Property(p => p.Edition)
            .IsRequired();
        builder.Property(p => p.Name)
            .IsRequired();
        // Without IsRequired, this Over column's nullability follows its CLR type: a nullable type
        // gives a nullable column, and an unset value is stored as null. The same holds for every
        // Over property below.
        builder.Property(p => p.NameOver);
        builder.Property(p => p.FiberName)
            .IsRequired();
        builder.Property(p => p.FiberNameOver);
        builder.Property(p => p.FiberType)
            .IsRequired();
        builder.Property(p => p.FiberTypeOver);
        builder.Property(p => p.FiberManufacturer)
            .IsRequired();
        builder.Property(p => p.FiberManufacturerOver);
        builder.Property(p => p.PlasticName)
            .IsRequired();
        builder.Property(p => p.PlasticNameOver);
        builder.Property(p => p.PlasticType)
            .IsRequired();
        builder.Property(p => p.PlasticTypeOver);
        builder.Property(p => p.PlasticManufacturer)
            .IsRequired();
        builder.Property(p => p.PlasticManufacturerOver);
        builder.Property(p => p.Color)
            .IsRequired();
        builder.Property(p => p.ColorOver);
        builder.Property(p => p.FiberDiameter)
            .IsRequired();
        builder.Property(p => p.FiberDiameterOver);
        builder.Property(p => p.PlasticDiameter)
            .IsRequired();
        builder.Property(p => p.PlasticDiameterOver);
        builder.Property(p => p.ExtrusionMultiplierP)
            .IsRequired();
        builder.Property(p => p.ExtrusionMultiplierPOver);
        builder.Property(p => p.TemperaturePrint)
            .IsRequired();
        builder.Property(p => p.TemperaturePrintOver);
        builder.Property(p => p.EnablePreheat)
            .IsRequired();
        builder.Property(p => p.EnablePreheatOver);
        builder.Property(p => p.TemperaturePreheat)
            .IsRequired();
        builder.Property(p => p.TemperaturePreheatOver);
        builder.Property(p => p.BedTemperature)
            .IsRequired();
        builder.Property(p => p.BedTemperatureOver);
        builder.Property(p => p.ChamberTemperature)
            .IsRequired();
        builder.Property(p => p.ChamberTemperatureOver);
        builder.Property(p => p.TemperatureWait)
            .IsRequired();
        builder.Property(p => p.TemperatureWaitOver);
        builder.Property(p => p.FirstLayersHeight)
            .IsRequired();
        builder.Property(p => p.FirstLayersHeightOver);
        builder.Property(p => p.TemperatureOnFLs)
            .IsRequired();
        builder.Property(p => p.TemperatureOnFLsOver);
        builder.Property(p => p.BedTemperatureOnFLs)
            .IsRequired();
        builder.Property(p => p.BedTemperatureOnFLsOver);
        builder.Property(p => p.EnablePrintCooling)
            .IsRequired();
        builder.Property(p => p.EnablePrintCoolingOver);
        builder.Property(p => p.RegularFanSpeed)
            .IsRequired();
        builder.Property(p => p.RegularFanSpeedOver);
        builder.Property(p => p.FirstLayersFanHeight)
            .IsRequired();
        builder.Property(p => p.FirstLayersFanHeightOver);
        builder.Property(p => p.FirstLayersFanSpeed)
            .IsRequired();
        builder.Property(p => p.FirstLayersFanSpeedOver);
        builder.Property(p => p.RetractionLengthOnTravel)
            .IsRequired();
        builder.Property(p => p.RetractionLengthOnTravelOver);
        builder.Property(p => p.RetractionLengthOnToolChange)
            .IsRequired();
        builder.Property(p => p.RetractionLengthOnToolChangeOver);
        builder.Property(p => p.ExtrusionSpeedP)
            .IsRequired();
        builder.Property(p => p.ExtrusionSpeedPOver);
        builder.Property(p => p.ExtraLengthP)
            .IsRequired();
        builder.Property(p => p.ExtraLengthPOver);
        builder.Property(p => p.ExtraLengthPOnToolChange)
            .IsRequired();
        builder.Property(p => p.ExtraLengthPOnToolChangeOver);
        builder.Property(p => p.RetractionSpeed)
            .IsRequired();
        builder.Property(p => p.RetractionSpeedOver);
        builder.Property(p => p.ExtrusionSpeedF)
            .IsRequired();
        builder.Property(p => p.ExtrusionSpeedFOver);
        builder.Property(p => p.ZHopF)
            .IsRequired();
        builder.Property(p => p.ZHopFOver);
        builder.Property(p => p.ZHopFPauseAdhesion)
            .IsRequired();
        builder.Property(p => p.ZHopFPauseAdhesionOver);
        builder.Property(p => p.FinishIroningDistance)
            .IsRequired();
        builder.Property(p => p.FinishIroningDistanceOver);
        builder.Property(p => p.LinearDensity)
            .IsRequired();
        builder.Property(p => p.LinearDensityOver);
        builder.Property(p => p.CostPerSpool)
            .IsRequired();
        builder.Property(p => p.CostPerSpoolOver);
        builder.Property(p => p.FiberSpoolLength)
            .IsRequired();
        builder.Property(p => p.FiberSpoolLengthOver);
        builder.Property(p => p.PrimingLineHeight)
            .IsRequired();
        builder.Property(p => p.PrimingLineHeightOver);
        builder.Property(p => p.PlasticDensity)
            .IsRequired();
        builder.Property(p => p.PlasticDensityOver);
        builder.Property(p => p.PlasticCostPerSpool)
            .IsRequired();
        builder.Property(p => p.PlasticCostPerSpoolOver);
        builder.Property(p => p.PlasticSpoolWeight)
            .IsRequired();
        // PlasticSpoolWeight and its Over column end the long run of paired settings that began at
        // Name.
        builder.Property(p => p.PlasticSpoolWeightOver);
        // Unlike the settings above, IsBelmetoApproved, and Version below, have no Over column.
        builder.Property(p => p.IsBelmetoApproved)
            .IsRequired();
        // Version is a single required column, with no Over partner to hold an alternative value
        // beside it.
        builder.Property(p => p.Version)
            .IsRequired();
        // Description returns to the paired pattern: the base text is required, and
        // DescriptionOver is configured like the other Over properties.
        builder.Property(p => p.Description)
            .IsRequired();
        builder.Property(p => p.DescriptionOver);
    }
}
