/*
 * Maps the ExtruderC entity onto a table named ExtruderCs for EF Core. Each setting has a
 * same-named "Over" counterpart. The base values are mostly marked required, while none of the
 * "Over" properties are, so their nullability follows their types. Every extruder row belongs to
 * one Printer through a required PrinterId foreign key.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Data.Sqlite;
using System.Numerics;

namespace Aura.DB.DbContext;

public partial class AuraDbContext : Microsoft.EntityFrameworkCore.DbContext
{
	private void ConfigureExtruderCs(EntityTypeBuilder<ExtruderC> builder)
	{
		builder.ToTable(nameof(ExtruderCs));
		builder.HasKey(a => a.Id);
		// The Guid key is stored as its string form, so the column holds text and key lookups
		// compare those strings.
		builder.Property(a => a.Id).IsRequired().HasConversion<GuidToStringConverter>();
		builder.Property(a => a.Name).IsRequired();
		builder.Property(a => a.NameOver);
		builder.Property(a => a.OffsetX).IsRequired();
		builder.Property(a => a.OffsetXOver);
		builder.Property(a => a.OffsetY).IsRequired();
		builder.Property(a => a.OffsetYOver);
		builder.Property(a => a.OffsetZ).IsRequired();
		builder.Property(a => a.OffsetZOver);

		builder.Property(a => a.CutDistance).IsRequired();
		builder.Property(a => a.CutDistanceOver);
		builder.Property(a => a.FiberRestartLength).IsRequired();
		builder.Property(a => a.FiberRestartLengthOver);
		builder.Property(a => a.HeatupSpeed).IsRequired();
		builder.Property(a => a.HeatupSpeedOver);
		builder.Property(a => a.FanIndex).IsRequired();
		builder.Property(a => a.FanIndexOver);
		builder.Property(a => a.FanIndex).IsRequired();
		builder.Property(a => a.FanIndexOver);
		builder.Property(a => a.HasFan).IsRequired();
		builder.Property(a => a.HasFanOver);

		builder.Property(a => a.CutCode).IsRequired();
		builder.Property(a => a.CutCodeOver);
		builder.Property(a => a.NozzleContactRadius).IsRequired();
		builder.Property(a => a.NozzleContactRadiusOver);
		builder.Property(a => a.NozzleContactRadiusExtended).IsRequired();
		builder.Property(a => a.NozzleContactRadiusExtendedOver);
		// Unlike the other base settings, this one is not marked required, so whether its column
		// allows null follows the property's type.
		builder.Property(a => a.NozzleCDiameter);
		builder.Property(a => a.NozzleCDiameterOver);

		// ExtruderC has no navigation back to the printer, so PrinterId alone links them. Because
		// the relationship is required, EF Core's default is to cascade deletes from Printer.
		builder.HasOne<Printer>().WithMany(a => a.ExtruderCs).HasForeignKey(a => a.PrinterId).IsRequired();

	}
}
