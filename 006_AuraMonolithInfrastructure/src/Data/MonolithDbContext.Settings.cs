/*
 * Extension methods that map scoped entities in Entity Framework and build query predicates over
 * them. HasScopedIdentity stores the four identity Guids as lowercase text and adds a unique index
 * over company, user, project and Id. HasSyntheticKey adds a stored computed column that hashes
 * those same columns into one UUID. The expression methods filter by an exact ScopedId or only by
 * its scope.
 */
using Aura.API.Contract;
using System.Linq.Expressions;
using Aura.Monolith.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Text.RegularExpressions;

namespace Aura.Monolith.Infrastructure.Data;

public static class MonolithDbContext_SettingsExt
{
    public static void HasScopedIdentity<T>(this EntityTypeBuilder<T> builder)
        where T : class, IScopedEntity
    {
        // Writing lowercase text keeps one casing in the database; reading uses Guid.Parse, which
        // throws on text that is not a Guid.
        builder.Property(a => a.Id)
            .IsRequired()
            .HasConversion<string>(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text)
            );

        builder.Property(a => a.CompanyId)
            .IsRequired()
            .HasConversion<string>(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text)
            );

        builder.Property(a => a.UserId)
            .IsRequired(false)
            .HasConversion<string>(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text)
            );
        builder.Property(a => a.ProjectId)
            .IsRequired(false)
            .HasConversion<string>(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text)
            );

        // AreNullsDistinct(false) treats null UserId or ProjectId values as equal, so two rows
        // with the same company and Id and both lacking a user clash on this index.
        builder.HasIndex(a => new
            {
                a.CompanyId,
                a.UserId,
                a.ProjectId,
                a.Id
            }
        ).IsUnique().AreNullsDistinct(false);
    }

    /// <summary>
    /// Creates a synthetic key using computed column like this:
    /// <br />
    /// uuid_generate_v5(
    ///     uuid_nil(), (
    ///         "[columnName]Id"::text 
    ///         || "CompanyId"::text 
    ///         || COALESCE("UserId"::text, '') 
    ///         || COALESCE("ProjectId"::text, '')
    ///     )::text
    /// )
    /// </summary>
    /// <returns>Synthetic key column name</returns>
    public static string HasSyntheticKey<T>(
        this EntityTypeBuilder<T> builder,
        string columnNamePrefix = "",
        bool required = true)
        where T : class, IScopedEntity
    {
        var columnName = columnNamePrefix + "Key";

        // The pattern folds each newline plus its indentation into one space, so "\n
        // uuid_nil()," becomes " uuid_nil(),", giving single-line SQL.
        var query = Regex.Replace(
            $@"
                uuid_generate_v5(
                    uuid_nil(),
                    (
                        ""{columnNamePrefix}Id""::text
                        || ""CompanyId""::text
                        || COALESCE(""UserId""::text, '')
                        || COALESCE(""ProjectId""::text, '')
                    )::text
                )
            ",
            // Remove all newlines
            @"\n\s*",
            " "
        );

        // The nullable type lets the shadow property hold null when the key is optional.
        var returnType = required
            ? typeof(Guid)
            : typeof(Guid?);

        // The column is a shadow property: prefix "Order" gives "OrderKey" computed from
        // "OrderId". The Ignore save behavior keeps EF from sending a value, so the database
        // computes it.
        builder
            .Property(returnType, columnName)
            .HasComputedColumnSql(query, stored: true)
            .IsRequired(required)
            .Metadata.SetBeforeSaveBehavior(PropertySaveBehavior.Ignore);

        // Callers use the returned name to refer to the shadow property.
        return columnName;
    }

    /// <summary>
    /// Matches the entity with the scoped id: same Id, company, user and project.
    /// </summary>
    public static Expression<Func<T, bool>> ToEqualityExpression<T>(this ScopedId id)
        where T : class, IScopedEntity =>
        a => a.Id == id.Id && a.CompanyId == id.CompanyId && a.UserId == id.UserId && a.ProjectId == id.ProjectId;

    /// <summary>
    /// Matches the entities in the scoped id's scope: same company, user and project, any Id.
    /// </summary>
    public static Expression<Func<T, bool>> ToScopeEqualityExpression<T>(this ScopedId id)
        where T : class, IScopedEntity =>
        a => a.CompanyId == id.CompanyId && a.UserId == id.UserId && a.ProjectId == id.ProjectId;
}
