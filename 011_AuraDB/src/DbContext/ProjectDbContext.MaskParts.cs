/*
 * Maps the MaskPart entity onto the MaskRules table for EF Core. Its Guid key is stored as a
 * string, every listed scalar property becomes a NOT NULL column, and each row must point to a
 * Part through PartId. The method is private to the partial ProjectDbContext, so only code inside
 * that class can apply it.
 */
using Aura.Models.Entities.Project;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext;

public partial class ProjectDbContext : Microsoft.EntityFrameworkCore.DbContext
{
    private void ConfigureMaskParts(EntityTypeBuilder<MaskPart> builder)
    {
        // The table name differs from the entity type name, so changing this string points the
        // entity at a different table.
        builder.ToTable("MaskRules");
        builder.HasKey(a => a.Id);
        // GuidToStringConverter saves the key as text, so the database and raw queries see the
        // string form of the Guid, not a native GUID column.
        builder.Property(a => a.Id).IsRequired().HasConversion<GuidToStringConverter>();
        // IsRequired on each property below makes its column NOT NULL, so the database rejects a
        // save while any reference-typed value here is null.
        builder.Property(a => a.LayerIndex).IsRequired();
        builder.Property(a => a.Priority).IsRequired();
        builder.Property(a => a.Name).IsRequired();
        builder.Property(a => a.Type).IsRequired();
        builder.Property(a => a.Model).IsRequired();
        builder.Property(a => a.MaskType).IsRequired();
        builder.Property(a => a.InfillSBottomTopLayerCount).IsRequired();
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
        builder.Property(a => a.InfillFSolidAngleList).IsRequired();
        builder.Property(a => a.InfillPCellularFillDensity).IsRequired();
        builder.Property(a => a.InfillPCellularMultiLineCount).IsRequired();
        builder.Property(a => a.InfillPCellularAnchorLengthMM).IsRequired();
        builder.Property(a => a.InfillPCellularAnchorMaximumLengthMM).IsRequired();
        builder.Property(a => a.InfillPCellularFillType).IsRequired();
        builder.Property(a => a.InfillPCellularFillAngle).IsRequired();
        builder.Property(a => a.InfillPCellularFillAngleStep).IsRequired();
        builder.Property(a => a.InfillSTopLayerCount).IsRequired();
        builder.Property(a => a.InfillSBottomLayerCount).IsRequired();

        // The relationship has no navigation property on either side; PartId alone links a rule to
        // its Part. Because it is required, EF Core's default cascade deletes a Part's rules along
        // with the Part.
        builder.HasOne<Part>().WithMany().HasForeignKey(a => a.PartId).IsRequired();
    }
}
