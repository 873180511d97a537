/*
 * Maps the LayupRule entity onto the LayupRules table for Entity Framework Core, using the builder
 * passed to ConfigureLayupRules. It stores the Guid key as text, marks every listed layup,
 * perimeter and infill column as required, and links each rule to one Part through PartId without
 * navigation properties on either side.
 */
using System;
using System.Linq.Expressions;
using Aura.Models.Entities.Project;
using Aura2.Aura.Models.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext
{
    public partial class ProjectDbContext : Microsoft.EntityFrameworkCore.DbContext
    {

        private void ConfigureLayupRules(EntityTypeBuilder<LayupRule> builder)
        {
            // Naming the table explicitly keeps the table name independent of EF's naming
            // conventions.
            builder.ToTable("LayupRules");
            builder.HasKey(a => a.Id);
            // The converter stores the Guid in its string form, so database-side comparisons and
            // ordering on Id act on text rather than on a native Guid type.
            builder.Property(a => a.Id).IsRequired().HasConversion<GuidToStringConverter>();
            // IsRequired makes each column NOT NULL; saving a rule whose reference-typed property
            // is null fails at the database or in EF's validation.
            builder.Property(a => a.LayerIndex).IsRequired();
            builder.Property(a => a.StartHeightMM).IsRequired();
            builder.Property(a => a.EndHeightMM).IsRequired();
            builder.Property(a => a.Priority).IsRequired();
            builder.Property(a => a.Inset0Count).IsRequired();
            builder.Property(a => a.InsetXPCount).IsRequired();
            builder.Property(a => a.GenerateFiberPerimeters).IsRequired();
            builder.Property(a => a.InsetFOuterCount).IsRequired();
            builder.Property(a => a.InsetFInnerCount).IsRequired();
            builder.Property(a => a.InsetXPOuterWithFiberCount).IsRequired();
            builder.Property(a => a.InsetXPInnerWithFiberCount).IsRequired();
            builder.Property(a => a.GenerateFiberInfill).IsRequired();
            builder.Property(a => a.InfillFType).IsRequired();
            builder.Property(a => a.InfillFRhombicFillDensity).IsRequired();
            builder.Property(a => a.InfillFRhombicFirstRibAngle).IsRequired();
            builder.Property(a => a.InfillFRhombicSecondRibAngle).IsRequired();
            builder.Property(a => a.InfillFAnisogridFillDensity).IsRequired();
            builder.Property(a => a.InfillFAnisogridFillAngle).IsRequired();
            builder.Property(a => a.InfillFAnisogridRibsAngle).IsRequired();
            builder.Property(a => a.InfillFIsogridFillDensity).IsRequired();
            builder.Property(a => a.InfillFIsogridFillAngle).IsRequired();
            builder.Property(a => a.InfillFTetragridFillDensity).IsRequired();
            builder.Property(a => a.InfillFTetragridFillAngle).IsRequired();
            builder.Property(a => a.InfillFTetragridRibsAngle).IsRequired();
            builder.Property(a => a.InfillFTetragridSideAngle).IsRequired();
            // Only required-ness is set here, with no converter, so EF's default mapping for this
            // property's type applies.
            builder.Property(a => a.InfillFSolidAngleList).IsRequired();
            builder.Property(a => a.InfillPCellularFillDensity).IsRequired();
            builder.Property(a => a.InfillPCellularMultiLineCount).IsRequired();
            builder.Property(a => a.InfillPCellularAnchorLengthMM).IsRequired();
            builder.Property(a => a.InfillPCellularAnchorMaximumLengthMM).IsRequired();
            builder.Property(a => a.InfillPCellularFillType).IsRequired();
            builder.Property(a => a.InfillPCellularFillAngle).IsRequired();
            builder.Property(a => a.InfillPCellularFillAngleStep).IsRequired();

            // The null casts choose the HasOne and WithMany overloads that take no navigation,
            // keeping PartId as the only link; a required relationship gets EF's default cascade
            // delete from Part.
            builder.HasOne<Part>((Expression<Func<LayupRule, Part>>)null)
                    .WithMany((string)null)
                    .HasForeignKey(a => a.PartId)
                    .IsRequired();
        }

    }
}
