/*
 * Adds the primary and foreign key constraints to the ExtruderPs table while the Init migration
 * creates it, picking key columns by property name through a lambda built at runtime.
 */
#nullable disable

namespace Aura.DB.Migrations.ProjectMigrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
    using System;
    using System.Linq.Expressions;

    [DbContext(typeof(DbContext.ProjectDbContext))]
    [Migration("20220329112831_Init")]
    public partial class Init : Migration
    {
        private static void ExtruderPsConstraints<TColumns>(CreateTableBuilder<TColumns> table)
        {
            table.PrimaryKey("PK_ExtruderPs", Column<TColumns>("Id"));
            // With cascade, deleting a Printers row also deletes the ExtruderPs rows that point to
            // it.
            table.ForeignKey(
                "FK_ExtruderPs_Printers_PrinterId",
                Column<TColumns>("PrinterId"),
                "Printers",
                "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Builds x =&gt; x.propertyName for the builder; an unknown name throws ArgumentException
        /// from Expression.Property.
        /// </summary>
        private static Expression<Func<TColumns, object>> Column<TColumns>(string propertyName)
        {
            var x = Expression.Parameter(typeof(TColumns), "x");
            return Expression.Lambda<Func<TColumns, object>>(Expression.Property(x, propertyName), x);
        }
    }
}
