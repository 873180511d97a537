/*
 * Maps the Profile entity onto the Profiles table for Entity Framework Core. It does this through
 * a private helper of the partial MonolithDbContext that receives the EntityTypeBuilder for
 * Profile. The helper fixes the table, the key and its database-generated values, stores
 * ProfileGroupId as text, and links each profile optionally to a ProfileGroup through
 * ProfileGroupKey. The rest declares settings columns, mostly in pairs: a value marked required,
 * so its column is NOT NULL, followed by a companion with the same name ending in Over, which is
 * left to EF Core's nullability conventions. Three settings and their Over companions keep column
 * names that differ from their property names, two properties go through value converters, and
 * ProfileMaterials is kept out of the table.
 */
using Aura.Monolith.Domain.Entities;
using Aura2.Aura.Models.Enums;
using Aura.Models.Entities;
using Aura.Models.Helpers;
using Profile = Aura.Monolith.Domain.Entities.Profile;
using Aura2.SettingsDB.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Aura.Monolith.Infrastructure.Data;

public partial class MonolithDbContext : DbContext
{
    /// <summary>
    /// Runs while EF Core builds the model, which it caches per context type, so this work happens
    /// once per process rather than per query or per context instance. Each call below only
    /// tightens or names what EF Core would otherwise infer. A public property of Profile left out
    /// of this method still gets a column by convention, and deleting one of these lines keeps its
    /// column, dropping only the extra settings. Only Ignore takes a property out of the table.
    /// Calling Property again for the same member returns the same builder, so the order of these
    /// calls does not change the resulting model.
    /// </summary>
    private void ConfigureProfiles(EntityTypeBuilder<Profile> builder)
    {
        // The table name is given as a literal, so renaming the entity class or a DbSet property
        // does not move the data to another table.
        builder.ToTable("Profiles");
        builder.HasScopedIdentity();
        // Names Key as the primary key directly instead of relying on the convention that looks
        // for a property called Id or ProfileId. ProfileGroupId below is an ordinary column and
        // plays no part in the key.
        builder.HasKey(s => s.Key);
        // The database assigns Key on insert. A new Profile should be added with Key at its type's
        // default, so EF Core leaves the column out of the INSERT and reads the generated value
        // back into the entity after SaveChanges. A non-default value would be sent as an explicit
        // key instead.
        builder.Property(s => s.Key).UseIdentityColumn();
        // The Guid is written as its default ToString text and parsed back with Guid.Parse when
        // rows are read. For example, the Guid 6b1f0c2e-8d4a-4c1e-9f3b-2a7d5e9c1b04 is stored as
        // those 36 lower-case characters with hyphens and comes back as an equal Guid. Guid.Parse
        // also accepts other standard layouts, such as upper case or braces, but text that is not
        // a Guid throws FormatException when the row is loaded. EF Core does not pass nulls to
        // value converters, so a null id is written as NULL without going through ToString.
        builder.Property(a => a.ProfileGroupId)
            .IsRequired(false)
            .HasConversion(
                guid => guid.ToString(),
                text => Guid.Parse(text)
            );
        // The relationship has no navigation on Profile; only ProfileGroup exposes its Profiles
        // collection. The foreign key is ProfileGroupKey, a different property from the text
        // ProfileGroupId above, and EF Core does not keep the two in step. Because the link is
        // optional, a profile can be saved with no group. No delete behaviour is set, so EF Core's
        // default for optional relationships applies when a group is deleted.
        builder.HasOne<ProfileGroup>()
            .WithMany(a => a.Profiles)
            .HasForeignKey(a => a.ProfileGroupKey)
            .IsRequired(false);

        // Each IsRequired(true) makes its column NOT NULL. For a non-nullable value type this
        // matches what EF Core already infers. It matters for strings and nullable types, where
        // saving a null fails rather than being stored.
        builder.Property(a => a.Edition).IsRequired(true);
        builder.Property(a => a.IsBelmetoApproved).IsRequired(true);
        // Version is an ordinary required column. It is not marked as a concurrency token here, so
        // EF Core does not compare it when updating a row.
        builder.Property(a => a.Version).IsRequired(true);
        // No index or uniqueness is configured for Name or any other setting, so as far as this
        // mapping goes, two profiles may share a name.
        builder.Property(a => a.Name).IsRequired(true);
        // NameOver is the first of the Over companions. None of them calls IsRequired, so each
        // column's nullability follows the property's CLR type and nullable annotations on
        // Profile. A nullable type gives a nullable column, and a non-nullable value type gives
        // NOT NULL.
        builder.Property(a => a.NameOver);
        // PrintMode has neither an Over partner nor IsRequired, so its nullability also comes from
        // its type on Profile. Inset0PrintOrder, CurrentSupportType, CurrentNormalSupportStyle and
        // the seam settings at the end are mapped the same way, without IsRequired.
        builder.Property(a => a.PrintMode);
        // The converter turns the value into a single stored column on save and rebuilds it on
        // load. Serialize and Deserialize must therefore be exact inverses: whatever Serialize
        // writes has to come back as an equal value, or a profile changes just by being saved and
        // read. Changing the stored format leaves existing rows in the old format, which
        // Deserialize would then still have to read.
        builder.Property(a => a.LayersAndFanSpeedsArray)
            .HasConversion(
                v => ProfileLayersAndFanSpeedsArrayConverter.Serialize(v),
                v => ProfileLayersAndFanSpeedsArrayConverter.Deserialize(v)
            );
        // ProfileMaterials gets no column and is neither saved nor loaded by EF Core for this
        // table. On a Profile read through this context, it holds only what the entity initialises
        // itself or what other code assigns.
        builder.Ignore(a => a.ProfileMaterials);
        // From here the settings follow the pair pattern. Adding a setting means adding the
        // property and its Over companion to Profile. To keep the same nullability rules, it also
        // means adding a required line for the value and a plain line for the companion here. The
        // database gets the new columns only through whatever creates or migrates its schema.
        builder.Property(a => a.IsUniversal).IsRequired(true);
        builder.Property(a => a.IsUniversalOver);
        builder.Property(a => a.GenerateBrim).IsRequired(true);
        builder.Property(a => a.GenerateBrimOver);
        builder.Property(a => a.GenerateBrimInHoles).IsRequired(true);
        builder.Property(a => a.GenerateBrimInHolesOver);
        builder.Property(a => a.BrimEWCoeff).IsRequired(true);
        builder.Property(a => a.BrimEWCoeffOver);
        builder.Property(a => a.BrimExtrusionMultP).IsRequired(true);
        builder.Property(a => a.BrimExtrusionMultPOver);
        builder.Property(a => a.BrimLoops).IsRequired(true);
        builder.Property(a => a.BrimLoopsOver);
        builder.Property(a => a.BrimDistanceToPart).IsRequired(true);
        builder.Property(a => a.BrimDistanceToPartOver);
        // The property lambdas must be plain member accesses on Profile. EF Core rejects anything
        // else, such as a method call or a nested member, with an exception while the model is
        // built, not at compile time. A misspelt member name, by contrast, fails to compile.
        builder.Property(a => a.InfillFCellularEW).IsRequired(true);
        builder.Property(a => a.InfillFCellularEWOver);
        builder.Property(a => a.InfillFCellularExtrusionFPercent).IsRequired(true);
        builder.Property(a => a.InfillFCellularExtrusionFPercentOver);
        builder.Property(a => a.InfillFCellularSpeedCoeff).IsRequired(true);
        builder.Property(a => a.InfillFCellularSpeedCoeffOver);
        builder.Property(a => a.InfillFCellularMinSegmentLength).IsRequired(true);
        builder.Property(a => a.InfillFCellularMinSegmentLengthOver);
        builder.Property(a => a.InfillFCellularExtendIntoPerimeters).IsRequired(true);
        builder.Property(a => a.InfillFCellularExtendIntoPerimetersOver);
        builder.Property(a => a.InfillPCellularExtrusionMultP).IsRequired(true);
        builder.Property(a => a.InfillPCellularExtrusionMultPOver);
        builder.Property(a => a.InfillPCellularEWCoeff).IsRequired(true);
        builder.Property(a => a.InfillPCellularEWCoeffOver);
        builder.Property(a => a.InfillPCellularFillType).IsRequired(true);
        builder.Property(a => a.InfillPCellularFillTypeOver);
        builder.Property(a => a.InfillPCellularFillDensity).IsRequired(true);
        builder.Property(a => a.InfillPCellularFillDensityOver);
        builder.Property(a => a.InfillPCellularFillAngle).IsRequired(true);
        builder.Property(a => a.InfillPCellularFillAngleOver);
        builder.Property(a => a.InfillPCellularFillAngleStep).IsRequired(true);
        builder.Property(a => a.InfillPCellularFillAngleStepOver);
        builder.Property(a => a.InfillPCellularSpeed).IsRequired(true);
        builder.Property(a => a.InfillPCellularSpeedOver);
        // Inset0PrintOrder has no Over partner and no IsRequired, unlike the Inset0 settings that
        // follow it.
        builder.Property(a => a.Inset0PrintOrder);
        builder.Property(a => a.Inset0ExtrusionMultP).IsRequired(true);
        builder.Property(a => a.Inset0ExtrusionMultPOver);
        builder.Property(a => a.Inset0EWCoeff).IsRequired(true);
        builder.Property(a => a.Inset0EWCoeffOver);
        builder.Property(a => a.Inset0Count).IsRequired(true);
        builder.Property(a => a.Inset0CountOver);
        builder.Property(a => a.Inset0Speed).IsRequired(true);
        builder.Property(a => a.Inset0SpeedOver);
        builder.Property(a => a.OuterContourExpansion).IsRequired(true);
        builder.Property(a => a.OuterContourExpansionOver);
        builder.Property(a => a.HolesExpansion).IsRequired(true);
        builder.Property(a => a.HolesExpansionOver);
        builder.Property(a => a.FLExtrusionMultP).IsRequired(true);
        builder.Property(a => a.FLExtrusionMultPOver);
        builder.Property(a => a.FLEWCoeff).IsRequired(true);
        builder.Property(a => a.FLEWCoeffOver);
        builder.Property(a => a.FLThickness).IsRequired(true);
        builder.Property(a => a.FLThicknessOver);
        builder.Property(a => a.FLSpeed).IsRequired(true);
        builder.Property(a => a.FLSpeedOver);
        // No HasMaxLength, HasPrecision or column type is set anywhere in this method. Sizes,
        // numeric precision and store types all come from the database provider's defaults for
        // each CLR type.
        builder.Property(a => a.GenerateSupportTopInterface).IsRequired(true);
        builder.Property(a => a.GenerateSupportTopInterfaceOver);
        builder.Property(a => a.GenerateSupportBottomInterface).IsRequired(true);
        builder.Property(a => a.GenerateSupportBottomInterfaceOver);
        builder.Property(a => a.SupportTopInterfaceLayerCount).IsRequired(true);
        builder.Property(a => a.SupportTopInterfaceLayerCountOver);
        builder.Property(a => a.SupportBottomInterfaceLayerCount).IsRequired(true);
        builder.Property(a => a.SupportBottomInterfaceLayerCountOver);
        builder.Property(a => a.SupportInterfaceExtrusionMultrP).IsRequired(true);
        builder.Property(a => a.SupportInterfaceExtrusionMultrPOver);
        builder.Property(a => a.SupportInterfaceShellLoopsCount).IsRequired(true);
        builder.Property(a => a.SupportInterfaceShellLoopsCountOver);
        builder.Property(a => a.SupportInterfaceEWCoeff).IsRequired(true);
        builder.Property(a => a.SupportInterfaceEWCoeffOver);
        builder.Property(a => a.SupportInterfaceFillDensity).IsRequired(true);
        builder.Property(a => a.SupportInterfaceFillDensityOver);
        builder.Property(a => a.SupportInterfaceSpeed).IsRequired(true);
        builder.Property(a => a.SupportInterfaceSpeedOver);
        // HasColumnName keeps the column called TreeSupportInterfaceFillType while the property is
        // TreeInterfaceSupportInfillType. Raw SQL, views and migrations must use the column name,
        // while LINQ uses the property name. Renaming the property leaves the column alone, but
        // removing this call would make EF Core expect a column named after the property.
        builder.Property(a => a.TreeInterfaceSupportInfillType)
            .IsRequired(true)
            .HasColumnName("TreeSupportInterfaceFillType");
        // The Over column is renamed in the same way. The two calls have to be changed together
        // for the value and companion column names to stay matched.
        builder.Property(a => a.TreeInterfaceSupportInfillTypeOver)
            .HasColumnName("TreeSupportInterfaceFillTypeOver");
        // A NOT NULL column added to a table that already holds rows needs a value for those rows.
        // A new required setting here therefore calls for a default for existing profiles wherever
        // the schema is migrated.
        builder.Property(a => a.MacroLayerHeight).IsRequired(true);
        builder.Property(a => a.MacroLayerHeightOver);
        builder.Property(a => a.Inset0RatioToMacro).IsRequired(true);
        builder.Property(a => a.Inset0RatioToMacroOver);
        builder.Property(a => a.InsetXPRatioToMacro).IsRequired(true);
        builder.Property(a => a.InsetXPRatioToMacroOver);
        builder.Property(a => a.InfillRatioToMacro).IsRequired(true);
        builder.Property(a => a.InfillRatioToMacroOver);
        builder.Property(a => a.SupportThickRatioToMacro).IsRequired(true);
        builder.Property(a => a.SupportThickRatioToMacroOver);
        builder.Property(a => a.DoZHop).IsRequired(true);
        builder.Property(a => a.DoZHopOver);
        builder.Property(a => a.DoAvoidCrossingPerimeters).IsRequired(true);
        builder.Property(a => a.DoAvoidCrossingPerimetersOver);
        builder.Property(a => a.AvoidCrossingInnerOffsetCoeff).IsRequired(true);
        builder.Property(a => a.AvoidCrossingInnerOffsetCoeffOver);
        builder.Property(a => a.AvoidCrossingOuterOffsetCoeff).IsRequired(true);
        builder.Property(a => a.AvoidCrossingOuterOffsetCoeffOver);
        builder.Property(a => a.DoRetractOnlyWhenCrossingPerimeters).IsRequired(true);
        builder.Property(a => a.DoRetractOnlyWhenCrossingPerimetersOver);
        builder.Property(a => a.DoRetractOnLayerChange).IsRequired(true);
        builder.Property(a => a.DoRetractOnLayerChangeOver);
        builder.Property(a => a.DoCoastAtEnd).IsRequired(true);
        builder.Property(a => a.DoCoastAtEndOver);
        builder.Property(a => a.DoWipeNozzle).IsRequired(true);
        builder.Property(a => a.DoWipeNozzleOver);
        builder.Property(a => a.InfillExtensionIntoPerimeters).IsRequired(true);
        builder.Property(a => a.InfillExtensionIntoPerimetersOver);
        builder.Property(a => a.MinLayerTimeForSlowing).IsRequired(true);
        builder.Property(a => a.MinLayerTimeForSlowingOver);
        builder.Property(a => a.TrimGapRatio).IsRequired(true);
        builder.Property(a => a.TrimGapRatioOver);
        // For text values, NOT NULL rules out only null: an empty string still saves. A profile
        // with no StartGCode or EndGCode text must hold an empty string here, never null.
        builder.Property(a => a.StartGCode).IsRequired(true);
        builder.Property(a => a.StartGCodeOver);
        builder.Property(a => a.EndGCode).IsRequired(true);
        builder.Property(a => a.EndGCodeOver);
        // Description is required like the GCode values, whereas DescriptionOver, like the other
        // companions, may hold null if its type allows it.
        builder.Property(a => a.Description).IsRequired(true);
        builder.Property(a => a.DescriptionOver);
        builder.Property(a => a.GenerateOverhangInsets).IsRequired(true);
        builder.Property(a => a.GenerateOverhangInsetsOver);
        builder.Property(a => a.OverhangInsetPFlowMultiplier).IsRequired(true);
        builder.Property(a => a.OverhangInsetPFlowMultiplierOver);
        builder.Property(a => a.OverhangInsetPSpeed).IsRequired(true);
        builder.Property(a => a.OverhangInsetPSpeedOver);
        builder.Property(a => a.GenerateOverhangInfill).IsRequired(true);
        builder.Property(a => a.GenerateOverhangInfillOver);
        builder.Property(a => a.OverhangInfillTemperatureShift).IsRequired(true);
        builder.Property(a => a.OverhangInfillTemperatureShiftOver);
        builder.Property(a => a.OverhangInfillPExtrusionMult).IsRequired(true);
        builder.Property(a => a.OverhangInfillPExtrusionMultOver);
        builder.Property(a => a.OverhangInfillPSpeed).IsRequired(true);
        builder.Property(a => a.OverhangInfillPSpeedOver);
        builder.Property(a => a.OverhangInfillPFanSpeed).IsRequired(true);
        builder.Property(a => a.OverhangInfillPFanSpeedOver);
        builder.Property(a => a.OverhangInfillPOverrideFanSpeed).IsRequired(true);
        builder.Property(a => a.OverhangInfillPOverrideFanSpeedOver);
        builder.Property(a => a.InsetXPExtrusionMultP).IsRequired(true);
        builder.Property(a => a.InsetXPExtrusionMultPOver);
        builder.Property(a => a.InsetXPEWCoeff).IsRequired(true);
        builder.Property(a => a.InsetXPEWCoeffOver);
        builder.Property(a => a.InsetXPCount).IsRequired(true);
        builder.Property(a => a.InsetXPCountOver);
        builder.Property(a => a.InsetXPSpeed).IsRequired(true);
        builder.Property(a => a.InsetXPSpeedOver);
        builder.Property(a => a.FiberDoZHopAfterCut).IsRequired(true);
        builder.Property(a => a.FiberDoZHopAfterCutOver);
        builder.Property(a => a.FiberPrintOrder).IsRequired(true);
        builder.Property(a => a.FiberPrintOrderOver);
        builder.Property(a => a.FiberStartMaxSpeed).IsRequired(true);
        builder.Property(a => a.FiberStartMaxSpeedOver);
        builder.Property(a => a.FiberStartMinSpeed).IsRequired(true);
        builder.Property(a => a.FiberStartMinSpeedOver);
        builder.Property(a => a.FiberStartMinLimitSpeed).IsRequired(true);
        builder.Property(a => a.FiberStartMinLimitSpeedOver);
        builder.Property(a => a.FiberNormalMaxSpeed).IsRequired(true);
        builder.Property(a => a.FiberNormalMaxSpeedOver);
        builder.Property(a => a.FiberNormalMinSpeed).IsRequired(true);
        builder.Property(a => a.FiberNormalMinSpeedOver);
        builder.Property(a => a.FiberNormalMinLimitSpeed).IsRequired(true);
        builder.Property(a => a.FiberNormalMinLimitSpeedOver);
        builder.Property(a => a.FiberFinishMaxSpeed).IsRequired(true);
        builder.Property(a => a.FiberFinishMaxSpeedOver);
        builder.Property(a => a.FiberFinishMinSpeed).IsRequired(true);
        builder.Property(a => a.FiberFinishMinSpeedOver);
        builder.Property(a => a.FiberFinishMinLimitSpeed).IsRequired(true);
        builder.Property(a => a.FiberFinishMinLimitSpeedOver);
        builder.Property(a => a.OverrideCorrectionSegmentSpeed).IsRequired(true);
        builder.Property(a => a.OverrideCorrectionSegmentSpeedOver);
        builder.Property(a => a.CorrectionMoveSpeed).IsRequired(true);
        builder.Property(a => a.CorrectionMoveSpeedOver);
        builder.Property(a => a.CorrectionMoveFiberFeedrate).IsRequired(true);
        builder.Property(a => a.CorrectionMoveFiberFeedrateOver);
        builder.Property(a => a.FiberMinRadius).IsRequired(true);
        builder.Property(a => a.FiberMinRadiusOver);
        builder.Property(a => a.FiberMaxArcSegmentLength).IsRequired(true);
        builder.Property(a => a.FiberMaxArcSegmentLengthOver);
        builder.Property(a => a.FiberStartLength).IsRequired(true);
        builder.Property(a => a.FiberStartLengthOver);
        builder.Property(a => a.FiberSlowLength).IsRequired(true);
        builder.Property(a => a.FiberSlowLengthOver);
        builder.Property(a => a.FiberTensionLength).IsRequired(true);
        builder.Property(a => a.FiberTensionLengthOver);
        builder.Property(a => a.FiberTensionFeedrate).IsRequired(true);
        builder.Property(a => a.FiberTensionFeedrateOver);
        builder.Property(a => a.FiberTensionReleaseFraction).IsRequired(true);
        builder.Property(a => a.FiberTensionReleaseFractionOver);
        builder.Property(a => a.FiberAfterCutExtrusionMultP).IsRequired(true);
        builder.Property(a => a.FiberAfterCutExtrusionMultPOver);
        builder.Property(a => a.GenerateFiberInfill).IsRequired(true);
        builder.Property(a => a.GenerateFiberInfillOver);
        builder.Property(a => a.InfillFType).IsRequired(true);
        builder.Property(a => a.InfillFTypeOver);
        builder.Property(a => a.InfillFRhombicFillDensity).IsRequired(true);
        builder.Property(a => a.InfillFRhombicFillDensityOver);
        builder.Property(a => a.InfillFRhombicFirstRibAngle).IsRequired(true);
        builder.Property(a => a.InfillFRhombicFirstRibAngleOver);
        builder.Property(a => a.InfillFRhombicSecondRibAngle).IsRequired(true);
        builder.Property(a => a.InfillFRhombicSecondRibAngleOver);
        builder.Property(a => a.InfillFAnisogridFillDensity).IsRequired(true);
        builder.Property(a => a.InfillFAnisogridFillDensityOver);
        builder.Property(a => a.InfillFAnisogridFillAngle).IsRequired(true);
        builder.Property(a => a.InfillFAnisogridFillAngleOver);
        builder.Property(a => a.InfillFAnisogridRibsAngle).IsRequired(true);
        builder.Property(a => a.InfillFAnisogridRibsAngleOver);
        builder.Property(a => a.InfillFIsogridFillDensity).IsRequired(true);
        builder.Property(a => a.InfillFIsogridFillDensityOver);
        builder.Property(a => a.InfillFIsogridFillAngle).IsRequired(true);
        builder.Property(a => a.InfillFIsogridFillAngleOver);
        builder.Property(a => a.InfillFTetragridFillDensity).IsRequired(true);
        builder.Property(a => a.InfillFTetragridFillDensityOver);
        builder.Property(a => a.InfillFTetragridFillAngle).IsRequired(true);
        builder.Property(a => a.InfillFTetragridFillAngleOver);
        builder.Property(a => a.InfillFTetragridRibsAngle).IsRequired(true);
        builder.Property(a => a.InfillFTetragridRibsAngleOver);
        builder.Property(a => a.InfillFTetragridSideAngle).IsRequired(true);
        builder.Property(a => a.InfillFTetragridSideAngleOver);
        builder.Property(a => a.InfillFSolidAngleList).IsRequired(true);
        builder.Property(a => a.InfillFSolidAngleListOver);
        builder.Property(a => a.InfillFAnisogridRibPlacement).IsRequired(true);
        builder.Property(a => a.InfillFAnisogridRibPlacementOver);
        builder.Property(a => a.GenerateFiberPerimeters).IsRequired(true);
        builder.Property(a => a.GenerateFiberPerimetersOver);
        builder.Property(a => a.InsetFOuterCount).IsRequired(true);
        builder.Property(a => a.InsetFOuterCountOver);
        builder.Property(a => a.InsetFInnerCount).IsRequired(true);
        builder.Property(a => a.InsetFInnerCountOver);
        builder.Property(a => a.InsetXPOuterWithFiberCount).IsRequired(true);
        builder.Property(a => a.InsetXPOuterWithFiberCountOver);
        builder.Property(a => a.InsetXPInnerWithFiberCount).IsRequired(true);
        builder.Property(a => a.InsetXPInnerWithFiberCountOver);
        builder.Property(a => a.InsetXFEW).IsRequired(true);
        builder.Property(a => a.InsetXFEWOver);
        builder.Property(a => a.InsetXFExtrusionFPercent).IsRequired(true);
        builder.Property(a => a.InsetXFExtrusionFPercentOver);
        builder.Property(a => a.InsetXFSpeedCoeff).IsRequired(true);
        builder.Property(a => a.InsetXFSpeedCoeffOver);
        builder.Property(a => a.MinimumPerimeterLength).IsRequired(true);
        builder.Property(a => a.MinimumPerimeterLengthOver);
        builder.Property(a => a.GenerateSkirt).IsRequired(true);
        builder.Property(a => a.GenerateSkirtOver);
        builder.Property(a => a.SkirtExtrusionMultP).IsRequired(true);
        builder.Property(a => a.SkirtExtrusionMultPOver);
        builder.Property(a => a.SkirtDistance).IsRequired(true);
        builder.Property(a => a.SkirtDistanceOver);
        builder.Property(a => a.SkirtLoops).IsRequired(true);
        builder.Property(a => a.SkirtLoopsOver);
        builder.Property(a => a.InfillFSolidEW).IsRequired(true);
        builder.Property(a => a.InfillFSolidEWOver);
        builder.Property(a => a.InfillFSolidExtrusionFPercent).IsRequired(true);
        builder.Property(a => a.InfillFSolidExtrusionFPercentOver);
        builder.Property(a => a.InfillFSolidSpeedCoeff).IsRequired(true);
        builder.Property(a => a.InfillFSolidSpeedCoeffOver);
        builder.Property(a => a.InfillFSolidMinSegmentLength).IsRequired(true);
        builder.Property(a => a.InfillFSolidMinSegmentLengthOver);
        builder.Property(a => a.InfillFSolidExtendIntoPerimeters).IsRequired(true);
        builder.Property(a => a.InfillFSolidExtendIntoPerimetersOver);
        builder.Property(a => a.InfillPSolidExtrusionMultP).IsRequired(true);
        builder.Property(a => a.InfillPSolidExtrusionMultPOver);
        builder.Property(a => a.InfillPSolidEWCoeff).IsRequired(true);
        builder.Property(a => a.InfillPSolidEWCoeffOver);
        // Each of these counts is a separate column. Nothing in this mapping ties
        // InfillSBottomTopLayerCount to InfillSTopLayerCount and InfillSBottomLayerCount further
        // down, so keeping them consistent is up to the code that sets them.
        builder.Property(a => a.InfillSBottomTopLayerCount).IsRequired(true);
        builder.Property(a => a.InfillSBottomTopLayerCountOver);
        builder.Property(a => a.InfillPSolidFillAngle).IsRequired(true);
        builder.Property(a => a.InfillPSolidFillAngleOver);
        builder.Property(a => a.InfillPSolidFillAngleStep).IsRequired(true);
        builder.Property(a => a.InfillPSolidFillAngleStepOver);
        builder.Property(a => a.InfillPSolidDoThinLayersOnTop).IsRequired(true);
        builder.Property(a => a.InfillPSolidDoThinLayersOnTopOver);
        builder.Property(a => a.InfillPSolidSpeed).IsRequired(true);
        builder.Property(a => a.InfillPSolidSpeedOver);
        builder.Property(a => a.TopMostSkinInfillPattern).IsRequired(true);
        builder.Property(a => a.TopMostSkinInfillPatternOver);
        builder.Property(a => a.TopMostSkinExtrusionMultP).IsRequired(true);
        builder.Property(a => a.TopMostSkinExtrusionMultPOver);
        builder.Property(a => a.TopMostSkinEWCoeff).IsRequired(true);
        builder.Property(a => a.TopMostSkinEWCoeffOver);
        builder.Property(a => a.TopMostSkinSpeed).IsRequired(true);
        builder.Property(a => a.TopMostSkinSpeedOver);
        builder.Property(a => a.TopMostSkinInfillAngle).IsRequired(true);
        builder.Property(a => a.TopMostSkinInfillAngleOver);
        builder.Property(a => a.TopMostSkinInfillExtendIntoPerimeterRatio).IsRequired(true);
        builder.Property(a => a.TopMostSkinInfillExtendIntoPerimeterRatioOver);
        builder.Property(a => a.TopIntermediateSkinInfillPattern).IsRequired(true);
        builder.Property(a => a.TopIntermediateSkinInfillPatternOver);
        builder.Property(a => a.TopIntermediateSkinExtrusionMultP).IsRequired(true);
        builder.Property(a => a.TopIntermediateSkinExtrusionMultPOver);
        builder.Property(a => a.TopIntermediateSkinEWCoeff).IsRequired(true);
        builder.Property(a => a.TopIntermediateSkinEWCoeffOver);
        builder.Property(a => a.TopIntermediateSkinSpeed).IsRequired(true);
        builder.Property(a => a.TopIntermediateSkinSpeedOver);
        builder.Property(a => a.TopIntermediateSkinInfillAngle).IsRequired(true);
        builder.Property(a => a.TopIntermediateSkinInfillAngleOver);
        builder.Property(a => a.TopIntermediateSkinInfillAngleStep).IsRequired(true);
        builder.Property(a => a.TopIntermediateSkinInfillExtendIntoPerimeterRatio).IsRequired(true);
        builder.Property(a => a.TopIntermediateSkinInfillExtendIntoPerimeterRatioOver);
        builder.Property(a => a.BottomSkinInfillPattern).IsRequired(true);
        builder.Property(a => a.BottomSkinInfillPatternOver);
        builder.Property(a => a.BottomSkinExtrusionMultP).IsRequired(true);
        builder.Property(a => a.BottomSkinExtrusionMultPOver);
        builder.Property(a => a.BottomSkinEWCoeff).IsRequired(true);
        builder.Property(a => a.BottomSkinEWCoeffOver);
        builder.Property(a => a.BottomSkinSpeed).IsRequired(true);
        builder.Property(a => a.BottomSkinSpeedOver);
        builder.Property(a => a.BottomSkinInfillAngle).IsRequired(true);
        builder.Property(a => a.BottomSkinInfillAngleOver);
        builder.Property(a => a.BottomSkinInfillAngleStep).IsRequired(true);
        builder.Property(a => a.BottomSkinInfillExtendIntoPerimeterRatio).IsRequired(true);
        builder.Property(a => a.BottomSkinInfillExtendIntoPerimeterRatioOver);
        builder.Property(a => a.InfillPMicroFillPattern).IsRequired(true);
        builder.Property(a => a.InfillPMicroFillPatternOver);
        builder.Property(a => a.InfillPMicroExtrusionMultP).IsRequired(true);
        builder.Property(a => a.InfillPMicroExtrusionMultPOver);
        builder.Property(a => a.InfillPMicroSpeed).IsRequired(true);
        builder.Property(a => a.InfillPMicroSpeedOver);
        builder.Property(a => a.InfillPMicroFillAngle).IsRequired(true);
        builder.Property(a => a.InfillPMicroFillAngleOver);
        builder.Property(a => a.InfillPMicroInfillExtendIntoPerimeterRatio).IsRequired(true);
        builder.Property(a => a.InfillPMicroInfillExtendIntoPerimeterRatioOver);
        // No check constraints are declared. Ranges for densities, angles, speeds, distances and
        // counts are not enforced by the database, and any value the CLR type can hold is stored
        // as given.
        builder.Property(a => a.GenerateSupport).IsRequired(true);
        builder.Property(a => a.GenerateSupportOver);
        builder.Property(a => a.SupportExtrusionMultP).IsRequired(true);
        builder.Property(a => a.SupportExtrusionMultPOver);
        builder.Property(a => a.SupportEWCoeff).IsRequired(true);
        builder.Property(a => a.SupportEWCoeffOver);
        builder.Property(a => a.SupportFillType).IsRequired(true);
        builder.Property(a => a.SupportFillTypeOver);
        builder.Property(a => a.SupportFillDensity).IsRequired(true);
        builder.Property(a => a.SupportFillDensityOver);
        builder.Property(a => a.ClassicSupportBaseFillAngle).IsRequired(true);
        builder.Property(a => a.ClassicSupportBaseFillAngleOver);
        builder.Property(a => a.SupportShellLoopsCount).IsRequired(true);
        builder.Property(a => a.SupportShellLoopsCountOver);
        builder.Property(a => a.SupportSpeed).IsRequired(true);
        builder.Property(a => a.SupportSpeedOver);
        builder.Property(a => a.SupportDoAirgaps).IsRequired(true);
        builder.Property(a => a.SupportDoAirgapsOver);
        builder.Property(a => a.SupportAirGapTop).IsRequired(true);
        builder.Property(a => a.SupportAirGapTopOver);
        builder.Property(a => a.SupportAirGapBottom).IsRequired(true);
        builder.Property(a => a.SupportAirGapBottomOver);
        builder.Property(a => a.ClassicSupportXYDistance).IsRequired(true);
        builder.Property(a => a.ClassicSupportXYDistanceOver);
        builder.Property(a => a.ClassicSupportExpansion).IsRequired(true);
        builder.Property(a => a.ClassicSupportExpansionOver);
        builder.Property(a => a.SelfSupportDistanceCoeff).IsRequired(true);
        builder.Property(a => a.SelfSupportDistanceCoeffOver);
        builder.Property(a => a.GenerateInternalSupport).IsRequired(true);
        builder.Property(a => a.GenerateInternalSupportOver);
        builder.Property(a => a.GenerateWipeTower).IsRequired(true);
        builder.Property(a => a.GenerateWipeTowerOver);
        builder.Property(a => a.WipeTowerPosX).IsRequired(true);
        builder.Property(a => a.WipeTowerPosXOver);
        builder.Property(a => a.WipeTowerPosY).IsRequired(true);
        builder.Property(a => a.WipeTowerPosYOver);
        builder.Property(a => a.WipeTowerWidth).IsRequired(true);
        builder.Property(a => a.WipeTowerWidthOver);
        builder.Property(a => a.WipeTowerLength).IsRequired(true);
        builder.Property(a => a.WipeTowerLengthOver);
        builder.Property(a => a.WipeTowerLoopsCount).IsRequired(true);
        builder.Property(a => a.WipeTowerLoopsCountOver);
        builder.Property(a => a.WipeTowerBrimLoopsCount).IsRequired(true);
        builder.Property(a => a.WipeTowerBrimLoopsCountOver);
        builder.Property(a => a.InfillSTopLayerCount).IsRequired(true);
        builder.Property(a => a.InfillSTopLayerCountOver);
        builder.Property(a => a.InfillSBottomLayerCount).IsRequired(true);
        builder.Property(a => a.InfillSBottomLayerCountOver);
        // CurrentTreeSupportStyle is required, but CurrentSupportType and
        // CurrentNormalSupportStyle beside it are not. Those two and their companions take
        // nullability from their CLR types, and giving them IsRequired(true) could change the
        // schema for existing rows.
        builder.Property(a => a.CurrentTreeSupportStyle).IsRequired(true);
        builder.Property(a => a.CurrentTreeSupportStyleOver);
        builder.Property(a => a.CurrentSupportType);
        builder.Property(a => a.CurrentSupportTypeOver);
        builder.Property(a => a.CurrentNormalSupportStyle);
        builder.Property(a => a.CurrentNormalSupportStyleOver);
        builder.Property(a => a.TreeSupportThresholdAngle).IsRequired(true);
        builder.Property(a => a.TreeSupportThresholdAngleOver);
        builder.Property(a => a.TreeSupportBranchDistance).IsRequired(true);
        builder.Property(a => a.TreeSupportBranchDistanceOver);
        builder.Property(a => a.TreeSupportBranchDiameter).IsRequired(true);
        builder.Property(a => a.TreeSupportBranchDiameterOver);
        builder.Property(a => a.TreeSupportBranchAngle).IsRequired(true);
        builder.Property(a => a.TreeSupportBranchAngleOver);
        builder.Property(a => a.TreeSupportBranchDiameterAngle).IsRequired(true);
        builder.Property(a => a.TreeSupportBranchDiameterAngleOver);
        builder.Property(a => a.TreeSupportAutoBrim).IsRequired(true);
        builder.Property(a => a.TreeSupportAutoBrimOver);
        builder.Property(a => a.ClassicSupportAutoBrim).IsRequired(true);
        builder.Property(a => a.ClassicSupportAutoBrimOver);
        builder.Property(a => a.TreeSupportBrimWidth).IsRequired(true);
        // Here both values come before both companions, unlike the pairs around them. Each
        // Property call returns the same builder whatever the order, so the mapping is the same as
        // if they were interleaved.
        builder.Property(a => a.ClassicSupportBrimWidth).IsRequired(true);
        builder.Property(a => a.TreeSupportBrimWidthOver);
        builder.Property(a => a.ClassicSupportBrimWidthOver);
        builder.Property(a => a.TreeSupportTopZDistance).IsRequired(true);
        builder.Property(a => a.TreeSupportTopZDistanceOver);
        builder.Property(a => a.TreeSupportBottomZDistance).IsRequired(true);
        builder.Property(a => a.TreeSupportBottomZDistanceOver);
        builder.Property(a => a.TreeSupportUseIndependentLayerHeight).IsRequired(true);
        builder.Property(a => a.TreeSupportUseIndependentLayerHeightOver);
        builder.Property(a => a.TreeSupportMinLayerHeight).IsRequired(true);
        builder.Property(a => a.TreeSupportMinLayerHeightOver);
        builder.Property(a => a.TreeSupportMaxLayerHeight).IsRequired(true);
        builder.Property(a => a.TreeSupportMaxLayerHeightOver);
        builder.Property(a => a.TreeSupportInterfaceFillAngle).IsRequired(true);
        builder.Property(a => a.TreeSupportInterfaceFillAngleOver);
        builder.Property(a => a.TreeSupportInterfaceFillAngleStep).IsRequired(true);
        builder.Property(a => a.TreeSupportInterfaceFillAngleStepOver);
        // This is the same kind of renaming as for the tree interface type: the property is
        // TreeSupportBodyInfillType and the column is TreeSupportBodyFillType, with the Over
        // companion renamed on the next call.
        builder.Property(a => a.TreeSupportBodyInfillType).IsRequired(true)
            .HasColumnName("TreeSupportBodyFillType");
        builder.Property(a => a.TreeSupportBodyInfillTypeOver)
            .HasColumnName("TreeSupportBodyFillTypeOver");
        // TreeSupportHybridNormalFillType keeps its property name as its column name, unlike the
        // two renamed fill types mapped around it.
        builder.Property(a => a.TreeSupportHybridNormalFillType).IsRequired(true);
        builder.Property(a => a.TreeSupportHybridNormalFillTypeOver);
        builder.Property(a => a.TreeSupportBodyFillDensity).IsRequired(true);
        builder.Property(a => a.TreeSupportBodyFillDensityOver);
        builder.Property(a => a.TreeSupportBodyFillAngle).IsRequired(true);
        builder.Property(a => a.TreeSupportBodyFillAngleOver);
        builder.Property(a => a.TreeSupportBodyFillAngleStep).IsRequired(true);
        builder.Property(a => a.TreeSupportBodyFillAngleStepOver);
        builder.Property(a => a.TreeSupportWallCount).IsRequired(true);
        builder.Property(a => a.TreeSupportWallCountOver);
        builder.Property(a => a.TreeSupportMode).IsRequired(true);
        builder.Property(a => a.TreeSupportModeOver);
        builder.Property(a => a.TreeSupportCriticalRegionsOnly).IsRequired(true);
        builder.Property(a => a.TreeSupportCriticalRegionsOnlyOver);
        builder.Property(a => a.TreeSupportRemoveSmallOverhangs).IsRequired(true);
        builder.Property(a => a.TreeSupportRemoveSmallOverhangsOver);
        // The organic tree settings live in their own columns beside tree settings of similar
        // names, such as TreeSupportBranchAngle and OrganicTreeSupportBranchAngle. EF Core treats
        // them as unrelated columns and copies nothing between them.
        builder.Property(a => a.OrganicTreeSupportBranchAngle).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportBranchAngleOver);
        builder.Property(a => a.OrganicTreeSupportPreferredBranchAngle).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportPreferredBranchAngleOver);
        builder.Property(a => a.OrganicTreeSupportBranchDistance).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportBranchDistanceOver);
        builder.Property(a => a.OrganicTreeSupportBranchDiameter).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportBranchDiameterOver);
        builder.Property(a => a.OrganicTreeSupportTipDiameter).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportTipDiameterOver);
        builder.Property(a => a.OrganicTreeSupportTopDensity).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportTopDensityOver);
        builder.Property(a => a.OrganicTreeSupportInterfaceFillAngle).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportInterfaceFillAngleOver);
        builder.Property(a => a.OrganicTreeSupportInterfaceFillAngleStep).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportInterfaceFillAngleStepOver);
        builder.Property(a => a.OrganicTreeSupportBranchDiameterAngle).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportBranchDiameterAngleOver);
        builder.Property(a => a.OrganicTreeSupportWallCount).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportWallCountOver);
        builder.Property(a => a.OrganicTreeSupportXYDistance).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportXYDistanceOver);
        builder.Property(a => a.OrganicTreeSupportTopZDistance).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportTopZDistanceOver);
        builder.Property(a => a.OrganicTreeSupportBottomZDistance).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportBottomZDistanceOver);
        // This is the third renamed pair. The property names put Interface before Support and say
        // Infill, while the columns say SupportInterface and Fill, so a search by column name will
        // not find these properties.
        builder.Property(a => a.OrganicTreeInterfaceSupportInfillType).IsRequired(true)
            .HasColumnName("OrganicTreeSupportInterfaceFillType");
        // The companion's column follows the same renaming, so both columns of this pair differ
        // from their property names.
        builder.Property(a => a.OrganicTreeInterfaceSupportInfillTypeOver)
            .HasColumnName("OrganicTreeSupportInterfaceFillTypeOver");
        builder.Property(a => a.OrganicTreeSupportTopInterfaceSpacing).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportTopInterfaceSpacingOver);
        builder.Property(a => a.OrganicTreeSupportBottomInterfaceSpacing).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportBottomInterfaceSpacingOver);
        builder.Property(a => a.OrganicTreeSupportTopInterfaceLayerCount).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportTopInterfaceLayerCountOver);
        builder.Property(a => a.OrganicTreeSupportBottomInterfaceLayerCount).IsRequired(true);
        builder.Property(a => a.OrganicTreeSupportBottomInterfaceLayerCountOver);
        builder.Property(a => a.EnableArcFitting).IsRequired(true);
        builder.Property(a => a.EnableArcFittingOver);
        builder.Property(a => a.InsetXFCalcOrder).IsRequired(true);
        builder.Property(a => a.InsetXFCalcOrderOver);
        builder.Property(a => a.IsSpiralVase).IsRequired(true);
        builder.Property(a => a.IsSpiralVaseOver);
        builder.Property(a => a.MustGenerateFiberPerimeters).IsRequired(true);
        builder.Property(a => a.MustGenerateFiberPerimetersOver);
        builder.Property(a => a.InfillExtendIntoPerimeterRatioPlasticSolid).IsRequired(true);
        builder.Property(a => a.InfillExtendIntoPerimeterRatioPlasticSolidOver);
        builder.Property(a => a.InfillExtendIntoPerimeterRatioPlasticCellular).IsRequired(true);
        builder.Property(a => a.InfillExtendIntoPerimeterRatioPlasticCellularOver);
        // The twelve seam settings, six for Plastic and six for Fiber, have neither IsRequired nor
        // Over companions. Each of their columns takes its nullability purely from the property
        // type on Profile.
        builder.Property(a => a.EnableAdjustSeamStartPositionPlastic);
        builder.Property(a => a.SeamStartPositionTypePlastic);
        builder.Property(a => a.SeamStartPositionOffsetPlastic);
        builder.Property(a => a.EnableAdjustSeamDistributionPositionPlastic);
        builder.Property(a => a.SeamDistributionPositionTypePlastic);
        builder.Property(a => a.SeamDistributionPositionOffsetPlastic);
        builder.Property(a => a.EnableAdjustSeamStartPositionFiber);
        builder.Property(a => a.SeamStartPositionTypeFiber);
        builder.Property(a => a.SeamStartPositionOffsetFiber);
        builder.Property(a => a.EnableAdjustSeamDistributionPositionFiber);
        builder.Property(a => a.SeamDistributionPositionTypeFiber);
        builder.Property(a => a.SeamDistributionPositionOffsetFiber);
    }
}
