/*
 * Sets the MaskRules table's primary key on Id and a foreign key from PartId to Parts.Id. Columns
 * are picked by name through expression trees, so any generic column type from table creation
 * works.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Aura.DB.Migrations.ProjectMigrations
{
    /// <inheritdoc />
    public partial class Init : Migration
    {
        private static void MaskRulesConstraints<TColumns>(CreateTableBuilder<TColumns> table)
        {
            table.PrimaryKey("PK_MaskRules", ColumnOf<TColumns>("Id"));
            // Cascade means deleting a Parts row also deletes its MaskRules rows.
            table.ForeignKey(
                name: "FK_MaskRules_Parts_PartId",
                column: ColumnOf<TColumns>("PartId"),
                principalTable: "Parts",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Builds the selector x =&gt; x.columnName at runtime. Expression.Property throws if
        /// TColumns has no such property.
        /// </summary>
        private static Expression<Func<TColumns, object>> ColumnOf<TColumns>(string columnName)
        {
            var x = Expression.Parameter(typeof(TColumns), "x");
            return Expression.Lambda<Func<TColumns, object>>(Expression.Property(x, columnName), x);
        }
    }
}
